/*
 * Starts App Center analytics and crash reporting, and when the previous session ended in a crash,
 * writes that crash's stack trace, thread name and error time to the App Center log. The
 * constructor stores the log tag in a static property that the static report method reads. OnStart
 * uses the key stored by the constructor, so it must run after construction.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
namespace TakePictTest.Tools
{
    public class CReports
    {
        public static string LogTag { get; set; }
        private string AndroidKey { get; set; }
        public CReports(string LogTag, string AndroidKey)
        {
            // LogTag is static, so constructing another instance replaces the tag that every
            // instance logs under.
            CReports.LogTag = LogTag;
            this.AndroidKey = AndroidKey;
        }
        public void OnStart()
        {
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
            AppCenter.Start(AndroidKey, typeof(Analytics), typeof(Crashes));
            HandleCrashes();
        }
        private void HandleCrashes()
        {
            // The callback returns true for every report, so all pending error reports are sent,
            // each one logging a line first.
            Crashes.ShouldProcessErrorReport = ShouldProcess;
            // Blocks the caller until the crash check completes; the report is fetched only when
            // the last session crashed.
            if (Task.Run(() => DidAppCrash()).Result)
            {
                try
                {
                    GetCrashReport();
                }
                catch { }
            }
        }
        private static async Task GetCrashReport()
        {
            var report = await Crashes.GetLastSessionCrashReportAsync();
            if (report != null)
            {
                var appErrorTimes = report.AppErrorTime.ToString();
                var androidDetails = report.AndroidDetails.ThreadName.ToString();
                var shortReport = report.StackTrace;

                // The stack trace may be null, so it is logged only when present, while the thread
                // name and error time are always logged.
                if (shortReport != null)
                {
                    AppCenterLog.Info(LogTag, shortReport);
                }
                AppCenterLog.Info("androidDetails", androidDetails);
                AppCenterLog.Info("appErrorTimes", appErrorTimes);
            }
        }
        private async Task<bool> DidAppCrash()
        {
            return await Crashes.HasCrashedInLastSessionAsync();
        }
        private bool ShouldProcess(ErrorReport report)
        {
            AppCenterLog.Info(LogTag, "Determining whether to process error report");
            return true;
        }
    }
}
