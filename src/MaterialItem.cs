/*
 * One scene material slot, edited in the Unity inspector and mapped to JSON keys that sometimes
 * differ from the field names.
 */
using UnityEngine;

namespace CR
{
    [System.Serializable]
    public class MaterialItem
    {
        /// <summary>
        /// The field is name in C# but "description" in JSON. NotNull marks it for inspector
        /// checks.
        /// </summary>
        [NotNull]
        [Newtonsoft.Json.JsonProperty("description")]
        public string name;

        public string area;
        /// <summary>
        /// HideInInspector only hides these fields from the inspector. They still serialize.
        /// </summary>
        [HideInInspector]
        public string scene_id;

        [HideInInspector]
        public string id;

        [HideInInspector]
        public string url;

        /// <summary>
        /// IMG URL
        /// </summary>
        [ImageUrl]
        [Newtonsoft.Json.JsonProperty("hint_img_url")]
        public string hint_img;
        [ImageUrl]
        [Newtonsoft.Json.JsonProperty("position_img_url")]
        public string position_img;
        [ImageUrl]
        [Newtonsoft.Json.JsonProperty("effect_img_url")]
        public string effect_img;
        public string requirement;
        [HideInInspector]
        public string objPath;
        [HideInInspector]
        public string remarks;
        [HideInInspector]
        public string message;

        /// <summary>
        /// params is keyword-escaped and maps to the JSON key "params". The mediaType field below
        /// maps to "type", defaults to "Image", and offers the six listed choices in the inspector.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> @params;

        /// <summary>
        /// 媒体类型
        /// </summary>
        [Dropdown("Image", "Video", "Text", "Rich Text", "Images", "Audio")]
        [Newtonsoft.Json.JsonProperty("type")]
        public string mediaType = "Image";
        /// <summary>
        /// show defaults to 1 and canShareScreen defaults to false.
        /// </summary>
        [HideInInspector]
        public int show = 1;
        [HideInInspector]
        public bool canShareScreen = false;
    }

}
