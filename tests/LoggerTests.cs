/*
 * Expects Logger.Log to join its arguments with no separator and append them, after a bracketed
 * prefix, to the file named by the logFile app setting. The assembly attribute makes all tests run
 * one at a time.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wp7EasyBackup.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LogAppendsTheJoinedTextToTheLogFileWhenDebugModeIsOn()
        {
            Logger.Log("a", 1);

            var lastLine = File.ReadAllLines(ConfigurationManager.AppSettings["logFile"]).Last();
            Assert.StartsWith("[", lastLine);
            Assert.EndsWith("] a1", lastLine);
        }
    }
}
