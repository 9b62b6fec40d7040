using System.Windows;
using System.Windows.Controls;

namespace Wp7EasyBackup.Steps {
    /// <summary>
    /// Decision screen Backup or Restore
    /// </summary>
    public partial class Decision : UserControl {
        /// <summary>
        /// ctor
        /// </summary>
        public Decision() {
            // Builds the XAML content; named elements are null before this call.
            InitializeComponent();
        }
    }
}
