// Stand-in for the App Center SDK (Microsoft.AppCenter, Analytics and Crashes): log lines and
// tracked errors go to the device log (standard error); after Start, an unhandled exception of the
// session is saved to a file, and the next session's Start reports it as the last session's crash.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
    }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        internal static bool Started { get; private set; }

        /// <summary>
        /// The app's data folder on the phone, where the crash of a session waits for the next one.
        /// </summary>
        internal static string CrashFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AppCenter", "last_crash.txt");

        /// <summary>
        /// The appSecret is ignored here and nothing leaves the device, whereas the real
        /// AppCenter.Start uses the secret to send logs, crash reports and analytics to the App
        /// Center backend.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            if (Started)
            {
                AppCenterLog.Warn(nameof(AppCenter), "App Center has already started");
                return;
            }
            Started = true;
            Crashes.Crashes.LoadLastSession();
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Crashes.Crashes.SaveCrash(e.ExceptionObject as Exception);
            foreach (Type service in services)
            {
                AppCenterLog.Info(nameof(AppCenter), $"{service.Name} service started");
            }
        }
    }

    public static class AppCenterLog
    {
        public static void Info(string tag, string message) => Write(LogLevel.Info, tag, message);

        internal static void Warn(string tag, string message) => Write(LogLevel.Warn, tag, message);

        internal static void Write(LogLevel level, string tag, string message)
        {
            if (level >= AppCenter.LogLevel)
            {
                Console.Error.WriteLine($"{level} {tag}: {message}");
            }
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// Empty here, so the Analytics service shows up only as a "service started" log line; the real
    /// Analytics class tracks events, for example through TrackEvent.
    /// </summary>
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public delegate bool ShouldProcessErrorReportCallback(ErrorReport report);

    public class AndroidErrorDetails
    {
        public string ThreadName { get; internal set; }
    }

    public class ErrorReport
    {
        public DateTimeOffset AppErrorTime { get; internal set; }
        public AndroidErrorDetails AndroidDetails { get; internal set; }
        public string StackTrace { get; internal set; }
    }

    public static class Crashes
    {
        static ErrorReport lastSession;
        static bool bProcessed;

        public static ShouldProcessErrorReportCallback ShouldProcessErrorReport { get; set; }

        /// <summary>
        /// Only writes the exception to standard error here, whereas the real Crashes.TrackError
        /// sends it to App Center as a handled error report.
        /// </summary>
        public static void TrackError(Exception exception)
        {
            AppCenterLog.Write(LogLevel.Error, nameof(Crashes), $"error tracked: {exception}");
        }

        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(Process() != null);
        }

        public static Task<ErrorReport> GetLastSessionCrashReportAsync()
        {
            return Task.FromResult(Process());
        }

        /// <summary>
        /// The saved crash is offered once to ShouldProcessErrorReport, then sent or discarded.
        /// </summary>
        static ErrorReport Process()
        {
            if (lastSession != null && !bProcessed)
            {
                bProcessed = true;
                bool send = ShouldProcessErrorReport?.Invoke(lastSession) ?? true;
                AppCenterLog.Write(LogLevel.Debug, nameof(Crashes), send ? "crash report sent" : "crash report discarded");
            }
            return lastSession;
        }

        internal static void LoadLastSession()
        {
            string file = AppCenter.CrashFile;
            if (!File.Exists(file))
            {
                return;
            }
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            lastSession = new ErrorReport
            {
                AppErrorTime = DateTimeOffset.Parse(lines[0], System.Globalization.CultureInfo.InvariantCulture),
                AndroidDetails = new AndroidErrorDetails { ThreadName = lines[1] },
                StackTrace = string.Join(Environment.NewLine, lines, 2, lines.Length - 2),
            };
        }

        internal static void SaveCrash(Exception exception)
        {
            Thread thread = Thread.CurrentThread;
            Directory.CreateDirectory(Path.GetDirectoryName(AppCenter.CrashFile));
            File.WriteAllText(AppCenter.CrashFile, DateTimeOffset.Now.ToString("o") + Environment.NewLine
                + (thread.Name ?? $"Thread-{thread.ManagedThreadId}") + Environment.NewLine + exception);
            AppCenterLog.Write(LogLevel.Error, nameof(Crashes), "unhandled exception saved for the next session");
        }
    }
}
