/*
 * Scene seat that registers itself with SeatManager under its scene and id on Start, and
 * unregisters on destroy unless no manager instance remains.
 */
using UnityEngine;

namespace CR
{
    [AddComponentMenu("")]
    public class Seat : MonoBehaviour
    {
        [IDGenerate]
        public long id;

        public Transform seatPosition;

        void Start()
        {
            SeatManager.Instance.AddSeat(gameObject.scene, id, this);
        }

        void OnDestroy()
        {
            if (SeatManager.Instance != null)
                SeatManager.Instance.RemoveSeat(gameObject.scene, this);
        }

        [OnDuplicateEvent]
        void ResetID()
        {
            id = IDGenerate.NextID();
        }
    }
}
