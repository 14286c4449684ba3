/*
 * Stores a few typed settings in the Xamarin.Forms application's Properties dictionary, each
 * property using its own name as the key. GetData and SaveData ignore null or whitespace keys, and
 * GetData returns the caller's default when a key is absent.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
namespace TakePictTest.Tools
{
    public static class Settings
    {
        public static bool Rated
        {
            get
            {
                // Reads false until a value has been saved.
                return GetData(nameof(Rated), false);
            }
            set
            {
                SaveData(nameof(Rated), value);
            }
        }
        public static double Sample1
        {
            get
            {
                // The d suffix makes T double, so the cast in GetData matches the double stored by
                // the setter; the value reads 0 until set.
                return GetData(nameof(Sample1), 0d);
            }
            set
            {
                SaveData(nameof(Sample1), value);
            }
        }
        public static double Sample2
        {
            get
            {
                return GetData(nameof(Sample2), 0d);
            }
            set
            {
                SaveData(nameof(Sample2), value);
            }
        }
        public static double Sample3
        {
            get
            {
                return GetData(nameof(Sample3), 0d);
            }
            set
            {
                SaveData(nameof(Sample3), value);
            }
        }
        public static void SaveData<T>(string Key, T Data)
        {
            // A null, empty or whitespace key is ignored and nothing is stored.
            if (Key.IsEmpty())
            {
                return;
            }
            Application.Current.Properties[Key] = Data;
        }
        public static T GetData<T>(string Key, T Default)
        {
            if (Key.IsEmpty())
            {
                return Default;
            }
            if (Application.Current.Properties.ContainsKey(Key))
            {
                // The stored object is cast directly to T, so reading a key saved with a different
                // type throws InvalidCastException.
                return (T)Application.Current.Properties[Key];
            }
            else
            {
                return Default;
            }
        }
        /// <summary>
        /// Extension used by SaveData and GetData; true for null, empty or whitespace-only strings.
        /// </summary>
        public static bool IsEmpty(this string s) => string.IsNullOrWhiteSpace(s);
    }
}
