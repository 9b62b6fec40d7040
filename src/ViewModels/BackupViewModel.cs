using Wp7EasyBackup.Helpers;
using Wp7EasyBackup.WindowsPhoneSupport;

namespace Wp7EasyBackup.ViewModels
{
    /// <summary>
    /// DeviceInformation is the instance gathered once at startup. It is not refreshed if another
    /// phone is connected later.
    /// </summary>
    public class BackupViewModel : ViewModelBase
    {
        private bool _isReady;
        private int _percent;
        private DeviceInformation _deviceInformation;

        public BackupViewModel()
        {
            IsReady = true;

            // Read once here; a later change to the manager's value is not reflected.
            DeviceInformation = ViewAndModelManager.DeviceInformation;

            BackupCommand = new UiCommand();
            BackupCommand.OnExecution += BackupCommandExecution;

            BackCommand = new UiCommand();
            BackCommand.OnExecution += BackCommand_OnExecution;
        }

        private static void BackCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.SetContent(ViewAndModelManager.DecisionView);
        }

        private void BackupCommandExecution(object sender, UiCommandEventArgs e)
        {
            // IsReady goes false before the tool starts. It comes back true from the completion
            // callback, or from an update seen after the tool has exited.
            // Cleared before starting; only the callbacks below set it back to true.
            IsReady = false;

            // A new process object per click. Both callbacks run on the UI thread through
            // ExecuteInUiThread.
            var backupProcess = new BackupProcess();
            backupProcess.Start(() =>
                                    {
                                        // Copies progress from the process and stays not ready while OperationInProgress
                                        // is true.
                                        Percent = backupProcess.Percent;
                                        IsReady = !backupProcess.OperationInProgress;
                                    }, () =>
                                           {
                                               // When the backup is complete
                                               // The second callback restores the idle state: ready, with progress reset to 0.
                                               IsReady = true;
                                               // Resets the bar after completion, whether the tool
                                               // succeeded or failed.
                                               Percent = 0;
                                           });
        }

        public UiCommand BackupCommand { get; set; }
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
                // The string passed to Notify is the property's own name. Renaming the property
                // needs the string changed too.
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
