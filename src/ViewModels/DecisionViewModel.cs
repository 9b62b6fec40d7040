/*
 * Backs the decision screen with three commands wired once in the constructor. Backup and restore
 * swap the main window content to the matching view held by ViewAndModelManager, and exit shuts
 * the application down. The class keeps no state and raises no change notifications.
 */
using Wp7EasyBackup.Helpers;

namespace Wp7EasyBackup.ViewModels
{
    public class DecisionViewModel
    {
        public DecisionViewModel()
        {
            ExitCommand = new UiCommand();
            ExitCommand.OnExecution += ExitCommand_OnExecution;

            BackupCommand = new UiCommand();
            BackupCommand.OnExecution += BackupCommand_OnExecution;

            RestoreCommand = new UiCommand();
            RestoreCommand.OnExecution += RestoreCommand_OnExecution;
        }

        /// <summary>
        /// The handlers can be static because each target view is a shared static property.
        /// SetContent does nothing while MainViewModel is still null.
        /// </summary>
        private static void RestoreCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.SetContent(ViewAndModelManager.RestoreView);
        }

        private static void BackupCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.SetContent(ViewAndModelManager.BackupView);
        }

        private static void ExitCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.Shutdown();
        }

        public UiCommand ExitCommand { get; set; }

        public UiCommand BackupCommand { get; set; }

        public UiCommand RestoreCommand { get; set; }
    }
}
