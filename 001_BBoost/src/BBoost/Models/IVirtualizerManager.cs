namespace BBoost.Models
{
    /// <summary>
    /// Interface to the Virtualizer Manager
    /// </summary>
    public interface IVirtualizerManager
    {
        /// <summary>
        /// Getter/Setter for the virtualization mode
        /// </summary>
        VirtualizationMode VMode { get; set; }

        /// <summary>
        /// Getter/Setter for the strength, a fraction from 0 to 1
        /// </summary>
        double? StrengthPercent { get; set; }
    }
}
