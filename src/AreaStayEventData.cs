/*
 * Serializable area-stay record: start time, stay length, status and the previous area's name.
 */
using System;

namespace CR
{
    [Serializable]
    public class AreaStayEventData : TrackingDataBase
    {
        public DateTime startTime;
        public float stayDuration;
        public StayStatus stayStatus;
        public string preAreaName;
    }
}
