/*
 * Drives a scripted phone through taps, slides, knob touches and notification actions, then checks
 * the text it reports after a chosen step. Steps are counted from 1 in script order, so adding or
 * removing a step shifts every later After index.
 */
using Xunit;

namespace BBoost.Tests
{
    public class SwitchTests
    {
        [Fact]
        public void Test_plays_the_alarm_while_the_slider_drives_the_ring_stream_until_tapped_again_or_the_page_is_left()
        {
            // While the alarm plays, the 0.5 slide is expected on Ring (4 of 7) with Music left at
            // 5 of 15; after the stop tap, the 0.2 slide lands on Music as 3 of 15.
            var phone = Phone.Run("tap tgrTest; slide slVol 0.5; tap tgrTest; slide slVol 0.2; tap tgrTest; tap tgrHelp");

            Assert.Contains("ringtone playing content://settings/system/alarm_alert", phone.After(1));
            Assert.Contains("label lTest \"    STOP    \"", phone.After(1));
            Assert.Contains("label lDevVol \"Alarm Volume\"", phone.After(1));
            Assert.Contains("volume Music 5/15, Ring 4/7", phone.After(2));
            Assert.DoesNotContain("ringtone playing", phone.After(3));
            Assert.Contains("label lTest \"    TEST    \"", phone.After(3));
            Assert.Contains("volume Music 3/15, Ring 4/7", phone.After(4));
            // The third tap restarts the alarm, and leaving through tgrHelp must stop it.
            Assert.Contains("ringtone playing", phone.After(5));
            Assert.DoesNotContain("ringtone playing", phone.After(6));
        }

        [Fact]
        public void Boost_switch_disables_and_parks_the_controls_then_restores_them()
        {
            // The knob touch and slide set values first, so the second tap shows them coming back
            // (gain 4566, strength 400), not just the label.
            var phone = Phone.Run("touch slAI1 330 10; slide slAI3 0.5; tap tgrOn; tap tgrOn");

            string off = phone.After(3);
            Assert.Contains("label lOn \" Boost ON \"", off);
            Assert.Contains("knob slAI1 percent 0 rotation 0", off);
            Assert.Matches("slider slAI3 0.001 .* disabled dimmed 0.5", off);
            Assert.Contains("LoudnessEnhancer: enabled False, target gain 9", off);
            Assert.Contains("BassBoost: enabled False, strength 0", off);
            string on = phone.After(4);
            Assert.Contains("label lOn \" Boost OFF \"", on);
            Assert.Contains("target gain 4566", on);
            Assert.Contains("BassBoost: enabled True, strength 400", on);
            Assert.DoesNotContain("disabled", on);
        }

        [Fact]
        public void Notification_actions_mute_park_and_restore_keeping_what_the_first_mute_saved()
        {
            var phone = Phone.Run("slide slAI2 0.5; slide slVol 0.8; notification Sound Off; notification Sound Off; notification On; notification Off");

            Assert.Contains("volume Music 0/15", phone.After(3));
            Assert.Contains("levels -897 -897 -897 -897 -897", phone.After(4));
            string on = phone.After(5);
            // 12 of 15 is the 0.8 slide; the second Sound Off finds Music at 0, yet On still
            // restores 12, so the first mute's saved volume must survive.
            Assert.Contains("volume Music 12/15", on);
            Assert.Contains("slider slAI2 0.5 ", on);
            Assert.Contains("levels 300 300 300 300 300", on);
            Assert.Contains("LoudnessEnhancer: enabled False", on);
            string off = phone.After(6);
            Assert.Contains("volume Music 12/15", off);
            Assert.Contains("slider slAI2 0.001 ", off);
        }
    }
}
