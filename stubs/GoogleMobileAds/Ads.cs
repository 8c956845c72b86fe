// Stand-in for AdMob (GoogleMobileAds.Api): a banner and interstitials that load at once; the viewer
// closes an interstitial as soon as it shows.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { BottomLeft }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            // In this stub loading never fails and OnAdLoaded fires synchronously inside LoadAd,
            // while AdMob loads over the network and raises the event later.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("[AdMob] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[AdMob] banner hidden");
        }

        /// <summary>
        /// The position is ignored here, whereas AdMob moves the banner to it.
        /// </summary>
        public void SetPosition(AdPosition position)
        {
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("[AdMob] interstitial shown, then closed");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
