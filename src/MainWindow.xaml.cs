/*
 * Handles the main window's events: a left-button press drags the window, and two hyperlinks open
 * web pages through the WebPages helper.
 */
using System.Windows;
using System.Windows.Input;
using Wp7EasyBackup.Helpers;

namespace Wp7EasyBackup {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// ctor
        /// </summary>
        public MainWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// windows drag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowMouseDown(object sender, MouseButtonEventArgs e) {
            // DragMove throws when the left button is not pressed, so the check guards the call on
            // other mouse buttons.
            if( e.LeftButton == MouseButtonState.Pressed ) {
                DragMove();
            }
        }

        private void HyperlinkDonation(object sender, RoutedEventArgs e) {
            WebPages.Donation();
        }

        private void HyperlinkTaltaTro(object sender, RoutedEventArgs e) {
            WebPages.HomePage();
        }
    }
}
