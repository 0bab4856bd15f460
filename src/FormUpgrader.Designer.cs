namespace FenmeTor
{
    partial class FormUpgrader
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpgrader));
            this.buttonUpgradeSw = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxUpgradeHif = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxWarning = new System.Windows.Forms.TextBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.progressBarFTP = new System.Windows.Forms.ProgressBar();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMELTENORUpgraderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerFTP = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerAT = new System.ComponentModel.BackgroundWorker();
            this.timerInterfaceRefresh = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerTimer = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerTelnet = new System.ComponentModel.BackgroundWorker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonFileSelect = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonUpgradeSw
            // 
            this.buttonUpgradeSw.Enabled = false;
            this.buttonUpgradeSw.Location = new System.Drawing.Point(172, 139);
            this.buttonUpgradeSw.Name = "buttonUpgradeSw";
            this.buttonUpgradeSw.Size = new System.Drawing.Size(120, 23);
            this.buttonUpgradeSw.TabIndex = 1;
            this.buttonUpgradeSw.Text = "Upload Software";
            this.buttonUpgradeSw.UseVisualStyleBackColor = true;
            this.buttonUpgradeSw.Click += new System.EventHandler(this.buttonUpgradeSw_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Terminal Software";
            // 
            // textBoxUpgradeHif
            // 
            this.textBoxUpgradeHif.CausesValidation = false;
            this.textBoxUpgradeHif.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxUpgradeHif.Location = new System.Drawing.Point(16, 41);
            this.textBoxUpgradeHif.Name = "textBoxUpgradeHif";
            this.textBoxUpgradeHif.ReadOnly = true;
            this.textBoxUpgradeHif.Size = new System.Drawing.Size(288, 20);
            this.textBoxUpgradeHif.TabIndex = 0;
            this.textBoxUpgradeHif.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxWarning);
            this.groupBox2.Controls.Add(this.textBoxStatus);
            this.groupBox2.Controls.Add(this.progressBarFTP);
            this.groupBox2.Location = new System.Drawing.Point(16, 179);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(432, 112);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Upload Status";
            // 
            // textBoxWarning
            // 
            this.textBoxWarning.BackColor = System.Drawing.SystemColors.MenuBar;
            this.textBoxWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxWarning.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxWarning.ForeColor = System.Drawing.Color.DarkRed;
            this.textBoxWarning.Location = new System.Drawing.Point(16, 24);
            this.textBoxWarning.Name = "textBoxWarning";
            this.textBoxWarning.ReadOnly = true;
            this.textBoxWarning.Size = new System.Drawing.Size(400, 13);
            this.textBoxWarning.TabIndex = 1;
            this.textBoxWarning.TabStop = false;
            this.textBoxWarning.Text = "Upload in Progress: Do not switch off the user terminal during upload...";
            this.textBoxWarning.Visible = false;
            this.textBoxWarning.Enter += new System.EventHandler(this.textBoxStatus_Enter);
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.MenuBar;
            this.textBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxStatus.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxStatus.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxStatus.Location = new System.Drawing.Point(16, 48);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(400, 13);
            this.textBoxStatus.TabIndex = 1;
            this.textBoxStatus.TabStop = false;
            this.textBoxStatus.Enter += new System.EventHandler(this.textBoxStatus_Enter);
            // 
            // progressBarFTP
            // 
            this.progressBarFTP.Location = new System.Drawing.Point(16, 72);
            this.progressBarFTP.MarqueeAnimationSpeed = 50;
            this.progressBarFTP.Name = "progressBarFTP";
            this.progressBarFTP.Size = new System.Drawing.Size(400, 23);
            this.progressBarFTP.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(465, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.toolStripMenuItem1.Text = "&File";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMELTENORUpgraderToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutMELTENORUpgraderToolStripMenuItem
            // 
            this.aboutMELTENORUpgraderToolStripMenuItem.Name = "aboutMELTENORUpgraderToolStripMenuItem";
            this.aboutMELTENORUpgraderToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.aboutMELTENORUpgraderToolStripMenuItem.Text = "&About Terminal Uploader...";
            this.aboutMELTENORUpgraderToolStripMenuItem.Click += new System.EventHandler(this.aboutMELTENORUpgraderToolStripMenuItem_Click);
            // 
            // backgroundWorkerFTP
            // 
            this.backgroundWorkerFTP.WorkerReportsProgress = true;
            // 
            // timerInterfaceRefresh
            // 
            this.timerInterfaceRefresh.Interval = 2000;
            this.timerInterfaceRefresh.Tick += new System.EventHandler(this.timerInterfaceRefresh_Tick);
            // 
            // backgroundWorkerTimer
            // 
            this.backgroundWorkerTimer.WorkerReportsProgress = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonFileSelect);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBoxUpgradeHif);
            this.groupBox1.Location = new System.Drawing.Point(16, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 80);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Terminal Software to Upload";
            // 
            // buttonFileSelect
            // 
            this.buttonFileSelect.Location = new System.Drawing.Point(320, 39);
            this.buttonFileSelect.Name = "buttonFileSelect";
            this.buttonFileSelect.Size = new System.Drawing.Size(96, 23);
            this.buttonFileSelect.TabIndex = 2;
            this.buttonFileSelect.Text = "Select File...";
            this.buttonFileSelect.UseVisualStyleBackColor = true;
            this.buttonFileSelect.Click += new System.EventHandler(this.buttonFileSelect_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "hif";
            this.openFileDialog1.Filter = "Lannenex Installer Format|*.hif";
            this.openFileDialog1.Title = "Select Terminal Software";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // FormUpgrader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 309);
            this.Controls.Add(this.buttonUpgradeSw);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormUpgrader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Terminal Uploader";
            this.Shown += new System.EventHandler(this.FormUpgrader_Shown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxUpgradeHif;
        private System.Windows.Forms.Button buttonUpgradeSw;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.ProgressBar progressBarFTP;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMELTENORUpgraderToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerFTP;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAT;
        private System.Windows.Forms.Timer timerInterfaceRefresh;
        private System.ComponentModel.BackgroundWorker backgroundWorkerTimer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerTelnet;
        private System.Windows.Forms.TextBox textBoxWarning;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonFileSelect;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
