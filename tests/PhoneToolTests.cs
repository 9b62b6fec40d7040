/*
 * Runs DeviceListning, BackupProcess and ToolWrapper against the UpdateWP program in the tool
 * folder. Each test sets up phone.txt, backup.txt and, in one case, an environment variable before
 * starting the tool. RecordingTool collects the raised output, component error and completion, and
 * blocks until the run completes, so assertions only see a finished run. These files and the
 * variable are shared between tests, which is why tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Wp7EasyBackup.WindowsPhoneSupport;
using Xunit;

namespace Wp7EasyBackup.Tests
{
    /// <summary>
    /// Runs the UpdateWP stand-in from Assets\UpdateWP\x64 of the test output folder. Its phone is
    /// phone.txt there and its backup backup.txt, which each test writes or removes itself.
    /// </summary>
    public class PhoneToolTests
    {
        /// <summary>
        /// The tool prints this component id in its error line when UPDATEWP_COMPONENT_ERROR is
        /// set.
        /// </summary>
        private const string ComponentErrorId = "77CB935D-D0CC-4249-8643-3C387A514A27";

        private static readonly string ToolFolder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "UpdateWP", "x64");

        private static readonly string PhoneFile = Path.Combine(ToolFolder, "phone.txt");
        private static readonly string BackupFile = Path.Combine(ToolFolder, "backup.txt");
        private static readonly string PackageFile = Path.Combine(ToolFolder, "fakeupdate.cab");

        /// <summary>
        /// Records what ToolWrapper raises during an async run, as BackupProcess and RestoreProcess
        /// would receive it.
        /// </summary>
        private class RecordingTool : ToolWrapper
        {
            public readonly List<string> Lines = new List<string>();
            public readonly ManualResetEvent Completed = new ManualResetEvent(false);
            public bool InProgressWhenCompleted;
            public string ComponentErrorLine;

            public RecordingTool()
            {
                // The lock guards the list, since output events can be raised off the test thread.
                OnOutputReceived += (sender, output) => { lock (Lines) Lines.Add(output); };
                OnComponentError += (sender, message) => ComponentErrorLine = message;
                OnOperationCompleted += sender =>
                {
                    // OperationInProgress is captured at the moment completion fires, and tests
                    // expect it to be false, so the flag must already be cleared then.
                    InProgressWhenCompleted = OperationInProgress;
                    Completed.Set();
                };
            }

            public void Run(string arguments)
            {
                ExecuteAsync(arguments);
                // A /iu run prints 100 lines with a 20 ms pause each, about two seconds, well
                // inside the 60-second limit.
                Assert.True(Completed.WaitOne(TimeSpan.FromSeconds(60)), "the tool run did not complete");
            }
        }

        private static void ConnectPhone()
        {
            // Eight "Label: value" lines. The listing test expects each value to be the text after
            // ": ".
            File.WriteAllText(PhoneFile, "SN: 0123\nName: Test phone\nKITLName: KITL01\nManufacturer: Maker\n" +
                                         "ModelId: MID-7\nModel: Seven\nMobileOperator: Operator\nVersion: 7.10.8107\n");
        }

        [Fact]
        public void DeviceListningFillsEveryFieldFromTheToolsListOutput()
        {
            ConnectPhone();

            var information = new DeviceListning().DeviceInformation;

            Assert.Equal("0123", information.SerialNumber);
            Assert.Equal("Test phone", information.Name);
            Assert.Equal("KITL01", information.KitlName);
            Assert.Equal("Maker", information.Manufacturer);
            Assert.Equal("MID-7", information.ModelId);
            Assert.Equal("Seven", information.Model);
            Assert.Equal("Operator", information.MobileOperator);
            Assert.Equal("7.10.8107", information.Version);
        }

        [Fact]
        public void DeviceListningReadsAListLongerThanThePipeHolds()
        {
            ConnectPhone();
            // This adds 200000 characters of output. A run that waits for the tool to exit before
            // reading its output could block, and the thread with Join turns such a hang into a
            // failure.
            File.AppendAllText(PhoneFile, "Note: " + new string('x', 200000) + "\n");

            DeviceInformation information = null;
            var listing = new Thread(() => information = new DeviceListning().DeviceInformation) { IsBackground = true };
            listing.Start();

            Assert.True(listing.Join(TimeSpan.FromSeconds(60)), "the /list run did not end");
            Assert.Equal("0123", information.SerialNumber);
        }

        [Fact]
        public void DeviceListningLeavesEveryFieldEmptyWithNoPhone()
        {
            // With no phone.txt the tool prints only "No phone connected." and exits with 1, so no
            // label line matches.
            File.Delete(PhoneFile);

            var information = new DeviceListning().DeviceInformation;

            Assert.Null(information.SerialNumber);
            Assert.Null(information.Name);
            Assert.Null(information.KitlName);
            Assert.Null(information.Manufacturer);
            Assert.Null(information.ModelId);
            Assert.Null(information.Model);
            Assert.Null(information.MobileOperator);
            Assert.Null(information.Version);
        }

        [Fact]
        public void BackupDeploysThePackageReportsProgressAndRemovesThePackage()
        {
            ConnectPhone();
            File.Delete(BackupFile);

            // The non-public ToolWrapper method is called by reflection on a BackupProcess to
            // place fakeupdate.cab in the tool folder.
            typeof(ToolWrapper).GetMethod("DeployFakeUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
                               .Invoke(new BackupProcess(), null);
            Assert.True(File.Exists(PackageFile));

            var tool = new RecordingTool();
            tool.Run("/iu /enablebackup fakeupdate.cab");

            Assert.Contains("Progress: 1%", tool.Lines);
            // Progress runs from 1 to 100, and the /iu path prints nothing after it.
            Assert.Equal("Progress: 100%", tool.Lines[tool.Lines.Count - 1]);
            Assert.True(File.Exists(BackupFile));
            Assert.False(tool.InProgressWhenCompleted);
            // The test never deletes the package itself, so its removal must come from the run.
            Assert.False(File.Exists(PackageFile));
        }

        [Fact]
        public void RestoreWithNoBackupCompletesWithoutProgress()
        {
            ConnectPhone();
            File.Delete(BackupFile);

            var tool = new RecordingTool();
            tool.Run("/restore");

            // With no backup.txt the tool prints "No backup found." and exits before any progress.
            // Run still requires completion to be raised.
            Assert.DoesNotContain(tool.Lines, line => line.Contains("%"));
            Assert.False(tool.InProgressWhenCompleted);
        }

        [Fact]
        public void AKnownProblemLineRaisesTheComponentError()
        {
            ConnectPhone();
            File.WriteAllText(BackupFile, File.ReadAllText(PhoneFile));
            // The tool process started from this one inherits the variable. The tool then prints
            // the error before it looks for a backup.
            Environment.SetEnvironmentVariable("UPDATEWP_COMPONENT_ERROR", "1");
            try
            {
                var tool = new RecordingTool();
                tool.Run("/restore");

                Assert.Contains(ComponentErrorId, tool.ComponentErrorLine);
            }
            finally
            {
                // The variable is cleared even on failure so that later tests do not get the error
                // line.
                Environment.SetEnvironmentVariable("UPDATEWP_COMPONENT_ERROR", null);
            }
        }
    }
}
