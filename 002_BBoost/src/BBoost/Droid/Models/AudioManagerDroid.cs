/*
 * Gives shared code a stream's volume as a fraction by forwarding to an AudioManagerWrapper. The
 * parameterless constructor, which the dependency service uses, targets the music stream.
 */
using Android.Media;
using BBoost.Droid.Utilities;
using BBoost.Models;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.AudioManagerDroid))]
namespace BBoost.Droid.Models
{
	public class AudioManagerDroid : IAudioManager
	{
		AudioManagerWrapper wrapper;
		public Stream StreamType { get => wrapper.StreamType; set => wrapper.StreamType = value; }
	
		/// <summary>
		/// Converts between the Android Stream enum and its numeric value, so setting an int
		/// selects the stream by number.
		/// </summary>
		public int VolStream { get => (int)StreamType; set =>StreamType = (Stream) value; } 

		public int MaxVolume => wrapper.MaxVolume;

		public double? Volume { get => wrapper.Volume; set => wrapper.Volume = value; }

		public AudioManagerDroid() : this(Stream.Music)
		{

		}
		public AudioManagerDroid(Stream stream)
		{
			wrapper = new AudioManagerWrapper(stream);
		}
	}
}
