/*
 * Exposes a write-only bass boost percentage, clamped so values of 0 or less become 0.001 and
 * values above 100 become 100, and pushes each change to the bass boost service taken from the
 * dependency service.
 */
using BBoost.Models;
using Xamarin.Forms;
using Toolkit;

namespace BBoost.ViewModel
{
    public class VMBassBoost : ViewModelBase
    {
        IBassBoostManager bbManager;
        double percent = 0.001;
        public VMBassBoost()
        {
            bbManager = DependencyService.Get<IBassBoostManager>(DependencyFetchTarget.GlobalInstance);
            Percentage = 0.001;
        }
        public double Percentage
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

                if (SetProperty(ref percent, value))
                {
                    if (bbManager != null)
                    {
                        // The effect is enabled only above the 0.001 floor, so 0, negatives and
                        // the floor itself all turn it off.
                        bbManager.Enabled = value > 0.001;
                        bbManager.BBPercentage = value;
                    }
                }
            }
        }
    }
}
