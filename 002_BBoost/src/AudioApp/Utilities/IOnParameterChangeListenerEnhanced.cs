/*
 * Declares one callback taking an Equalizer, its AudioEffectStatus, an EqualizerParam and two
 * integers.
 */
using Android.Media.Audiofx;

namespace AudioApp.Utilities
{
    public interface IOnParameterChangeListenerEnhanced
    {
        void OnParameterChange(Equalizer effect, [Android.Runtime.GeneratedEnum] AudioEffectStatus status, [Android.Runtime.GeneratedEnum] EqualizerParam param1, int param2, int value);
    }
}
