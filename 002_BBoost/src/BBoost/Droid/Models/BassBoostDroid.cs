/*
 * Forwards bass boost strength and on/off state from shared code to a BassBoostWrapper that is
 * created along with the instance.
 */
using BBoost.Models;
using BBoost.Droid.Utilities;
using Microsoft.AppCenter.Crashes;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.BassBoostDroid))]
namespace BBoost.Droid.Models
{
    public class BassBoostDroid : IBassBoostManager
    {
        
        BassBoostWrapper bassBoost = new BassBoostWrapper();

        /// <summary>
        /// Takes a fraction from 0 to 1. The wrapper scales it to the effect's 0 to 1000 strength
        /// and clamps anything outside that range.
        /// </summary>
        public double? BBPercentage
        {
            get => bassBoost?.StrengthPercent;
            set
            {
                if (bassBoost != null)
                {
                    bassBoost.StrengthPercent = value;
                }
            }
        }

        public bool? Enabled
        {
            get => bassBoost?.Enabled;
            set
            {
                if (bassBoost != null)
                    bassBoost.Enabled = value;
            }
          
        }
    }
}
