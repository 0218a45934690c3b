// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is not rebuilt:
// placements are ready once Initialize has run and while the network is reachable; Show answers
// through resultCallback. Only a test's own call sets a different answer or readiness.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool s_initialized;
        static readonly Dictionary<string, bool> s_readyOverride = new Dictionary<string, bool>();

        /// <summary>What Show answers; Finished unless a test sets it.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            s_initialized = true;
            Debug.Log("[Ads] Initialize " + gameId + (testMode ? " (test mode)" : ""));
        }

        /// <summary>For a test: forces a placement ready or not (null goes back to the normal rule).</summary>
        public static void SetReady(string placementId, bool? ready)
        {
            if (ready.HasValue) s_readyOverride[placementId] = ready.Value;
            else s_readyOverride.Remove(placementId);
        }

        public static bool IsReady(string placementId)
        {
            if (s_readyOverride.TryGetValue(placementId, out bool ready)) return ready;
            return s_initialized && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Ads] Show " + placementId + ": " + NextResult);
            if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
        }

        public static void Reset()
        {
            s_initialized = false;
            s_readyOverride.Clear();
            NextResult = ShowResult.Finished;
        }
    }
}
