// Stand-in for Unity Ads (UnityEngine.Advertisements). Once initialised an ad is ready unless a
// test leaves the network without fill (noFill), as the service fetches the next one itself; a
// shown ad reports its result (Finished unless a test sets another) on the next frame.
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
        public static string gameId;
        public static bool noFill;
        public static int shown;
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => Advertisement.gameId = gameId;

        public static bool IsReady(string placementId = null) => gameId != null && !noFill;

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            if (!IsReady(placementId)) return;
            shown++;
            var outcome = result;
            Host.later.Add(() => showOptions?.resultCallback?.Invoke(outcome));
        }

        internal static void Reset()
        {
            gameId = null;
            noFill = false;
            shown = 0;
            result = ShowResult.Finished;
        }
    }
}
