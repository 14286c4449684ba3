/*
 * Receives rewarded video ad callbacks from the Google Mobile Ads SDK and turns them into state
 * flags and .NET events. A finished load sets IsRewardedVideoLoaded, opening the ad clears it, and
 * a failed load sets HasRewardedVideoFailedToLoad, so a caller can poll both flags to learn how a
 * load ended. A granted reward is raised as RewardedEvent with the reward item, and closing the ad
 * raises RewardedVideoAdClosedEvent. Extending the SDK listener interface lets the same object be
 * handed straight to the ad.
 */
using System;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;

namespace CrashAndAnalyticsTestApp.Droid.Utilities
{
    internal interface IRewardedVideoAdListenerEnhanced : IRewardedVideoAdListener
    {
        bool HasRewardedVideoFailedToLoad { get; set; }
        bool IsRewardedVideoLoaded { get; }

        event EventHandler<RewardEventArgs> RewardedEvent;
        event EventHandler<EventArgs> RewardedVideoAdClosedEvent;
    }

    /// <summary>
    /// Derives from Java.Lang.Object so the Java side of the SDK can hold this object and call it
    /// as a listener.
    /// </summary>
    internal class RewardedVideoAdListener : Java.Lang.Object, IRewardedVideoAdListenerEnhanced
    {
        private readonly Context Context;
        public bool IsRewardedVideoLoaded { get; private set; }
        /// <summary>
        /// Set by a failed load; the manager resets it when it starts the next load.
        /// </summary>
        public bool HasRewardedVideoFailedToLoad { get; set; }
        public event EventHandler<RewardEventArgs> RewardedEvent;
        public event EventHandler<EventArgs> RewardedVideoAdClosedEvent;

        public RewardedVideoAdListener() { }

        public RewardedVideoAdListener(Context context) : this()
        {
            Context = context;
        }

        public void OnRewarded(IRewardItem reward)
        {
            RewardedEvent?.Invoke(this, new RewardEventArgs(reward));
        }

        public void OnRewardedVideoAdLoaded()
        {
            // Cleared once the ad has been shown, until the next load.
            IsRewardedVideoLoaded = true;
        }

        public void OnRewardedVideoAdClosed()
        {
            RewardedVideoAdClosedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
            HasRewardedVideoFailedToLoad = true;
        }

        public void OnRewardedVideoAdLeftApplication()
        {

        }

        public void OnRewardedVideoAdOpened()
        {
            // Once opened, the ad is used up, so a poll started after this waits for the next
            // load.
            IsRewardedVideoLoaded = false;
        }

        public void OnRewardedVideoStarted()
        {

        }

        public void OnRewardedVideoCompleted()
        {
        }
    }

    /// <summary>
    /// Carries the reward item from OnRewarded to RewardedEvent subscribers.
    /// </summary>
    public class RewardEventArgs : EventArgs
    {
        public IRewardItem RewardItem { get; set; }

        public RewardEventArgs() { }

        public RewardEventArgs(IRewardItem RewardItem) : this()
        {
            this.RewardItem = RewardItem;
        }
    }
}
