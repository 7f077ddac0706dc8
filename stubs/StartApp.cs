// Stand-in for the StartApp SDK's back-button ad: a loaded exit ad is shown, and used up, when
// the back button is pressed, unless a test leaves the network without fill (noFill).
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static bool noFill;
        public static int shown;
        static bool loaded;

        public static void loadAd() => loaded = !noFill;

        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded) return false;
            loaded = false;
            shown++;
            return true;
        }

        internal static void Reset()
        {
            noFill = loaded = false;
            shown = 0;
        }
    }
}
