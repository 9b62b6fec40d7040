/*
 * Drives the restore screen. The restore command starts a RestoreProcess, and the two callbacks
 * handed to it write Percent and IsReady back; the process runs both on the UI thread. IsReady and
 * Percent raise change notifications through Notify, so bindings follow every update.
 * DeviceInformation is copied from ViewAndModelManager once, when the constructor runs.
 */
using Wp7EasyBackup.Helpers;
using Wp7EasyBackup.WindowsPhoneSupport;

namespace Wp7EasyBackup.ViewModels
{
    public class RestoreViewModel : ViewModelBase
    {
        private bool _isReady;
        private int _percent;
        private DeviceInformation _deviceInformation;

        public RestoreViewModel()
        {
            IsReady = true;
            DeviceInformation = ViewAndModelManager.DeviceInformation;

            RestoreCommand = new UiCommand();
            RestoreCommand.OnExecution += RestoreCommandExecution;

            BackCommand = new UiCommand();
            BackCommand.OnExecution += BackCommand_OnExecution;
        }

        private static void BackCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.SetContent(ViewAndModelManager.DecisionView);
        }

        private void RestoreCommandExecution(object sender, UiCommandEventArgs e)
        {
            // Clearing IsReady first marks the screen busy before the tool is even launched, and
            // only one of the two callbacks sets it back to true.
            IsReady = false;

            // Each click uses a new RestoreProcess, so its event subscriptions and its progress
            // flag start fresh on every run.
            var restoreProcess = new RestoreProcess();
            restoreProcess.Start(() =>
                                    {
                                        Percent = restoreProcess.Percent;
                                        // The worker sets OperationInProgress to true before the
                                        // tool starts and to false after it exits, so this keeps
                                        // IsReady false while progress lines arrive.
                                        IsReady = !restoreProcess.OperationInProgress;
                                    }, () =>
                                           {
                                               // When the restore is complete
                                               IsReady = true;
                                               Percent = 0;
                                           });
        }

        public UiCommand RestoreCommand { get; set; }
        public UiCommand BackCommand { get; set; }

        /// <summary>
        /// Check if the process is ready to serve anothr request
        /// </summary>
        public bool IsReady
        {
            get { return _isReady; }

            set
            {
                _isReady = value;
                Notify("IsReady");
            }
        }

        public DeviceInformation DeviceInformation
        {
            get { return _deviceInformation; }
            set
            {
                _deviceInformation = value;
                Notify("DeviceInformation");
            }
        }

        /// <summary>
        /// Operation percentage report for the current operation
        /// </summary>
        public int Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                Notify("Percent");
            }
        }
    }
}
