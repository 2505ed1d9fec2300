namespace BiDiBMonitor
{
    partial class LogAnalyseForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogAnalyseForm));
            this.OFDLogFile = new System.Windows.Forms.OpenFileDialog();
            this.toolStripLogAnalyse = new System.Windows.Forms.ToolStrip();
            this.TSBSelectFile = new System.Windows.Forms.ToolStripButton();
            this.TBLogFile = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.TSCBLogType = new System.Windows.Forms.ToolStripComboBox();
            this.RTBLogList = new System.Windows.Forms.RichTextBox();
            this.ILButton = new System.Windows.Forms.ImageList(this.components);
            this.toolStripLogAnalyse.SuspendLayout();
            this.SuspendLayout();
            // 
            // OFDLogFile
            // 
            this.OFDLogFile.FileName = "OFDLogFile";
            // 
            // toolStripLogAnalyse
            // 
            this.toolStripLogAnalyse.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripLogAnalyse.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBSelectFile,
            this.TBLogFile,
            this.toolStripSeparator1,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton4,
            this.TSCBLogType});
            resources.ApplyResources(this.toolStripLogAnalyse, "toolStripLogAnalyse");
            this.toolStripLogAnalyse.Name = "toolStripLogAnalyse";
            // 
            // TSBSelectFile
            // 
            this.TSBSelectFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBSelectFile.Image = global::BiDiBMonitor.Properties.Resources.openfile1;
            resources.ApplyResources(this.TSBSelectFile, "TSBSelectFile");
            this.TSBSelectFile.Name = "TSBSelectFile";
            this.TSBSelectFile.Click += new System.EventHandler(this.TSBSelectFile_Click);
            // 
            // TBLogFile
            // 
            this.TBLogFile.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.TBLogFile, "TBLogFile");
            this.TBLogFile.Name = "TBLogFile";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::BiDiBMonitor.Properties.Resources.play;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::BiDiBMonitor.Properties.Resources.forward;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::BiDiBMonitor.Properties.Resources.human;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // TSCBLogType
            // 
            this.TSCBLogType.BackColor = System.Drawing.SystemColors.Control;
            this.TSCBLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.TSCBLogType, "TSCBLogType");
            this.TSCBLogType.Name = "TSCBLogType";
            // 
            // RTBLogList
            // 
            resources.ApplyResources(this.RTBLogList, "RTBLogList");
            this.RTBLogList.Name = "RTBLogList";
            // 
            // ILButton
            // 
            this.ILButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILButton.ImageStream")));
            this.ILButton.TransparentColor = System.Drawing.Color.Transparent;
            this.ILButton.Images.SetKeyName(0, "configure.ico");
            this.ILButton.Images.SetKeyName(1, "groupofusers.ico");
            // 
            // LogAnalyseForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RTBLogList);
            this.Controls.Add(this.toolStripLogAnalyse);
            this.Name = "LogAnalyseForm";
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CheckForShortCut);
            this.toolStripLogAnalyse.ResumeLayout(false);
            this.toolStripLogAnalyse.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog OFDLogFile;
        private System.Windows.Forms.ToolStrip toolStripLogAnalyse;
        private System.Windows.Forms.RichTextBox RTBLogList;
        private System.Windows.Forms.ToolStripButton TSBSelectFile;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ImageList ILButton;
        protected System.Windows.Forms.ToolStripTextBox TBLogFile;
        protected System.Windows.Forms.ToolStripComboBox TSCBLogType;
    }
}
