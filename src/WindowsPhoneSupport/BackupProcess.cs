/*
 * Runs a backup by writing the embedded package to the tool folder and starting the tool
 * asynchronously with arguments that name that package. The tool's output lines become a Percent
 * value and calls to the caller's update callback, which is run on the UI thread. Parsing stays
 * off until a line containing "1%" appears. The completion event, raised by the worker after the
 * tool exits or fails, runs the complete callback on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Wp7EasyBackup.Helpers;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Wp7EasyBackup.WindowsPhoneSupport
{
    public class BackupProcess : ToolWrapper
    {
        private Action _updateAction;
        private Action _completeAction;
        private bool _receiveProgress;

        public int Percent { get; set; }

        public void Start(Action updateAction = null, Action completeAction = null)
        {
            Logger.Log("Starting backup process...");

            // Each call attaches the three handlers again with +=. BackupViewModel creates a new
            // instance for every run.
            _receiveProgress = false;
            _completeAction = completeAction;
            _updateAction = updateAction;

            OnOutputReceived += BackupProcess_OnOutputReceived;
            OnOperationCompleted += BackupProcess_OnOperationCompleted;
            OnComponentError += BackupProcess_OnComponentError;

            // The package has to be in place before launch, because the arguments name it by file
            // name only and the working directory is the tool folder. A failed deploy is only
            // logged.
            DeployFakeUpdate();
            ExecuteAsync("/iu /enablebackup fakeupdate.cab");
        }

        /// <summary>
        /// This runs on the thread that delivers tool output, not through ExecuteInUiThread. Yes
        /// calls WebPages.ComponentFixPage; No does nothing.
        /// </summary>
        private static void BackupProcess_OnComponentError(object sender, string message)
        {
            var result = MessageBox.Show("There was a known problem with your Windows Phone Support Tools. " +
                                         "Do you want to open the Microsoft Knowledge Base to get the fix?", "Component Error", 
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error);

            if(result == DialogResult.Yes)
                Helpers.WebPages.ComponentFixPage();
        }

        private void BackupProcess_OnOperationCompleted(object sender)
        {
            try
            {
                _receiveProgress = false;

                Wp7EasyBackup.ViewModels.ViewAndModelManager.ExecuteInUiThread(() =>
                                                                                   {
                                                                                       if (_completeAction != null) _completeAction();
                                                                                   });
            }
            catch (Exception) {}
        }

        private void BackupProcess_OnOutputReceived(object sender, string output)
        {
            try
            {
                // Example: "Progress: 1%" turns parsing on, and so would "21%", while "10%" would
                // not. Lines before that point, and empty lines, stop at the check below.
                if (output.Contains("1%"))
                    _receiveProgress = true;

                if (string.IsNullOrEmpty(output) || !_receiveProgress)
                    return;

                // Takes the text between the last ": " and the next "%", so "Progress: 42%" gives
                // 42. A line that does not parse throws and is dropped by the catch, leaving
                // Percent unchanged.
                Percent = Helpers.BasicStringExtensions.Extract(output, ": ", "%", output.LastIndexOf(": ")).ToInt();

                Wp7EasyBackup.ViewModels.ViewAndModelManager.ExecuteInUiThread(() =>
                                                                                   {
                                                                                       if (_updateAction != null) _updateAction();
                                                                                   });
                Application.DoEvents();
            }
            catch (Exception) {}
        }
    }
}
