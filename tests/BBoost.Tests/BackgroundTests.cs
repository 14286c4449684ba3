using System;
using System.Threading;
using Android.Media.Audiofx;
using Android.OS;
using BBoost.Droid.Models;
using BBoost.Models;
using CrashAndAnalyticsTestApp.Droid.Utilities;
using Xunit;

namespace BBoost.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection at the same time, so the static looper, audio
    /// engines and app context are not shared between parallel tests.
    /// </summary>
    [Collection("stand-in")]
    public class BackgroundTests
    {
        [Fact]
        public void A_crash_is_logged_with_its_stack_trace_thread_and_time_at_the_next_start()
        {
            // The crash gesture saves the exception in this run's data folder. Handing that folder
            // to a second run with no gestures makes its start load the report.
            var crashed = Phone.Run("crash");

            string log = Phone.Run("", crashed.DataFolder).Log;
            // The app must be asked whether to process the report before it logs the trace. The
            // check trace > asked also proves that the trace was found.
            int asked = log.IndexOf("Info BBoost: Determining whether to process error report");
            int trace = log.IndexOf("Info BBoost: System.Exception: shell-induced crash");
            Assert.True(asked >= 0 && trace > asked, log);
            // The thread name of the crashed main thread comes from the report's Android details.
            Assert.Contains("Info androidDetails: main", log);
            Assert.Contains("Info appErrorTimes: ", log);
        }

        [Fact]
        public void Rewarded_video_shows_once_loaded_loads_another_after_close_and_fails_with_a_bad_unit()
        {
            var context = StandIn.Start();
            // The looper is prepared so that callbacks the ad classes post can run when
            // RunUntilIdle is called.
            Looper.MainLooper.Prepare();
            var listener = new RewardedVideoAdListener(context);
            int rewards = 0;
            listener.RewardedEvent += (sender, e) => rewards++;
            var manager = new RewardedVideoManager(context, "ca-app-pub-0000000000000000~0000000000", "ca-app-pub-0000000000000000/0000000000", listener);

            manager.LoadAdInNewThread();
            Looper.MainLooper.RunUntilIdle();
            // Gives the load started on another thread time to finish before ShowAd expects a
            // loaded ad.
            Thread.Sleep(1500);
            Assert.True(manager.ShowAd());
            Assert.True(Wait(manager.ShowAdAsync()));
            Looper.MainLooper.RunUntilIdle();
            // One reward for ShowAd and one for ShowAdAsync.
            Assert.Equal(2, rewards);

            var failed = new RewardedVideoAdListener(context);
            var failing = new RewardedVideoManager(context, "ca-app-pub-0000000000000000~0000000000", "unit", failed);
            failing.LoadAd();
            // "unit" is not a valid ad unit, so the load fails and the show reports false.
            Assert.False(Wait(failing.ShowAdAsync()));
            // Reuses the listener that saw the failure, with a valid unit, to show that it still
            // works.
            var retry = new RewardedVideoManager(context, "ca-app-pub-0000000000000000~0000000000", "ca-app-pub-0000000000000000/0000000000", failed);
            retry.LoadAd();
            Assert.True(Wait(retry.ShowAdAsync()));

            Assert.Throws<ArgumentException>(() => new RewardedVideoManager(context, "app", " ", listener));
            Assert.Throws<ArgumentException>(() => new RewardedVideoManager(context, "", "unit", listener));
        }

        [Fact]
        public void Virtualizer_sets_the_output_mix_mode_and_strength()
        {
            var virtualizer = new VirtualizerDroid();

            virtualizer.VMode = BBoost.Models.VirtualizationMode.Binaural;
            virtualizer.StrengthPercent = 0.25;

            var engine = AudioEffect.Engines[(typeof(Virtualizer), 0)];
            // A StrengthPercent of 0.25 becomes strength 250, on a 0 to 1000 scale.
            Assert.Equal((short)250, engine["strength"]);
            Assert.Equal(global::Android.Media.Audiofx.VirtualizationMode.Binaural, engine["mode"]);
        }

        /// <summary>
        /// Keeps running the main looper until the task completes, because the task can only finish
        /// through callbacks posted there.
        /// </summary>
        static bool Wait(System.Threading.Tasks.Task<bool> task)
        {
            while (!task.IsCompleted)
            {
                Looper.MainLooper.RunUntilIdle();
            }
            return task.Result;
        }
    }
}
