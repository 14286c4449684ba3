namespace BBoost.Models
{
    /// <summary>
    /// Interface to Equalizer Manager
    /// </summary>
    public interface IEqualizerManager
    {
        /// <summary>
        /// Setter to all Sound intensity
        /// </summary>
        double? AllBandsValue { set; }

        /// <summary>
        /// Getter to get the current preset
        /// </summary>
        short? CurrentPreset { get; }
    }
}
