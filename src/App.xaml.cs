using System;
using System.Windows;
using Wp7EasyBackup.ViewModels;

namespace Wp7EasyBackup {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// ctor, runs the main view and exits the process afterwards
        /// </summary>
        public App() {
            // Run blocks until the application shuts down.
            Current.Run(ViewAndModelManager.MainView);

            // Ends the process with code 0 even if foreground threads are still running.
            Environment.Exit(0);
        }
    }
}
