/*
 * Turns DotEventType values into analytics event ids and sends them through MyUmengManager.
 * DotMultipleEvents sends an event on every call. DotSingleEvents sends an event only the first
 * time on a device, using a PlayerPrefs flag stored under the same id. The level methods build a
 * level name from the theme, Level_Prefix and the id.
 */
using UnityEngine;
using System;


namespace JALMEDEX
{
    public static class DotConfig
    {



        public static string Event_ClickAgain_Id = "Event_ClickAgain";
        public static string Event_ClickShare_Id = "Event_ClickShare";
        public static string Event_ClickAds_Id = "Event_ClickAds";
        public static string Event_AdsComplete_Id = "Event_AdsComplete";

        public static string Event_LaunchGame_Id = "Event_LaunchGame";
        public static string Event_EnterLog_Id = "Event_EnterLog";
        public static string Event_EnterMain_Id = "Event_EnterMain";
        public static string Event_StartGame_Id = "Event_StartGame";

        /// <summary>
        /// Level names are built as theme + this + id, so theme "Forest" with id 3 gives
        /// "Forest_Level_3".
        /// </summary>
        public static string Level_Prefix = "_Level_";

        /// <summary>
        /// Sends the matching id on every call, with no de-duplication. Types outside these four
        /// cases, such as launchGame, send nothing here.
        /// </summary>
        public static void DotMultipleEvents(DotEventType type)
        {
            switch(type)
            {
                case DotEventType.e_event_clickAgain:
                    {
                        MyUmengManager.Instance.AnalyticsEvent_Common(Event_ClickAgain_Id);
                    }
                    break;

                case DotEventType.e_event_clickShare:
                    {
                        MyUmengManager.Instance.AnalyticsEvent_Common(Event_ClickShare_Id);
                    }
                    break;

                case DotEventType.e_event_clickAds:
                    {
                        MyUmengManager.Instance.AnalyticsEvent_Common(Event_ClickAds_Id);
                    }
                    break;

                case DotEventType.e_event_adsComplete:
                    {
                        MyUmengManager.Instance.AnalyticsEvent_Common(Event_AdsComplete_Id);
                    }
                    break;
            }
        }

        public static void DotSingleEvents(DotEventType type)
        {
            // The key stays empty for any type outside the four cases, so the early return below
            // skips both the send and the PlayerPrefs write.
            string key = string.Empty;

            switch (type)
            {
                case DotEventType.e_event_launchGame:
                    {
                        key = Event_LaunchGame_Id;
                    }
                    break;

                case DotEventType.e_event_enterLog:
                    {
                        key = Event_EnterLog_Id;
                    }
                    break;

                case DotEventType.e_event_enterMain:
                    {
                        key = Event_EnterMain_Id;
                    }
                    break;

                case DotEventType.e_event_startGame:
                    {
                        key = Event_StartGame_Id;
                    }
                    break;
            }

            if (string.IsNullOrEmpty(key))
                return;

            // The default of 0 means the event has not been sent yet. The event goes out and the
            // key is set to 1, so later calls with the same type do nothing.
            if(!Convert.ToBoolean(PlayerPrefs.GetInt(key, 0)))
            {
                MyUmengManager.Instance.AnalyticsEvent_Common(key);
                PlayerPrefs.SetInt(key, 1);
            }
        }

        /// <summary>
        /// 关卡开始打点
        /// </summary>
        public static void DotLevelStart(int id,string theme)
        {
            // Ids of zero or below are ignored and no level start is reported for them.
            if (id <= 0)
                return;

            MyUmengManager.Instance.AnalyticsStartLvel(theme + Level_Prefix + id);
        }

        /// <summary>
        /// 关卡结束打点
        /// </summary>
        public static void DotLevelEnd(int id, string theme)
        {
            // Uses the same id check as DotLevelStart, so a level whose start was skipped also has
            // its end skipped.
            if (id <= 0)
                return;

            MyUmengManager.Instance.AnalyticsFinishLvel(theme + Level_Prefix + id);
        }
    }
}
