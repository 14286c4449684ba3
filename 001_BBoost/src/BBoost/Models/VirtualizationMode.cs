using System;

namespace BBoost.Models
{
    /// <summary>
    /// Define the Enum for Virtualization mode
    /// </summary>
    public enum VirtualizationMode : int
    {
        /// <summary>
        /// Stereo
        /// </summary>
        Off,
        /// <summary>
        /// Auto 
        /// </summary>
        Auto,
        /// <summary>
        /// Binaural for Headphone
        /// </summary>
        Binaural,
        /// <summary>
        /// Trancaural for Speakers
        /// </summary>
        Transaural,
    }
}
