/*
 * A help screen for the app: it fills a set of labels with explanatory text, loads two images
 * embedded in the assembly and shows a version string taken from a platform service. The back
 * button closes the page by popping it from the modal navigation stack. If that fails, it sets the
 * shared App.bClose flag, reports the error to App Center and shows an apology before trying once
 * more. Image heights are recomputed from the page width every time layout assigns a size.
 */
using System;
using BBoost.Models;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace BBoost
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        /// <summary>
        /// All setup happens in the constructor, so the text, images and version are fixed when the
        /// page is created and are not refreshed if it is shown again.
        /// </summary>
        public HelpPage()
        {
            // Must run first: it builds the XAML-declared controls (btnBack, img1, l0 and the
            // rest), and touching them before this call would throw a NullReferenceException.
            InitializeComponent();

            // The async lambda is an event handler, so an exception it did not catch would escape
            // to the UI thread; the try/catch keeps a failed pop from going unreported.
            btnBack.Clicked += async (sender, e) =>
            {
                try
                {
                    await Navigation.PopModalAsync();
                }
                catch (Exception ex)
                {
                    // Set before the alert is shown, so the shared flag already reads true while
                    // the dialog is waiting for the user.
                    App.bClose = true;
                    // Reports the caught exception to App Center as a handled error instead of
                    // letting the app crash.
                    Crashes.TrackError(ex);
                    await DisplayAlert("We are really sorry.", "We have tried all the options, but your device does not cover the minimum requirements to work with our application.", "OK");
                    // Runs after the alert is dismissed and pops the modal a second time; if this
                    // call throws too, the error is only reported.
                    try
                    {
                        await Navigation.PopModalAsync();
                    }
                    catch (Exception ex2)
                    {
                        Crashes.TrackError(ex2);
                    }
                }
            };
            // FromResource looks the image up by the assembly's manifest resource name, so the
            // string must match that name exactly, including the spaces in the second one.
            img1.Source = ImageSource.FromResource("BBoost.Images.Fourier_transformation.gif");
            img2.Source = ImageSource.FromResource("BBoost.Images.595x190-Clipping_waveform - 3.png");

            // Environment.NewLine inside a label's text produces line breaks, which is how the
            // paragraphs are separated within a single label; the @ prefix applies only to the
            // first literal of each concatenation.
            l0.Text = @"Disclaimer: This application can not damage your device!" + Environment.NewLine +
                "For security reason, the application does not use your device's microphone. It does not record ambient noise and does not collect personal information about the user." + Environment.NewLine;
	     

            l1.Text = "Make sure you are not in 'DO NOT DISTURB' mode !!!" + Environment.NewLine + "Many devices do not use the full capacity of their built-in speakers. That's why we decided to modify the signal being "
                + "sent to them using Artificial Intelligence. The AI tries to boost the sound of your device by manipulating the shape and amplitude of the audio signal. We use two different algorithms to modify the audio signal. "
                + "Different devices will get different results even on the same device models because each audio source has different parameters. You can determine to what extent you will use each of them so that the reproduced sound satisfies you.";

            l11.Text = @"One of the algorithms uses a ‘Fast Fourier transform’ to determine the base shape of the signal. "
                + "The AI analyzes and increases the individual components of the signal to increase its power and density as much as possible.";
            l2.Text = @"In the first frames of the animation, a function f (in red) is resolved into Fourier series: a linear combination of sines and cosines (in blue). "
                + "The component frequencies of these sines and cosines spread across the frequency spectrum, are represented as peaks in the frequency domain (actually Dirac delta functions, shown in the last frames of the animation). "
                + "The frequency domain representation of the function, f-hat (in blue), is the collection of these peaks at the frequencies that appear in this resolution of the function. "
                + "In other words, the original function can be thought of as being 'amplitude given time', "
                + "and the Fourier transform of the function is 'amplitude given frequency'. "
                + "Shown here, a simple 6-component approximation of the square wave is decomposed (exactly, for simplicity) into 6 sine waves. "
                + "These component frequencies show as very sharp peaks in the frequency domain of the function, shown as the blue graph.";

            l21.Text = Environment.NewLine + "The other algorithm increases the amplitude of the signal so much so that it can deliver non-linear distortions. They will let the speakers get maximum power. The AI tries to compensate for these nonlinear distortions as much as possible.";
            l30.Text = @"Waveform plot showing the different types of clipping. Clipping is a non-linear process that produces frequencies not originally present in the audio signal. 'Soft clipping' gradually flattens the peaks of a signal which creates a number of higher harmonics which share a harmonic relationship with the original tone. 'Hard clipping' flattens peaks abruptly, resulting in higher power in higher harmonics. As clipping increases a tone input progressively begins to resemble a square wave, which has odd number harmonics. This is generally described as sounding 'harsh'.";

	    l3.Text = Environment.NewLine + "We will keep working on refining the algorithms in order to increase the sound quality of your device’s speakers. In the upcoming weeks/months we will add other algorithms to increase the level and volume of the sound. At this point the program is free. If you want it to stay this way, it will be a good idea to pay more attention to the ads that appear on the app. We will try to release a new version at least once a week.";

            l31.Text = "Our program achieves excellent results with the application SoundCloud, which enables you to discover, stream, and share a constantly expanding mix of free music. It also produces good results with most of the built-in sound reproduction programs. For apps such as Play Music or Samsung Music, you will get minimal results because they work directly with device hardware. However, we are working on ways to improve the sound reproduced by them. Check out our new versions regularly to see how the program is enriched.";
            l32.Text = "You can also use the app to enhance the sound of your headphones or other external speakers." + Environment.NewLine + "After version 3.0 AI accumulates a larger volume of data than before. The longer you use the app, the sound is getting better." + Environment.NewLine + "After version 4.0 we added a third experimental AI algorithm.";
            // Returns the platform implementation registered for IVersion, or null when none is
            // registered.
            IVersion version = DependencyService.Get<IVersion>();
            // With no implementation, the null-conditional gives null, which string concatenation
            // treats as empty, so the label shows just "Version: ".
            lVersion.Text = "Version: " + version?.Version;
        }

        /// <summary>
        /// Called on every layout pass with the size given to the page, so rotation or resizing
        /// updates the image heights.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base call must stay so the page still lays out its content normally.
            base.OnSizeAllocated(width, height);
            // Height follows width so the image keeps a fixed shape: a 400-unit-wide page gives
            // img1 a height of 320.
            img1.HeightRequest = width*0.8;
            // Same width scaling with a flatter ratio: at a width of 400, img2 gets a height of
            // 128.
            img2.HeightRequest = width*0.32;
        }
    }
}
