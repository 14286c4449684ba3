namespace BBoost.Models
{
    /// <summary>
    /// Interface to AudioPlayer to play Alarm
    /// </summary>
    public interface IPlayAlarm
    {
        /// <summary>
        /// Method to Play Alarm
        /// </summary>
        void PlayAlarm();

        /// <summary>
        /// Method to Stop Alarm
        /// </summary>
        void StopAlarm();

        /// <summary>
        /// Getter to see if Alarm Playing
        /// </summary>
        bool IsPlaying { get; }
    }
}
