/*
 * Wraps a platform loudness enhancer. The write-only Gain is clamped into 0.001..100 and forwarded
 * together with an enable flag, and AbsGain reads the enhancer's absolute gain back for binding.
 */
using Toolkit;
using BBoost.Models;
using Xamarin.Forms;

namespace BBoost.ViewModel
{
    public class VMLoudnessEnhancer : ViewModelBase
    {
        ILoudnessEnhancerManager loudnessEnhancerManager;
        double gain;
        public double Gain
        {
            set
            {
                if (value <= 0)
                {
                    value = 0.001;
                }
                else if (value > 100)
                {
                    value = 100;
                }
                if (SetProperty(ref gain, value))
                {
                    if (loudnessEnhancerManager != null)
                    {
                        // Gain sitting at the 0.001 floor disables the enhancer.
                        loudnessEnhancerManager.Enabled = gain > 0.001;
                        loudnessEnhancerManager.Gain = gain;
                        // AbsGain comes from the service, not from this class, so its bindings are
                        // refreshed after each forwarded change.
                        OnPropertyChanged(nameof(AbsGain));
                    }
                }
            }
        }
        /// <summary>
        /// Null when no enhancer service is registered.
        /// </summary>
        public double? AbsGain => loudnessEnhancerManager?.AbsGain;
        public VMLoudnessEnhancer()
        {
            loudnessEnhancerManager = DependencyService.Get<ILoudnessEnhancerManager>(DependencyFetchTarget.GlobalInstance);
            Gain = 0.001;
        }
    }
}
