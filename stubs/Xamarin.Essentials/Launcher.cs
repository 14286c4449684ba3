// Stand-in for Xamarin.Essentials' Launcher: the phone opening a link. It writes "opening <uri>"
// to the device log (standard error) and reports success; nothing goes to the network.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> TryOpenAsync(Uri uri)
        {
            Console.Error.WriteLine($"opening {uri}");
            return Task.FromResult(true);
        }
    }
}
