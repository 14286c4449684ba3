/*
 * Provides an interstitial ad to shared Xamarin.Forms code through DependencyService registration.
 * One static InterstitialAd is shared by all instances; the first constructor creates it and
 * subscribes its own handlers, and Build sets the ad unit once and starts loading. When a load
 * finishes, the loaded handler shows the ad and unsubscribes itself, so only the first load shows
 * on its own. A close or failed load raises RewardCompleted on that first instance and makes its
 * IsLoaded report true.
 */
using System;
using Android.App;
using Android.Gms.Ads;

[assembly: Xamarin.Forms.Dependency(typeof(Game3.Droid.Ads.AdmobInterstitial))]
namespace Game3.Droid.Ads
{
    public class AdmobInterstitial : IAdmobInterstitial
    {
        static InterstitialAd ad = null;
        static Game3.Ads.Interstitial interstitial = null;
        public event EventHandler RewardCompleted;
        bool bHasError = false;
        public AdmobInterstitial()
        {
            if (ad == null)
            {
                ad = new InterstitialAd(Application.Context);

                ad.RewardedVideoAdClosed += OnRewardCompleted;
                ad.RewardedVideoAdFailedToLoad += OnRewardCompleted;
                ad.RewardedVideoAdLoaded += Ad_RewardedVideoAdLoaded;
            }
        }

        void OnRewardCompleted(object sender, EventArgs e)
        {
            bHasError = true;
            RewardCompleted?.Invoke(sender, e);
        }

        void Ad_RewardedVideoAdLoaded(object sender, EventArgs e)
        {
            Show(); ad.RewardedVideoAdLoaded -= Ad_RewardedVideoAdLoaded;
        }

        public void SetThis(Game3.Ads.Interstitial interstitial)
        {
            AdmobInterstitial.interstitial = interstitial;
        }

        public void Build(string adUnit)
        {
            // A set ad unit id means Build already ran, so later calls neither change the unit nor
            // load again.
            if (ad.AdUnitId != null)
                return;
            try
            {
                ad.AdUnitId = adUnit;
                ad.RewardedVideoAdClosed += Ad_RewardedVideoAdClosed;
                LoadAd();
            }
            catch
            {
                OnRewardCompleted(this, null);
            }
        }

        void Ad_RewardedVideoAdClosed(object sender, EventArgs e)
        {
        }

        public void ReLoadAd()
        {
            if (ad?.IsLoaded == false)
            {
                if (ad?.IsLoading == false)
                {
                    LoadAd();
                }
            }
        }

        void LoadAd()
        {
            ad?.LoadAd(new AdRequest.Builder().Build());
        }

        public bool IsLoaded
        {
            get
            {
                // True once this instance has seen a close or failure, or when no ad exists;
                // otherwise the SDK's loaded state.
                return bHasError || (ad?.IsLoaded ?? true);
            }
        }

        public bool HasExternalError { get; set; }

        public void Show()
        {
            if (!BBoost.App.bClose)
            {
                if (ad?.IsLoaded ?? false)
                {
                    ad.Show();
                }
                else
                {
                    // When the ad is not ready, a load is requested instead, but only if none is
                    // loaded or already in progress.
                    ReLoadAd();
                }
            }
        }
    }
}
