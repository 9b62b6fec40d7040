/*
 * Writes diagnostic messages to the console and appends them, timestamped, to a file, but only
 * when the debugMode setting is true; the static constructor decides this once, and any failure
 * while logging turns it off for the rest of the process.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Wp7EasyBackup
{
    public static class Logger
    {
        public static bool IsLogginEnabled { get; private set; }

        private static readonly string LogFile;

        static Logger()
        {
            // A missing or non-boolean debugMode value makes bool.Parse throw, which leaves
            // logging off.
            try
            {
                var debugMode = bool.Parse(ConfigurationManager.AppSettings["debugMode"]);

                if (!debugMode)
                {
                    IsLogginEnabled = false;
                }
                else
                {
                    IsLogginEnabled = true;

                    LogFile = ConfigurationManager.AppSettings["logFile"];
                }
            }
            catch (Exception)
            {
                IsLogginEnabled = false;
            }

        }

        public static void Log(params object[] objects)
        {
            try
            {
                if (!IsLogginEnabled)
                    return;

                // Joins each object's ToString with no separator, so Log("Count: ", 3) gives
                // "Count: 3"; a null element throws here and disables logging.
                var objectsString = objects.Aggregate(string.Empty, (current, o) => current + o.ToString());

                Console.WriteLine(objectsString);

                File.AppendAllText(LogFile, string.Format("[{0}] {1}{2}", DateTime.Now, objectsString, Environment.NewLine));
            }
            catch (Exception)
            {
                IsLogginEnabled = false;
            }
        }
    }
}
