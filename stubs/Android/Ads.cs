// Stand-in for Google Mobile Ads (Android.Gms.Ads): there is no ad server. A load request answers
// later on the main thread: loaded for a unit id shaped ca-app-pub-<digits>/<digits>, else failed.
// Show opens the ad, and the user closes it at the next turn of the main thread.
using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.OS;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, where the SDK starts its ads library with the app id.
        /// </summary>
        public static void Initialize(Context context, string applicationCode)
        {
        }

        /// <summary>
        /// A new object each call here, where the SDK hands out one shared rewarded ad.
        /// </summary>
        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new RewardedVideoAd();
    }

    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeInvalidRequest = 1;

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }

        /// <summary>
        /// Answers on the main thread whether an ad for that unit was loaded.
        /// </summary>
        internal static void Send(string adUnitId, Action<bool> answer)
        {
            // Only the shape of the unit id decides here; the SDK asks its server and can also
            // fail for no fill or network errors.
            bool valid = adUnitId != null && Regex.IsMatch(adUnitId, @"^ca-app-pub-\d+/\d+$");
            Looper.MainLooper.Post(() => answer(valid));
        }

        internal static void Open(string adUnitId, Action closed)
        {
            Console.Error.WriteLine($"ad shown: {adUnitId}");
            Looper.MainLooper.Post(() =>
            {
                Console.Error.WriteLine($"ad closed: {adUnitId}");
                closed();
            });
        }
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }
        public bool IsLoading { get; private set; }

        public event EventHandler RewardedVideoAdLoaded;
        public event EventHandler RewardedVideoAdFailedToLoad;
        public event EventHandler RewardedVideoAdClosed;

        public void LoadAd(AdRequest request)
        {
            IsLoading = true;
            AdRequest.Send(AdUnitId, loaded =>
            {
                IsLoading = false;
                IsLoaded = loaded;
                (loaded ? RewardedVideoAdLoaded : RewardedVideoAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!IsLoaded)
            {
                return;
            }
            IsLoaded = false;
            AdRequest.Open(AdUnitId, () => RewardedVideoAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    class RewardedVideoAd : Java.Lang.Object, IRewardedVideoAd
    {
        string adUnitId;
        bool loaded;

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        public void LoadAd(string adUnitId, AdRequest request)
        {
            this.adUnitId = adUnitId;
            AdRequest.Send(adUnitId, ok =>
            {
                loaded = ok;
                if (ok)
                {
                    RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
                }
                else
                {
                    RewardedVideoAdListener?.OnRewardedVideoAdFailedToLoad(AdRequest.ErrorCodeInvalidRequest);
                }
            });
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            RewardedVideoAdListener?.OnRewardedVideoAdOpened();
            RewardedVideoAdListener?.OnRewardedVideoStarted();
            // The user always watches to the end here, so every show rewards; with the SDK a user
            // who closes the ad early gets no OnRewarded.
            AdRequest.Open(adUnitId, () =>
            {
                RewardedVideoAdListener?.OnRewardedVideoCompleted();
                RewardedVideoAdListener?.OnRewarded(new RewardItem());
                RewardedVideoAdListener?.OnRewardedVideoAdClosed();
            });
        }
    }

    class RewardItem : Java.Lang.Object, IRewardItem
    {
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
        void OnRewardedVideoCompleted();
    }

    public interface IRewardedVideoAd
    {
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        void LoadAd(string adUnitId, Ads.AdRequest request);
        void Show();
    }
}
