namespace BiDiBMonitor
{
    partial class MultiFirmwareUpdate
    {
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiFirmwareUpdate));
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.UpdateCloseButton = new System.Windows.Forms.Button();
            this.SelectFileButton = new System.Windows.Forms.Button();
            this.FileNameBox = new System.Windows.Forms.TextBox();
            this.EEPROMFileNameBox = new System.Windows.Forms.TextBox();
            this.OLVcolUIDText = new BrightIdeasSoftware.OLVColumn();
            this.OLVcolCount = new BrightIdeasSoftware.OLVColumn();
            this.DeviceList = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.OLVcolUID = new BrightIdeasSoftware.OLVColumn();
            this.OLVcolName = new BrightIdeasSoftware.OLVColumn();
            this.fastObjectListDataSource1 = new BrightIdeasSoftware.FastObjectListDataSource();
            this.StartButton = new System.Windows.Forms.Button();
            this.LeftUpdateResetNode = new System.Windows.Forms.Button();
            this.Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSSL_Flash = new System.Windows.Forms.Label();
            this.TSSL_EEPROM = new System.Windows.Forms.Label();
            this.TSSL_NodeInProcess = new System.Windows.Forms.Label();
            this.TSSL_NodeCounter = new System.Windows.Forms.ToolStripStatusLabel();
            this.PB_Flash = new System.Windows.Forms.ProgressBar();
            this.PB_EEPROM = new System.Windows.Forms.ProgressBar();
            this.RTB_UpdatedNodes = new System.Windows.Forms.RichTextBox();
            this.cb_Restart = new System.Windows.Forms.CheckBox();
            this.tv_File = new System.Windows.Forms.TreeView();
            this.TB_Version = new System.Windows.Forms.TextBox();
            this.TB_Author = new System.Windows.Forms.TextBox();
            this.TB_Desription = new System.Windows.Forms.TextBox();
            this.TB_LastUpdate = new System.Windows.Forms.TextBox();
            this.cb_ExpertMode = new System.Windows.Forms.CheckBox();
            this.TB_CurrentFile = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListDataSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Image = global::BiDiBMonitor.Properties.Resources.information;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(15, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // UpdateCloseButton
            // 
            resources.ApplyResources(this.UpdateCloseButton, "UpdateCloseButton");
            this.UpdateCloseButton.BackColor = System.Drawing.Color.LightGreen;
            this.UpdateCloseButton.Name = "UpdateCloseButton";
            this.UpdateCloseButton.UseVisualStyleBackColor = false;
            this.UpdateCloseButton.Click += new System.EventHandler(this.UpdateCloseButton_Click);
            // 
            // SelectFileButton
            // 
            resources.ApplyResources(this.SelectFileButton, "SelectFileButton");
            this.SelectFileButton.BackColor = System.Drawing.Color.LightGreen;
            this.SelectFileButton.Name = "SelectFileButton";
            this.SelectFileButton.UseVisualStyleBackColor = false;
            this.SelectFileButton.Click += new System.EventHandler(this.SelectFileButton_Click);
            // 
            // FileNameBox
            // 
            resources.ApplyResources(this.FileNameBox, "FileNameBox");
            this.FileNameBox.BackColor = System.Drawing.Color.White;
            this.FileNameBox.Name = "FileNameBox";
            this.FileNameBox.ReadOnly = true;
            // 
            // EEPROMFileNameBox
            // 
            resources.ApplyResources(this.EEPROMFileNameBox, "EEPROMFileNameBox");
            this.EEPROMFileNameBox.BackColor = System.Drawing.Color.White;
            this.EEPROMFileNameBox.Name = "EEPROMFileNameBox";
            this.EEPROMFileNameBox.ReadOnly = true;
            // 
            // OLVcolUIDText
            // 
            resources.ApplyResources(this.OLVcolUIDText, "OLVcolUIDText");
            // 
            // OLVcolCount
            // 
            this.OLVcolCount.AspectName = "Count";
            resources.ApplyResources(this.OLVcolCount, "OLVcolCount");
            // 
            // DeviceList
            // 
            resources.ApplyResources(this.DeviceList, "DeviceList");
            this.DeviceList.AllColumns.Add(this.OLVcolCount);
            this.DeviceList.AllColumns.Add(this.OLVcolUID);
            this.DeviceList.AllColumns.Add(this.OLVcolName);
            this.DeviceList.CheckBoxes = true;
            this.DeviceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2,
            this.OLVcolName});
            this.DeviceList.CopySelectionOnControlC = false;
            this.DeviceList.FullRowSelect = true;
            this.DeviceList.HeaderUsesThemes = false;
            this.DeviceList.MultiSelect = false;
            this.DeviceList.Name = "DeviceList";
            this.DeviceList.SelectAllOnControlA = false;
            this.DeviceList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.DeviceList.ShowFilterMenuOnRightClick = false;
            this.DeviceList.ShowGroups = false;
            this.DeviceList.SortGroupItemsByPrimaryColumn = false;
            this.DeviceList.UseTranslucentHotItem = true;
            this.DeviceList.UseTranslucentSelection = true;
            this.DeviceList.UseWaitCursor = true;
            this.DeviceList.SelectedIndexChanged += new System.EventHandler(this.DeviceList_SelectedIndexChanged);
            // 
            // olvColumn1
            // 
            resources.ApplyResources(this.olvColumn1, "olvColumn1");
            // 
            // olvColumn2
            // 
            resources.ApplyResources(this.olvColumn2, "olvColumn2");
            // 
            // OLVcolUID
            // 
            this.OLVcolUID.AspectName = "UID";
            this.OLVcolUID.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            resources.ApplyResources(this.OLVcolUID, "OLVcolUID");
            // 
            // OLVcolName
            // 
            this.OLVcolName.AspectName = "PName";
            resources.ApplyResources(this.OLVcolName, "OLVcolName");
            // 
            // StartButton
            // 
            resources.ApplyResources(this.StartButton, "StartButton");
            this.StartButton.BackColor = System.Drawing.Color.SeaGreen;
            this.StartButton.Name = "StartButton";
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // LeftUpdateResetNode
            // 
            resources.ApplyResources(this.LeftUpdateResetNode, "LeftUpdateResetNode");
            this.LeftUpdateResetNode.BackColor = System.Drawing.Color.LightCoral;
            this.LeftUpdateResetNode.Name = "LeftUpdateResetNode";
            this.LeftUpdateResetNode.UseVisualStyleBackColor = false;
            this.LeftUpdateResetNode.Click += new System.EventHandler(this.LeftUpdateResetNode_Click);
            // 
            // Info
            // 
            this.Info.Image = global::BiDiBMonitor.Properties.Resources.info_1_;
            this.Info.Name = "Info";
            resources.ApplyResources(this.Info, "Info");
            // 
            // TSSL_Flash
            // 
            resources.ApplyResources(this.TSSL_Flash, "TSSL_Flash");
            this.TSSL_Flash.BackColor = System.Drawing.Color.White;
            this.TSSL_Flash.ForeColor = System.Drawing.Color.Black;
            this.TSSL_Flash.Name = "TSSL_Flash";
            // 
            // TSSL_EEPROM
            // 
            resources.ApplyResources(this.TSSL_EEPROM, "TSSL_EEPROM");
            this.TSSL_EEPROM.BackColor = System.Drawing.Color.White;
            this.TSSL_EEPROM.ForeColor = System.Drawing.Color.Black;
            this.TSSL_EEPROM.Name = "TSSL_EEPROM";
            // 
            // TSSL_NodeInProcess
            // 
            resources.ApplyResources(this.TSSL_NodeInProcess, "TSSL_NodeInProcess");
            this.TSSL_NodeInProcess.BackColor = System.Drawing.Color.White;
            this.TSSL_NodeInProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TSSL_NodeInProcess.ForeColor = System.Drawing.Color.Black;
            this.TSSL_NodeInProcess.Name = "TSSL_NodeInProcess";
            // 
            // TSSL_NodeCounter
            // 
            this.TSSL_NodeCounter.AutoSize = false;
            this.TSSL_NodeCounter.ForeColor = System.Drawing.Color.Black;
            this.TSSL_NodeCounter.Image = global::BiDiBMonitor.Properties.Resources.information;
            this.TSSL_NodeCounter.Name = "TSSL_NodeCounter";
            resources.ApplyResources(this.TSSL_NodeCounter, "TSSL_NodeCounter");
            // 
            // PB_Flash
            // 
            resources.ApplyResources(this.PB_Flash, "PB_Flash");
            this.PB_Flash.Name = "PB_Flash";
            // 
            // PB_EEPROM
            // 
            resources.ApplyResources(this.PB_EEPROM, "PB_EEPROM");
            this.PB_EEPROM.Name = "PB_EEPROM";
            // 
            // RTB_UpdatedNodes
            // 
            resources.ApplyResources(this.RTB_UpdatedNodes, "RTB_UpdatedNodes");
            this.RTB_UpdatedNodes.Name = "RTB_UpdatedNodes";
            // 
            // cb_Restart
            // 
            resources.ApplyResources(this.cb_Restart, "cb_Restart");
            this.cb_Restart.Checked = true;
            this.cb_Restart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_Restart.Name = "cb_Restart";
            this.cb_Restart.UseVisualStyleBackColor = true;
            // 
            // tv_File
            // 
            this.tv_File.CheckBoxes = true;
            resources.ApplyResources(this.tv_File, "tv_File");
            this.tv_File.Name = "tv_File";
            this.tv_File.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_File_AfterCheck);
            // 
            // TB_Version
            // 
            this.TB_Version.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TB_Version.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.TB_Version, "TB_Version");
            this.TB_Version.Name = "TB_Version";
            // 
            // TB_Author
            // 
            this.TB_Author.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TB_Author.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.TB_Author, "TB_Author");
            this.TB_Author.Name = "TB_Author";
            // 
            // TB_Desription
            // 
            this.TB_Desription.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TB_Desription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.TB_Desription, "TB_Desription");
            this.TB_Desription.Name = "TB_Desription";
            // 
            // TB_LastUpdate
            // 
            this.TB_LastUpdate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TB_LastUpdate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.TB_LastUpdate, "TB_LastUpdate");
            this.TB_LastUpdate.Name = "TB_LastUpdate";
            // 
            // cb_ExpertMode
            // 
            resources.ApplyResources(this.cb_ExpertMode, "cb_ExpertMode");
            this.cb_ExpertMode.Name = "cb_ExpertMode";
            this.cb_ExpertMode.UseVisualStyleBackColor = true;
            this.cb_ExpertMode.CheckedChanged += new System.EventHandler(this.cb_ExpertMode_CheckedChanged);
            // 
            // TB_CurrentFile
            // 
            this.TB_CurrentFile.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TB_CurrentFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.TB_CurrentFile, "TB_CurrentFile");
            this.TB_CurrentFile.Name = "TB_CurrentFile";
            this.TB_CurrentFile.ReadOnly = true;
            // 
            // MultiFirmwareUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.TB_CurrentFile);
            this.Controls.Add(this.cb_ExpertMode);
            this.Controls.Add(this.TB_LastUpdate);
            this.Controls.Add(this.TB_Desription);
            this.Controls.Add(this.TB_Author);
            this.Controls.Add(this.TB_Version);
            this.Controls.Add(this.tv_File);
            this.Controls.Add(this.EEPROMFileNameBox);
            this.Controls.Add(this.RTB_UpdatedNodes);
            this.Controls.Add(this.PB_EEPROM);
            this.Controls.Add(this.PB_Flash);
            this.Controls.Add(this.TSSL_NodeInProcess);
            this.Controls.Add(this.TSSL_EEPROM);
            this.Controls.Add(this.TSSL_Flash);
            this.Controls.Add(this.cb_Restart);
            this.Controls.Add(this.LeftUpdateResetNode);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.FileNameBox);
            this.Controls.Add(this.DeviceList);
            this.Controls.Add(this.SelectFileButton);
            this.Controls.Add(this.UpdateCloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MultiFirmwareUpdate";
            this.TopLevel = false;
            this.Activated += new System.EventHandler(this.MultiFirmwareUpdate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiUpdateFormIsClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiUpdateFormClosed);
            this.Load += new System.EventHandler(this.MultiUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListDataSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button UpdateCloseButton;
        private System.Windows.Forms.Button SelectFileButton;
        private System.Windows.Forms.TextBox FileNameBox;
        private System.Windows.Forms.TextBox EEPROMFileNameBox;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn OLVcolUIDText;
        private BrightIdeasSoftware.OLVColumn OLVcolCount;
        private BrightIdeasSoftware.ObjectListView DeviceList;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn OLVcolUID;
        private BrightIdeasSoftware.OLVColumn OLVcolName;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.Button LeftUpdateResetNode;
        private System.Windows.Forms.ToolStripStatusLabel Info;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label TSSL_Flash;
        private System.Windows.Forms.Label TSSL_EEPROM;
        private System.Windows.Forms.Label TSSL_NodeInProcess;
        private System.Windows.Forms.ToolStripStatusLabel TSSL_NodeCounter;
        private System.Windows.Forms.ProgressBar PB_Flash;
        private System.Windows.Forms.ProgressBar PB_EEPROM;
        private System.Windows.Forms.RichTextBox RTB_UpdatedNodes;
        private System.Windows.Forms.CheckBox cb_Restart;
        private BrightIdeasSoftware.FastObjectListDataSource fastObjectListDataSource1;
        private System.Windows.Forms.TreeView tv_File;
        private System.Windows.Forms.TextBox TB_Version;
        private System.Windows.Forms.TextBox TB_Author;
        private System.Windows.Forms.TextBox TB_Desription;
        private System.Windows.Forms.TextBox TB_LastUpdate;
        private System.Windows.Forms.CheckBox cb_ExpertMode;
        private System.Windows.Forms.TextBox TB_CurrentFile;

    }
}
