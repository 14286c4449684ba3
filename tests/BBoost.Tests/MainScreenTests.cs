/*
 * Runs gestures on the main screen and checks the knob, the sliders and the audio state that the
 * device prints after each one.
 */
using Xunit;

namespace BBoost.Tests
{
    public class MainScreenTests
    {
        [Fact]
        public void Knob_touch_sets_the_enhancer_gain_ignores_touches_below_its_arc_and_is_kept_for_the_next_start()
        {
            // Touch coordinates are relative to the knob's view. The point at y 500 lies below the
            // arc, so After(2) must show the same values as After(1).
            var phone = Phone.Run("touch slAI1 330 10; touch slAI1 330 500");

            Assert.Contains("knob slAI1 percent 0.507 rotation 138", phone.After(1));
            Assert.Contains("LoudnessEnhancer: enabled True, target gain 4566", phone.After(1));
            Assert.Contains("knob slAI1 percent 0.507 rotation 138", phone.After(2));
            Assert.Contains("target gain 4566", phone.After(2));
            // A new run on the same data folder shows the kept knob value at launch.
            Assert.Contains("knob slAI1 percent 0.507", Phone.Run("", phone.DataFolder).After(0));
        }

        [Fact]
        public void Sample_II_sets_every_equalizer_band()
        {
            var phone = Phone.Run("slide slAI2 0.5");

            Assert.Contains("Equalizer: enabled True, levels 300 300 300 300 300", phone.After(1));
            Assert.Contains("slider slAI2 0.5 ", phone.After(1));
        }

        [Fact]
        public void Sample_III_sets_the_bass_boost_strength_and_disables_it_at_the_floor()
        {
            var phone = Phone.Run("slide slAI3 0.5; slide slAI3 -1");

            Assert.Contains("BassBoost: enabled True, strength 400", phone.After(1));
            // At -1 the slider is at its floor, so the bass boost is turned off and its strength
            // is 0.
            Assert.Contains("BassBoost: enabled False, strength 0", phone.After(2));
        }

        [Fact]
        public void Multimedia_volume_sets_the_music_stream_step()
        {
            var phone = Phone.Run("slide slVol 0.5; slide slVol 0.8; slide slVol 0.4; slide slVol 0.8");

            Assert.Contains("volume Music 8/15", phone.After(1));
            // The slider reflects the step it was snapped to: 8/15 is 0.5333, printed as 0.533.
            Assert.Contains("slider slVol 0.533 ", phone.After(1));
            // After 0.8, 0.4 and 0.8 again, the last value still gives step 12, since 0.8 × 15 =
            // 12.
            Assert.Contains("volume Music 12/15", phone.After(4));
        }

        [Fact]
        public void Sliders_get_the_sl_2_track_and_the_Btn1_thumb()
        {
            string screen = Phone.Run("").After(0);

            foreach (string slider in new[] { "slAI2", "slAI3", "slVol" })
            {
                Assert.Matches($"slider {slider} [0-9.]+ track sl_2 thumb Btn1", screen);
            }
        }
    }
}
