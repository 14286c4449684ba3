/*
 * Wraps an Android LoudnessEnhancer on audio session 0 and exposes its target gain as a 0 to 1
 * fraction of MAX_GAIN. A failed construction or rebuild sets bSuspendVMode, after which Gain
 * reads 0 and writes are ignored. Enabled, HasControl and AbsGain skip that flag and read null
 * when no enhancer exists.
 */
using Android.Media.Audiofx;
using Microsoft.AppCenter.Crashes;
using System;

namespace BBoost.Droid.Utilities
{ 
    public class LoudnessEnhancerWrapper
    {
        public bool? Enabled
        {
            get
            {
                return enhancer?.Enabled;
            }
            set
            {
                enhancer?.SetEnabled(value ?? false);
            }
        }

        public bool? HasControl
        {
            get
            {
                return enhancer?.HasControl;
            }
        }

        public double? AbsGain
        {
            get
            {
                // Returns the raw target gain as the effect reports it, without scaling.
                return enhancer?.TargetGain;
            }
        }

        private const short MAX_GAIN = 9000;

        public double? Gain
        {
            get
            {
                // For example, a target gain of 4500 reads as 0.5.
                return bSuspendVMode ? 0 : enhancer?.TargetGain  / MAX_GAIN;
            }
            set
            {
                if (bSuspendVMode)
                    return;
                
                // Values outside 0 to 1 are clamped first, so 1.3 becomes 1 and sets 9000.
                if (value < 0)
                    value = 0;
                else if (value > 1)
                    value = 1;

                // The cast truncates toward zero, so 0.33333 gives 2999 rather than 3000.
                int newVal = (int) (value * MAX_GAIN);
                try { 
                    enhancer?.SetTargetGain(newVal);
                }
                catch
                {
                    // The enhancer is released and rebuilt as it was enabled, and the new target gain
                    // is sent to it. Failing to rebuild suspends the wrapper for good.
                    try
                    {
                        bool enabled = enhancer.Enabled;
                        enhancer.Release();
                        enhancer = new LoudnessEnhancer(0);
                        enhancer.SetEnabled(enabled);
                        enhancer.SetTargetGain(newVal);
                    }
                    catch
                    {
                        // Unlike a failure in the constructor, this failure is not reported to
                        // Crashes.
                        bSuspendVMode = true;
                    }
                }
            
            }
        }

        LoudnessEnhancer enhancer;
        bool bSuspendVMode;
        public LoudnessEnhancerWrapper()
        {
            try
            {
                enhancer = new LoudnessEnhancer(0);
            }
            catch (Exception ex)
            {
                bSuspendVMode = true;
                Crashes.TrackError(ex);
            }
        }

    }
}
