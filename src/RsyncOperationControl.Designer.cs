using System.Windows.Forms;
using System.Drawing;
using Jarf.Properties;

namespace Jarf
{
    partial class RsyncOperationControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.displayOutputToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.springToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.abortToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripStatusLabel,
            this.displayOutputToolStripStatusLabel,
            this.springToolStripStatusLabel,
            this.abortToolStripDropDownButton});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(494, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusToolStripStatusLabel
            // 
            this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
            this.statusToolStripStatusLabel.Size = new System.Drawing.Size(38, 17);
            this.statusToolStripStatusLabel.Text = "Status";
            this.statusToolStripStatusLabel.Visible = false;
            // 
            // displayOutputToolStripStatusLabel
            // 
            this.displayOutputToolStripStatusLabel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.displayOutputToolStripStatusLabel.Image = global::Jarf.Properties.Resources.document_text;
            this.displayOutputToolStripStatusLabel.IsLink = true;
            this.displayOutputToolStripStatusLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.displayOutputToolStripStatusLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.displayOutputToolStripStatusLabel.Name = "displayOutputToolStripStatusLabel";
            this.displayOutputToolStripStatusLabel.Size = new System.Drawing.Size(92, 17);
            this.displayOutputToolStripStatusLabel.Text = "Display output";
            this.displayOutputToolStripStatusLabel.Visible = false;
            this.displayOutputToolStripStatusLabel.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.displayOutputToolStripStatusLabel.Click += new System.EventHandler(this.displayOutputToolStripStatusLabel_Click);
            // 
            // springToolStripStatusLabel
            // 
            this.springToolStripStatusLabel.Name = "springToolStripStatusLabel";
            this.springToolStripStatusLabel.Size = new System.Drawing.Size(264, 17);
            this.springToolStripStatusLabel.Spring = true;
            // 
            // abortToolStripDropDownButton
            // 
            this.abortToolStripDropDownButton.AutoToolTip = false;
            this.abortToolStripDropDownButton.Image = global::Jarf.Properties.Resources.delete;
            this.abortToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.abortToolStripDropDownButton.Name = "abortToolStripDropDownButton";
            this.abortToolStripDropDownButton.ShowDropDownArrow = false;
            this.abortToolStripDropDownButton.Size = new System.Drawing.Size(54, 20);
            this.abortToolStripDropDownButton.Text = "Abort";
            this.abortToolStripDropDownButton.Visible = false;
            this.abortToolStripDropDownButton.Click += new System.EventHandler(this.abortToolStripDropDownButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(2, 3);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(422, 16);
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Visible = false;
            // 
            // RsyncOperationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "RsyncOperationControl";
            this.Size = new System.Drawing.Size(494, 22);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private StatusStrip statusStrip1;
        private ToolStripStatusLabel displayOutputToolStripStatusLabel;
        private ToolStripStatusLabel springToolStripStatusLabel;
        private ToolStripDropDownButton abortToolStripDropDownButton;
        private ProgressBar progressBar1;
        private ToolStripStatusLabel statusToolStripStatusLabel;
    }
}
