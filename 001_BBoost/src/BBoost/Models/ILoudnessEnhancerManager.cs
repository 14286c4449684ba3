namespace BBoost.Models
{
    /// <summary>
    /// Igterface to Loudness Enhancer Manager that control the volume after the +100
    /// </summary>
    public interface ILoudnessEnhancerManager
    {
        /// <summary>
        /// Setter to enabled the Loudness Enhancer Manager
        /// </summary>
        bool? Enabled { set; }

        /// <summary>
        /// Setter for the Gain in dB
        /// </summary>
        double? Gain { set; }

        /// <summary>
        /// Getter for the target gain in millibels
        /// </summary>
        double? AbsGain { get; }
    }
}
