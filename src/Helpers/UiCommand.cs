/*
 * Turns command execution into the OnExecution event and passes the command parameter in the event
 * args; the command is always executable.
 */
using System;
using System.Windows.Input;

namespace Wp7EasyBackup.Helpers {
    /// <summary>
    /// command that raises OnExecution when executed
    /// </summary>
    public class UiCommand : ICommand {
        public event EventHandler<UiCommandEventArgs> OnExecution ;
      
        #region ICommand Members

        public void Execute(object parameter) {
            // With no subscribers, Execute does nothing.
            if( OnExecution != null ) {
                OnExecution(
                    this,
                    new UiCommandEventArgs(parameter)
                );
            }
        }

        public bool CanExecute(object parameter) {
            return true;
        }

        /// <summary>
        /// Never raised, because CanExecute never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged ;

        #endregion
    }
}
