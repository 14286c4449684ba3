/*
 * Java-callable listener that Android invokes when an equalizer parameter changes. It packs the
 * five callback arguments into OnParameterChangeEventArgs and calls the handler given to its
 * constructor, passing itself as sender.
 */
using Android.Media.Audiofx;
using Java.Lang;
using System;

namespace AudioApp.Utilities
{
	public class OnParameterChangeListener : Java.Lang.Object, Android.Media.Audiofx.Equalizer.IOnParameterChangeListener, IOnParameterChangeListenerEnhanced
	{
		public void OnParameterChange(Equalizer effect, AudioEffectStatus status, Android.Media.Audiofx.EqualizerParam param1, int param2, int value)
		{
			ParameterChanged?.Invoke(this, new OnParameterChangeEventArgs(effect, status, param1, param2, value));
		}

		/// <summary>
		/// Private, so only the constructor can set it.
		/// </summary>
		private event EventHandler<OnParameterChangeEventArgs> ParameterChanged;

		public OnParameterChangeListener(EventHandler<OnParameterChangeEventArgs> ParameterChanged)
        {
			this.ParameterChanged = ParameterChanged; 
		}
	}
}
