using System.Windows;
using System.Windows.Controls;

namespace Wp7EasyBackup.Steps {
    /// <summary>
    /// Restore screen
    /// </summary>
    public partial class Restore : UserControl {
        /// <summary>
        /// ctor
        /// </summary>
        public Restore() {
            // Builds the XAML content; named elements are null before this call.
            InitializeComponent();
        }
    }
}
