// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and share service that is not rebuilt:
// Init marks it initialised and calls back; ShareLink logs the link and answers with a result that
// is not cancelled, has no error and no post id.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return null; } }
            public string PostId { get { return null; } }
        }

        public static bool IsInitialized { get; private set; }
        public static bool Activated { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            Debug.Log("[FB] Init");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Activated = true;
            Debug.Log("[FB] ActivateApp");
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[FB] ShareLink " + contentURL.AbsoluteUri);
            if (callback != null) callback(new ShareResult());
        }

        public static void Reset() { IsInitialized = Activated = false; }
    }
}
