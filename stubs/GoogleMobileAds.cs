// Stands in for the Google Mobile Ads plugin: shows no ad and prints one line for what each call does.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"AdMob initialized with app id '{appId}'");
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize SmartBanner = new AdSize("full-width");
        readonly string text;

        public AdSize(int width, int height) : this($"{width}x{height}")
        {
        }

        AdSize(string text) => this.text = text;

        public override string ToString() => text;
    }

    /// <summary>
    /// Lacks the plugin's Bottom and Center positions.
    /// </summary>
    public enum AdPosition { Top, TopLeft, TopRight, BottomLeft, BottomRight }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string name;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => name = $"AdMob banner {adUnitId} {size} {position}";

        /// <summary>
        /// Prints at once that the banner loaded, whereas the plugin requests an ad over the
        /// network and reports the result later through events.
        /// </summary>
        public void LoadAd(AdRequest request) => Console.WriteLine(name + " loaded");

        public void Show() => Console.WriteLine(name + " shown");

        public void Hide() => Console.WriteLine(name + " hidden");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Print(true, "loaded");

        public bool IsLoaded() => loaded;

        public void Show() => Print(false, "shown");

        public void Destroy() => Print(false, "destroyed");

        void Print(bool loadedNow, string what)
        {
            loaded = loadedNow;
            Console.WriteLine($"AdMob interstitial {adUnitId} {what}");
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        // Raised when the player watches a rewarded video to the end, which this stand-in never shows.
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Console.WriteLine($"AdMob rewarded video {adUnitId} loaded");
    }
}
