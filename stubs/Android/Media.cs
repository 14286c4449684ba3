// Stand-in for Android.Media, Android.Media.Audiofx and Android.Net: the phone's stream volumes,
// the media router, ringtones, and the four audio effects on the output mix keeping their settings.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string uri;

        Uri(string uri)
        {
            this.uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Ring = 2,
        Music = 3,
        Alarm = 4,
    }

    [Flags]
    public enum VolumeNotificationFlags
    {
        ShowUi = 1,
    }

    public class AudioManager : Java.Lang.Object
    {
        /// <summary>
        /// The maximum and starting volume of each stream are fixed here, where a phone reports its
        /// own; only the Ring, Music and Alarm streams exist, and any other stream throws from the
        /// dictionary lookup.
        /// </summary>
        readonly Dictionary<Stream, int> max = new Dictionary<Stream, int>
        {
            [Stream.Ring] = 7, [Stream.Music] = 15, [Stream.Alarm] = 7,
        };
        readonly Dictionary<Stream, int> volume = new Dictionary<Stream, int>
        {
            [Stream.Ring] = 5, [Stream.Music] = 5, [Stream.Alarm] = 6,
        };

        public int GetStreamMaxVolume(Stream streamType) => max[streamType];

        public int GetStreamVolume(Stream streamType) => volume[streamType];

        /// <summary>
        /// Keeps the index within 0 and the stream's maximum; ShowUi shows the volume panel.
        /// </summary>
        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags)
        {
            volume[streamType] = Math.Max(0, Math.Min(index, max[streamType]));
            if (flags.HasFlag(VolumeNotificationFlags.ShowUi))
            {
                // The volume panel is only written as a line to standard error, where a phone
                // would show it on screen.
                Console.Error.WriteLine($"volume panel: {streamType} {volume[streamType]}/{max[streamType]}");
            }
        }
    }

    public class MediaRouter : Java.Lang.Object
    {
    }

    public enum RingtoneType
    {
        Alarm = 4,
    }

    public class Ringtone : Java.Lang.Object
    {
        /// <summary>
        /// The ringtones playing on the phone.
        /// </summary>
        public static List<Ringtone> Playing { get; } = new List<Ringtone>();

        internal Ringtone(Net.Uri uri)
        {
            Uri = uri;
        }

        public Net.Uri Uri { get; }

        public bool IsPlaying => Playing.Contains(this);

        public void Play()
        {
            if (!IsPlaying)
            {
                Playing.Add(this);
            }
        }

        public void Stop()
        {
            Playing.Remove(this);
        }
    }

    public static class RingtoneManager
    {
        public static Net.Uri GetDefaultUri(RingtoneType type)
        {
            return Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Alarm ? "alarm_alert" : "ringtone"));
        }

        /// <summary>
        /// The context is ignored and a ringtone is made for any uri, where Android can return
        /// null.
        /// </summary>
        public static Ringtone GetRingtone(Context context, Net.Uri uri) => new Ringtone(uri);
    }
}

namespace Android.Media.Audiofx
{
    public enum AudioEffectStatus
    {
        Success = 0,
    }

    public enum EqualizerParam
    {
        NumBands = 0,
        LevelRange = 1,
        BandLevel = 2,
    }

    public enum VirtualizationMode
    {
        Off = 0,
        Auto = 1,
        Binaural = 2,
        Transaural = 3,
    }

    /// <summary>
    /// An effect handle on an audio session. The handles of one kind on one session share the
    /// engine, and so its settings; the newest handle has control.
    /// </summary>
    public abstract class AudioEffect : Java.Lang.Object
    {
        /// <summary>
        /// The engines on the phone, by kind and session: each effect's enabled state and settings.
        /// </summary>
        public static Dictionary<(Type, int), Dictionary<string, object>> Engines { get; } = new Dictionary<(Type, int), Dictionary<string, object>>();
        static readonly Dictionary<(Type, int), AudioEffect> controllers = new Dictionary<(Type, int), AudioEffect>();

        readonly (Type, int) key;

        protected AudioEffect(int priority, int audioSession)
        {
            key = (GetType(), audioSession);
            if (!Engines.ContainsKey(key))
            {
                Engines[key] = new Dictionary<string, object> { ["enabled"] = false };
                Defaults(Engines[key]);
            }
            // The priority is ignored, so the newest handle on a session always takes control,
            // where Android weighs the priorities of the handles.
            controllers[key] = this;
        }

        protected abstract void Defaults(Dictionary<string, object> settings);

        protected T Get<T>(string name) => (T)Engines[key][name];

        protected void Set(string name, object value) => Engines[key][name] = value;

        public bool Enabled => Get<bool>("enabled");

        public bool HasControl => controllers.TryGetValue(key, out AudioEffect controller) && controller == this;

        /// <summary>
        /// Frees the handle: it loses control, while the engine keeps its settings for the others.
        /// </summary>
        public void Release()
        {
            if (HasControl)
            {
                controllers.Remove(key);
            }
        }

        public AudioEffectStatus SetEnabled(bool enabled)
        {
            // The setting is stored whether or not this handle has control, and success is always
            // returned.
            Set("enabled", enabled);
            return AudioEffectStatus.Success;
        }
    }

    public class Equalizer : AudioEffect
    {
        /// <summary>
        /// Five bands with fixed centers in millihertz and ten fixed preset names, where a phone
        /// reports those of its own engine.
        /// </summary>
        static readonly int[] centers = { 60000, 230000, 910000, 3600000, 14000000 };
        static readonly string[] presets = { "Normal", "Classical", "Dance", "Flat", "Folk", "Heavy Metal", "Hip Hop", "Jazz", "Pop", "Rock" };

        public interface IOnParameterChangeListener
        {
            void OnParameterChange(Equalizer effect, AudioEffectStatus status, EqualizerParam param1, int param2, int value);
        }

        public Equalizer(int priority, int audioSession) : base(priority, audioSession)
        {
        }

        protected override void Defaults(Dictionary<string, object> settings)
        {
            settings["levels"] = new short[centers.Length];
            settings["preset"] = (short)0;
        }

        public short NumberOfBands => (short)centers.Length;

        public short NumberOfPresets => (short)presets.Length;

        public short CurrentPreset => Get<short>("preset");

        public short[] GetBandLevelRange() => new short[] { -1500, 1500 };

        public short GetBandLevel(short band) => Get<short[]>("levels")[band];

        /// <summary>
        /// A level outside the band level range is refused, as Android's IllegalArgumentException.
        /// </summary>
        public void SetBandLevel(short band, short level)
        {
            short[] range = GetBandLevelRange();
            if (level < range[0] || level > range[1])
            {
                throw new ArgumentException($"band level {level} out of range");
            }
            Get<short[]>("levels")[band] = level;
        }

        public short GetBand(int frequency)
        {
            short band = 0;
            for (short i = 1; i < centers.Length; i++)
            {
                if (Math.Abs(centers[i] - frequency) < Math.Abs(centers[band] - frequency))
                {
                    band = i;
                }
            }
            return band;
        }

        public int GetCenterFreq(short band) => centers[band];

        public int[] GetBandFreqRange(short band)
        {
            // Each band's range runs between the midpoints to its neighbouring centers: band 1
            // gives 145000 to 570000.
            return new[] { band == 0 ? 0 : (centers[band - 1] + centers[band]) / 2, band == centers.Length - 1 ? 20000000 : (centers[band] + centers[band + 1]) / 2 };
        }

        public string GetPresetName(short preset) => presets[preset];

        public void UsePreset(short preset)
        {
            Set("preset", preset);
        }

        /// <summary>
        /// The listener is dropped and never called.
        /// </summary>
        public void SetParameterListener(IOnParameterChangeListener listener)
        {
        }
    }

    public class BassBoost : AudioEffect
    {
        public BassBoost(int priority, int audioSession) : base(priority, audioSession)
        {
        }

        protected override void Defaults(Dictionary<string, object> settings)
        {
            settings["strength"] = (short)0;
        }

        public bool StrengthSupported => true;

        public short RoundedStrength => Get<short>("strength");

        public void SetStrength(short strength)
        {
            Set("strength", strength);
        }
    }

    public class Virtualizer : AudioEffect
    {
        public Virtualizer(int priority, int audioSession) : base(priority, audioSession)
        {
        }

        protected override void Defaults(Dictionary<string, object> settings)
        {
            settings["strength"] = (short)0;
            settings["mode"] = VirtualizationMode.Auto;
        }

        public bool StrengthSupported => true;

        public short RoundedStrength => Get<short>("strength");

        public void SetStrength(short strength)
        {
            Set("strength", strength);
        }

        public VirtualizationMode VirtualizationMode => Get<VirtualizationMode>("mode");

        public bool ForceVirtualizationMode(VirtualizationMode mode)
        {
            Set("mode", mode);
            // Every mode is accepted and true returned, where a phone can refuse a mode it does
            // not support.
            return true;
        }
    }

    public class LoudnessEnhancer : AudioEffect
    {
        public LoudnessEnhancer(int audioSession) : base(0, audioSession)
        {
        }

        protected override void Defaults(Dictionary<string, object> settings)
        {
            settings["target gain"] = 0f;
        }

        public float TargetGain => Get<float>("target gain");

        public void SetTargetGain(int gainmB)
        {
            Set("target gain", (float)gainmB);
        }
    }
}
