// Stand-in for the Umeng analytics plugin: starting it only prints what would be started.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Console.WriteLine("[Umeng] analytics started: app key " + appKey + ", channel " + channelId);
        }
    }
}
