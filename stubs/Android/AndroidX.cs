// Stand-in for AndroidX (Core): drawables by id, the notification builder and the task stack that
// makes a notification's content intent.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public const int BadgeIconLarge = 2;
        public const int VisibilityPublic = 1;

        public class Builder : Java.Lang.Object
        {
            readonly string channelId;
            readonly List<Notification.Action> actions = new List<Notification.Action>();
            string title;

            public Builder(Context context, string channelId)
            {
                this.channelId = channelId;
            }

            public Builder(Context context) : this(context, null)
            {
            }

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Builder SetBadgeIconType(int icon) => this;

            public Builder SetPriority(int priority) => this;

            public Builder SetVisibility(int visibility) => this;

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetContentTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder AddAction(int icon, string title, PendingIntent intent)
            {
                actions.Add(new Notification.Action(icon, title, intent));
                return this;
            }

            /// <summary>
            /// Icons, priority, visibility, auto-cancel and the content intent are dropped here,
            /// and no small icon is required, which Android demands before it posts a notification.
            /// </summary>
            public Notification Build()
            {
                return new Notification { ChannelId = channelId, ContentTitle = title, Actions = actions.ToArray() };
            }
        }
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly Context context;
        readonly List<Intent> intents = new List<Intent>();

        TaskStackBuilder(Context context)
        {
            this.context = context;
        }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

        /// <summary>
        /// The app's activities declare no parent, so there is nothing to add.
        /// </summary>
        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass) => this;

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        /// <summary>
        /// Gives the last intent alone and ignores the request code and flags, where AndroidX
        /// launches the whole stack of intents.
        /// </summary>
        public PendingIntent GetPendingIntent(int requestCode, int flags) => new PendingIntent(context, intents[intents.Count - 1]);
    }
}
