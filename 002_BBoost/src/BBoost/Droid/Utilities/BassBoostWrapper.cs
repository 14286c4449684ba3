/*
 * Wraps an Android BassBoost effect and exposes its strength as a 0 to 1 fraction of the 0 to 1000
 * range. If creating the effect or setting a strength throws, the error is reported and
 * bSuspendVMode is set. Nothing here clears that flag, so from then on strength reads 0 and writes
 * are ignored. Enabled, HasControl and StrengthSupported skip the flag and return null when the
 * effect was never created.
 */
using Android.Media.Audiofx;
using Microsoft.AppCenter.Crashes;
using System;

namespace BBoost.Droid.Utilities
{
    public class BassBoostWrapper
    {
        public bool? HasControl
        {
            get
            {
                return bassBoost?.HasControl;
            }
        }

        public bool? StrengthSupported
        {
            get
            {
                return bassBoost?.StrengthSupported;
            }
        }


        private BassBoost bassBoost;
        private const double MAX_BOOST = 1000;

        public bool? Enabled
        {
            get
            {
                return bassBoost?.Enabled;
            }
            set
            {
                // Null disables the effect.
                bassBoost?.SetEnabled(value ?? false);
            }
        }


        public double? StrengthPercent
        {
            get
            {
                return bSuspendVMode ? 0 : bassBoost?.RoundedStrength / MAX_BOOST;
            }
            set
            {
                if (bSuspendVMode)
                    return;

                try
                {
                    // Null becomes 0. For example, 0.25 gives 250, and 1.7 gives 1700, which is
                    // clamped to 1000.
                    double val = value.GetValueOrDefault() * MAX_BOOST;

                    if (val < 0)
                    {
                        val = 0;
                    }
                    else if (val > MAX_BOOST)
                    {
                        val = MAX_BOOST;
                    }

                   bassBoost?.SetStrength((short)val);

                }
                catch (Exception ex)
                {
                    bSuspendVMode = true;
                    Crashes.TrackError(ex);
                }
            }
        }

        bool bSuspendVMode;
        public BassBoostWrapper()
        {
            try
            {
                // Requests priority int.MaxValue on audio session 0.
                bassBoost = new BassBoost(int.MaxValue, 0);
            }
            catch (Exception ex)
            {
                bSuspendVMode = true;
                Crashes.TrackError(ex);
            }

        }
    }
}
