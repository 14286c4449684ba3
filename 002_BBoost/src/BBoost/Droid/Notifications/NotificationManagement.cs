/*
 * Builds and posts the app's status notification. Tapping its body opens MainActivity through a
 * back stack, and each of its three buttons broadcasts its own label as the intent action to
 * NotificationReceiver. CreateNotification must run before ShowNotification because it creates the
 * builder that ShowNotification builds from. CreateNotification calls GenerateNotificationBuilder,
 * which creates the channel on Android 8 and later and then adds the buttons through
 * GenerateNotificationActions. ShowNotification posts under one fixed id, so each call replaces
 * the notification already shown instead of adding another.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Java.Lang;
using BBoost.ViewModel;
using static Android.Resource;
using NotificationCompat = AndroidX.Core.App.NotificationCompat;

namespace BBoost.Droid.Notifications
{
    class NotificationManagement
    {
        public NotificationManager NotificationManager { get; }
        private NotificationManager _notificationManager;
        private NotificationChannel _notificationChannel;
        private AndroidX.Core.App.NotificationCompat.Builder _builder;
        private Notification _notification;
        private readonly int NOTIFICATION_ID = 1000;
        /// <summary>
        /// Serves as the channel id and, in InitiateNotificationChannel, also as the channel's
        /// visible name and description.
        /// </summary>
        private readonly string NOTIFICATION_CHANNEL_ID = "audio_app_volume";
        private Context _context;

        /// <summary>
        /// These three strings are the button labels and also the broadcast actions
        /// NotificationReceiver compares against, so changing one changes both.
        /// </summary>
        public const string SoundOFF = "Sound Off";
        public const string BoostOFF = "Off";
        public const string BoostON = "On";
        public const string AIBOOST = "AI Volume Booster ";
        /// <summary>
        /// Maps the receiver's static BoostStatus to a label. For BoostOff it joins AIBOOST, a
        /// space and Off, which leaves two spaces before Off because AIBOOST already ends in a
        /// space. Any status not listed falls through to the On text.
        /// </summary>
        public static string BoostText
        {
            get
            {

                switch (NotificationReceiver.BoostStatus)
                {
                    case BoostStatusEnum.SoundOff:
                        return SoundOFF;
                    case BoostStatusEnum.BoostOff:
                        return AIBOOST + " " + BoostOFF;
                    case BoostStatusEnum.BoostOn:
                    default:
                        return AIBOOST + " " + BoostON;
                }

            }
        }
        public NotificationManagement(NotificationManager notificationManager, Context context)
        {
            _notificationManager = notificationManager;
            _context = context;
        }


        public void CreateNotification()
        {

            Intent mainIntent = new Intent(_context, typeof(MainActivity));

            // Building the stack from MainActivity's declared parents gives the Back button
            // somewhere to go from the activity opened by the notification.
            AndroidX.Core.App.TaskStackBuilder stackBuilder = AndroidX.Core.App.TaskStackBuilder.Create(_context);
            stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(mainIntent);
            // UpdateCurrent keeps one pending intent for request code 0 and refreshes it on each
            // call instead of creating another.
            PendingIntent pendingIntentMain = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);
            GenerateNotificationBuilder();

            // Auto-cancel removes the notification when its body is tapped.
            _builder.SetAutoCancel(true)
                    .SetContentIntent(pendingIntentMain)
                    .SetContentTitle(AIBOOST);
            _notification = _builder.Build();

        }
        public void ShowNotification()
        {
            // Builds a new Notification from the builder's current state, so settings added after
            // CreateNotification are included.
            _notificationManager.Notify(NOTIFICATION_ID, _builder.Build());
        }
        private void GenerateNotificationBuilder()
        {
            // From Android 8 a notification needs a channel, so the channel is created before the
            // builder that names it.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                InitiateNotificationChannel();
                _builder = new AndroidX.Core.App.NotificationCompat.Builder(_context, NOTIFICATION_CHANNEL_ID);
                _builder.SetLargeIcon(BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.issue));
                _builder.SetBadgeIconType(NotificationCompat.BadgeIconLarge).SetSmallIcon(Resource.Drawable.ico_stextk);
            }
            else
            {
                _builder = new AndroidX.Core.App.NotificationCompat.Builder(_context);
                // Without a small icon the system does not show the notification.
                _builder.SetSmallIcon(Resource.Drawable.ico_stextk);
                // Before channels existed, priority set how prominently a notification appeared,
                // and setting it requires API 16 or later.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean)
                    _builder.SetPriority((int)NotificationPriority.High);
            }

            // Public visibility shows the full notification on a secure lock screen.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                _builder.SetVisibility(NotificationCompat.VisibilityPublic);

            GenerateNotificationActions();
        }

        private void GenerateNotificationActions()
        {
            // The numbers 1, 2 and 3 go into each intent's userAnswer extra, not into the pending
            // intent's request code.
            PendingIntent pendingIntentForSoundOFF = GeneratePendingIntentsForActions(SoundOFF, 1);
            PendingIntent pendingIntentForBoostOFF = GeneratePendingIntentsForActions(BoostOFF, 2);
            PendingIntent pendingIntentForBoostON = GeneratePendingIntentsForActions(BoostON, 3);
            // From Android 7 the buttons carry text labels. Earlier versions get empty titles, so
            // only the icons tell the buttons apart.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                _builder.AddAction(Resource.Drawable.ic_notifications_active_black_24dp, SoundOFF, pendingIntentForSoundOFF)
                        .AddAction(Resource.Drawable.ic_notifications_paused_black_24dp, BoostOFF, pendingIntentForBoostOFF)
                        .AddAction(Resource.Drawable.ic_notifications_black_24dp, BoostON, pendingIntentForBoostON);
            }
            else
            {
                _builder.AddAction(Resource.Drawable.ic_notifications_active_black_24dp, string.Empty, pendingIntentForSoundOFF)
                        .AddAction(Resource.Drawable.ic_notifications_paused_black_24dp, string.Empty, pendingIntentForBoostOFF)
                        .AddAction(Resource.Drawable.ic_notifications_black_24dp, string.Empty, pendingIntentForBoostON);
            }

        }

        private PendingIntent GeneratePendingIntentsForActions(string actionName, int answerNumber)
        {
            Intent changedBoostStatus = new Intent(_context, typeof(NotificationReceiver));
            changedBoostStatus.SetAction(actionName);
            Bundle dataBundle = new Bundle();
            dataBundle.PutInt("userAnswer", answerNumber);
            changedBoostStatus.PutExtras(dataBundle);
            // All three share request code 0 but differ in action, so Android treats them as
            // separate pending intents. CancelCurrent replaces any earlier intent with the same
            // action so its extras are fresh.
            return PendingIntent.GetBroadcast(_context, 0, changedBoostStatus, PendingIntentFlags.CancelCurrent);

        }
        /// <summary>
        /// Checks the API level itself, so a call on an older device does nothing.
        /// </summary>
        private void InitiateNotificationChannel()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                _notificationChannel = new NotificationChannel(NOTIFICATION_CHANNEL_ID, NOTIFICATION_CHANNEL_ID, NotificationImportance.Default)
                {
                    Description = NOTIFICATION_CHANNEL_ID
                };

                if (_notificationManager != null)
                    _notificationManager.CreateNotificationChannel(_notificationChannel);
            }
        }

    }
}
