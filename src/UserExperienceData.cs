/*
 * Tracking records. Each derives from TrackingDataBase, which supplies scene, point and event
 * names with CSV column titles. PostTrackingData wraps one record with an info key and a space id.
 */
using System;

namespace CR
{
    public class PostTrackingData<T> where T : TrackingDataBase
    {
        public string info_key;
        public T meta;
        public string space_id;
    }

    [Serializable]
    public class TrackingDataBase
    {
        /// <summary>
        /// programName is left out of CSV output.
        /// </summary>
        [CsvIgnore]
        public string programName;
        [CsvColumName(Name = "场景名称")]
        public string sceneName;
        [CsvColumName(Name = "点位名称")]
        public string name;
        [CsvColumName(Name = "事件名称")]
        public string eventName;
        /// <summary>
        /// Each instance gets a new id from NextID at construction, written as lowercase hex with
        /// at least two digits.
        /// </summary>
        public string id = IDGenerate.NextID().ToString("x2");
    }

    [Serializable]
    public class ClickEventData : TrackingDataBase
    {
        public DateTime reportTime;
    }

    [Serializable]
    public class WatchEventData : TrackingDataBase
    {
        public DateTime startTime;
        public float stayDuration;
        public StayStatus stayStatus;
        public string materialName;
        public string materialType;
        public string url;       
    }
}
