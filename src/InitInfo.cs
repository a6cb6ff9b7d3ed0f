/*
 * Startup settings. InitInfo holds host, token, space, scene, display and connection values.
 * Viewport gives a width and height for the main view and the minimap. InstantiateAvatarData pairs
 * a player id with a model name.
 */
namespace CR
{
    public class InitInfo
    {
        public string host;
        public string token;
        public string space_id;
        public string join_room;
        public string role_id;
        public string orientation;
        public Viewport viewport;
        public Viewport minimap;
        public string  client_type;
        //语音识别
        public bool   asr= false;
        /// <summary>
        /// ip and port are both strings, so the port is not parsed as a number here.
        /// </summary>
        public string      ip;
        public string      port;
        public string      platform;
        public string scene_name;
        public string point_name;
        public string start_scene_name;
        public string project_name;
        //AssetBundle路径
        public string asset_bundle_path;

    }

    public class Viewport
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// 实例化Avatar通知
    /// </summary>
    public class InstantiateAvatarData
    {
        public int PlayerId;
        public string ModelName;
    }
}
