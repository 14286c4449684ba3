/*
 * Wraps an Android Virtualizer on audio session 0 with priority int.MaxValue. It exposes the mode
 * as a byte and the strength as a 0 to 1 fraction of the 0 to 1000 range. Any exception while
 * creating the effect, reading or forcing the mode, or setting the strength is reported and sets
 * bSuspendVMode. Nothing here clears that flag, so afterwards mode and strength read 0 and writes
 * are ignored. Enabled, HasControl and StrengthSupported skip the flag and read null when creation
 * failed.
 */
using Android.Media.Audiofx;
using Microsoft.AppCenter.Crashes;
using System;

namespace BBoost.Droid.Utilities
{
    public class VirtualizerWrapper
    {
        private const double MIN_STRENGTH = 0;
        private const double MAX_STRENGTH = 1000;

        public bool? Enabled
        {
            get
            {
                return virtualizer?.Enabled;
            }
            set
            {
                // Null disables the effect.
                virtualizer?.SetEnabled(value ?? false);
            }
        }

        public bool? HasControl
        {
            get
            {
                return virtualizer?.HasControl;
            }
        }


        public bool? StrengthSupported
        {
            get
            {
                return virtualizer?.StrengthSupported;
            }
        }


        public byte VMode
        {
            get
            {
                try
                {
                    // A missing effect also reads as mode 0.
                    return bSuspendVMode ? (byte)0 : (byte)(virtualizer?.VirtualizationMode ?? 0);
                }
                catch (Exception ex)
                {
                    bSuspendVMode = true;
                    Crashes.TrackError(ex);
                    return 0;
                }
                
            }
            set
            {
                if (bSuspendVMode)
                    return;
               
                try
                {
                    // The byte is cast by number to the Android VirtualizationMode enum, so
                    // callers must pass a value that the enum defines.
                    virtualizer?.ForceVirtualizationMode((VirtualizationMode)value);
                }
                catch (Exception ex)
                {
                    bSuspendVMode = true;
                    Crashes.TrackError(ex);
                }

            }
        }

        public double? StrengthPercent
        {
            get
            {
                // For example, strength 500 reads as 0.5.
                return bSuspendVMode ? 0 : virtualizer?.RoundedStrength / MAX_STRENGTH;
            }
            set
            {
                if (bSuspendVMode)
                    return;
                
                try
                {
                    // Null becomes 0. For example, 0.25 gives 250, and -0.2 gives -200, which is
                    // clamped to 0.
                    var val = value.GetValueOrDefault() * MAX_STRENGTH;
                    
                    if (val < 0)
                    {
                        val = 0;
                    }
                    else if (val > MAX_STRENGTH)
                    {
                        val = MAX_STRENGTH;
                    }

                    // The clamp keeps the value within 0 to 1000, so the cast to short cannot
                    // overflow.
                    virtualizer?.SetStrength((short)val);
                }
                catch (Exception ex)
                {
                    bSuspendVMode = true;
                    Crashes.TrackError(ex);
                }
            }
        }

        private readonly Virtualizer virtualizer;
        private bool bSuspendVMode;
        public VirtualizerWrapper()
        {
            try
            {
                virtualizer = new Virtualizer(int.MaxValue, 0);
            }
            catch (Exception ex)
            {
                bSuspendVMode = true;
                Crashes.TrackError(ex);
            }
        }

    }
}
