// Stand-in for Unity Ads (UnityEngine.Advertisements): rewarded videos that play at once and end with
// Result, Finished unless a test sets another; Ready says whether a video has loaded.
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
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        // Every placement here is a rewarded video, so Ready answers for each.
        public static bool IsReady(string placementId)
        {
            return isInitialized && Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[Unity Ads] video " + placementId + ": " + Result);
            options.resultCallback(Result);
        }
    }
}
