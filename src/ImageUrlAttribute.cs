/*
 * Data-free marker attribute that flags a string field holding an image address, for inspector
 * drawing.
 */
using UnityEngine;

namespace CR
{
    public class ImageUrlAttribute : PropertyAttribute
    {
        public ImageUrlAttribute()
        {

        }
    }
}
