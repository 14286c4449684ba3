/*
 * Checks the first screen, the notification and the launch order of ad and crash reporting.
 */
using Xunit;

namespace BBoost.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void Launch_shows_the_ad_then_the_main_page_posts_the_notification_and_starts_crash_reports()
        {
            var phone = Phone.Run("");

            Assert.StartsWith("screen: MainPage", phone.Output);
            Assert.Contains("label lTest \"    TEST    \"", phone.Output);
            Assert.Contains("label lOn \" Boost OFF \"", phone.Output);
            Assert.Contains("label lDevVol \"Multimedia Volume\"", phone.Output);
            Assert.Contains("notification 1000 \"AI Volume Booster \" [Sound Off] [Off] [On]", phone.Output);
            int shown = phone.Log.IndexOf("ad shown: ca-app-pub-0000000000000000/0000000000");
            int closed = phone.Log.IndexOf("ad closed");
            int crashes = phone.Log.IndexOf("Crashes service started");
            // The ad must be shown, then closed, and only after that must the Crashes service
            // start.
            Assert.True(shown >= 0 && closed > shown && crashes > closed, phone.Log);
        }
    }
}
