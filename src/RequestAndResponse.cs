/*
 * Plain data classes for JSON payloads: hot-update entries, media item records, scene material
 * lists, emoji, product and good details, bot configurations and face presets. Most have no
 * behavior and depend on field names matching JSON keys exactly. ScenesItem is the exception: it
 * overrides Equals to compare by name and Unity scene.
 */
using System;
using System.Collections.Generic;

namespace CR
{
    /// <summary>
    /// This has the same fields as UpdateDataItem. Timestamps are kept as strings.
    /// </summary>
    public class HotFixDataItem
    {
        public int id;
        public int space_template_id;
        public string version;
        public string zip_url;
        public string created_at;
        public string updated_at;
    }

    public class UpdateDataItem
    {
        public int id;
        public int space_template_id;
        public string version;
        public string zip_url;
        public string created_at;
        public string updated_at;
    }
    

    /// <summary>
    /// ImageItem lacks the size field that VideoItem and AudioItem have. Otherwise the three share
    /// the same fields.
    /// </summary>
    public class ImageItem
    {
        public int id;
        public string url;
        public string type;
        public string format;
        public string objPath;
        public string remarks;
        public string thumbnail;
        public string description;
        public int show;
    }

    public class VideoItem
    {
        public int id;
        public string url;
        public int size;
        public string type;
        public string format;
        public string objPath;
        public string remarks;
        public string thumbnail;
        public string description;
        public int show;
    }

    public class AudioItem
    {
        public int id;
        public string url;
        public int size;
        public string type;
        public string format;
        public string objPath;
        public string remarks;
        public string thumbnail;
        public string description;
        public int show;
    }

    /// <summary>
    /// Each media kind gets its own list of MaterialItem, not the ImageItem, VideoItem or AudioItem
    /// records.
    /// </summary>
    public class SceneMaterial
    {
        public List<MaterialItem> image;
        public List<MaterialItem> video;
        public List<MaterialItem> audio;
    }

    public class EmojiDataItem
    {
        public int id;
        public string name;
        public string image_url;
    }

    public class BroadCastData
    {
        public string text;
    }
    
    [Serializable]
    public class CollectObjectData
    {
        public string name;
        public string spot_key;
        public string good_id;
        public string object_key;
        public string object_url;
    }
    [Serializable]
    public class CollectObjectExportData
    {
        public string name;
        public string key;
    }
    
    [Serializable]
    public class SceneMaterialData
    {
        public int version;
        public List<ScenesItem> scenes;
        public List<MaterialItem> fields;
    }
    
    [Serializable]
    public class ScenesItem
    {
        public string id;
        public string name;
        public string desc;
        public string img_url;
        public string unity_scene;
        /// <summary>
        /// Two ScenesItem values are equal when name and unity_scene match ordinally and
        /// case-sensitively; id, desc and img_url are ignored. Example: items named "Hall" with
        /// unity_scene "Hall_01" are equal even with different ids, while "hall" against "Hall" is
        /// not. A null or a non-ScenesItem argument returns false.
        /// </summary>
        public override bool  Equals(object obj)
        {            
            ScenesItem scene = obj as ScenesItem;
            if (scene != null)
            {
                return  string.Equals(this.name, scene.name, StringComparison.Ordinal)&& string.Equals(this.unity_scene, scene.unity_scene, StringComparison.Ordinal);
            }
            else        
            return false;
        }

    
    }
    
    public class MediaItem
    {
        public int id;
        public string model_type;
        public int model_id;
        public string uuid;
        public string collection_name;
        public string name;
        public string file_name;
        public string mime_type;
        public string disk;
        public string conversions_disk;
        public int size;
        /// <summary>
        /// These are lists of strings, so a JSON array of objects cannot be read into them.
        /// </summary>
        public List<string> manipulations;
        public List<string> custom_properties;
        public List<string> generated_conversions;
        public List<string> responsive_images;
        public int order_column;
        public string created_at;
        public string updated_at;
        public string original_url;
        public string preview_url;
    }
    
    public class ProductData
    {
        public List<string> images;
        public int id;
        /// <summary>
        /// business_id is a nullable int here, while GoodData stores it as a string.
        /// </summary>
        public int? business_id;
        public string name;
        public string intro;
        public string link;
        public string created_at;
        public string updated_at;
        public List<MediaItem> media;
        public string shop_good_id;
        /// <summary>
        /// price is kept as text, not as a number.
        /// </summary>
        public string price;
    }
    
    public class GoodData
    {
        public string image_url;
        public string web_model_url;
        public int id;
        public string business_id;
        public string name;
        public string intro;
        public string source;
        public string key;
        public string product_id;
        public string button_name;
        public string created_at;
        public string updated_at;
        public List<MediaItem> media;
    }
    
    public class BotConfigData
    {
        public BotMeta meta;
        public string id;
        public string name;
        public List<string> nicknames;
        public List<BotConfigCommands> commands;
    }
    
    public class BotMeta
    {
        public List<string> area_ids;
        /// <summary>
        /// A min and max stop duration, stored as floats.
        /// </summary>
        public float bot_stop_duration_min_at_start;
        public float bot_stop_duration_max_at_start;
        public bool is_bot_stop_at_start;
    }
    
    public class BotConfigCommands
    {
        public string id;
        public string action;
        public int bot_number;
        public int exec_duration;
        public bool is_random;
        public string condition;
        /// <summary>
        /// The condition bounds are ints, and exec_order is kept as a string.
        /// </summary>
        public int condition_value_min;
        public int condition_value_max;
        public string exec_order;
    }
    
    public class FaceItem
    {
        public int id;
        public string name;
        public string thumbnail;
        public string intro;
        public string face_file;
    }

    /// <summary>
    /// 玩家修改昵称通知
    /// </summary>
    public class PlayerNameChangeData
    {
        /// <summary>
        /// These fields are PascalCase, unlike the snake_case fields of the API records.
        /// </summary>
        public int PlayerId;
        public string Nickname;
    }
}
