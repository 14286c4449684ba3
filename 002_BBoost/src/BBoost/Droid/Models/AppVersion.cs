/*
 * Keeps one version string in a static field, so every instance resolved through the dependency
 * service reads and writes the same value.
 */
using BBoost.Models;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(BBoost.Droid.Models.AppVersion))]
namespace BBoost.Droid.Models
{
    public class AppVersion : IVersion
    {
        static string sVersion = string.Empty;
        public string Version {
            get { return sVersion; }
            set { sVersion = value; }
        }
    }
}
