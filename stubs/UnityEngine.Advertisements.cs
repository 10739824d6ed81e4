// Stand-in for the Unity Ads service (an ad service, not rebuilt): it prints what it shows. It is ready
// and answers Finished; a test, or the start's `ad` command, may set it not ready or to another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show("default", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad shown: " + placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
