/*
 * A serializable record of plain setting strings and one test flag; no method here reads them.
 */
using System;

namespace ZendaRa
{
    [Serializable]
    public class PluginManagerConfig
    {
        public string heyzapPublisherId;
        public string umengAppKey;
        public string umengPlatform;
        public bool showHeyzapTestsuit;
        public string androidLeaderBoardKey;
        public string developerEmail;
    }
}
