/*
 * Base class for running the bundled command-line tool. It picks the tool folder for the current
 * architecture, launches UpdateWP.exe there with its output redirected, and reports back through
 * three protected events. Execute runs the tool on the calling thread and returns all of its
 * output, while ExecuteAsync runs it on a BackgroundWorker and passes each line to
 * OnOutputReceived. Both paths first kill processes whose names start with a fixed prefix. Both
 * then clear OperationInProgress and raise OnOperationCompleted, whether the tool exits or throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using Wp7EasyBackup.Helpers;
using Environment = System.Environment;

namespace Wp7EasyBackup.WindowsPhoneSupport
{
    public abstract class ToolWrapper
    {
        private readonly string _toolPath;

        protected delegate void OutputReceived(object sender, string output);
        protected event OutputReceived OnOutputReceived;

        protected delegate void OperationCompleted(object sender);
        protected event OperationCompleted OnOperationCompleted;

        protected delegate void ComponentError(object sender, string message);
        protected event ComponentError OnComponentError;

        /// <summary>
        /// Written by whichever thread runs the tool and read by view models on the UI thread. It
        /// is true from just before launch until after the tool exits.
        /// </summary>
        public bool OperationInProgress { get; private set; }
        
        protected ToolWrapper()
        {
            // CodeBase is a file URI, so it goes through Uri.LocalPath to become a path.
            // PROCESSOR_ARCHITECTURE equal to "x86" picks the x86 folder; any other value, or an
            // unset variable, picks x64.
            _toolPath = Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
            _toolPath = Path.Combine(_toolPath,
                                     Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "x86" ? "Assets\\UpdateWP\\x86" : "Assets\\UpdateWP\\x64");
        }

        protected void DeployFakeUpdate()
        {
            try
            {
                Logger.Log("Deploying fake update...");

                ExtractResource("fakeupdate.cab", _toolPath);

                Logger.Log("Deploying fake update... DONE");
            }
            catch (Exception e)
            {
                Logger.Log("Deploying fake update... FAILED -> ", e);
            }
        }

        /// <summary>
        /// Called after every asynchronous run, restore included. A missing file is skipped, and a
        /// failed delete is only logged.
        /// </summary>
        protected void CleanUpFakeUpdate()
        {
            try
            {
                Logger.Log("Cleanup...");

                var packagePath = Path.Combine(_toolPath, "fakeupdate.cab");
                if(File.Exists(packagePath))
                    File.Delete(packagePath);

                Logger.Log("Cleanup... -> DONE");
            }
            catch (Exception e)
            {
                Logger.Log("Cleanup... -> FAILED -> ", e);
            }
        }

        /// <summary>
        /// Matching is a substring test on the lower-cased resource name, so fileName must be given
        /// in lower case. Every matching resource is written to the same target path, so a later
        /// match overwrites an earlier one.
        /// </summary>
        protected void ExtractResource(string fileName, string destinationPath)
        {
            foreach (var resource in GetType().Assembly.GetManifestResourceNames())
            {
                if (resource.ToLower().Contains(fileName))
                {
                    using (var stream = GetType().Assembly.GetManifestResourceStream(resource))
                    {
                        var buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);

                        File.WriteAllBytes(Path.Combine(destinationPath, fileName), buffer);
                    }
                }
            }
        }

        /// <summary>
        /// The first exception ends the loop over processes and is only logged; the run continues
        /// either way.
        /// </summary>
        private static void CloseZune()
        {
            try
            {
                Logger.Log("Closing Zune...");

                foreach (Process process in Process.GetProcesses())
                {
                    // Kill all the Zune process if any is presently running
                    if (process.ProcessName.ToLower().StartsWith("zune"))
                        process.Kill();
                }

                Logger.Log("Closing Zune... DONE");
            }
            catch (Exception e)
            {
                Logger.Log("Closing Zune... FAILED -> ", e);
            }
        }

        /// <summary>
        /// This returns at once, and the BackgroundWorker runs BackgroundWorkerDoWork on a pool
        /// thread with the arguments as e.Argument.
        /// </summary>
        protected void ExecuteAsync(string arguments)
        {
            try
            {
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += BackgroundWorkerDoWork;
                worker.RunWorkerAsync(arguments);
            }
            catch (Exception){}
        }

        private void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Logger.Log("(ASYNC) Running process...");

                OperationInProgress = true;

                CloseZune();

                using (var process = StartProcess(e.Argument.ToString()))
                {
                    process.OutputDataReceived += ProcessOutputDataReceived;
                    // The handler is attached before BeginOutputReadLine starts delivery.
                    // WaitForExit blocks this worker until the tool exits, while lines arrive
                    // through ProcessOutputDataReceived.
                    process.BeginOutputReadLine();

                    process.WaitForExit();
                }

                CleanUpFakeUpdate();

                // The flag is cleared before the completion event so that its handlers read false.
                OperationInProgress = false;

                RaiseOperationCompletedEvent();

                Logger.Log("(ASYNC) Running process... DONE");
            }
            catch (Exception exception)
            {
               // On failure the cleanup is skipped, but the flag is still cleared and completion
               // is still raised, so the view does not stay busy.
               Logger.Log("(ASYNC) Running process... FAILED -> ", exception);

                OperationInProgress = false;
                RaiseOperationCompletedEvent();
            }
        }

        private void RaiseOperationCompletedEvent()
        {
            if (OnOperationCompleted != null) OnOperationCompleted(this);
        }

        /// <summary>
        /// ReadToEnd runs before WaitForExit so that the redirected output is drained while the
        /// tool runs. Any failure returns an empty string.
        /// </summary>
        protected string Execute(string arguments)
        {
            try
            {
                Logger.Log("Running process...");

                OperationInProgress = true;

                CloseZune();

                string output;
                using (var process = StartProcess(arguments))
                {
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
                OperationInProgress = false;

                RaiseOperationCompletedEvent();

                Logger.Log("Running process... DONE");

                return output;
            }
            catch (Exception exception)
            {
                Logger.Log("Running process... FAILED -> ", exception);

                OperationInProgress = false;
                RaiseOperationCompletedEvent();

                return string.Empty;
            }
        }

        private Process StartProcess(string arguments)
        {
            var processInfo = new ProcessStartInfo
                                  {
                                      WorkingDirectory = _toolPath,
                                      UseShellExecute = false,
                                      RedirectStandardOutput = true,
                                      FileName = Path.Combine(_toolPath, "UpdateWP.exe"),
                                      Arguments = arguments,
                                      CreateNoWindow = true
                                  };

            return Process.Start(processInfo);
        }
        
        /// <summary>
        /// A null Data marks the end of the stream and is dropped. Every other line is logged, and
        /// a line containing the fixed identifier raises OnComponentError before the same line goes
        /// to OnOutputReceived.
        /// </summary>
        private void ProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return;

            Logger.Log("# ", e.Data);

            // Check if we have a component error
            if (e.Data.Contains("77CB935D-D0CC-4249-8643-3C387A514A27") && OnComponentError != null)
                OnComponentError(this, e.Data);

            // Dispatch the event if someone is listening
            if (OnOutputReceived != null)
                OnOutputReceived(this, e.Data);
        }
    }
}
