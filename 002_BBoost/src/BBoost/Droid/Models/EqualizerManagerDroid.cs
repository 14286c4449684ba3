/*
 * Adapts an EqualizerWrapper to the shared equalizer interface and converts nullable values before
 * passing them on. The level last applied to all bands is read back from a local cache, not from
 * the equalizer, so the cache must be updated whenever that level is set.
 */
using System;
using AudioApp.Utilities;
using BBoost.Models;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.EqualizerManagerDroid))]
namespace BBoost.Droid.Models
{
    public class EqualizerManagerDroid : IEqualizerManager
    {
        /// <summary>
        /// Starts at 0.5 but is only a cached value. Nothing reaches the equalizer until
        /// AllBandsValue or SetAllBands is called.
        /// </summary>
        private double allBandsValue = 0.5;

        private readonly EqualizerWrapper wrapper;

        public short? BandsCount => wrapper.BandsCount;

        public short? PresetsCount => wrapper.PresetsCount;

        public short? CurrentPreset
        {
            get { return wrapper.CurrentPreset; }

            // Convert.ToInt16 turns null into 0, so assigning null selects preset 0.
            set { wrapper.UsePreset(Convert.ToInt16(value)); }
        }

        public string CurrentPresetName => wrapper.GetPresetName(wrapper.CurrentPreset.GetValueOrDefault());

        public bool? Enabled
        {
            get { return wrapper.IsEnabled; }

            // Convert.ToBoolean turns null into false, so assigning null disables the equalizer.
            set { wrapper.SetEnabled(Convert.ToBoolean(value)); }
        }


        public EqualizerManagerDroid()
        {
            wrapper = new EqualizerWrapper();
        }

        public double? AllBandsValue
        {
            get { return allBandsValue; }

            set
            {
                // Null reapplies the cached level instead of clearing it.
                var position = value ?? allBandsValue;

                SetAllBands(position);
            }
        }

        public void SetAllBands(double percent)
        {
            allBandsValue = percent;
            wrapper.SetBandsToPercentage(percent);
        }
    }
}
