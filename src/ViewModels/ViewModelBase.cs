using System.ComponentModel;

namespace Wp7EasyBackup.ViewModels
{
    /// <summary>
    /// Base of the view models whose properties are bound by the views.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
