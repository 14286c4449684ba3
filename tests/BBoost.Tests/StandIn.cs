using Android.Content;
using Android.Media;
using BBoost.Droid.Utilities;

namespace BBoost.Tests
{
    /// <summary>
    /// The stand-in phone inside the test process, for the rules that need no launched app: the
    /// app's context, Forms initialised on it, and its audio manager handed to the app.
    /// </summary>
    public static class StandIn
    {
        static Context context;

        public static Context Start()
        {
            lock (typeof(StandIn))
            {
                if (context == null)
                {
                    context = new Context("com.example.player.AIVolumeBooster", "4.0", typeof(BBoost.Droid.Resource));
                    global::Android.App.Application.Context = context;
                    Xamarin.Forms.Forms.Init(context, null);
                    AudioManagerWrapper.AManager = (AudioManager)context.GetSystemService(Context.AudioService);
                    Xamarin.Forms.Application.Current = new Xamarin.Forms.Application();
                }
                return context;
            }
        }
    }
}
