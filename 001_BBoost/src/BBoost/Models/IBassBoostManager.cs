namespace BBoost.Models
{
    /// <summary>
    /// Interface to the BassBoost Manager for Vol Boost
    /// </summary>
    public interface IBassBoostManager
    {
        /// <summary>
        /// Setter to the percentage of sound amplifier
        /// </summary>
        double? BBPercentage { set; }
        /// <summary>
        /// Setter to enable bass boost manager
        /// </summary>
        bool? Enabled { set; }
    }
}
