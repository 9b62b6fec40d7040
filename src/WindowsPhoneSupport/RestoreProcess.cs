/*
 * Runs a restore by starting the tool asynchronously with /restore, and turns its output into
 * Percent plus calls to the caller's update and complete callbacks. Unlike the backup, no package
 * is deployed first, but the worker's cleanup still deletes one from the tool folder if it is
 * present. Parsing stays off until a line containing "1%" arrives, and both callbacks are run on
 * the UI thread.
 */
using System;
using System.Windows.Forms;
using Wp7EasyBackup.Helpers;
using Wp7EasyBackup.ViewModels;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Wp7EasyBackup.WindowsPhoneSupport
{
    public class RestoreProcess : ToolWrapper
    {
        private Action _updateAction;
        private Action _completeAction;
        private bool _receiveProgress;

        public int Percent { get; set; }

        public void Start(Action updateAction = null, Action completeAction = null)
        {
            Logger.Log("Starting restore process...");

            // This is reset so that lines printed before this run's first "1%" line are skipped.
            // Each Start attaches its handlers again, and RestoreViewModel uses a new instance per
            // run.
            _receiveProgress = false;
            _completeAction = completeAction;
            _updateAction = updateAction;

            OnOutputReceived += RestoreProcess_OnOutputReceived;
            OnOperationCompleted += RestoreProcess_OnOperationCompleted;
            OnComponentError += RestoreProcess_OnComponentError;

            ExecuteAsync("/restore");
        }

        /// <summary>
        /// The worker raises this after OperationInProgress is already false, whether the tool
        /// exited or threw. The complete callback then leaves the view ready, with Percent back at
        /// 0.
        /// </summary>
        private void RestoreProcess_OnOperationCompleted(object sender)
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

        /// <summary>
        /// This is shown on the output thread, before the same line reaches
        /// RestoreProcess_OnOutputReceived. Yes calls WebPages.ComponentFixPage; No does nothing.
        /// </summary>
        private static void RestoreProcess_OnComponentError(object sender, string message)
        {
            var result = MessageBox.Show("There was a known problem with your Windows Phone Support Tools. " +
                                         "Do you want to open the Microsoft Knowledge Base to get the fix?", "Component Error", 
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error);

            if(result == DialogResult.Yes)
                Helpers.WebPages.ComponentFixPage();
        }

        private void RestoreProcess_OnOutputReceived(object sender, string output)
        {
            try
            {
                // Example: "Warning: Restore completion percentage: 1%" sets the flag, and so
                // would "21%", while "10%" would not.
                if (output.Contains("1%"))
                    _receiveProgress = true;

                if (string.IsNullOrEmpty(output) || !_receiveProgress)
                    return; 

                // Warning: Restore completion percentage: 1%
                Percent = Helpers.BasicStringExtensions.Extract(output, ": ", "%", output.LastIndexOf(": ")).ToInt();

                // Reached only when the line parsed. A line without a number between the last ":
                // " and the next "%" throws above and is dropped, so Percent keeps its last value.
                Wp7EasyBackup.ViewModels.ViewAndModelManager.ExecuteInUiThread(() =>
                                                                                   {
                                                                                       if (_updateAction != null) _updateAction();
                                                                                   });
                Application.DoEvents();
            }
            catch (Exception){}
        }
    }
}
