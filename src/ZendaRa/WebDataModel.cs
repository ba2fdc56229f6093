using System;

namespace ZendaRa
{
    public static class WebDataModel
    {
        /// <summary>
        /// Server time: status tells whether time holds the seconds since TimeManager.TimeZeroPoint.
        /// </summary>
        [Serializable]
        public class TimestampModel
        {
            public bool status;
            public int time;
        }
    }
}
