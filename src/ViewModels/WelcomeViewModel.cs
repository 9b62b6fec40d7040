/*
 * Backs the welcome screen. Next switches the main window to the decision view and exit shuts the
 * application down, both through ViewAndModelManager.
 */
using Wp7EasyBackup.Helpers;

namespace Wp7EasyBackup.ViewModels
{
    public class WelcomeViewModel
    {
        public WelcomeViewModel()
        {
            ExitCommand = new UiCommand();
            ExitCommand.OnExecution += ExitCommand_OnExecution;

            NextCommand = new UiCommand();
            NextCommand.OnExecution += NextCommand_OnExecution;
        }

        /// <summary>
        /// This has effect only after ViewAndModelManager has built MainViewModel; before that,
        /// SetContent simply returns.
        /// </summary>
        private static void NextCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            ViewAndModelManager.SetContent(ViewAndModelManager.DecisionView);
        }

        private static void ExitCommand_OnExecution(object sender, UiCommandEventArgs e)
        {
            // Close the window
            ViewAndModelManager.Shutdown();
        }

        public UiCommand ExitCommand { get; set; }
        public UiCommand NextCommand { get; set; }
    }
}
