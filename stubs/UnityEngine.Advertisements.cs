// Stand-in for Unity Ads (UnityEngine.Advertisements): the ad service is not rebuilt and no ad is
// fetched. Show prints the placement that it shows and reports it finished.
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
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad shown: " + (placementId ?? "default placement"));
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
