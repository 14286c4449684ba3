/*
 * Forwards virtualizer settings from shared code to a VirtualizerWrapper that is created along
 * with the instance.
 */
using BBoost.Models;
using BBoost.Droid.Utilities;

namespace BBoost.Droid.Models
{
    public class VirtualizerDroid : IVirtualizerManager
    {
        readonly VirtualizerWrapper virtualizer = new VirtualizerWrapper();


        public bool? Enabled
        {
            get => virtualizer.Enabled;
            set => virtualizer.Enabled = value;

        }


        public bool? HasControl => virtualizer.HasControl;


        public bool? StrengthSupported => virtualizer.StrengthSupported;


        /// <summary>
        /// Both casts go by number, so the shared VirtualizationMode values must equal the Android
        /// mode numbers that the wrapper passes to the effect.
        /// </summary>
        public VirtualizationMode VMode
        {
            get => (VirtualizationMode)virtualizer.VMode;
            set => virtualizer.VMode = (byte)value;
        }

        public double? StrengthPercent
        {
            get => virtualizer.StrengthPercent;
            set => virtualizer.StrengthPercent = value;
        }
    }
}
