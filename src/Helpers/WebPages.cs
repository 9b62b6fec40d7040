/*
 * Opens fixed web addresses through static helpers, each passing its string to one private method
 * that hands it to Process.Start.
 */
using System.Diagnostics;

namespace Wp7EasyBackup.Helpers
{
    public static class WebPages
    {
        public static void ComponentFixPage()
        {
            OpenPage("http://support.microsoft.com/kb/2530409/");
        }
        
        public static void Donation()
        {
            OpenPage("https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID");
        }

        public static void HomePage()
        {
            OpenPage("http://www.homepage.example/");
        }

        private static void OpenPage(string uri)
        {
            // Any failure to launch is swallowed, so callers get no error and nothing opens.
            try
            {
                Process.Start(uri);
            }
            catch { }
        }
    }
}
