using System.Windows.Forms;

namespace Jarf
{
    partial class MainForm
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
            this.tasksListView = new System.Windows.Forms.ListView();
            this.sourceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.destinationColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.lastBackupColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.topPanel = new System.Windows.Forms.Panel();
            this.simulateFirstCheckBox = new System.Windows.Forms.CheckBox();
            this.whenDoneLabel = new System.Windows.Forms.Label();
            this.whenDoneComboBox = new System.Windows.Forms.ComboBox();
            this.backupButton = new System.Windows.Forms.Button();
            this.restoreButton = new System.Windows.Forms.Button();
            this.operationControl = new Jarf.RsyncOperationControl();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tasksListView
            // 
            this.tasksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.sourceColumnHeader,
            this.destinationColumnHeader,
            this.lastBackupColumnHeader});
            this.tasksListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tasksListView.FullRowSelect = true;
            this.tasksListView.HideSelection = false;
            this.tasksListView.Location = new System.Drawing.Point(0, 36);
            this.tasksListView.MultiSelect = false;
            this.tasksListView.Name = "tasksListView";
            this.tasksListView.Size = new System.Drawing.Size(584, 304);
            this.tasksListView.TabIndex = 1;
            this.tasksListView.UseCompatibleStateImageBehavior = false;
            this.tasksListView.View = System.Windows.Forms.View.Details;
            this.tasksListView.SelectedIndexChanged += new System.EventHandler(this.tasksListView_SelectedIndexChanged);
            // 
            // sourceColumnHeader
            // 
            this.sourceColumnHeader.Text = "Source";
            this.sourceColumnHeader.Width = 200;
            // 
            // destinationColumnHeader
            // 
            this.destinationColumnHeader.Text = "Destination";
            this.destinationColumnHeader.Width = 220;
            // 
            // lastBackupColumnHeader
            // 
            this.lastBackupColumnHeader.Text = "Last backup";
            this.lastBackupColumnHeader.Width = 140;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.simulateFirstCheckBox);
            this.topPanel.Controls.Add(this.whenDoneLabel);
            this.topPanel.Controls.Add(this.whenDoneComboBox);
            this.topPanel.Controls.Add(this.backupButton);
            this.topPanel.Controls.Add(this.restoreButton);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(584, 36);
            this.topPanel.TabIndex = 0;
            // 
            // simulateFirstCheckBox
            // 
            this.simulateFirstCheckBox.AutoSize = true;
            this.simulateFirstCheckBox.Checked = true;
            this.simulateFirstCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.simulateFirstCheckBox.Location = new System.Drawing.Point(12, 10);
            this.simulateFirstCheckBox.Name = "simulateFirstCheckBox";
            this.simulateFirstCheckBox.Size = new System.Drawing.Size(88, 17);
            this.simulateFirstCheckBox.TabIndex = 0;
            this.simulateFirstCheckBox.Text = "Simulate first";
            this.simulateFirstCheckBox.UseVisualStyleBackColor = true;
            // 
            // whenDoneLabel
            // 
            this.whenDoneLabel.AutoSize = true;
            this.whenDoneLabel.Location = new System.Drawing.Point(120, 11);
            this.whenDoneLabel.Name = "whenDoneLabel";
            this.whenDoneLabel.Size = new System.Drawing.Size(63, 13);
            this.whenDoneLabel.TabIndex = 1;
            this.whenDoneLabel.Text = "When done:";
            // 
            // whenDoneComboBox
            // 
            this.whenDoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.whenDoneComboBox.Location = new System.Drawing.Point(189, 8);
            this.whenDoneComboBox.Name = "whenDoneComboBox";
            this.whenDoneComboBox.Size = new System.Drawing.Size(121, 21);
            this.whenDoneComboBox.TabIndex = 2;
            // 
            // backupButton
            // 
            this.backupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.backupButton.Location = new System.Drawing.Point(416, 7);
            this.backupButton.Name = "backupButton";
            this.backupButton.Size = new System.Drawing.Size(75, 23);
            this.backupButton.TabIndex = 3;
            this.backupButton.Text = "Back up";
            this.backupButton.UseVisualStyleBackColor = true;
            this.backupButton.Click += new System.EventHandler(this.backupButton_Click);
            // 
            // restoreButton
            // 
            this.restoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.restoreButton.Location = new System.Drawing.Point(497, 7);
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.Size = new System.Drawing.Size(75, 23);
            this.restoreButton.TabIndex = 4;
            this.restoreButton.Text = "Restore";
            this.restoreButton.UseVisualStyleBackColor = true;
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            // 
            // operationControl
            // 
            this.operationControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.operationControl.Location = new System.Drawing.Point(0, 340);
            this.operationControl.Name = "operationControl";
            this.operationControl.Size = new System.Drawing.Size(584, 22);
            this.operationControl.TabIndex = 2;
            this.operationControl.Started += new System.EventHandler(this.operationControl_Started);
            this.operationControl.Aborted += new System.EventHandler(this.operationControl_Aborted);
            this.operationControl.Completed += new System.EventHandler(this.operationControl_Completed);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.tasksListView);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.operationControl);
            this.Name = "MainForm";
            this.Text = "Jarf";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal ListView tasksListView;
        private ColumnHeader sourceColumnHeader;
        private ColumnHeader destinationColumnHeader;
        private ColumnHeader lastBackupColumnHeader;
        private Panel topPanel;
        internal CheckBox simulateFirstCheckBox;
        private Label whenDoneLabel;
        internal ComboBox whenDoneComboBox;
        internal Button backupButton;
        internal Button restoreButton;
        internal RsyncOperationControl operationControl;
    }
}
