/*
 * Base MonoBehaviour exposing overridable metadata. The names default to null and both flags to
 * false. The empty AddComponentMenu path keeps it out of the Add Component menu.
 */
using UnityEngine;

namespace CR
{
    [AddComponentMenu("")]
    public class WelvoVexComponentBase : MonoBehaviour
    {
        public virtual string prettyName { get; }
        public virtual string tooltip { get; }
        public virtual string documentationURL { get; }

        public virtual bool isExperimental => false;

        protected virtual bool _limitOnePerScene => false;
    }
}
