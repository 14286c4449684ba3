/*
 * Reports the device's Android API level as an integer.
 */
using Android.OS;
using System;

namespace BBoost.Droid.Models
{
    public class VersionDroid : BBoost.Models.IOsVersion
    {
        public int Version => (int)Build.VERSION.SdkInt;

    }
}
