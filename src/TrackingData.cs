/*
 * Tracking report serialized with Newtonsoft; every field is left out of the JSON when null, so a
 * report carries only the fields that were set.
 */
using System;
using Newtonsoft.Json;

namespace CR
{
    [Serializable]
    public class TrackingData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string programName;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string sceneName;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string name;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string id;

        /// <summary>
        /// The DateTime, enum and number fields are nullable so unset ones are omitted as well; a
        /// plain DateTime would serialize its default value instead.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? reportTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? startTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public StayStatus? stayStatus;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] 
        public string materialName;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] 
        public string materialType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] 
        public string url;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] 
        public string areaName;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] 
        public string areaNumber;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? enterTime;

        /// <summary>
        /// A double, unlike the float stayDuration in AreaStayEventData, so a value copied across
        /// widens without loss.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? stayDuration;
        
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string previousAreaName;
    }
}
