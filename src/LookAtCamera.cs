/*
 * Each frame turns the object so its forward axis points opposite the main camera's view
 * direction, billboard-style, skipping frames with no main camera.
 */
using UnityEngine;

namespace CR
{
    [AddComponentMenu("")]
    public class LookAtCamera : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
            if (Camera.main != null)
            {
                transform.LookAt((transform.position - Camera.main.transform.forward));
            }
        }
    }
}
