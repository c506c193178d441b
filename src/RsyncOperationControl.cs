/*
 * Runs an rsync backup or restore for a BackupTask and shows its progress in a status strip with a
 * progress bar and an Abort button. Start builds the process through ProcessFactory and, when a
 * simulation is requested, prefixes "-n" so rsync does a dry run first. If that dry run exits with
 * code 0 and the user confirms its results, the same start info with the prefix stripped launches
 * the real run. The real run advances the bar once per output line, then raises Completed or
 * Aborted and writes the outcome and full output to the log. The single _process field holds
 * whichever run is current, and the Started, Aborted and Completed events tell the host how it
 * went.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Jarf.Properties;

namespace Jarf
{
    /// <summary>
    /// Represents a control that displays rsync backup or restore progress, or the result of a simulated backup or restore. 
    /// </summary>
    public partial class RsyncOperationControl : UserControl
    {
        /// <summary>
        /// The current simulated or real run; replaced by each Start and again after a confirmed
        /// simulation, and null until Start first creates one.
        /// </summary>
        RsyncProcess _process;

        #region Constructor/destructor...

        public RsyncOperationControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes whatever run is current when the control is finalized; Start and the simulation
        /// handler dispose earlier runs themselves when replacing them.
        /// </summary>
        ~RsyncOperationControl()
        {
            if (_process != null)
                // It might not have previously been disposed.
                _process.Dispose();
        }

        #endregion
        #region Properties...

        /// <summary>
        /// Gets the task associated with the most recently started operation.
        /// </summary>
        [Browsable(false)]
        public BackupTask Task
        {
            get
            {
                // Task is read from the current run, so it is unavailable until Start has created
                // one.
                if (_process == null)
                    throw new InvalidOperationException("No operation has been started yet.");

                return _process.Task;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the task-running operation being displayed by this control is restoring.  If <c>false</c>, then it's backing up.
        /// </summary>
        [Browsable(false)]
        public bool Restoring { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the rsync process is running.
        /// </summary>
        [Browsable(false)]
        public bool IsRunning
        {
            // False before any Start, and again once the current run has exited or been killed.
            get { return (_process != null && _process.IsRunning); }
        }

        #endregion
        #region Events...

        /// <summary>
        /// Started follows the first launch, including a dry run; Aborted follows a non-zero exit,
        /// a rejected simulation, a failed relaunch or a confirmed abort; Completed follows only a
        /// real run ending with code 0.
        /// </summary>
        public event EventHandler Started;
        public event EventHandler Aborted;
        public event EventHandler Completed;

        #endregion
        #region Methods...

        /// <summary>
        /// Start the indicated backup task or restore task.
        /// </summary>
        public void Start(BackupTask task, bool restore, bool simulateFirst)
        {
            // Rejects a null task before any state is changed.
            if (task == null) throw new ArgumentNullException("task");

            // Set first because status text, dialog titles and log messages in every later handler
            // read it.
            this.Restoring = restore;

            // Dispose previous process:
            if (_process != null)
                _process.Dispose();

            // Initialize and start simulation or real process:
            try
            {
                Process process = (this.Restoring) ? ProcessFactory.PrepareRestore(task, false) : ProcessFactory.PrepareBackup(task);

                // "-n" is rsync's dry-run option; prefixing exactly the three characters "-n "
                // lets SimulationProcess_Exited remove it with Substring(3).
                if (simulateFirst)
                {
                    // Add dry-run flag to arguments:
                    process.StartInfo.Arguments = "-n " + process.StartInfo.Arguments;

                    // The dry run subscribes only to Started and Exited, so its lines never move
                    // the bar; the marquee style shows activity instead.
                    _process = new RsyncProcess(task, process);
                    _process.Started += new EventHandler(SimulationProcess_Started);
                    _process.Exited += new EventHandler(SimulationProcess_Exited);
                }
                else
                {
                    _process = new RsyncProcess(task, process);
                    _process.Started += new EventHandler(RealProcess_Started);
                    _process.LineWritten += new EventHandler<DataReceivedEventArgs>(RealProcess_LineWritten);
                    _process.Exited += new EventHandler(RealProcess_Exited);
                    // With no dry-run line count to size it, a direct real run counts 0 to 100 and
                    // wraps, as RealProcess_LineWritten shows.
                    progressBar1.Maximum = 100;
                }

                // Started is raised only after the launch succeeds; if preparing or starting
                // throws, the message box is the only outcome and no event is raised.
                _process.Start();
                this.OnStarted(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, (this.Restoring) ? "Error while initializing restore" : "Error while initializing backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void SimulationProcess_Started(object sender, EventArgs e)
        {
            statusToolStripStatusLabel.Text = "Analyzing...";
            statusToolStripStatusLabel.Visible = true;

            displayOutputToolStripStatusLabel.Visible = false;
            abortToolStripDropDownButton.Visible = true;

            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Value = 0;
            // Places the bar just right of the status label and stretches it to stop before the
            // Abort button with a further 16 pixels to spare, replacing the designer's fixed size.
            progressBar1.Left = 1 + statusToolStripStatusLabel.Width;
            progressBar1.Width = this.Width - (abortToolStripDropDownButton.Width + 16 + progressBar1.Left);
            progressBar1.Visible = true;
        }

        /// <summary>
        /// Same layout as the simulation handler but leaves Style as it is, which is Blocks here.
        /// </summary>
        void RealProcess_Started(object sender, EventArgs e)
        {
            statusToolStripStatusLabel.Text = (this.Restoring) ? "Restoring..." : "Backing up...";
            statusToolStripStatusLabel.Visible = true;

            displayOutputToolStripStatusLabel.Visible = false;
            abortToolStripDropDownButton.Visible = true;

            progressBar1.Value = 0;
            progressBar1.Left = 1 + statusToolStripStatusLabel.Width;
            progressBar1.Width = this.Width - (abortToolStripDropDownButton.Width + 16 + progressBar1.Left);
            progressBar1.Visible = true;
        }

        private void RealProcess_LineWritten(object sender, DataReceivedEventArgs e)
        {
            // One step per output line, wrapping to 0 at Maximum so Value never exceeds it: with
            // Maximum 100 the 100th line reaches 100 and the 101st resets to 0; with Maximum 0 the
            // bar stays at 0.
            if (progressBar1.Value == progressBar1.Maximum)
                progressBar1.Value = 0;
            else
                progressBar1.Value++;
        }

        void SimulationProcess_Exited(object sender, EventArgs e)
        {
            // Blocks style is restored before any dialog because Abort tells a simulation from a
            // real run by the Marquee style.
            statusToolStripStatusLabel.Visible = false;
            progressBar1.Visible = false;
            progressBar1.Style = ProgressBarStyle.Blocks;
            abortToolStripDropDownButton.Visible = false;

            // A failed dry run shows the exit-code prompt and ends as Aborted without the real
            // run.
            CheckExitCode();
            if (_process.ExitCode != 0)
            {
                this.OnAborted(EventArgs.Empty);
                return;
            }

            // Display simulation results and retrieve confirmation:
            using (SimulationResultDialog sdialog = new SimulationResultDialog(_process, this.Restoring))
            {
                // Any result other than OK, such as cancelling or closing the dialog, ends as
                // Aborted.
                if (sdialog.ShowDialog(this) != DialogResult.OK)
                {
                    this.OnAborted(EventArgs.Empty);
                    return;
                }
            }

            // Prepare new process:
            progressBar1.Maximum = Math.Max(_process.Output.Count - 16, 0);
            // Maximum was just set from the dry-run line count less 16, floored at 0, so 216 lines
            // give 200 and 10 lines give 0; the dry run's start info is then reused for the real
            // run.
            ProcessStartInfo psi = _process.Process.StartInfo;
            // Removes the "-n " prefix added in Start, leaving the original arguments.
            psi.Arguments = psi.Arguments.Substring(3);
            try
            {
                // A fresh Process is created because the dry run's has already run; only its
                // StartInfo carries over.
                Process process = new Process();
                process.StartInfo = psi;

                _process.Dispose();
                // The real run keeps the same task as the dry run it replaces.
                _process = new RsyncProcess(_process.Task, process);
                
                _process.Started += new EventHandler(RealProcess_Started);                
                _process.LineWritten += new EventHandler<DataReceivedEventArgs>(RealProcess_LineWritten);
                _process.Exited += new EventHandler(RealProcess_Exited);
                // This relaunch raises no second Started; the host next hears Completed or
                // Aborted.
                _process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, (this.Restoring) ? "Error while initializing restore" : "Error while initializing backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.OnAborted(EventArgs.Empty);
            }
        }

        private void RealProcess_Exited(object sender, EventArgs e)
        {
            // The output link appears after every real-run exit so the output can be read on
            // success or failure.
            statusToolStripStatusLabel.Visible = false;
            progressBar1.Visible = false;
            abortToolStripDropDownButton.Visible = false;
            displayOutputToolStripStatusLabel.Visible = true;

            // On failure the exit-code prompt comes first, then Aborted is raised and an Error
            // entry with the full output is logged.
            CheckExitCode();
            if (_process.ExitCode == 0)
                this.OnCompleted(EventArgs.Empty);
            else
            {
                // Notify log:
                this.OnAborted(EventArgs.Empty);
                string message = (this.Restoring) ? "Error while trying to restore \"{0}\" from \"{1}\":\n\n{2}" : "Error while trying to back up \"{0}\" to \"{1}\":\n\n{2}";
                Log.Instance.Write(EventLogEntryType.Error, String.Format(message, this.Task.Source, this.Task.Destination, _process.FullOutput));
            }
        }

        void displayOutputToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            this.DisplayOutput();
        }

        void abortToolStripDropDownButton_Click(object sender, EventArgs e)
        {
            this.Abort();
        }

        /// <summary>
        /// Raises the <see cref="Started"/> event.
        /// </summary>
        private void OnStarted(EventArgs e)
        {
            if (this.Started != null) this.Started(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Aborted"/> event.
        /// </summary>
        private void OnAborted(EventArgs e)
        {
            if (this.Aborted != null) this.Aborted(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Completed"/> event.
        /// </summary>
        private void OnCompleted(EventArgs e)
        {
            // Only backups stamp LastBackup, with local time, and this happens before Completed
            // handlers run so they see the new value.
            if (!this.Restoring)
                this.Task.LastBackup = DateTime.Now;
            if (this.Completed != null) this.Completed(this, e);

            // Notify log:
            string message = (this.Restoring) ? "\"{0}\" successfully restored from \"{1}\":\n\n{2}" : "\"{0}\" successfully backed up to \"{1}\":\n\n{2}";
            // The Information entry is written after Completed handlers have returned.
            Log.Instance.Write(EventLogEntryType.Information, String.Format(message, this.Task.Source, this.Task.Destination, _process.FullOutput));
        }

        /// <summary>
        /// Abort process after prompting for confirmation.
        /// </summary>
        /// <returns>A value indicating whether the user chose to abort the operation.</returns>
        public bool Abort()
        {
            // The default button is No; declining leaves the process running and returns false.
            if (MessageBox.Show("Are you sure you want to abort the current operation?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return false;

            // If the run has already ended, nothing is killed or reset, yet true is still
            // returned.
            if (!_process.IsRunning)
                return true;

            _process.Kill();

            // Reset controls:
            bool simulating = (progressBar1.Style == ProgressBarStyle.Marquee);
            statusToolStripStatusLabel.Visible = false;
            progressBar1.Visible = false;
            progressBar1.Style = ProgressBarStyle.Blocks;
            abortToolStripDropDownButton.Visible = false;
            // The output link is offered only when some output was captured.
            displayOutputToolStripStatusLabel.Visible = (_process.FullOutput.Length > 0);
            // Aborted is raised for dry runs and real runs alike, but only a killed real run gets
            // a Warning log entry.
            this.OnAborted(EventArgs.Empty);

            // Notify log if the real operation (not a simulation) was under way at the time of abort:
            if (!simulating)
            {
                string message = (this.Restoring) ? "Restoring \"{0}\" from \"{1}\" aborted:\n\n{2}" : "Backup of \"{0}\" to \"{1}\" aborted:\n\n{2}";
                Log.Instance.Write(EventLogEntryType.Warning, String.Format(message, this.Task.Source, this.Task.Destination, _process.FullOutput));
            }

            return true;
        }

        /// <summary>
        /// Display raw output from most recent rsync operation.
        /// </summary>
        private void DisplayOutput()
        {
            // Shows the current run's full output modally, blocking until the window is closed.
            using (OutputForm dialog = new OutputForm("Rsync output", _process.FullOutput))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Check exit code and display appropriate dialog, if need be, to indicate any errors that might have occurred.
        /// </summary>
        private void CheckExitCode()
        {
            // Exit code 0 means success and shows nothing.
            if (_process.ExitCode == 0)
                return;

            string message = null;

            // Maps rsync's exit codes to short descriptions; any code not listed, including
            // negative ones, falls through to "Unknown error".
            switch (_process.ExitCode)
            {
                case 1:
                    message = "Syntax or usage error";
                    break;
                case 2:
                    message = "Protocol incompatibility";
                    break;
                case 3:
                    message = "Errors selecting input/output files, dirs";
                    break;
                case 4:
                    message = "Requested action not supported: an attempt was made to manipulate 64-bit files\n" +
                        "on a platform that cannot support them; or an option was specified that is\n" +
                        "supported by the client and not by the server.";
                    break;
                case 5:
                    message = "Error starting client-server protocol";
                    break;
                case 6:
                    message = "Daemon unable to append to log-file";
                    break;
                case 10:
                    message = "Error in socket I/O";
                    break;
                case 11:
                    message = "Error in file I/O";
                    break;
                case 12:
                    message = "Error in rsync protocol data stream";
                    break;
                case 13:
                    message = "Errors with program diagnostics";
                    break;
                case 14:
                    message = "Error in IPC code";
                    break;
                case 20:
                    message = "Received SIGUSR1 or SIGINT";
                    break;
                case 21:
                    message = "Some error returned by waitpid()";
                    break;
                case 22:
                    message = "Error allocating core memory buffers";
                    break;
                case 23:
                    message = "Partial transfer due to error";
                    break;
                case 24:
                    message = "Partial transfer due to vanished source files";
                    break;
                case 25:
                    message = "The --max-delete limit stopped deletions";
                    break;
                case 30:
                    message = "Timeout in data send/receive";
                    break;
                case 35:
                    message = "Timeout waiting for daemon connection";
                    break;
                default:
                    message = "Unknown error";
                    break;
            }

            // For example, code 23 shows "An error has occurred: 23" and "Partial transfer due to
            // error"; answering Yes opens the output window before the calling handler continues.
            if (MessageBox.Show(String.Format("An error has occurred: {0}\n\"{1}\"\n\nWould you like to display the output?", _process.ExitCode, message), (this.Restoring) ? "Error during restore" : "Error during backup", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                this.DisplayOutput();
        }

        #endregion
    }
}
