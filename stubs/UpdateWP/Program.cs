// Stand-in for UpdateWP.exe, the phone tool of the Windows Phone Support Tools, which talks to a
// Windows Phone 7 over USB. It is no rebuild of the tool: its phone is the file phone.txt in this
// program's folder (the label lines that "/list" prints), and its backup is backup.txt beside it.
// Set UPDATEWP_COMPONENT_ERROR to make "/iu" and "/restore" report the tool's known problem.
using System;
using System.IO;
using System.Threading;

namespace UpdateWP
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string phoneFile = Path.Combine(folder, "phone.txt");
            string backupFile = Path.Combine(folder, "backup.txt");
            string command = args.Length > 0 ? args[0].ToLower() : string.Empty;

            if (!File.Exists(phoneFile))
            {
                Console.WriteLine("No phone connected.");
                return 1;
            }

            if (command == "/list")
            {
                Console.Write(File.ReadAllText(phoneFile));
                return 0;
            }

            if (command != "/iu" && command != "/restore")
            {
                Console.WriteLine("Unknown command: {0}", string.Join(" ", args));
                return 1;
            }

            if (Environment.GetEnvironmentVariable("UPDATEWP_COMPONENT_ERROR") != null)
            {
                Console.WriteLine("Error: component 77CB935D-D0CC-4249-8643-3C387A514A27 failed.");
                return 1;
            }

            if (command == "/iu")
            {
                string package = args[args.Length - 1];
                if (args.Length < 3 || !File.Exists(package))
                {
                    Console.WriteLine("Package not found: {0}", package);
                    return 1;
                }

                ReportProgress("Progress");
                File.Copy(phoneFile, backupFile, true);
                return 0;
            }

            if (!File.Exists(backupFile))
            {
                Console.WriteLine("No backup found.");
                return 1;
            }

            ReportProgress("Warning: Restore completion percentage");
            File.Copy(backupFile, phoneFile, true);
            return 0;
        }

        private static void ReportProgress(string label)
        {
            for (int percent = 1; percent <= 100; percent++)
            {
                Console.WriteLine("{0}: {1}%", label, percent);
                Thread.Sleep(20);
            }
        }
    }
}
