using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Jarf.Tests
{
    public class RsyncProcessTests
    {
        [Fact]
        public void DryRunCountsTransfersAndDeletionsWithoutCopying()
        {
            string source = Helpers.NewFolder("a.txt", "b.txt");
            string destination = Helpers.NewFolder("extra.txt");
            BackupTask task = new BackupTask { Source = source, Destination = destination, DeleteExtraneousFiles = true };
            var process = ProcessFactory.PrepareBackup(task);
            process.StartInfo.Arguments = "-n " + process.StartInfo.Arguments;

            using (RsyncProcess rsync = new RsyncProcess(task, process))
            {
                string lastLine = null;
                ManualResetEvent exited = new ManualResetEvent(false);
                // Each line takes a while to handle, as it does when the control shows it.
                rsync.LineWritten += delegate { Thread.Sleep(20); };
                rsync.Exited += delegate { lastLine = rsync.Output.LastOrDefault(); exited.Set(); };
                rsync.Start();

                Assert.True(exited.WaitOne(30000));
                // All output has been read when Exited is raised.
                Assert.StartsWith("total size is ", lastLine);
                Assert.Equal(0, rsync.ExitCode);
                Assert.Equal(2, rsync.NumTransferredFiles);
                Assert.Equal(1, rsync.NumDeletions);
            }
            Assert.Equal(new[] { "extra.txt" }, Directory.GetFiles(destination).Select(Path.GetFileName));
        }

        [Fact]
        public void OutputCanBeReadAfterKillWhileLinesStillArrive()
        {
            string source = Helpers.NewFolder("a.txt", "b.txt");
            BackupTask task = new BackupTask { Source = source, Destination = Helpers.NewFolder() };
            var process = ProcessFactory.PrepareBackup(task);
            process.StartInfo.Arguments = "-n " + process.StartInfo.Arguments;

            using (RsyncProcess rsync = new RsyncProcess(task, process))
            {
                // The reader waits after its first line, as it does while the window is busy.
                ManualResetEvent firstLine = new ManualResetEvent(false), goOn = new ManualResetEvent(false);
                rsync.LineWritten += delegate { firstLine.Set(); goOn.WaitOne(); };
                rsync.Start();
                Assert.True(firstLine.WaitOne(30000));

                // Abort kills rsync and reads the output while the rest of it still comes in.
                rsync.Kill();
                foreach (string line in rsync.Output)
                {
                    goOn.Set();
                    Thread.Sleep(200);
                }
            }
        }
    }
}
