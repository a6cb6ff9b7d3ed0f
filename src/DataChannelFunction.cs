/*
 * Data-channel function names kept as string constants. Most are slash-separated paths grouped by
 * prefixes such as admin/, host/, live/ and avatar_creation/. A few, such as botConfig,
 * playerList, unityQuit and fps, are single words. The values are matched as exact text, so
 * changing one compiles cleanly but no longer matches the same string elsewhere.
 */
namespace CR
{
    public class DataChannelFunction
    {
        public const string AvatarButtons = "avatar/buttons";
        public const string FollowUser = "follow/user";

        /// <summary>
        /// 矿工功能-状态
        /// </summary>
        public const string MineStatus = "mine/status";

        public const string ProxyLivechatApply = "proxy/livechat/apply";
        public const string LivechatUsers = "livechat/users";
        public const string AdminPure = "admin/pure";

        /// <summary>
        /// 管理员功能-选择区域
        /// </summary>
        public const string AdminAreaSelect = "admin/area/select";

        /// <summary>
        /// 资助人-选择材质
        /// </summary>
        public const string AdminMaterialSelect = "admin/material/select";

        /// <summary>
        /// 资助人-修改材质
        /// </summary>
        public const string AdminMaterialUpdate = "admin/material/update";

        /// <summary>
        /// 相机复位
        /// </summary>
        public const string AdminCameraReset = "admin/camera/reset";

        /// <summary>
        /// 摄像头串流到大屏
        /// </summary>
        public const string HostStateScreenRequestButton = "host/state/screen_request_button";

        public const string HostRandomSeat = "host/random_seat";
        public const string BotConfig = "botConfig";

        /// <summary>
        /// 直播弹幕指令
        /// </summary>
        public const string LiveDanmuCommand = "live/danmu/command";

        public const string HostScreens = "host/screens";

        /// <summary>
        /// 直播更新素材区
        /// </summary>
        public const string LiveUpdateMaterial = "live/material/update";

        public const string PlayerList = "playerList";
        public const string UnityQuit = "unityQuit";

        /// <summary>
        /// 切换音乐
        /// </summary>
        public const string LiveBgmSwitch = "live/bgm/switch";

        /// <summary>
        /// 场景闭麦
        /// </summary>
        public const string LiveMute = "live/mute";

        /// <summary>
        /// The four avatar creation steps share one prefix and differ only in the last segment.
        /// </summary>
        public const string AvatarCreationSelect = "avatar_creation/select";
        public const string AvatarCreationSave = "avatar_creation/save";
        public const string AvatarCreationOpen = "avatar_creation/open";
        public const string AvatarCreationExit = "avatar_creation/exit";

        public const string Map = "map";

        public const string GuideModeArrivePoint = "guide_mode/arrive_point";
        public const string TaskSubmit = "task/submit";

        /// <summary>
        /// The constant's name differs from its value. The string actually compared is
        /// view_item_end.
        /// </summary>
        public const string LookAtEnd = "view_item_end";

        /// <summary>
        /// 帧率
        /// </summary>
        public const string FPS = "fps";
    }
}
