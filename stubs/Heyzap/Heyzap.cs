// Stand-in for the Heyzap ads SDK (no network; a shown ad counts as watched and says so to the display listener).
using System;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisher_id, int options)
        {
        }
    }

    // States sent to the listener, in Heyzap's names: "show", "incentivized_result_complete"
    // (rewarded only), "hide"; "failed" when Show is called with no fetched ad.
    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener listener;
        private static bool fetched;

        internal static void Clear() { listener = null; fetched = false; }
        public static void InitReceiver() { }
        public static void Fetch() { fetched = true; }
        public static bool IsAvailable() { return fetched; }
        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }

        public static void Show()
        {
            foreach (var s in fetched ? new[] { "show", "incentivized_result_complete", "hide" } : new[] { "failed" })
                if (listener != null) listener(s, "default");
        }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener listener;
        private static bool fetched;

        internal static void Clear() { listener = null; fetched = false; }
        public static void InitReceiver() { }
        public static void Fetch() { fetched = true; }
        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }

        public static void Show()
        {
            foreach (var s in fetched ? new[] { "show", "hide" } : new[] { "failed" })
                if (listener != null) listener(s, "default");
        }
    }

    public class HZBannerShowOptions
    {
        public string Position = "bottom";
    }

    public class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions) { }
        public static void Hide() { }
    }
}
