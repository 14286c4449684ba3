/*
 * Launch activity that sets up ads, a notification, audio services and Xamarin.Forms. It loads App
 * straight away if an earlier activity in this process already did, and otherwise waits until the
 * interstitial completes or a five-second timer fires. Most setup steps sit in their own try
 * block, so a failure is reported to App Center and the next step still runs. Disposing the
 * activity stops any alarm played through PlayAlarmDroid.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Media;
using Android.OS;
using Android.Runtime;

using AudioApp.Utilities;
using BBoost.Droid.Notifications;
using BBoost.Droid.Utilities;

using FFImageLoading.Forms.Platform;

using Game3.Droid.Ads;


using Microsoft.AppCenter.Crashes;

using static Android.Views.View;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Android.Media.Audiofx;

namespace BBoost.Droid
{
    /// <summary>
    /// Screen size and orientation changes are handled without recreating the activity, and
    /// SingleTop reuses an instance already at the top of the stack.
    /// </summary>
    [Activity(Label = "AI Volume Booster", Icon = "@drawable/icon350", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : FormsAppCompatActivity
    {
        AdmobInterstitial interstitial;

        /// <summary>
        /// Static, so it persists across activity instances; the app page is loaded once the
        /// advert finishes, or after five seconds at the latest.
        /// </summary>
        public static bool bAppMustLoad = false;
        /// <summary>
        /// Per instance, unlike bAppMustLoad, so each new activity starts unloaded.
        /// </summary>
        bool bAppLoaded = false;

        /// <summary>
        /// Read once at type initialization, and the null-conditional chain yields null if the
        /// context or package manager is null.
        /// </summary>
        public static string APP_VERSION = global::Android.App.Application.Context?.PackageManager?.GetPackageInfo(global::Android.App.Application.Context?.PackageName, 0)?.VersionName;
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                MobileAds.Initialize(ApplicationContext, "ca-app-pub-0000000000000000~0000000000");

                interstitial = new AdmobInterstitial();
                interstitial.Build("ca-app-pub-0000000000000000/0000000000");
                // The main page is loaded from this callback, or after five seconds if the advert
                // has not completed by then.
                interstitial.RewardCompleted += Interstitial_RewardCompleted;

                // The static context is handed to PlayAlarmDroid before Forms and App are started.
                BBoost.Droid.Models.PlayAlarmDroid.ApplicationContext = ApplicationContext;

                BBoost.Droid.Models.AppVersion appVersion = new BBoost.Droid.Models.AppVersion();
                appVersion.Version = APP_VERSION;

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            //Add Notification
            try
            {
                // A notification is created and shown on every OnCreate.
                NotificationManagement notificationManagement = new NotificationManagement((NotificationManager)GetSystemService(NotificationService), this);
                notificationManagement.CreateNotification(); 
                notificationManagement.ShowNotification();
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }

            try
            {
                // Stored statically before App is created, so shared code can reach the audio and
                // routing services.
                AudioManagerWrapper.AManager = (AudioManager)GetSystemService(AudioService);
                AudioManagerWrapper.MRouter = (MediaRouter)GetSystemService(MediaRouterService);

                CachedImageRenderer.Init(true);

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }


            // Switches from the splash theme to the main theme before base.OnCreate builds the
            // window.
            SetTheme(Resource.Style.MainTheme);

            base.OnCreate(bundle);

            try
            {
                // Flags must be set before Forms.Init, and a failure here is ignored without being
                // reported.
                Xamarin.Forms.Forms.SetFlags(new string[] { "FastRenderers_Experimental" });
            }
            catch
            {

            }

            try
            {
                Xamarin.Forms.Forms.Init(this, bundle);
                // When bAppMustLoad is already true, the advert wait is skipped. Otherwise the
                // timer callback returns false, so it fires once, and the load guard keeps App
                // from loading twice.
                if (bAppMustLoad)
                    LoadApplication(new App());
                else
                    Device.StartTimer(TimeSpan.FromSeconds(5), () => { Interstitial_RewardCompleted(this, EventArgs.Empty); return false; });

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

        }

        private void Interstitial_RewardCompleted(object sender, EventArgs e)
        {
            // Marks the app as loadable, so an activity created again skips the advert wait; the
            // advert or the timer, whichever comes second, finds this activity loaded.
            if (bAppLoaded)
                return;
            bAppLoaded = bAppMustLoad = true;
            LoadApplication(new App());

            // Reapplies the main theme after App is loaded.
            SetTheme(Resource.Style.MainTheme);

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Runs after base disposal, each time the activity is disposed.
            BBoost.Droid.Models.PlayAlarmDroid.SStopAlarm();

        }


    }
}
