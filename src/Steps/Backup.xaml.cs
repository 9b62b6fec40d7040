using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Wp7EasyBackup.Steps {
    /// <summary>
    /// Backup screen
    /// </summary>
    public partial class Backup : UserControl {
        /// <summary>
        /// ctor
        /// </summary>
        public Backup() {
            // Builds the XAML content; named elements are null before this call.
            InitializeComponent();
        }
    }
}
