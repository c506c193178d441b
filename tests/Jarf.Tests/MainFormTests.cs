/*
 * Writes a tasks file by hand, runs a real backup through MainForm with PowerOff chosen, and pumps
 * messages until it completes. It then checks the copied file, the LastBackup stored back in
 * tasks.xml and the shutdown that was requested.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Jarf.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void BackupKeepsLastBackupInTheTasksFileAndShutsDownWhenDone()
        {
            // Has to come before Log.Folder is read, so the tasks path points into the new folder.
            Helpers.NewApplicationData();
            string source = Helpers.NewFolder("a.txt");
            string destination = Helpers.NewFolder();
            string tasksPath = Path.Combine(Log.Folder, "tasks.xml");
            Directory.CreateDirectory(Log.Folder);
            // There is no lastBackup element, so the list is expected to show "never".
            File.WriteAllText(tasksPath, "<tasks><task guid=\"1\"><source>" + source + "</source><destination>" + destination + "</destination>" +
                "<deleteExtraneousFiles>False</deleteExtraneousFiles><overwriteNewerFiles>False</overwriteNewerFiles></task></tasks>");
            string shutdownLog = Path.Combine(Helpers.NewFolder(), "shutdown.log");
            Environment.SetEnvironmentVariable("WIN32_STANDIN_LOG", shutdownLog);

            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal("never", form.tasksListView.Items[0].SubItems[2].Text);
                form.tasksListView.Items[0].Selected = true;
                form.simulateFirstCheckBox.Checked = false;
                form.whenDoneComboBox.SelectedItem = ShutdownType.PowerOff;
                bool completed = false;
                // Subscribed after the form's own handler, so once completed is true the form has
                // already saved the tasks file and requested the shutdown.
                form.operationControl.Completed += delegate { completed = true; };
                form.backupButton.PerformClick();
                // Gives up and fails after 30 seconds.
                Helpers.PumpUntil(() => completed);
            }

            Assert.True(File.Exists(Path.Combine(destination, "a.txt")));
            XmlDocument document = new XmlDocument();
            document.Load(tasksPath);
            BackupTask task = BackupTask.Deserialize(document.SelectSingleNode("/tasks/task"));
            Assert.Equal(source, task.Source);
            // Value throws if the saved task has no LastBackup; otherwise it must lie within the
            // last minute.
            Assert.InRange(task.LastBackup.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            // PowerOff (8) with EWX_FORCEIFHUNG (0x10), planned (SHTDN_REASON_FLAG_PLANNED).
            Assert.Equal("ExitWindowsEx flags=0x18 reason=0x80000000\n", File.ReadAllText(shutdownLog));
        }
    }
}
