/*
 * Finds the first running process matching a fixed executable name, polls it once a second for
 * about five seconds, and kills it if it is still running; each outcome is reported through Trace.
 * Defining TRACE keeps the Trace calls, which depend on that symbol, from being dropped at compile
 * time.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IxmeFen {
    class Program {
        static void Main(string[] args) {
            string runExeName = "Calvinia.exe";
            if (string.IsNullOrWhiteSpace(runExeName)) {
                Trace.TraceInformation("EXE name cannot be empty, the program will now exit.");
                return;
            }

            // GetProcessesByName takes the name without its extension, so "Calvinia.exe" becomes
            // "Calvinia".
            var runProcessName = Path.GetFileNameWithoutExtension(runExeName);
            var processList = Process.GetProcessesByName(runProcessName);
            if (processList.Length == 0) {
                Trace.TraceInformation($"No running process found for '{runExeName}', the program will now exit.");
                return;
            }

            // Only the first match is watched; any other processes with the same name are left
            // alone.
            var process = processList[0];

            Trace.TraceInformation($"Starting to monitor process '{process.ProcessName}' (ID: {process.Id})...");
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            bool hasExited = false;
            // The check runs after each one-second sleep, so roughly five checks happen before
            // Elapsed reaches five seconds.
            do {
                Thread.Sleep(1000); // 每秒检查一次进程
                // Refresh discards cached process information before HasExited is read.
                process.Refresh();
                if (process.HasExited) {
                    Trace.TraceInformation($"Process '{runProcessName}' has exited, the program will now exit.");
                    hasExited = true;
                    break;
                } else {
                    Trace.TraceInformation($"Process '{process.ProcessName}' has existed, wait exit...");
                }
            } while (stopwatch.Elapsed.TotalSeconds < 5); // 等待最多5秒

            // hasExited stays false only when the time limit ran out, so only then is Kill tried;
            // a failure is logged rather than thrown.
            if (!hasExited) {
                Trace.TraceInformation($"Warning: Process '{process.ProcessName}' has not exited after 5 seconds. Attempting to terminate it...");

                try {
                    process.Kill(); // 尝试终止进程
                    Trace.TraceInformation($"Process '{process.ProcessName}' has been successfully terminated.");
                } catch (Exception ex) {
                    Trace.TraceInformation($"Failed to terminate process '{process.ProcessName}': {ex.Message}");
                }
            }

            Trace.TraceInformation("The program has finished. Press any key to exit.");
        }
    }
}
