/*
 * Carries the five arguments of an Android equalizer parameter-change callback as read-only
 * properties, so .NET event handlers can receive them.
 */
using Android.Media.Audiofx;
using System;
using static Android.Media.Audiofx.Equalizer;

namespace AudioApp.Utilities
{
	public class OnParameterChangeEventArgs : EventArgs
	{
		public Equalizer Effect { get; }

		public AudioEffectStatus Status { get; }

		public EqualizerParam Param1 { get; }

		public int Param2 { get; }

		public int Value { get; }

		/// <summary>
		/// Leaves every property at its default: a null effect and zero values.
		/// </summary>
		public OnParameterChangeEventArgs() { }

		public OnParameterChangeEventArgs(Equalizer effect, AudioEffectStatus status, EqualizerParam param1, int param2, int value) : this()
		{
			this.Effect = effect;
			this.Status = status;
			this.Param1 = param1;
			this.Param2 = param2;
			this.Value = value;
		}
	}
}
