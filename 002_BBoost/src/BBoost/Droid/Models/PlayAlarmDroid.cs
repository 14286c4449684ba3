/*
 * Plays the device's default alarm ringtone through one static Ringtone, so all instances share a
 * single alarm. ApplicationContext must be assigned before PlayAlarm is first called.
 */
using Android.Content;
using Android.Media;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.PlayAlarmDroid))]
namespace BBoost.Droid.Models
{
    public class PlayAlarmDroid : BBoost.Models.IPlayAlarm
    {
        public static Context ApplicationContext;
        static Ringtone rt;

        public bool IsPlaying => rt?.IsPlaying ?? false;

        public void PlayAlarm()
        {
            // A second call while an alarm exists does nothing, so alarms never stack.
            if (rt != null)
                return; 
                
            global::Android.Net.Uri notification = RingtoneManager.GetDefaultUri(RingtoneType.Alarm);
            rt = RingtoneManager.GetRingtone(ApplicationContext, notification);

            rt.Play();
            
        }

        public static void SStopAlarm()
        {
            if (rt == null)
                return;

            rt.Stop();
            rt.Dispose();
            // Clearing the field lets the next PlayAlarm create a fresh ringtone.
            rt = null;
       

        }

        void BBoost.Models.IPlayAlarm.StopAlarm()
        {
            SStopAlarm();
        }
    }
}
