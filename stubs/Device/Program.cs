// The start: plays the phone's part. It gives the app its context from the head's manifest,
// creates the launcher activity and runs its lifecycle and the main-thread queue, then reads the
// user's gestures from standard input, one a line, and prints the screen and the device after each.
// The gesture crash makes the app's process die of an unhandled exception on its main thread, as
// Android's `am crash` does.
// The device log goes to standard error. The end of input closes the activity.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    public static class Program
    {
        public static int Main()
        {
            // Android prepares the main looper before any app code runs; here it has to come
            // first, so that the app's awaits resume on this thread's queue.
            Looper.MainLooper.Prepare();
            Assembly app = typeof(BBoost.Droid.Resource).Assembly;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            XElement manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;
            var context = new Context((string)manifest.Attribute("package"), (string)manifest.Attribute(android + "versionName"), app.GetTypes().First(t => t.Name == "Resource"));
            Application.Context = context;

            var activity = (FormsAppCompatActivity)Activator.CreateInstance(app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            activity.AttachBaseContext(context);
            // Only Create and Resume run at start, and only Pause and Destroy at the end; Android
            // also calls OnStart between OnCreate and OnResume, and OnStop between OnPause and
            // OnDestroy, but this Activity has no such methods.
            activity.Create(null);
            activity.Resume();
            Looper.MainLooper.RunUntilIdle(500);
            var screen = new Screen(activity);
            Console.WriteLine(screen.Print());

            string line;
            while (!activity.IsFinishing && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                string answer = Gesture(activity, line.Trim());
                if (answer != null)
                {
                    Console.WriteLine(answer);
                }
                Looper.MainLooper.RunUntilIdle();
                Console.WriteLine(screen.Print());
            }
            activity.Pause();
            activity.Destroy();
            Looper.MainLooper.RunUntilIdle();
            Console.WriteLine("activity closed");
            return 0;
        }

        /// <summary>
        /// Carries out one gesture; answers why it did nothing, or null.
        /// </summary>
        static string Gesture(FormsAppCompatActivity activity, string line)
        {
            string[] words = line.Split(' ');
            string rest = line.Substring(words[0].Length).Trim();
            Platform platform = activity.Platform;
            Xamarin.Forms.Page page = platform?.TopPage;
            switch (words[0])
            {
                case "back":
                    activity.OnBackPressed();
                    return null;
                case "alert":
                    return platform?.PressAlert(rest) == true ? null : $"no alert button {rest}";
                case "notification":
                    var notifications = (NotificationManager)activity.GetSystemService(Context.NotificationService);
                    var action = notifications.Posted.Values.SelectMany(n => n.Actions).FirstOrDefault(a => a.Title == rest);
                    action?.ActionIntent.Send();
                    return action == null ? $"no notification action {rest}" : null;
                case "crash":
                    Looper.MainLooper.Post(() => throw new Exception("shell-induced crash"));
                    return null;
            }
            if (words.Length < 2 || page == null)
            {
                return $"unknown gesture: {line}";
            }
            object target = page.FindByName(words[1]);
            switch (words[0])
            {
                // Taps call the recognizer or button directly, and slides set the slider's value
                // directly; on a real phone they arrive as touch events through the view's
                // renderer, as the touch gesture below does.
                case "tap" when target is Xamarin.Forms.TapGestureRecognizer tap:
                    var owner = Screen.Tree(page).OfType<Xamarin.Forms.View>().First(v => v.GestureRecognizers.Contains(tap));
                    if (!owner.IsEnabled)
                    {
                        return $"{words[1]} is disabled";
                    }
                    tap.SendTapped(owner);
                    return null;
                case "tap" when target is Xamarin.Forms.Button button:
                    if (!button.IsEnabled)
                    {
                        return $"{words[1]} is disabled";
                    }
                    button.SendClicked();
                    return null;
                case "slide" when target is Xamarin.Forms.Slider slider && words.Length == 3 && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double value):
                    if (!slider.IsEnabled)
                    {
                        return $"{words[1]} is disabled";
                    }
                    slider.Value = value;
                    return null;
                case "touch" when target is Xamarin.Forms.VisualElement element && words.Length == 4
                    && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                    var renderer = platform.Renderers.FirstOrDefault(r => r.Element == element || Screen.Tree(element).Contains(r.Element));
                    if (renderer == null || !element.IsEnabled)
                    {
                        return $"{words[1]} does not take touches";
                    }
                    int[] location = new int[2];
                    renderer.View.GetLocationOnScreen(location);
                    renderer.View.DispatchTouchEvent(new Android.Views.MotionEvent(location[0] + x, location[1] + y));
                    return null;
            }
            return $"unknown gesture: {line}";
        }
    }
}
