/*
 * Wraps an Android Equalizer created and enabled at construction, exposing its band and preset
 * calls through null-conditional access, so if construction failed every getter returns null and
 * every setter does nothing. Parameter changes reach subscribers of ParameterChanged through an
 * OnParameterChangeListener registered on the effect. SetBandsToPercentage sets all bands to one
 * common level. A failure there or in the constructor is reported to App Center and sets a flag
 * that turns later SetBandsToPercentage calls into no-ops.
 */
using Android.Media.Audiofx;
using Microsoft.AppCenter.Crashes;
using System;
using Xamarin.Forms;
using static Android.Media.Audiofx.Equalizer;

namespace AudioApp.Utilities
{
	public class EqualizerWrapper
	{
		private Equalizer _equalizer;

		public IOnParameterChangeListenerEnhanced OnParameterChangeListener { get; private set; }

		public short? BandsCount => _equalizer?.NumberOfBands;

		public short? PresetsCount => _equalizer?.NumberOfPresets;

		public short? CurrentPreset => _equalizer?.CurrentPreset;

		public bool? IsEnabled => _equalizer?.Enabled;

		public event EventHandler<OnParameterChangeEventArgs> ParameterChanged;

		public EqualizerWrapper()
        {
			try
			{
				// Priority int.MaxValue on audio session 0, the global output mix.
				_equalizer = new Equalizer(int.MaxValue, 0);
				_equalizer?.SetEnabled(true);

				// The lambda reads ParameterChanged only when it fires, so handlers added after
				// construction still receive changes.
				OnParameterChangeListener = new OnParameterChangeListener((sender, args) => ParameterChanged?.Invoke(sender, args));
				// The cast is needed because the property is typed as the enhanced interface.
				_equalizer.SetParameterListener((IOnParameterChangeListener)OnParameterChangeListener);
			}
			catch(Exception ex)
            {
				bSuspendVMode = true;
				Crashes.TrackError(ex);
			}
        }

		public void SetEnabled(bool isEnabled)
		{
			_equalizer?.SetEnabled(isEnabled);
		}

		public short? GetBandLevel(short band)
		{
			return _equalizer?.GetBandLevel(band);
		}

		public short[] GetBandLevelRange()
		{
			return _equalizer?.GetBandLevelRange();
		}

		public short? GetBand(int frequency)
		{
			return _equalizer?.GetBand(frequency);
		}

		public void SetBandLevel(short band, short level)
		{
			_equalizer?.SetBandLevel(band, level);
		}

		public int[] GetBandFrequencyRange(short band)
		{
			return _equalizer?.GetBandFreqRange(band);
		}

		public int? GetCenterFrequency(short band)
		{
			return _equalizer?.GetCenterFreq(band);
		}

		public string GetPresetName(short preset)
		{
			return _equalizer?.GetPresetName(preset);
		}

		public void UsePreset(short preset)
		{
			_equalizer?.UsePreset(preset);
		}

		public const double FIFTY_PERCENTS = 0.5;
		public void SetBandsToPercentage(double percentage)
        {
			try
			{
				if (bSuspendVMode) return;
				if (_equalizer == null) return;

				if (percentage < 0) percentage = 0;
				else if (percentage > 100) percentage = 100;

				var range = GetBandLevelRange();
				// Span of the level range, e.g. a range of [-1500, 1500] gives 3000.
				var valueRange = Math.Abs(range[0]) + Math.Abs(range[1]);
				var offsetPercentage = percentage - FIFTY_PERCENTS;
				// With span 3000, percentage 0.75 gives (0.75-0.5)*3000 = 750 millibels; 0.5 gives
				// 0. It stays a double until it is clamped, so a high percentage cannot overflow.
				var bandLevel = valueRange * offsetPercentage;

				// A percentage of 2 gives 1.5 * 3000 = 4500, which is cut to 1500, and a
				// percentage of 0 gives -1500, the minimum.
				if (bandLevel < range[0]) bandLevel = range[0];
				else if (bandLevel > range[1]) bandLevel = range[1];

				for (short i = 0; i < BandsCount; i++)
				{
					SetBandLevel(i, (short)bandLevel);
				}
			}
			catch(Exception ex)
            {
				bSuspendVMode = true;
				Crashes.TrackError(ex);
			}
		}
		/// <summary>
		/// Once set, this flag stays set for the life of the wrapper.
		/// </summary>
		private bool bSuspendVMode;
	}
}
