/*
 * Runs RsyncOperationControl end to end against real rsync, covering a local backup and restore, a
 * backup and restore through a local rsync daemon that needs a password, and the simulate-first
 * path where a dry-run dialog decides whether copying happens. Each test makes fresh application
 * data and folders through Helpers and runs the control in a shown form. It then checks the files
 * on disk, the task's LastBackup and the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Jarf.Tests
{
    public class RsyncOperationControlTests
    {
        /// <summary>
        /// Runs one operation on a control in a shown form, pumping messages until it ends, and
        /// tells whether it completed.
        /// </summary>
        static bool Run(BackupTask task, bool restore, bool simulateFirst)
        {
            using (Form form = new Form())
            {
                RsyncOperationControl control = new RsyncOperationControl();
                form.Controls.Add(control);
                form.Show();
                // Stays null until Completed or Aborted fires, so Run returns true for Completed
                // and false for Aborted.
                bool? completed = null;
                control.Completed += delegate { completed = true; };
                control.Aborted += delegate { completed = false; };
                control.Start(task, restore, simulateFirst);
                Helpers.PumpUntil(() => completed != null);
                return completed.Value;
            }
        }

        static bool Exists(string folder, string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        [Fact]
        public void BackupCopiesToTheDestinationAndRestoreCopiesBack()
        {
            Helpers.NewApplicationData();
            string source = Helpers.NewFolder("a.txt", "b.tmp");
            string destination = Helpers.NewFolder("extra.txt");
            // The destination starts with extra.txt, which DeleteExtraneousFiles should remove,
            // and b.tmp matches the exclusion, so it is never copied.
            BackupTask task = new BackupTask { Source = source, Destination = destination, DeleteExtraneousFiles = true };
            task.Exclusions.Add("*.tmp");

            Assert.True(Run(task, false, false));
            Assert.True(Exists(destination, "a.txt"));
            Assert.False(Exists(destination, "b.tmp"));
            Assert.False(Exists(destination, "extra.txt"));
            // Kept so the test can check that a restore leaves LastBackup unchanged.
            DateTime? lastBackup = task.LastBackup;
            Assert.NotNull(lastBackup);
            // A successful backup writes an Information line naming the source to log.txt.
            Assert.Contains("Information: \"" + source + "\" successfully backed up to", File.ReadAllText(Path.Combine(Log.Folder, "log.txt")));

            // A restore brings back what is missing and deletes nothing at the source.
            File.Delete(Path.Combine(source, "a.txt"));
            // The restore runs without deletion, so b.tmp, which was never backed up, stays at the
            // source.
            Assert.True(Run(task, true, false));
            Assert.True(Exists(source, "a.txt"));
            Assert.True(Exists(source, "b.tmp"));
            Assert.Equal(lastBackup, task.LastBackup);
        }

        [Fact]
        public void BackupAndRestoreThroughAnRsyncServerWithThePassword()
        {
            Helpers.NewApplicationData();
            string module = Helpers.NewFolder();
            string config = Helpers.NewFolder();
            // Binding to port 0 lets the system pick a free port, and the listener is stopped so
            // the daemon can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The secrets file pairs user jarf with the password the task sends.
            File.WriteAllText(Path.Combine(config, "secrets"), "jarf:secret\n");
            // The module named backup maps to the module folder, and auth users with the secrets
            // file make it require the password.
            File.WriteAllText(Path.Combine(config, "rsyncd.conf"), String.Format(
                "port = {0}\naddress = 127.0.0.1\nuse chroot = no\nstrict modes = no\nuid = {1}\n[backup]\npath = {2}\nread only = no\nauth users = jarf\nsecrets file = {3}\n",
                port, Environment.UserName, module, Path.Combine(config, "secrets")));

            using (Process server = Process.Start("rsync", "--daemon --no-detach --config=\"" + Path.Combine(config, "rsyncd.conf") + "\""))
            {
                try
                {
                    // Waits until the daemon accepts TCP connections, because it may still be
                    // starting when Process.Start returns.
                    Helpers.PumpUntil(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } });
                    string source = Helpers.NewFolder("a.txt");
                    // The URL names user jarf; the password comes only from Password, which the
                    // factory passes as RSYNC_PASSWORD.
                    BackupTask task = new BackupTask { Source = source, Destination = "rsync://jarf@127.0.0.1:" + port + "/backup", Password = "secret" };

                    Assert.True(Run(task, false, false));
                    Assert.True(Exists(module, "a.txt"));
                    File.Delete(Path.Combine(source, "a.txt"));
                    Assert.True(Run(task, true, false));
                    Assert.True(Exists(source, "a.txt"));
                }
                finally
                {
                    // The daemon is killed in finally so it does not outlive a failing assertion.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void SimulateFirstCopiesOnlyAfterOk()
        {
            Helpers.NewApplicationData();
            string source = Helpers.NewFolder("a.txt", "b.txt");
            string destination = Helpers.NewFolder("extra.txt");
            BackupTask task = new BackupTask { Source = source, Destination = destination, DeleteExtraneousFiles = true };

            // Answers the dialog after the dry run as a user would, and keeps what it said.
            string message = null;
            bool ok = false;
            // This is the Windows Forms timer, so Tick runs on the UI thread while Run pumps
            // messages and can click the modal dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form is SimulationResultDialog && form.Visible && message == null)
                    {
                        // The message == null check above makes each dialog be answered only once,
                        // even if it is still visible on later ticks.
                        message = form.Controls["messageLabel"].Text;
                        (ok ? form.AcceptButton : form.CancelButton).PerformClick();
                        break;
                    }
            };
            timer.Start();

            // Cancelling after the dry run aborts, so Run returns false and nothing is copied or
            // recorded.
            Assert.False(Run(task, false, true));
            // A dry run over a.txt and b.txt, with extra.txt at the destination, counts 2
            // transfers and 1 deletion.
            Assert.Equal("The backup would transfer 2 file(s) to the destination and delete 1 file(s) there.", message);
            Assert.False(Exists(destination, "a.txt"));
            Assert.Null(task.LastBackup);

            // Reset so the timer answers the next dialog, this time with OK.
            message = null;
            ok = true;
            Assert.True(Run(task, false, true));
            timer.Dispose();
            Assert.NotNull(message);
            Assert.True(Exists(destination, "a.txt"));
            Assert.False(Exists(destination, "extra.txt"));
        }
    }
}
