// Stands in for Unity Ads: shows no video, prints the placement it would show
// and reports every video as watched to the end.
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
        static bool ready;

        public static void Initialize(string gameId, bool testMode)
        {
            ready = !string.IsNullOrEmpty(gameId);
            Console.WriteLine($"Unity Ads initialized with game id '{gameId}'" + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId = null) => ready;

        public static void Show(string placementId = "video", ShowOptions showOptions = null)
        {
            Console.WriteLine($"Unity Ads {placementId} shown");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
