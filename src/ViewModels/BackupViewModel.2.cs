using Wp7EasyBackup.Helpers;
using Wp7EasyBackup.WindowsPhoneSupport;

namespace Wp7EasyBackup.ViewModels
{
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

        public UiCommand BackupCommand { get; set; }

        public UiCommand BackCommand { get; set; }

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

        public int Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                Notify("Percent");
            }
        }

        private void BackupCommandExecution(object sender, UiCommandEventArgs e)
        {
            // Cleared before starting; only the callbacks below set it back to true.
            IsReady = false;

            var backupProcess = new BackupProcess();
            backupProcess.Start(() =>
            {
                // Copies progress from the process and stays not ready while OperationInProgress
                // is true.
                Percent = backupProcess.Percent;

                IsReady = !backupProcess.OperationInProgress;
            }, () =>
            {
                // The second callback restores the idle state: ready, with progress reset to 0.
                IsReady = true;
                Percent = 0;
            });
        }
    }
}
