// Stand-in for the ad SDK: a video is always ready and reports Finished, as after a watched video; only a test sets another result.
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
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("Advertisement " + placementId + ": " + result);
            if (showOptions != null) showOptions.resultCallback(result);
        }
    }
}
