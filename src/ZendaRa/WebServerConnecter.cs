using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Requests to the game server, whose address is the environment variable
    /// GAME_TIME_SERVER_URL (this machine by default).
    /// </summary>
    public class WebServerConnecter
    {
        private const string DEFAULT_TIME_URL = "http://127.0.0.1:8765/time";

        /// <summary>
        /// The answer is the JSON of WebDataModel.TimestampModel.
        /// </summary>
        public WWW GetTimeStamp()
        {
            string url = Environment.GetEnvironmentVariable("GAME_TIME_SERVER_URL");
            if (String.IsNullOrEmpty(url))
            {
                url = DEFAULT_TIME_URL;
            }
            return new WWW(url);
        }
    }
}
