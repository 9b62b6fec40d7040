/*
 * Holds the single instance of every view and view model, builds them once in the static
 * constructor, and switches the main window content between them. The first access also runs the
 * device-listing tool synchronously, so that access blocks until the tool exits. Worker threads
 * reach the UI through ExecuteInUiThread, which uses the dispatcher captured during construction.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Wp7EasyBackup.Helpers;
using Wp7EasyBackup.Steps;
using Wp7EasyBackup.WindowsPhoneSupport;

namespace Wp7EasyBackup.ViewModels
{
    public static class ViewAndModelManager
    {
        /// <summary>
        /// Taken from Application.Current, so an Application must already exist when this class is
        /// first used.
        /// </summary>
        private static readonly Dispatcher MainDispatcher;

        // UI Factory
        public static DeviceInformation DeviceInformation { get; private set; }
        public static MainViewModel MainViewModel { get; private set; }
        public static MainWindow MainView { get; private set; }

        public static WelcomeViewModel WelcomeViewModel { get; set; }
        public static Welcome WelcomeView { get; set; }
        public static Decision DecisionView { get; set; }
        public static DecisionViewModel DecisionViewModel { get; set; }
        public static Restore RestoreView { get; set; }
        public static RestoreViewModel RestoreViewModel { get; set; }
        public static Backup BackupView { get; set; }
        public static BackupViewModel BackupViewModel { get; set; }

        /// <summary>
        /// The order matters. DeviceInformation is set first because the restore and backup view
        /// models read it in their constructors. MainViewModel is built last, so any SetContent
        /// call made before that returns without effect.
        /// </summary>
        static ViewAndModelManager()
        {
            // Gather device informations
            DeviceInformation = new DeviceListning().DeviceInformation;
            
            // Assign the current calling thread dispatcher as the main one
            MainDispatcher = Application.Current.Dispatcher;

            RestoreViewModel = new RestoreViewModel();
            RestoreView = new Restore {DataContext = RestoreViewModel};

            BackupViewModel = new BackupViewModel();
            BackupView = new Backup { DataContext = BackupViewModel };

            DecisionViewModel = new DecisionViewModel();
            DecisionView = new Decision { DataContext = DecisionViewModel };

            WelcomeViewModel = new WelcomeViewModel();
            WelcomeView = new Welcome { DataContext = WelcomeViewModel };

            MainViewModel = new MainViewModel();
            MainView = new MainWindow { DataContext = MainViewModel };
        }

        /// <summary>
        /// Shut down the application
        /// </summary>
        public static void Shutdown()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Refreshes the current window content
        /// </summary>
        /// <param name="content"></param>
        public static void SetContent(UIElement content)
        {
            if(MainViewModel == null)
                return;

            MainViewModel.Content = content;
        }

        /// <summary>
        /// Invoke is synchronous, so the calling worker waits until the action has run on the UI
        /// thread. Any exception from the dispatch or from the action is discarded.
        /// </summary>
        public static void ExecuteInUiThread(Action action)
        {
            try
            {
                MainDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            catch (Exception) {}
        }
    }
}
