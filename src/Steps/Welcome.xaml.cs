using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Wp7EasyBackup.Steps {
    /// <summary>
    /// Welcome screen
    /// </summary>
    public partial class Welcome : UserControl {
        /// <summary>
        /// ctor
        /// </summary>
        public Welcome() {
            // Builds the XAML content; named elements are null before this call.
            InitializeComponent();
        }
    }
}
