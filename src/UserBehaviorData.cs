/*
 * Log payload shapes. UserBehaviorData versions a map from int keys to entries, and each entry
 * records a position, an action and a next point key, each left out when null. Message pairs a
 * Command with a context string.
 */
using System;

namespace CR
{
    /// <summary>
    /// 日志文件规范
    /// </summary>
    public class UserBehaviorData
    {
        /// <summary>
        /// 日志格式版本： 与后台约定，做版本控制用。默认1.0
        /// </summary>
        public string version = "1.0";
        /// <summary>
        /// 日志归属子类数据集合
        /// </summary>
        public System.Collections.Generic.Dictionary<int, UserBehaviorDataItem> data;
    }

    /// <summary>
    /// p is a V3Int, so positions are whole hundredths of a unit.
    /// </summary>
    public class UserBehaviorDataItem
    {

        /// <summary>
        /// 位置
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public V3Int? p;

        /// <summary>
        /// 动作
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ani;

        /// <summary>
        /// 下一个点位的key
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string next;

        /// <summary>
        /// Both arguments are optional, and next is left null.
        /// </summary>
        public UserBehaviorDataItem(V3Int? p = null, string ani = null)
        {
            this.p = p;
            this.ani = ani;
        }
    }

    [Serializable]
    public class Message
    {
        /// <summary>
        /// command is written as its enum name.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Command command;
        public string cmdContext;
    }
}
