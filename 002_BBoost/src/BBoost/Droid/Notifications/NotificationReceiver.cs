/*
 * Receives the notification button broadcasts and records the chosen boost state in a static field
 * that NotificationManagement.BoostText reads. It then passes that state to
 * VMMainPage.SetActionVol.
 */
using Android.App;
using Android.Content;
using BBoost.ViewModel;
using Microsoft.AppCenter.Crashes;
using System;

namespace BBoost.Droid.Notifications
{
    /// <summary>
    /// Not exported, so only broadcasts sent from within the app reach it.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class NotificationReceiver : BroadcastReceiver
    {
        public static BoostStatusEnum BoostStatus = BoostStatusEnum.SoundOff;

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                String action = intent.Action;
                // An unknown action keeps the previous status, and that status is still passed on
                // below.
                if (action == NotificationManagement.SoundOFF)
                {
                    BoostStatus = BoostStatusEnum.SoundOff;
                }
                else if (action == NotificationManagement.BoostOFF)
                {
                    BoostStatus = BoostStatusEnum.BoostOff;
                }
                else if (action == NotificationManagement.BoostON)
                {
                    BoostStatus = BoostStatusEnum.BoostOn;
                }
                VMMainPage.SetActionVol(BoostStatus);
            }
            catch (Exception ex)
            {
                // Errors are reported rather than thrown, so a failing volume change does not
                // escape OnReceive.
                Crashes.TrackError(ex);
            }
        }
    }
}
