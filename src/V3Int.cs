/*
 * Stores a Vector3 as integer hundredths, rounding to the nearest whole value on the way in.
 */
using UnityEngine;

namespace CR
{
    public struct V3Int
    {
        public int x;
        public int y;
        public int z;

        public V3Int(Vector3 v3)
        {
            // Example: (1.236, -2.5, 0) becomes (124, -250, 0), and ToVector3 returns (1.24, -2.5,
            // 0).
            x = Mathf.RoundToInt(v3.x *100);
            y = Mathf.RoundToInt(v3.y * 100);
            z = Mathf.RoundToInt(v3.z * 100);
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x / 100f, y / 100f, z / 100f);
        }
    }
}
