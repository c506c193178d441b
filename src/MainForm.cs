/*
 * Loads the backup tasks from tasks.xml into _tasks when constructed, lists them, and hands the
 * selected one to operationControl to back up or restore. The control's Started, Aborted and
 * Completed events switch _running, which, with a single selection, decides whether the buttons
 * are enabled. When an operation completes, the list is written back to the tasks file and
 * redrawn. If a ShutdownType was picked, the shutdown is then attempted and any failure is logged.
 * Closing the form while an operation runs calls the control's Abort and keeps the form open if it
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Jarf
{
    /// <summary>
    /// Represents the main window, which lists the tasks of the tasks file and backs up or restores the selected one.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each index here is also a row index in tasksListView, because RefreshTasks adds one row
        /// per task in list order; StartSelected depends on this.
        /// </summary>
        readonly List<BackupTask> _tasks = new List<BackupTask>();
        /// <summary>
        /// Set from the control's Started event until its Aborted or Completed event.
        /// </summary>
        bool _running;

        public MainForm()
        {
            this.InitializeComponent();

            // Item 0 is a plain string, so the type test in operationControl_Completed tells it
            // apart from the ShutdownType values added after it.
            whenDoneComboBox.Items.Add("Do nothing");
            foreach (ShutdownType type in Enum.GetValues(typeof(ShutdownType)))
                whenDoneComboBox.Items.Add(type);
            whenDoneComboBox.SelectedIndex = 0;

            // A missing tasks file means no tasks.
            if (File.Exists(TasksPath))
            {
                XmlDocument document = new XmlDocument();
                document.Load(TasksPath);
                // Each task element under the tasks root becomes one BackupTask, in file order; a
                // file that is not well-formed XML makes Load throw out of the constructor.
                foreach (XmlNode taskNode in document.SelectNodes("/tasks/task"))
                    _tasks.Add(BackupTask.Deserialize(taskNode));
            }
            this.RefreshTasks();
        }

        /// <summary>
        /// Gets the path of the tasks file, which is kept beside the log.
        /// </summary>
        static string TasksPath
        {
            get { return Path.Combine(Log.Folder, "tasks.xml"); }
        }

        void RefreshTasks()
        {
            // The selected task stays selected.
            int selected = (tasksListView.SelectedIndices.Count == 1) ? tasksListView.SelectedIndices[0] : -1;
            // Clearing the items drops the selection, so the index is read first and reapplied;
            // _tasks never changes length in this form, so that index still names a row.
            tasksListView.Items.Clear();
            foreach (BackupTask task in _tasks)
                tasksListView.Items.Add(new ListViewItem(new string[] { task.Source, task.Destination, (task.LastBackup == null) ? "never" : task.LastBackup.Value.ToString() }));
            if (selected >= 0)
                tasksListView.Items[selected].Selected = true;
            this.UpdateButtons();
        }

        void SaveTasks()
        {
            XmlDocument document = new XmlDocument();
            XmlElement tasksNode = document.CreateElement("tasks");
            document.AppendChild(tasksNode);
            foreach (BackupTask task in _tasks)
                task.Serialize(tasksNode.AppendChild(document.CreateElement("task")));

            // The folder may not exist yet when tasks are saved for the first time.
            Directory.CreateDirectory(Log.Folder);
            document.Save(TasksPath);
        }

        void UpdateButtons()
        {
            // Both buttons need exactly one selected row and no running operation.
            backupButton.Enabled = restoreButton.Enabled = (tasksListView.SelectedIndices.Count == 1 && !_running);
        }

        void StartSelected(bool restore)
        {
            // Reads SelectedIndices[0] without a check; UpdateButtons enables the buttons only
            // when exactly one row is selected.
            operationControl.Start(_tasks[tasksListView.SelectedIndices[0]], restore, simulateFirstCheckBox.Checked);
        }

        void backupButton_Click(object sender, EventArgs e)
        {
            this.StartSelected(false);
        }

        void restoreButton_Click(object sender, EventArgs e)
        {
            this.StartSelected(true);
        }

        void tasksListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        void operationControl_Started(object sender, EventArgs e)
        {
            _running = true;
            this.UpdateButtons();
        }

        void operationControl_Aborted(object sender, EventArgs e)
        {
            _running = false;
            this.UpdateButtons();
        }

        void operationControl_Completed(object sender, EventArgs e)
        {
            // The control has just set LastBackup, so writing the tasks file keeps it.
            _running = false;
            this.SaveTasks();
            this.RefreshTasks();

            if (whenDoneComboBox.SelectedItem is ShutdownType)
            {
                ShutdownType type = (ShutdownType)whenDoneComboBox.SelectedItem;
                // Shutdown is attempted even if the privilege was not gained, and either failure
                // gives the same warning in the log rather than a message to the user.
                bool privileged = WindowsShutdownManager.AcquireShutdownPrivilege();
                if (!WindowsShutdownManager.Shutdown(type, true, true) || !privileged)
                    Log.Instance.Write(EventLogEntryType.Warning, String.Format("\"{0}\" after the operation failed.", type));
            }
        }

        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing stops a running operation, but only once the user has confirmed it.
            if (operationControl.IsRunning && !operationControl.Abort())
                e.Cancel = true;
        }
    }
}
