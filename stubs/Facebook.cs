// Stand-in for the Facebook SDK (Facebook.Unity): initialises at once and "shares" a link by
// printing it. The share result is neither cancelled nor failed and has no post id, unless a test
// sets one.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        public static bool cancelled;
        public static string error;
        public static string postId;

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("Facebook: app activated");
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Console.WriteLine("Facebook share: " + contentURL);
            callback(new ShareResult { Cancelled = cancelled, Error = error, PostId = postId });
        }

        class ShareResult : IShareResult
        {
            public bool Cancelled { get; set; }
            public string Error { get; set; }
            public string PostId { get; set; }
        }
    }
}
