// Stand-in for the GameAnalytics SDK: there is no analytics server here, so each event is logged.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Debug.Log("GameAnalytics design event " + eventName);

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01) =>
            Debug.Log("GameAnalytics progression event " + status + " " + progression01);
    }
}
