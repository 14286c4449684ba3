namespace BBoost.Models
{
    /// <summary>
    /// Interface to the Audio Manager that Volume Control
    /// </summary>
    public interface IAudioManager
    {
        /// <summary>
        /// Getter/Setter for the current media volume
        /// </summary>
        double? Volume { get; set; }
        /// <summary>
        /// To check out Alarm if ring or not and allow the continuios ring
        /// </summary>
        int VolStream { set; }
    }
}
