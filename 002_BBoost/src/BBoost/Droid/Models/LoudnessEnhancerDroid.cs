/*
 * Forwards loudness enhancer state from shared code to a LoudnessEnhancerWrapper. Gain is a 0 to 1
 * fraction of the wrapper's gain ceiling, and AbsGain is the enhancer's raw target gain.
 */
using BBoost.Models;
using BBoost.Droid.Utilities;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.LoudnessEnhancerDroid))]
namespace BBoost.Droid.Models
{
    public class LoudnessEnhancerDroid : ILoudnessEnhancerManager
    {
        readonly LoudnessEnhancerWrapper loudness = new LoudnessEnhancerWrapper();

        public bool? Enabled
        {
            get => loudness.Enabled;
            set => loudness.Enabled = value;
        }

        public bool? HasControl => loudness.HasControl;

        public double? Gain
        {
            get => loudness.Gain;
            set => loudness.Gain = value;
        }

        public double? AbsGain => loudness.AbsGain;
    }
}
