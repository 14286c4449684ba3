/*
 * Wraps the SDK's rewarded video ad: it initializes the SDK with the app id, attaches the given
 * listener, and loads and shows ads for one ad unit. Readiness is learned by polling the
 * listener's flags once a second until a load succeeds or fails. Closing an ad calls
 * LoadAdInNewThread, which starts the next load and records in the background whether it finished,
 * so the synchronous ShowAd can check that record without waiting. ShowAdAsync instead waits on
 * the current load itself.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;

namespace CrashAndAnalyticsTestApp.Droid.Utilities
{
    internal interface IRewardedVideoManager
    {
        Task<bool> ShowAdAsync();
        void LoadAd();
        void LoadAd(string testDeviceId);
    }

    internal class RewardedVideoManager
    {
        private IRewardedVideoAd _rewardedVideoAd;
        private readonly IRewardedVideoAdListener _rewardedVideoAdListener;
        private readonly string _appUnitId;
        private readonly string _adUnitId;
        private bool _isRewardedVideoReadyToShow;

        public RewardedVideoManager(Context context, string appUnitId, string adUnitId, IRewardedVideoAdListenerEnhanced rewardedVideoAdListener)
        {
            if (string.IsNullOrWhiteSpace(adUnitId)) throw new ArgumentException("message", nameof(adUnitId));
            if (string.IsNullOrWhiteSpace(appUnitId)) throw new ArgumentException("message", nameof(appUnitId));
            _adUnitId = adUnitId;
            _appUnitId = appUnitId;
            _rewardedVideoAdListener = rewardedVideoAdListener;
            _rewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(context);
            InitializeAds(context);

            // The ready flag starts false and only LoadAdInNewThread sets it, so ShowAd returns
            // false until that method has run, here after a close or by a caller, and its load has
            // finished.
            rewardedVideoAdListener.RewardedVideoAdClosedEvent += (sender, e) => LoadAdInNewThread();
        }

        public void LoadAdInNewThread()
        {
            _isRewardedVideoReadyToShow = false;
            LoadAd();
            // The flag stays false while the poll runs, then becomes true on a successful load or
            // stays false on a failure.
            Task.Run(async () => _isRewardedVideoReadyToShow = await HasRewardedVideoLoadedSuccessfullyAsync());
        }

        public bool ShowAd()
        {
            if (_isRewardedVideoReadyToShow)
            {
                _rewardedVideoAd.Show();
                return true;
            }
            return false;
        }

        public void LoadAd()
        {
            // Resets the failure flag before the request so a failure left from an earlier load
            // does not end the next poll at once; any exception from the request is swallowed.
            try
            {
                ((IRewardedVideoAdListenerEnhanced)_rewardedVideoAdListener).HasRewardedVideoFailedToLoad = false;
                _rewardedVideoAd.LoadAd(_adUnitId, new AdRequest.Builder().Build());
            }
            catch
            {
                // ignored
            }
        }

        public async Task<bool> ShowAdAsync()
        {
            if (await HasRewardedVideoLoadedSuccessfullyAsync())
            {
                _rewardedVideoAd.Show();
                return true;
            }
            return false;
        }

        private async Task<bool> HasRewardedVideoLoadedSuccessfullyAsync()
        {
            // There is no timeout: the task ends only when one flag is set. Example: a load
            // finishing 2.5 s in is seen on the check at about 3 s, which returns true.
            while (!((IRewardedVideoAdListenerEnhanced)_rewardedVideoAdListener).IsRewardedVideoLoaded)
            {
                await Task.Delay(1000);
                if (((IRewardedVideoAdListenerEnhanced)_rewardedVideoAdListener).HasRewardedVideoFailedToLoad)
                {
                    return false;
                }
            }
            return true;
        }
        private void InitializeAds(Context context)
        {
            // The listener is attached right after the instance is obtained, so callbacks from the
            // first load reach it.
            MobileAds.Initialize(context, _appUnitId);
            _rewardedVideoAd.RewardedVideoAdListener = _rewardedVideoAdListener;
        }
    }
}
