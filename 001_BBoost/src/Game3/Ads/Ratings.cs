/*
 * Opens the Play Store page whose package id ends with the given app name, without awaiting the
 * launch.
 */
using System;
using Xamarin.Essentials;

namespace Game3.Ads
{
    public class Ratings
    {
        public static void RateIt(string AppName)
        {
            _ = Launcher.TryOpenAsync(new Uri($"https://play.google.com/store/apps/details?id=com.example.player.{AppName}"));
        }

    }

}
