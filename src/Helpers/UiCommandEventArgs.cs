/*
 * Event data that carries one untyped, settable parameter for a UI command.
 */
using System;

namespace Wp7EasyBackup.Helpers
{
    public class UiCommandEventArgs : EventArgs
    {
        public UiCommandEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; set; }
    }
}
