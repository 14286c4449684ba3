using System;
using System.Diagnostics;
using System.IO;

namespace BBoost.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone (stubs/Device) in a process of its own, types the
    /// gestures, and keeps what it printed: the screens on standard output, the device log on
    /// standard error. Each run gets a new data folder unless it is handed one.
    /// </summary>
    public class Phone
    {
        public string Output { get; private set; }
        public string Log { get; private set; }
        public string DataFolder { get; private set; }

        public static Phone Run(string gestures, string dataFolder = null)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Device.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            dataFolder = dataFolder ?? Directory.CreateTempSubdirectory("phone").FullName;
            info.Environment["XDG_DATA_HOME"] = dataFolder;
            using (var process = Process.Start(info))
            {
                var log = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(gestures.Replace("; ", "\n") + "\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return new Phone { Output = output, Log = log.Result, DataFolder = dataFolder };
            }
        }

        /// <summary>
        /// What was printed after the given gesture, counted from 1; 0 is the screen at launch.
        /// </summary>
        public string After(int gesture) => Output.Split("\n> ")[gesture];
    }
}
