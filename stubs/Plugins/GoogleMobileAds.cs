// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), all of it but
// AdFailedToLoadEventArgs, which src/ defines. No ad network is reached: loading marks an ad as
// loaded, showing records a showing that a test can read, and nothing pays, unlocks or grants
// anything. The rewarded video's reward event is raised only when the host or a test calls
// GiveReward, as the ad network would after a watched video. AdsRecorder.Reset() clears every
// record.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
    }

    public class AdSize
    {
        public static AdSize Banner { get { return new AdSize(); } }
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

    /// <summary>
    /// Records every call made on any banner, in order: "LoadAd", "Show", "Hide", "Destroy".
    /// </summary>
    public class BannerView
    {
        public static List<string> Log = new List<string>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request) { Log.Add("LoadAd"); }
        public void Show() { Log.Add("Show"); }
        public void Hide() { Log.Add("Hide"); }
        public void Destroy() { Log.Add("Destroy"); }

        public static void Reset()
        {
            Log.Clear();
        }
    }

    /// <summary>
    /// Loaded after LoadAd; Show on a loaded ad counts one showing in Shown and uses the ad up.
    /// </summary>
    public class InterstitialAd
    {
        public static int Shown = 0;

        private bool mbLoaded = false;
        private bool mbDestroyed = false;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (!mbDestroyed)
            {
                mbLoaded = true;
            }
        }

        public bool IsLoaded()
        {
            return mbLoaded;
        }

        public void Show()
        {
            if (mbLoaded)
            {
                Shown++;
                mbLoaded = false;
            }
        }

        public void Destroy()
        {
            mbDestroyed = true;
            mbLoaded = false;
        }

        public static void Reset()
        {
            Shown = 0;
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// The one rewarded video: loaded after LoadAd; Show on a loaded video counts one showing in
    /// Shown and uses it up. It grants nothing by itself: GiveReward raises OnAdRewarded.
    /// </summary>
    public class RewardBasedVideoAd
    {
        public static int Shown = 0;

        private static RewardBasedVideoAd mInstance;

        private bool mbLoaded = false;

        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new RewardBasedVideoAd();
                }
                return mInstance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            mbLoaded = true;
        }

        public bool IsLoaded()
        {
            return mbLoaded;
        }

        public void Show()
        {
            if (mbLoaded)
            {
                Shown++;
                mbLoaded = false;
            }
        }

        /// <summary>
        /// Host/test-facing: raises OnAdRewarded as the ad network would after a watched video.
        /// </summary>
        public void GiveReward(string type, double amount)
        {
            EventHandler<Reward> handler = OnAdRewarded;
            if (handler != null)
            {
                handler(this, new Reward { Type = type, Amount = amount });
            }
        }

        /// <summary>
        /// Forgets the instance (and so its subscribers and loaded state) and the count.
        /// </summary>
        public static void Reset()
        {
            Shown = 0;
            mInstance = null;
        }
    }

    /// <summary>
    /// Host/test-facing: clears every record of the ad stand-ins.
    /// </summary>
    public static class AdsRecorder
    {
        public static void Reset()
        {
            BannerView.Reset();
            InterstitialAd.Reset();
            RewardBasedVideoAd.Reset();
        }
    }
}
