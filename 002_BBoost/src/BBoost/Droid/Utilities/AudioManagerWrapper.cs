/*
 * Reads and sets one audio stream's volume as a 0 to 1 fraction through a static AudioManager,
 * which must be assigned before use. Until it is assigned, the maximum reads 1, the volume reads 0
 * and writes do nothing.
 */
using Android.Media;
using Microsoft.AppCenter.Crashes;
using System;

namespace BBoost.Droid.Utilities
{
    public class AudioManagerWrapper
    {
        

        public static AudioManager AManager { get; set; }

        public static MediaRouter MRouter { get; set; }

        public Stream StreamType { get; set; }

        public int MaxVolume => AManager?.GetStreamMaxVolume(StreamType) ?? 1;

        private int StreamVolume => AManager?.GetStreamVolume(StreamType) ?? 0;

        public double? Volume
        {
            get
            {
                // For example, level 7 of a maximum of 15 reads as about 0.47.
                return (double)StreamVolume / MaxVolume;
            }
            set
            {
                if (value == null || value < 0)
                {
                    value = 0;
                }
                else if (value > 1)
                {
                    value = 1;
                }

                // Math.Round rounds halves to the nearest even number, so 0.5 of 15 is 7.5, which
                // sets level 8.
                int newVolume = (int)Math.Round((value ?? 0) * MaxVolume);
                try
                {
                    // ShowUi shows the system volume panel on each change.
                    AManager?.SetStreamVolume(StreamType, newVolume, VolumeNotificationFlags.ShowUi);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public AudioManagerWrapper(Stream stream)
        {
            StreamType = stream;
        }

    }
}
