/*
 * Ties a listener token to a GameObject's lifetime by reusing or adding one
 * UnRegisterOnDestroyTrigger on it, which removes the listener when the object is destroyed.
 */
using UnityEngine;

namespace CR
{
    public static class UnRegisterDataExtension
    {
        public static void UnRegisterWhenGameObjectDestroyed(this UnRegisterData unRegister, GameObject gameObject)
        {
            var trigger = gameObject.GetComponent<UnRegisterOnDestroyTrigger>();
            if (!trigger)
            {
                trigger = gameObject.AddComponent<UnRegisterOnDestroyTrigger>();
            }

            trigger.AddUnRegister(unRegister);
        }
    }
}
