/*
 * Checks value rules in-process: how volumes and equalizer levels are clamped, and when a stream
 * volume is left unsent.
 */
using System;
using System.IO;
using System.Linq;
using AudioApp.Utilities;
using BBoost.Droid.Utilities;
using BBoost.ViewModel;
using Xunit;
using Stream = Android.Media.Stream;

namespace BBoost.Tests
{
    [Collection("stand-in")]
    public class RuleTests
    {
        [Fact]
        public void Volumes_are_kept_within_the_0_001_floor_and_100()
        {
            StandIn.Start();
            var page = new VMMainPage();

            page.Volume = -3;
            // -3 is raised to the 0.001 floor.
            Assert.Equal(0.001, page.Volume);
            page.Volume = 250;
            Assert.Equal(100, page.Volume);
        }

        [Fact]
        public void Equalizer_band_levels_stay_within_the_device_range()
        {
            var equalizer = new EqualizerWrapper();

            equalizer.SetBandsToPercentage(2);
            // A percentage of 2 would go past the top, so each of the five bands is held at 1500.
            Assert.All(Enumerable.Range(0, 5), band => Assert.Equal((short)1500, equalizer.GetBandLevel((short)band)));
        }

        [Fact]
        public void A_volume_among_the_last_two_sent_that_the_device_still_has_is_not_sent_again()
        {
            StandIn.Start();
            var ring = new VMAudioManager((int)Stream.Ring);
            var log = new StringWriter();
            TextWriter error = Console.Error;
            // The volume panel logs to standard error, so it is captured here. The finally block
            // restores it for the other tests.
            Console.SetError(log);
            try
            {
                ring.Volume = 3 / 7d;
                ring.Volume = 1;
                // The device is set to step 3 directly. The next 3/7 is one of the last two values
                // sent and the device still has it, so only two Ring lines are logged.
                AudioManagerWrapper.AManager.SetStreamVolume(Stream.Ring, 3, 0);
                ring.Volume = 3 / 7d;
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.Equal(new[] { "volume panel: Ring 3/7", "volume panel: Ring 7/7" }, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(l => l.Contains("Ring")));
        }
    }
}
