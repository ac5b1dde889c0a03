// Stand-in for the Umeng analytics SDK (namespace Umeng): each report is one logged line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>
        /// No session is started as the Umeng SDK would; the app key and channel id only reach the
        /// log.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("umeng start " + appKey + " " + channelId);
        }

        public static void Event(string eventId, string label)
        {
            Debug.Log("umeng event " + eventId + " " + label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Debug.Log("umeng event " + eventId + " " + string.Join(",", attributes.Select(a => a.Key + "=" + a.Value)));
        }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Debug.Log("umeng startLevel " + level);
        }

        public static void FailLevel(string level)
        {
            Debug.Log("umeng failLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Debug.Log("umeng finishLevel " + level);
        }

        public static void Buy(string item, int amount, double price)
        {
            Debug.Log("umeng buy " + item + " " + amount + " " + price);
        }
    }
}
