/*
 * Central list of web API routes: a base address, route paths relative to it, some with
 * composite-format placeholders, one absolute address and one header name.
 */
namespace CR
{
    public class API
    {
        //基础地址
        public static string BASE_URL = "https://api-host.example/api/";

        public const string LOGIN = "login"; //登录
        /// <summary>
        /// The {0} and {1} slots are meant for string.Format. Here {0} is the path segment after
        /// spaces/.
        /// </summary>
        public const string SPACE = "spaces/{0}/unity"; //获取空间信息
        public const string USER_INFO = "users/me"; //获取用户信息
        public const string HOT_Fix = "spaceTemplates/{0}/recentHotRenewals";//检查热更新
        public const string EMOJI = "emoji";//获取表情包列表
        public const string PRODUCT = "spaces/{0}/products/{1}";//获取产品详情
        public const string GOOD = "spaces/{0}/good/{1}";//获取物品详情
        /// <summary>
        /// Unlike the other routes, this is a full absolute address, so it must not be joined to
        /// the base.
        /// </summary>
        public const string SHOP = "https://store.example/api/v1/app/good/{0}";//获取商店物品详情
        public const string GPT = "gpt/completion";//获取gpt
        public const string WhitelistForLive = "settings/whitelistForLive"; // 获取直播间白名单列表
        public const string BotConfigs = "bot-configs/{0}"; // 获取 bot 配置
        public const string FaceData = "spaces/{0}/faces"; // 获取捏脸数据
        public const string BarrageCommand = "spaces/{0}/barrage_command"; // 弹幕指令

        public const string Tasks = "tasks"; //获取任务列表
        public const string TasksSubmitByUnity = "tasks/submitByUnity"; //目标点提交任务
        public const string InfoLogs = "info/logs"; ////行为日志
        /// <summary>
        /// This is a header name, not a route.
        /// </summary>
        public const string HttpContentType = "Content-Type"; //请求头Content-Type
    }
}
