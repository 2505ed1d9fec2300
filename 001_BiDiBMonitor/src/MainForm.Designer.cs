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
            this.commandStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.driveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dccStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boosterStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extrasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dccManufacturerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featuresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logAnalyseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vendorPlugInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decoderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDecoderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDecoderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decoderDefinitionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareZipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decoderCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.DTLV_BiDiBTree = new BrightIdeasSoftware.DataTreeListView();
            this.olvColumnNode = new BrightIdeasSoftware.OLVColumn();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pingTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stepControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vendorCVsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accessoryMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.bidibToolStripMenuItem, this.commandStationToolStripMenuItem, this.decoderToolStripMenuItem, this.decoderCVToolStripMenuItem, this.firmwareToolStripMenuItem, this.extrasToolStripMenuItem, this.listsToolStripMenuItem, this.helpToolStripMenuItem,
            this.addOnToolStripMenuItem, this.dccStateToolStripMenuItem, this.boosterStateToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(1000, 24);
            // 
            // bidibToolStripMenuItem
            // 
            this.bidibToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.logAnalyseToolStripMenuItem,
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
            // commandStationToolStripMenuItem, its items and the track state items
            // 
            this.commandStationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pomToolStripMenuItem,
            this.driveToolStripMenuItem});
            this.commandStationToolStripMenuItem.Name = "commandStationToolStripMenuItem";
            this.commandStationToolStripMenuItem.Text = "Command station";
            this.pomToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.DecoderPOM;
            this.pomToolStripMenuItem.Name = "pomToolStripMenuItem";
            this.pomToolStripMenuItem.Text = "CVs on the main track (POM)";
            this.pomToolStripMenuItem.Click += new System.EventHandler(this.pomToolStripMenuItem_Click);
            this.driveToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.DecoderPlay;
            this.driveToolStripMenuItem.Name = "driveToolStripMenuItem";
            this.driveToolStripMenuItem.Text = "Drive a loco";
            this.driveToolStripMenuItem.Click += new System.EventHandler(this.driveToolStripMenuItem_Click);
            this.dccStateToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.DCC_QUERY_FF;
            this.dccStateToolStripMenuItem.Name = "dccStateToolStripMenuItem";
            this.dccStateToolStripMenuItem.Text = "DCC";
            this.dccStateToolStripMenuItem.Click += new System.EventHandler(this.dccStateToolStripMenuItem_Click);
            this.boosterStateToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.BoosterOFF_00;
            this.boosterStateToolStripMenuItem.Name = "boosterStateToolStripMenuItem";
            this.boosterStateToolStripMenuItem.Text = "Booster";
            this.boosterStateToolStripMenuItem.Click += new System.EventHandler(this.boosterStateToolStripMenuItem_Click);
            // extras, lists, help
            // 
            this.extrasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem, this.modelClockToolStripMenuItem});
            this.extrasToolStripMenuItem.Name = "extrasToolStripMenuItem";
            this.extrasToolStripMenuItem.Text = "Extras";
            this.settingsToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.configure16;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            this.modelClockToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.ClockSettings;
            this.modelClockToolStripMenuItem.Name = "modelClockToolStripMenuItem";
            this.modelClockToolStripMenuItem.Text = "Model clock";
            this.modelClockToolStripMenuItem.Click += new System.EventHandler(this.modelClockToolStripMenuItem_Click);
            this.listsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dccManufacturerToolStripMenuItem, this.productsToolStripMenuItem, this.featuresToolStripMenuItem, this.messagesToolStripMenuItem});
            this.listsToolStripMenuItem.Name = "listsToolStripMenuItem";
            this.listsToolStripMenuItem.Text = "Lists";
            this.dccManufacturerToolStripMenuItem.Name = "dccManufacturerToolStripMenuItem";
            this.dccManufacturerToolStripMenuItem.Text = "DCC manufacturers";
            this.dccManufacturerToolStripMenuItem.Click += new System.EventHandler(this.dccManufacturerToolStripMenuItem_Click);
            this.productsToolStripMenuItem.Name = "productsToolStripMenuItem";
            this.productsToolStripMenuItem.Text = "Products";
            this.productsToolStripMenuItem.Click += new System.EventHandler(this.productsToolStripMenuItem_Click);
            this.featuresToolStripMenuItem.Name = "featuresToolStripMenuItem";
            this.featuresToolStripMenuItem.Text = "Features";
            this.featuresToolStripMenuItem.Click += new System.EventHandler(this.featuresToolStripMenuItem_Click);
            this.messagesToolStripMenuItem.Name = "messagesToolStripMenuItem";
            this.messagesToolStripMenuItem.Text = "Messages";
            this.messagesToolStripMenuItem.Click += new System.EventHandler(this.messagesToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.aboutToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.infoabout;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // logAnalyseToolStripMenuItem
            // 
            this.logAnalyseToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.openfile1;
            this.logAnalyseToolStripMenuItem.Name = "logAnalyseToolStripMenuItem";
            this.logAnalyseToolStripMenuItem.Text = "Log analyse";
            this.logAnalyseToolStripMenuItem.Click += new System.EventHandler(this.logAnalyseToolStripMenuItem_Click);
            // 
            // addOnToolStripMenuItem
            // 
            this.addOnToolStripMenuItem.Name = "addOnToolStripMenuItem";
            this.addOnToolStripMenuItem.Text = "AddOn";
            this.addOnToolStripMenuItem.Visible = false;
            // 
            // decoderToolStripMenuItem
            // 
            this.decoderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDecoderToolStripMenuItem,
            this.editDecoderToolStripMenuItem,
            this.decoderDefinitionsToolStripMenuItem});
            this.decoderToolStripMenuItem.Name = "decoderToolStripMenuItem";
            this.decoderToolStripMenuItem.Text = "Decoder";
            this.decoderToolStripMenuItem.DropDownOpening += new System.EventHandler(this.decoderToolStripMenuItem_DropDownOpening);
            this.addDecoderToolStripMenuItem.Name = "addDecoderToolStripMenuItem";
            this.addDecoderToolStripMenuItem.Text = "Add decoder...";
            this.addDecoderToolStripMenuItem.Click += new System.EventHandler(this.addDecoderToolStripMenuItem_Click);
            this.editDecoderToolStripMenuItem.Name = "editDecoderToolStripMenuItem";
            this.editDecoderToolStripMenuItem.Text = "Edit selected decoder...";
            this.editDecoderToolStripMenuItem.Click += new System.EventHandler(this.editDecoderToolStripMenuItem_Click);
            this.decoderDefinitionsToolStripMenuItem.Name = "decoderDefinitionsToolStripMenuItem";
            this.decoderDefinitionsToolStripMenuItem.Text = "Decoder definitions...";
            this.decoderDefinitionsToolStripMenuItem.Click += new System.EventHandler(this.decoderDefinitionsToolStripMenuItem_Click);
            // 
            // firmwareToolStripMenuItem
            // 
            this.firmwareToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firmwareZipToolStripMenuItem,
            this.firmwareUpdateToolStripMenuItem});
            this.firmwareToolStripMenuItem.Name = "firmwareToolStripMenuItem";
            this.firmwareToolStripMenuItem.Text = "Firmware";
            this.firmwareZipToolStripMenuItem.Name = "firmwareZipToolStripMenuItem";
            this.firmwareZipToolStripMenuItem.Text = "Firmware package editor";
            this.firmwareZipToolStripMenuItem.Click += new System.EventHandler(this.firmwareZipToolStripMenuItem_Click);
            this.firmwareUpdateToolStripMenuItem.Name = "firmwareUpdateToolStripMenuItem";
            this.firmwareUpdateToolStripMenuItem.Text = "Firmware update";
            this.firmwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.firmwareUpdateToolStripMenuItem_Click);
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
            this.pingTestToolStripMenuItem,
            this.stepControlToolStripMenuItem,
            this.accessoryMacroToolStripMenuItem,
            this.runScriptToolStripMenuItem,
            this.vendorPlugInToolStripMenuItem});
            this.contextMenuTree.Name = "contextMenuTree";
            this.contextMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.StepControlMenu_Opening);
            this.contextMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTree_Opening);
            // 
            // pingTestToolStripMenuItem
            // 
            this.pingTestToolStripMenuItem.Name = "pingTestToolStripMenuItem";
            this.pingTestToolStripMenuItem.Text = "Ping-Test";
            this.pingTestToolStripMenuItem.Click += new System.EventHandler(this.pingTestToolStripMenuItem_Click);
            // 
            // stepControlToolStripMenuItem
            // 
            this.stepControlToolStripMenuItem.Image = global::BiDiBMonitor.Properties.Resources.StepControlPlugin;
            this.stepControlToolStripMenuItem.Name = "stepControlToolStripMenuItem";
            this.stepControlToolStripMenuItem.Text = "StepControl";
            this.stepControlToolStripMenuItem.Click += new System.EventHandler(this.stepControlToolStripMenuItem_Click);
            // 
            // vendorCVsToolStripMenuItem
            // 
            this.vendorCVsToolStripMenuItem.Name = "vendorCVsToolStripMenuItem";
            this.vendorCVsToolStripMenuItem.Text = "vendor CVs";
            this.vendorCVsToolStripMenuItem.Click += new System.EventHandler(this.vendorCVsToolStripMenuItem_Click);
            this.contextMenuTree.Items.Add(this.vendorCVsToolStripMenuItem);
            // accessoryMacroToolStripMenuItem
            // 
            this.accessoryMacroToolStripMenuItem.Name = "accessoryMacroToolStripMenuItem";
            this.accessoryMacroToolStripMenuItem.Text = "Accessories and macros";
            this.accessoryMacroToolStripMenuItem.Click += new System.EventHandler(this.accessoryMacroToolStripMenuItem_Click);
            // 
            // runScriptToolStripMenuItem
            // 
            this.runScriptToolStripMenuItem.Name = "runScriptToolStripMenuItem";
            this.runScriptToolStripMenuItem.Text = "Run script...";
            this.runScriptToolStripMenuItem.Click += new System.EventHandler(this.runScriptToolStripMenuItem_Click);
            // 
            // vendorPlugInToolStripMenuItem
            // 
            this.vendorPlugInToolStripMenuItem.Name = "vendorPlugInToolStripMenuItem";
            this.vendorPlugInToolStripMenuItem.Click += new System.EventHandler(this.vendorPlugInToolStripMenuItem_Click);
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
        private System.Windows.Forms.ToolStripMenuItem commandStationToolStripMenuItem, pomToolStripMenuItem, driveToolStripMenuItem,
                                                       dccStateToolStripMenuItem, boosterStateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extrasToolStripMenuItem, settingsToolStripMenuItem, modelClockToolStripMenuItem,
                                                       listsToolStripMenuItem, dccManufacturerToolStripMenuItem, productsToolStripMenuItem,
                                                       featuresToolStripMenuItem, messagesToolStripMenuItem, helpToolStripMenuItem, aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logAnalyseToolStripMenuItem, addOnToolStripMenuItem, vendorPlugInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decoderToolStripMenuItem, addDecoderToolStripMenuItem, editDecoderToolStripMenuItem,
                                                       decoderDefinitionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decoderCVToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerMain, splitContainerTop;
        private BrightIdeasSoftware.DataTreeListView DTLV_BiDiBTree;
        private BrightIdeasSoftware.OLVColumn olvColumnNode;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuTree;
        private System.Windows.Forms.ToolStripMenuItem stepControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vendorCVsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem accessoryMacroToolStripMenuItem, runScriptToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlInfo;
        private System.Windows.Forms.TabPage tabPageNode, tabPageBooster, tabPageEvents;
        private System.Windows.Forms.RichTextBox rtbNodeInfo, rtbLog;
        private BrightIdeasSoftware.ObjectListView OLV_Booster;
        private BrightIdeasSoftware.OLVColumn olvColumnBoosterAdr, olvColumnBoosterName, olvColumnBoosterStatus,
                                              olvColumnBoosterMaxCur, olvColumnBoosterCur, olvColumnBoosterCurBar;
        private System.Windows.Forms.DataGridView DGV_EventLog;
        private System.Windows.Forms.ToolStripMenuItem firmwareToolStripMenuItem, firmwareZipToolStripMenuItem, firmwareUpdateToolStripMenuItem;
    }
}
