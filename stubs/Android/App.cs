// Stand-in for Android.App: activities and their lifecycle, the application context, notifications
// with their channels and actions, and pending intents that deliver broadcasts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// The application context, which the phone sets before it creates the first activity.
        /// </summary>
        public static Context Context { get; set; }
    }

    /// <summary>
    /// An activity. The phone drives its lifecycle through Create, Resume, Pause and Destroy.
    /// </summary>
    public class Activity : ContextWrapper
    {
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The phone draws no window, so a theme changes nothing that it shows.
        /// </summary>
        public virtual void SetTheme(int resId)
        {
        }

        public void Finish()
        {
            IsFinishing = true;
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public void Resume() => OnResume();

        public void Pause() => OnPause();

        public void Destroy()
        {
            OnDestroy();
            Dispose();
        }
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public enum NotificationPriority
    {
        High = 1,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
        public string Description { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string ContentTitle { get; internal set; }
        public IReadOnlyList<Action> Actions { get; internal set; }

        public class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent)
            {
                Title = title;
                ActionIntent = intent;
            }

            public string Title { get; }
            public PendingIntent ActionIntent { get; }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        readonly SortedDictionary<int, Notification> posted = new SortedDictionary<int, Notification>();

        /// <summary>
        /// The notifications on show, by id.
        /// </summary>
        public IReadOnlyDictionary<int, Notification> Posted => posted;

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            channels[channel.Id] = channel;
        }

        /// <summary>
        /// From Android O on, a notification whose channel was not created is not shown.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && (notification.ChannelId == null || !channels.ContainsKey(notification.ChannelId)))
            {
                Console.Error.WriteLine($"NotificationService: No Channel found for notification {id}");
                return;
            }
            posted[id] = notification;
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
        CancelCurrent = 0x10000000,
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Context context;

        internal PendingIntent(Context context, Intent intent)
        {
            this.context = context;
            Intent = intent;
        }

        public Intent Intent { get; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, intent);
        }

        /// <summary>
        /// A broadcast is delivered on the main thread to a new instance of the receiver that the
        /// intent names; an activity named by the intent is already on top.
        /// </summary>
        public void Send()
        {
            if (typeof(BroadcastReceiver).IsAssignableFrom(Intent.Component))
            {
                Looper.MainLooper.Post(() => ((BroadcastReceiver)Activator.CreateInstance(Intent.Component)).OnReceive(context, Intent));
            }
        }
    }
}
