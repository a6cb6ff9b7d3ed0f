// Stand-in for Unity's asset types (UnityEngine.Texture2D, Sprite, AudioClip): sizes and bytes, nothing rendered or played.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }

        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public class AudioClip : Object
    {
        internal AudioClip(byte[] data)
        {
            this.data = data;
        }

        /// <summary>The encoded audio as received.</summary>
        internal byte[] data { get; }
    }

    public enum AudioType
    {
        UNKNOWN,
        MPEG
    }
}
