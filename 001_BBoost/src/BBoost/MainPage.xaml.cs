/*
 * Drives a volume-boost screen: tap handlers toggle the boost state, start or stop a test alarm
 * through the platform IPlayAlarm service, and open a help page. The view models are created on
 * the UI thread when the page appears, and VMMainPage gets the same VMAudioManager that backs the
 * volume slider. The test handler and OnDisappearing share bInTest and the audio manager's stream
 * type, so leaving the page mid-test restores the non-test state. Handlers report errors to App
 * Center Crashes instead of rethrowing.
 */
using BBoost.Models;
using BBoost.ViewModel;
using BBoost.Views;
using Game3.Ads;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BBoost
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Static, so one Interstitial is kept for every MainPage; the two view models are per
        /// instance and stay null until LoadAudioManager runs.
        /// </summary>
        private static Interstitial interstitial = null;
        private VMAudioManager audioManager = null;
        private VMMainPage vmMainPage = null;
        public MainPage()
        {
            InitializeComponent();
            lTest.Text = "    TEST    ";
            lOn.Text = " Boost OFF ";
            lDevVol.Text = "Multimedia Volume";
            imgInfo.Source = ImageSource.FromFile("ic_help_outline_light_blue_500_48dp.png");

            tgrTest.Tapped += TgrTest_Tapped; 
            tgrHelp.Tapped += TgrHelp_TappedAsync;
            tgrOn.Tapped += TgrOn_Tapped;
        }

        /// <summary>
        /// Starts true, so the first tap turns boosting off; the label names the action the next
        /// tap takes, which is why "Boost OFF" shows while boosting is on.
        /// </summary>
        private bool bBoostOn = true;
        private void TgrOn_Tapped(object sender, EventArgs e)
        {
            try
            {
                bBoostOn = !bBoostOn;
                slAI3.IsEnabled = slAI2.IsEnabled = slAI1.IsEnabled = bBoostOn;
                if (bBoostOn)
                {
                    lOn.Text = " Boost OFF ";
                    slAI3.Opacity = slAI2.Opacity = 1.0;
                    VMMainPage.SetActionVol(BoostStatusEnum.BoostOn);
                }
                else
                {
                    lOn.Text = " Boost ON ";
                    slAI3.Opacity = slAI2.Opacity = 0.5;
                    VMMainPage.SetActionVol(BoostStatusEnum.BoostOff);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Set and cleared by TgrTest_Tapped, and cleared by OnDisappearing when it stops a playing
        /// alarm.
        /// </summary>
        private bool bInTest = false;
        private void TgrTest_Tapped(object sender, EventArgs e)
        {
            try
            {
                var alarm = DependencyService.Get<IPlayAlarm>();
                audioManager.Volume = audioManager.Volume; //force Set Audio Manager
                // Stopping returns to stream type 3 with the "Multimedia Volume" label; starting
                // switches to stream type 2 with "Alarm Volume", so the slider follows the stream
                // under test.
                if (bInTest)
                {
                    bInTest = false;                    
                    lTest.Text = "    TEST    ";
                    lDevVol.Text = "Multimedia Volume";
                    audioManager.StreamType = 3;
                    alarm.StopAlarm();
                }
                else
                {
                    bInTest = true;
                    lTest.Text = "    STOP    ";
                    lDevVol.Text = "Alarm Volume";
                    audioManager.StreamType = 2;
                    alarm.PlayAlarm();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Only a message containing "disturb", in any case, gets a visible alert; any
                // other failure is only tracked.
                if (ex.Message != null && ex.Message.ToLower().Contains("disturb"))
                {
                    DisplayAlert("Error", "The device is into 'Do Not Disturb state'.", "OK");
                }
            }
        }

        private async void TgrHelp_TappedAsync(object sender, EventArgs e)
        {
            // Disabling the image keeps a second tap from pushing another HelpPage while this push
            // is running; it is enabled again once the push finishes or fails.
            imgInfo.IsEnabled = false;
            try
            {
                await Navigation.PushModalAsync(new HelpPage());
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            imgInfo.IsEnabled = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on the UI thread, which the binding contexts need; the null checks guard the
            // repeated calls that OnAppearing brings; the interstitial is shared by every MainPage.
            Device.BeginInvokeOnMainThread(async () => { await LoadAudioManager(); });
        }

        private async Task LoadAudioManager()
        {
            try
            {
                if (interstitial == null)
                {
                    interstitial = new Interstitial();
                }
                if (audioManager == null)
                {
                    audioManager = new VMAudioManager(3);
                    slVol.BindingContext = audioManager;
                }
                if(vmMainPage == null)
                {
                    vmMainPage = new VMMainPage();
                    slAI3.BindingContext = vmMainPage;
                    slAI2.BindingContext = vmMainPage;
                    slAI1.BindingContext = vmMainPage;
                    
                    vmMainPage.VolAudioManager = audioManager;
                    vmMainPage.CanDoFT = true;
                }
            }
            catch (Exception ex)
            {
                // Setup failure is fatal: App.bClose is set, PageInfo is shown for five seconds,
                // then the process is killed.
                App.bClose = true;
                await Navigation.PushModalAsync(new PageInfo());
                Crashes.TrackError(ex);
                await Task.Delay(5000);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Before a rating is recorded, returning true consumes the back press and the rating
            // prompt is shown instead of leaving.
            if (TakePictTest.Tools.Settings.Rated)
                return base.OnBackButtonPressed();

            Device.BeginInvokeOnMainThread(async () => {
                if ( await DisplayAlert("AI Volume Booster", "If you like our application, please reward us with a 5 star rating. This supports the future development of the application.", "Yes", "Cancel"))
                {
                    Ratings.RateIt("AIVolumeBooster");
                }
                // Set whatever the answer, so the prompt appears at most once and the next back
                // press goes to the base handler.
                TakePictTest.Tools.Settings.Rated = true;
            });
            return true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            var alarm = DependencyService.Get<IPlayAlarm>();
            // Does the same resets as the stop branch of TgrTest_Tapped, so the page reappears
            // untested.
            if (alarm.IsPlaying)
            {
                alarm.StopAlarm();
                audioManager.StreamType = 3;
                audioManager.Volume = audioManager.Volume; //force Set Audio Manager
                lTest.Text = "    TEST    ";
                lDevVol.Text = "Multimedia Volume";
                bInTest = false;
            }
        }
    }
}
