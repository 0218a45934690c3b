// Stand-in for the Umeng analytics SDK (Umeng), an analytics service that is not rebuilt: it keeps
// every event it is sent, in order (kind, name, value), and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<(string kind, string name, string value)> Events = new List<(string, string, string)>();

        protected static void Record(string kind, string name, string value)
        {
            Events.Add((kind, name, value));
            Debug.Log("[Umeng] " + kind + " " + name + (value == null ? "" : " = " + value));
        }

        public static void Start() { Record("Start", null, null); }
        /// <summary>
        /// This stub ignores the argument and always logs each recorded event, while the Umeng SDK
        /// uses it to switch its own log output on or off.
        /// </summary>
        public static void SetLogEnabled(bool value) { }
        public static void Event(string eventId) { Record("Event", eventId, null); }
        public static void Event(string eventId, string label) { Record("Event", eventId, label); }
    }

    public class GA : Analytics
    {
        public enum PaySource { AppStore }
        public enum BonusSource { Game }

        public static void Pay(double cash, PaySource source, double coins) { Record("Pay", source.ToString(), cash + "/" + coins); }
        public static void StartLevel(string level) { Record("StartLevel", level, null); }
        public static void FailLevel(string level) { Record("FailLevel", level, null); }
        public static void FinishLevel(string level) { Record("FinishLevel", level, null); }
        public static void SetUserLevel(int level) { Record("SetUserLevel", null, level.ToString()); }
        public static void Buy(string item, int amount, double price) { Record("Buy", item, amount + "/" + price); }
        public static void Bonus(double coin, BonusSource source) { Record("Bonus", source.ToString(), coin.ToString()); }
    }
}
