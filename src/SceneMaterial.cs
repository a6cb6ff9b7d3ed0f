/*
 * Data shapes for a space record. SpaceData describes one space with its settings, collectible
 * object map and material layout. Meta holds per-space options. Space_material wraps a plain
 * material list.
 */
using System;
using System.Collections.Generic;
namespace CR
{
    [Serializable]
    public class Space_material
    {
        public List<MaterialItem> materials;
    }

    [Serializable]
    public class SpaceData
    {
        public string cover;
        public int id;
        public string name;
        public string name_en;
        public string sketch;
        public string intro;
        public string producer;
        public string producer_url;
        public string language;
        public int duration;
        public string type;
        public string tags;
        public string url;
        public int space_template_id;
        public string start_time_at;
        public string end_time_at;
        public string created_at;
        public string updated_at;
        /// <summary>
        /// These switches are ints rather than bools.
        /// </summary>
        public int is_open_role;
        public int is_use_self_role;
        public int is_multiple_play;
        public int stage_max_number;
        public int is_open_voice;
        public int is_open_action;
        public Meta meta;
        public List<CollectObjectData> object_map;
        /// <summary>
        /// Timestamps are kept as strings.
        /// </summary>
        public string object_refresh_at;
        /// <summary>
        /// The nested SceneMaterialData carries its own version, scene list and material fields.
        /// </summary>
        public SceneMaterialData space_material;
    }

    /// <summary>
    /// Every field is a string, including the is_ switches, so any checks must compare text values.
    /// </summary>
    [Serializable]
    public class Meta
    {
        public string face;
        public string room;
        public string hotwords;
        public string is_chatable;
        public string is_goodable;
        public string orientation;
        public string is_voiceable;
        public string chat_npc_name;
        public string is_rotateable;
        public string key_code_main;
        public string is_exchangeable;
        public string key_code_deputy;
        public string chat_npc_promote;
        public string is_screenshotable;
        public string is_hide_footerable;
        public string wechat_orientation;
        public string is_wechat_loginable;
        public string is_nickname_inputable;
        public string is_play_mode_selectable;
    }
}
