using System;

namespace BBoost.Models
{
    /// <summary>
    /// Interface to control Version
    /// </summary>
    public interface IVersion
    {
        /// <summary>
        /// Getter to the App Version
        /// </summary>
        string Version { get; }
    }
}
