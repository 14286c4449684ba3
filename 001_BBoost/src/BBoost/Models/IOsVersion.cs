namespace BBoost.Models
{
    /// <summary>
    /// Interface to the OS Version
    /// </summary>
    public interface IOsVersion
    {
        /// <summary>
        /// Getter to the API level of the OS
        /// </summary>
        int Version { get; }
    }
}
