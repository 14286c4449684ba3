/*
 * Reads the platform equalizer's current preset once when constructed. It also exposes a
 * write-only percentage that is clamped to 0.001..100 and, whenever it changes, is applied to all
 * bands.
 */
using BBoost.Models;
using Xamarin.Forms;
using Toolkit;

namespace BBoost.ViewModel
{
    public class VMEqualizer : ViewModelBase
    {
        IEqualizerManager equalizerManager;
        public short FirstPreset;
        short currentPreset;
        public VMEqualizer()
        {
            equalizerManager = DependencyService.Get<IEqualizerManager>(DependencyFetchTarget.GlobalInstance);
            // FirstPreset and currentPreset both start from the service's preset, or 0 when no
            // service is registered.
            FirstPreset = currentPreset = equalizerManager?.CurrentPreset ?? 0;
        }

        double percent;
        public double Percentage
        {
            set
            {
                // Any value below 0.001, such as 0 or 0.0005, is raised to 0.001.
                if (value < 0.001)
                {
                    value = 0.001;
                }
                else if (value > 100)
                {
                    value = 100;
                }
                if (SetProperty(ref percent, value))
                {
                    if (equalizerManager != null)
                    {
                        equalizerManager.AllBandsValue = percent;
                    }
                }

            }
        }
    }
}
