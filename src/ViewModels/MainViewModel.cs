/*
 * Holds the current content and a version label as bindable properties; the constructor builds the
 * label from the assembly version and starts on the welcome view.
 */
using System;

namespace Wp7EasyBackup.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        private object _content;
        private string _version;

        public MainViewModel()
        {
            Version = string.Format("Version: {0}", GetType().Assembly.GetName().Version);

            Content = ViewAndModelManager.WelcomeView;
        }

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                // The name passed to Notify must match the property exactly; it is sent on every
                // set, even when the value is unchanged.
                Notify("Content");
            }
        }

        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                Notify("Version");
            }
        }
    }
}
