/*
 * Plain float struct that mirrors Vector3 and converts both ways with no loss.
 */
using UnityEngine;

namespace CR
{
    public struct V3
    {
        public float x;
        public float y;
        public float z;

        public V3(Vector3 v3)
        {
            x = v3.x;
            y = v3.y;
            z = v3.z;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}
