namespace BiDiBMonitor
{
    partial class MainForm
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
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.bidibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decoderCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.DTLV_BiDiBTree = new BrightIdeasSoftware.DataTreeListView();
            this.olvColumnNode = new BrightIdeasSoftware.OLVColumn();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pingTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlInfo = new System.Windows.Forms.TabControl();
            this.tabPageNode = new System.Windows.Forms.TabPage();
            this.rtbNodeInfo = new System.Windows.Forms.RichTextBox();
            this.tabPageBooster = new System.Windows.Forms.TabPage();
            this.OLV_Booster = new BrightIdeasSoftware.ObjectListView();
            this.olvColumnBoosterAdr = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnBoosterName = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnBoosterStatus = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnBoosterMaxCur = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnBoosterCur = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnBoosterCurBar = new BrightIdeasSoftware.OLVColumn();
            this.tabPageEvents = new System.Windows.Forms.TabPage();
            this.DGV_EventLog = new System.Windows.Forms.DataGridView();
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.menuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).BeginInit();
            this.splitContainerTop.Panel1.SuspendLayout();
            this.splitContainerTop.Panel2.SuspendLayout();
            this.splitContainerTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DTLV_BiDiBTree)).BeginInit();
            this.contextMenuTree.SuspendLayout();
            this.tabControlInfo.SuspendLayout();
            this.tabPageNode.SuspendLayout();
            this.tabPageBooster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_Booster)).BeginInit();
            this.tabPageEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_EventLog)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bidibToolStripMenuItem,
            this.decoderCVToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(1000, 24);
            // 
            // bidibToolStripMenuItem
            // 
            this.bidibToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.bidibToolStripMenuItem.Name = "bidibToolStripMenuItem";
            this.bidibToolStripMenuItem.Text = "BiDiB";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.BiDiBConnect;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.BiDiBUnConnect;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // decoderCVToolStripMenuItem
            // 
            this.decoderCVToolStripMenuItem.Name = "decoderCVToolStripMenuItem";
            this.decoderCVToolStripMenuItem.Text = "Decoder-CV";
            this.decoderCVToolStripMenuItem.Click += new System.EventHandler(this.decoderCVToolStripMenuItem_Click);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 24);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerTop);
            this.splitContainerMain.Panel2.Controls.Add(this.rtbLog);
            this.splitContainerMain.Size = new System.Drawing.Size(1000, 676);
            this.splitContainerMain.SplitterDistance = 360;
            // 
            // splitContainerTop
            // 
            this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTop.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTop.Name = "splitContainerTop";
            this.splitContainerTop.Panel1.Controls.Add(this.DTLV_BiDiBTree);
            this.splitContainerTop.Panel2.Controls.Add(this.tabControlInfo);
            this.splitContainerTop.Size = new System.Drawing.Size(1000, 360);
            this.splitContainerTop.SplitterDistance = 450;
            // 
            // DTLV_BiDiBTree
            // 
            this.DTLV_BiDiBTree.AllColumns.Add(this.olvColumnNode);
            this.DTLV_BiDiBTree.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnNode});
            this.DTLV_BiDiBTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DTLV_BiDiBTree.Location = new System.Drawing.Point(0, 0);
            this.DTLV_BiDiBTree.Name = "DTLV_BiDiBTree";
            this.DTLV_BiDiBTree.Size = new System.Drawing.Size(450, 360);
            this.DTLV_BiDiBTree.SmallImageList = this.imageListTree;
            this.DTLV_BiDiBTree.View = System.Windows.Forms.View.Details;
            this.DTLV_BiDiBTree.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.DTLV_BiDiBTree_CellClick);
            this.DTLV_BiDiBTree.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.DTLV_BiDiBTree_CellRightClick);
            // 
            // olvColumnNode
            // 
            this.olvColumnNode.AspectName = "ViewString";
            this.olvColumnNode.Text = "BiDiB";
            this.olvColumnNode.Width = 430;
            // 
            // imageListTree
            // 
            this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTree.Images.Add("normal", global::BiDiBMonitor.Properties.Resources.accept16);
            this.imageListTree.Images.Add("reset", global::BiDiBMonitor.Properties.Resources.refresh);
            this.imageListTree.Images.Add("identify", global::BiDiBMonitor.Properties.Resources.help16);
            this.imageListTree.Images.Add("errorhw", global::BiDiBMonitor.Properties.Resources.Event_Error);
            this.imageListTree.Images.Add("errorall", global::BiDiBMonitor.Properties.Resources.Event_Warning);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pingTestToolStripMenuItem});
            this.contextMenuTree.Name = "contextMenuTree";
            // 
            // pingTestToolStripMenuItem
            // 
            this.pingTestToolStripMenuItem.Name = "pingTestToolStripMenuItem";
            this.pingTestToolStripMenuItem.Text = "Ping-Test";
            this.pingTestToolStripMenuItem.Click += new System.EventHandler(this.pingTestToolStripMenuItem_Click);
            // 
            // tabControlInfo
            // 
            this.tabControlInfo.Controls.Add(this.tabPageNode);
            this.tabControlInfo.Controls.Add(this.tabPageBooster);
            this.tabControlInfo.Controls.Add(this.tabPageEvents);
            this.tabControlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlInfo.Location = new System.Drawing.Point(0, 0);
            this.tabControlInfo.Name = "tabControlInfo";
            this.tabControlInfo.SelectedIndex = 0;
            this.tabControlInfo.Size = new System.Drawing.Size(546, 360);
            // 
            // tabPageNode
            // 
            this.tabPageNode.Controls.Add(this.rtbNodeInfo);
            this.tabPageNode.Name = "tabPageNode";
            this.tabPageNode.Text = "Node";
            // 
            // rtbNodeInfo
            // 
            this.rtbNodeInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbNodeInfo.Name = "rtbNodeInfo";
            this.rtbNodeInfo.ReadOnly = true;
            // 
            // tabPageBooster
            // 
            this.tabPageBooster.Controls.Add(this.OLV_Booster);
            this.tabPageBooster.Name = "tabPageBooster";
            this.tabPageBooster.Text = "Booster";
            // 
            // OLV_Booster
            // 
            this.OLV_Booster.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.olvColumnBoosterAdr, this.olvColumnBoosterName, this.olvColumnBoosterStatus,
            this.olvColumnBoosterMaxCur, this.olvColumnBoosterCur, this.olvColumnBoosterCurBar});
            this.OLV_Booster.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnBoosterAdr, this.olvColumnBoosterName, this.olvColumnBoosterStatus,
            this.olvColumnBoosterMaxCur, this.olvColumnBoosterCur, this.olvColumnBoosterCurBar});
            this.OLV_Booster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OLV_Booster.Name = "OLV_Booster";
            this.OLV_Booster.View = System.Windows.Forms.View.Details;
            this.olvColumnBoosterAdr.AspectName = "VUID";
            this.olvColumnBoosterAdr.Width = 110;
            this.olvColumnBoosterName.AspectName = "Description";
            this.olvColumnBoosterName.Width = 130;
            this.olvColumnBoosterStatus.AspectName = "Status";
            this.olvColumnBoosterMaxCur.AspectName = "CurrentMax";
            this.olvColumnBoosterCur.AspectName = "Current";
            this.olvColumnBoosterCurBar.AspectName = "CurrentProzent";
            // 
            // tabPageEvents
            // 
            this.tabPageEvents.Controls.Add(this.DGV_EventLog);
            this.tabPageEvents.Name = "tabPageEvents";
            this.tabPageEvents.Text = "Events";
            // 
            // DGV_EventLog
            // 
            this.DGV_EventLog.AllowUserToAddRows = false;
            this.DGV_EventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DGV_EventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGV_EventLog.Name = "DGV_EventLog";
            this.DGV_EventLog.ReadOnly = true;
            // 
            // rtbLog
            // 
            this.rtbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLog.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            this.rtbLog.WordWrap = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MainForm";
            this.Text = "BiDiB-Monitor";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerTop.Panel1.ResumeLayout(false);
            this.splitContainerTop.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).EndInit();
            this.splitContainerTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DTLV_BiDiBTree)).EndInit();
            this.contextMenuTree.ResumeLayout(false);
            this.tabControlInfo.ResumeLayout(false);
            this.tabPageNode.ResumeLayout(false);
            this.tabPageBooster.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_Booster)).EndInit();
            this.tabPageEvents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_EventLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem bidibToolStripMenuItem, connectToolStripMenuItem, disconnectToolStripMenuItem,
                                                       exitToolStripMenuItem, pingTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decoderCVToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerMain, splitContainerTop;
        private BrightIdeasSoftware.DataTreeListView DTLV_BiDiBTree;
        private BrightIdeasSoftware.OLVColumn olvColumnNode;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuTree;
        private System.Windows.Forms.TabControl tabControlInfo;
        private System.Windows.Forms.TabPage tabPageNode, tabPageBooster, tabPageEvents;
        private System.Windows.Forms.RichTextBox rtbNodeInfo, rtbLog;
        private BrightIdeasSoftware.ObjectListView OLV_Booster;
        private BrightIdeasSoftware.OLVColumn olvColumnBoosterAdr, olvColumnBoosterName, olvColumnBoosterStatus,
                                              olvColumnBoosterMaxCur, olvColumnBoosterCur, olvColumnBoosterCurBar;
        private System.Windows.Forms.DataGridView DGV_EventLog;
    }
}
