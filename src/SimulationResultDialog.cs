/*
 * Reports how many files a simulated rsync run would transfer and delete, worded for a backup or a
 * restore. The OK and Cancel buttons close it with their DialogResult, and the link opens the
 * process's full output in an OutputForm.
 */
using System;
using System.Windows.Forms;

namespace Jarf
{
    /// <summary>
    /// Represents a dialog that shows what a simulated backup or restore found and asks whether
    /// the real operation should run.
    /// </summary>
    public partial class SimulationResultDialog : Form
    {
        readonly RsyncProcess _process;

        public SimulationResultDialog(RsyncProcess process, bool restoring)
        {
            if (process == null) throw new ArgumentNullException("process");

            this.InitializeComponent();

            _process = process;
            // With 3 transferred files and 0 deletions this reads "...would transfer 3 file(s)...
            // and delete 0 file(s) there."
            string message = (restoring) ?
                "The restore would transfer {0} file(s) to the source and delete {1} file(s) there." :
                "The backup would transfer {0} file(s) to the destination and delete {1} file(s) there.";
            messageLabel.Text = String.Format(message, process.NumTransferredFiles, process.NumDeletions);
            this.Text = (restoring) ? "Simulated restore" : "Simulated backup";
            okButton.Text = (restoring) ? "Restore" : "Back up";
        }

        void displayOutputLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Disposed by the using block, because closing a form shown with ShowDialog does not
            // dispose it.
            using (OutputForm dialog = new OutputForm("Rsync output", _process.FullOutput))
                dialog.ShowDialog(this);
        }
    }
}
