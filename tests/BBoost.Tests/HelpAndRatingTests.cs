/*
 * Runs the app on the phone to check the help page and the back button's rating question, which is
 * remembered in the data folder.
 */
using Xunit;

namespace BBoost.Tests
{
    public class HelpAndRatingTests
    {
        [Fact]
        public void Help_opens_with_its_texts_images_and_version_and_BACK_closes_it()
        {
            var phone = Phone.Run("tap tgrHelp; tap btnBack; tap tgrHelp");

            string help = phone.After(1);
            // Each part from After starts with the gesture's own text, because Output is split on
            // the "> " echo.
            Assert.StartsWith("tap tgrHelp\nscreen: HelpPage", help);
            Assert.Contains("label l1 \"Make sure you are not in 'DO NOT DISTURB' mode !!!", help);
            Assert.Contains("image img1 stream loaded", help);
            Assert.Contains("image img2 stream loaded", help);
            Assert.Contains("label lVersion \"Version: 4.0\"", help);
            Assert.Contains("screen: MainPage", phone.After(2));
            Assert.Contains("screen: HelpPage", phone.After(3));
        }

        [Fact]
        public void Back_asks_once_for_a_rating_remembered_across_starts_then_closes_the_app()
        {
            var phone = Phone.Run("back; alert Yes; back; tap tgrHelp");

            Assert.Contains("alert \"AI Volume Booster\"", phone.After(1));
            Assert.Contains("[Yes] [Cancel]", phone.After(1));
            Assert.Contains("opening https://play.google.com/store/apps/details?id=com.example.player.AIVolumeBooster", phone.Log);
            Assert.DoesNotContain("  alert \"", phone.After(2));
            // The tap is never echoed because the second back finished the activity, so the phone
            // stopped reading input.
            Assert.DoesNotContain("tgrHelp", phone.Output);

            // Same data folder: the earlier answer is remembered, so back closes the app without
            // asking.
            var again = Phone.Run("back; tap tgrHelp", phone.DataFolder);
            Assert.DoesNotContain("  alert \"", again.After(1));
            Assert.DoesNotContain("tgrHelp", again.Output);
        }

        [Fact]
        public void Cancel_on_the_rating_opens_nothing_but_is_remembered()
        {
            var phone = Phone.Run("back; alert Cancel; back; tap tgrHelp");

            Assert.DoesNotContain("opening", phone.Log);
            Assert.DoesNotContain("tgrHelp", phone.Output);
        }
    }
}
