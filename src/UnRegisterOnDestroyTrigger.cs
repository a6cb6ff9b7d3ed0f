/*
 * Holds listener tokens for its GameObject and removes each one from MessageCenter on destroy;
 * UnRegisterEvent may also be called earlier, and removing a listener that is no longer registered
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CR
{
    [AddComponentMenu("")]
    public class UnRegisterOnDestroyTrigger : MonoBehaviour
    {
        private List<UnRegisterData> data = new List<UnRegisterData>();

        void OnDestroy()
        {
            UnRegisterEvent();
        }

        public void UnRegisterEvent()
        {
            foreach (var v in data)
            {
                MessageCenter.RemoveListenerEvent(v.msg, v.listenerEvent);
            }
        }

        public void AddUnRegister(UnRegisterData unRegister)
        {
            data.Add(unRegister);
        }
    }
}
