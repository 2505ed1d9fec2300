namespace BiDiBMonitor
{
    partial class FirmWareZip
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmWareZip));
            this.TV_NewFirmware = new System.Windows.Forms.TreeView();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.CMS_Firmware = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addXMLDeviceNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addXMLSimpleNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addXMLFirmwareNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TC_XMLInput = new System.Windows.Forms.TabControl();
            this.TP_Version = new System.Windows.Forms.TabPage();
            this.DTP_Datum = new System.Windows.Forms.DateTimePicker();
            this.L_Datum = new System.Windows.Forms.Label();
            this.CB_VersionVendor = new System.Windows.Forms.ComboBox();
            this.RTB_Description = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_PID = new System.Windows.Forms.Label();
            this.textBox_PID = new System.Windows.Forms.TextBox();
            this.textBox_Autor = new System.Windows.Forms.TextBox();
            this.TextBox_Version = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_CancelVersion = new System.Windows.Forms.Button();
            this.button_VersionSave = new System.Windows.Forms.Button();
            this.TP_DeviceNode = new System.Windows.Forms.TabPage();
            this.label_CVFilePath = new System.Windows.Forms.Label();
            this.label_CVFile = new System.Windows.Forms.Label();
            this.buttonCVXMLFile = new System.Windows.Forms.Button();
            this.textBox_DeviceDesDE = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_DeviceDesEN = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_DeviceComment = new System.Windows.Forms.TextBox();
            this.CB_DeviceVendor = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_DevicePID = new System.Windows.Forms.TextBox();
            this.button_CancelDeviceNode = new System.Windows.Forms.Button();
            this.button_SaveDeviceNode = new System.Windows.Forms.Button();
            this.TP_Firmware = new System.Windows.Forms.TabPage();
            this.label_HexPath = new System.Windows.Forms.Label();
            this.CB_FirmwareDestination = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label_HexFile = new System.Windows.Forms.Label();
            this.button_GetHexFile = new System.Windows.Forms.Button();
            this.textBox_FirmwareDescDE = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_FirmwareDescEN = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_FirmwareComment = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.button_CancelFirmewareNode = new System.Windows.Forms.Button();
            this.button_SaveFirmewareNode = new System.Windows.Forms.Button();
            this.TP_Simple = new System.Windows.Forms.TabPage();
            this.button_CancelSimple = new System.Windows.Forms.Button();
            this.button_SaveSimple = new System.Windows.Forms.Button();
            this.textBox_SimpleDescDE = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox_SimpleDescEN = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.button_LoadXML = new System.Windows.Forms.Button();
            this.button_SaveAndZip = new System.Windows.Forms.Button();
            this.CMS_Firmware.SuspendLayout();
            this.TC_XMLInput.SuspendLayout();
            this.TP_Version.SuspendLayout();
            this.TP_DeviceNode.SuspendLayout();
            this.TP_Firmware.SuspendLayout();
            this.TP_Simple.SuspendLayout();
            this.SuspendLayout();
            // 
            // TV_NewFirmware
            // 
            this.TV_NewFirmware.Location = new System.Drawing.Point(13, 13);
            this.TV_NewFirmware.Name = "TV_NewFirmware";
            this.TV_NewFirmware.Size = new System.Drawing.Size(299, 297);
            this.TV_NewFirmware.TabIndex = 0;
            this.TV_NewFirmware.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TV_NewFirmware_MouseDown);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(147, 317);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(127, 23);
            this.button_Save.TabIndex = 1;
            this.button_Save.Text = "Save XML";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button1_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(500, 317);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(154, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Exit";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // CMS_Firmware
            // 
            this.CMS_Firmware.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addXMLDeviceNodeToolStripMenuItem,
            this.addXMLSimpleNodeToolStripMenuItem,
            this.addXMLFirmwareNodeToolStripMenuItem,
            this.addVersionToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.CMS_Firmware.Name = "CMS_Firmware";
            this.CMS_Firmware.Size = new System.Drawing.Size(207, 114);
            this.CMS_Firmware.Opening += new System.ComponentModel.CancelEventHandler(this.CMS_Firmware_Opening);
            // 
            // addXMLDeviceNodeToolStripMenuItem
            // 
            this.addXMLDeviceNodeToolStripMenuItem.Name = "addXMLDeviceNodeToolStripMenuItem";
            this.addXMLDeviceNodeToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addXMLDeviceNodeToolStripMenuItem.Text = "Add XML-DeviceNode";
            this.addXMLDeviceNodeToolStripMenuItem.Click += new System.EventHandler(this.addXMLDeviceNodeToolStripMenuItem_Click);
            // 
            // addXMLSimpleNodeToolStripMenuItem
            // 
            this.addXMLSimpleNodeToolStripMenuItem.Name = "addXMLSimpleNodeToolStripMenuItem";
            this.addXMLSimpleNodeToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addXMLSimpleNodeToolStripMenuItem.Text = "Add XML-SimpleNode";
            this.addXMLSimpleNodeToolStripMenuItem.Click += new System.EventHandler(this.addXMLSimpleNodeToolStripMenuItem_Click);
            // 
            // addXMLFirmwareNodeToolStripMenuItem
            // 
            this.addXMLFirmwareNodeToolStripMenuItem.Name = "addXMLFirmwareNodeToolStripMenuItem";
            this.addXMLFirmwareNodeToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addXMLFirmwareNodeToolStripMenuItem.Text = "Add XML-FirmwareNode";
            this.addXMLFirmwareNodeToolStripMenuItem.Click += new System.EventHandler(this.addXMLFirmwareNodeToolStripMenuItem_Click);
            // 
            // addVersionToolStripMenuItem
            // 
            this.addVersionToolStripMenuItem.Name = "addVersionToolStripMenuItem";
            this.addVersionToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addVersionToolStripMenuItem.Text = "Add Version";
            this.addVersionToolStripMenuItem.Click += new System.EventHandler(this.addVersionToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // TC_XMLInput
            // 
            this.TC_XMLInput.Controls.Add(this.TP_Version);
            this.TC_XMLInput.Controls.Add(this.TP_DeviceNode);
            this.TC_XMLInput.Controls.Add(this.TP_Firmware);
            this.TC_XMLInput.Controls.Add(this.TP_Simple);
            this.TC_XMLInput.Location = new System.Drawing.Point(318, 13);
            this.TC_XMLInput.Name = "TC_XMLInput";
            this.TC_XMLInput.SelectedIndex = 0;
            this.TC_XMLInput.Size = new System.Drawing.Size(336, 297);
            this.TC_XMLInput.TabIndex = 4;
            // 
            // TP_Version
            // 
            this.TP_Version.Controls.Add(this.DTP_Datum);
            this.TP_Version.Controls.Add(this.L_Datum);
            this.TP_Version.Controls.Add(this.CB_VersionVendor);
            this.TP_Version.Controls.Add(this.RTB_Description);
            this.TP_Version.Controls.Add(this.label4);
            this.TP_Version.Controls.Add(this.label3);
            this.TP_Version.Controls.Add(this.label_PID);
            this.TP_Version.Controls.Add(this.textBox_PID);
            this.TP_Version.Controls.Add(this.textBox_Autor);
            this.TP_Version.Controls.Add(this.TextBox_Version);
            this.TP_Version.Controls.Add(this.label2);
            this.TP_Version.Controls.Add(this.label1);
            this.TP_Version.Controls.Add(this.button_CancelVersion);
            this.TP_Version.Controls.Add(this.button_VersionSave);
            this.TP_Version.Location = new System.Drawing.Point(4, 22);
            this.TP_Version.Name = "TP_Version";
            this.TP_Version.Padding = new System.Windows.Forms.Padding(3);
            this.TP_Version.Size = new System.Drawing.Size(328, 271);
            this.TP_Version.TabIndex = 0;
            this.TP_Version.Text = "Version";
            this.TP_Version.UseVisualStyleBackColor = true;
            // 
            // DTP_Datum
            // 
            this.DTP_Datum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DTP_Datum.Location = new System.Drawing.Point(205, 11);
            this.DTP_Datum.Name = "DTP_Datum";
            this.DTP_Datum.Size = new System.Drawing.Size(116, 20);
            this.DTP_Datum.TabIndex = 11;
            // 
            // L_Datum
            // 
            this.L_Datum.AutoSize = true;
            this.L_Datum.Location = new System.Drawing.Point(160, 14);
            this.L_Datum.Name = "L_Datum";
            this.L_Datum.Size = new System.Drawing.Size(39, 13);
            this.L_Datum.TabIndex = 10;
            this.L_Datum.Text = "Date : ";
            // 
            // CB_VersionVendor
            // 
            this.CB_VersionVendor.FormattingEnabled = true;
            this.CB_VersionVendor.Location = new System.Drawing.Point(67, 95);
            this.CB_VersionVendor.Name = "CB_VersionVendor";
            this.CB_VersionVendor.Size = new System.Drawing.Size(255, 21);
            this.CB_VersionVendor.TabIndex = 4;
            this.CB_VersionVendor.SelectedIndexChanged += new System.EventHandler(this.CB_VersionVendor_SelectedIndexChanged);
            // 
            // RTB_Description
            // 
            this.RTB_Description.Location = new System.Drawing.Point(7, 142);
            this.RTB_Description.Name = "RTB_Description";
            this.RTB_Description.Size = new System.Drawing.Size(315, 49);
            this.RTB_Description.TabIndex = 5;
            this.RTB_Description.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Description : ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Vendor : ";
            // 
            // label_PID
            // 
            this.label_PID.AutoSize = true;
            this.label_PID.Location = new System.Drawing.Point(27, 66);
            this.label_PID.Name = "label_PID";
            this.label_PID.Size = new System.Drawing.Size(34, 13);
            this.label_PID.TabIndex = 7;
            this.label_PID.Text = "PID : ";
            // 
            // textBox_PID
            // 
            this.textBox_PID.Location = new System.Drawing.Point(67, 63);
            this.textBox_PID.Name = "textBox_PID";
            this.textBox_PID.Size = new System.Drawing.Size(100, 20);
            this.textBox_PID.TabIndex = 3;
            // 
            // textBox_Autor
            // 
            this.textBox_Autor.Location = new System.Drawing.Point(67, 37);
            this.textBox_Autor.Name = "textBox_Autor";
            this.textBox_Autor.Size = new System.Drawing.Size(255, 20);
            this.textBox_Autor.TabIndex = 2;
            // 
            // TextBox_Version
            // 
            this.TextBox_Version.Location = new System.Drawing.Point(67, 11);
            this.TextBox_Version.Name = "TextBox_Version";
            this.TextBox_Version.Size = new System.Drawing.Size(87, 20);
            this.TextBox_Version.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Author : ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Version : ";
            // 
            // button_CancelVersion
            // 
            this.button_CancelVersion.Location = new System.Drawing.Point(146, 242);
            this.button_CancelVersion.Name = "button_CancelVersion";
            this.button_CancelVersion.Size = new System.Drawing.Size(133, 23);
            this.button_CancelVersion.TabIndex = 7;
            this.button_CancelVersion.Text = "Cancel";
            this.button_CancelVersion.UseVisualStyleBackColor = true;
            this.button_CancelVersion.Click += new System.EventHandler(this.button_CancelVersion_Click);
            // 
            // button_VersionSave
            // 
            this.button_VersionSave.Location = new System.Drawing.Point(7, 242);
            this.button_VersionSave.Name = "button_VersionSave";
            this.button_VersionSave.Size = new System.Drawing.Size(133, 23);
            this.button_VersionSave.TabIndex = 6;
            this.button_VersionSave.Text = "Save";
            this.button_VersionSave.UseVisualStyleBackColor = true;
            this.button_VersionSave.Click += new System.EventHandler(this.button_VersionSave_Click);
            // 
            // TP_DeviceNode
            // 
            this.TP_DeviceNode.Controls.Add(this.label_CVFilePath);
            this.TP_DeviceNode.Controls.Add(this.label_CVFile);
            this.TP_DeviceNode.Controls.Add(this.buttonCVXMLFile);
            this.TP_DeviceNode.Controls.Add(this.textBox_DeviceDesDE);
            this.TP_DeviceNode.Controls.Add(this.label9);
            this.TP_DeviceNode.Controls.Add(this.textBox_DeviceDesEN);
            this.TP_DeviceNode.Controls.Add(this.label8);
            this.TP_DeviceNode.Controls.Add(this.textBox_DeviceComment);
            this.TP_DeviceNode.Controls.Add(this.CB_DeviceVendor);
            this.TP_DeviceNode.Controls.Add(this.label5);
            this.TP_DeviceNode.Controls.Add(this.label6);
            this.TP_DeviceNode.Controls.Add(this.label7);
            this.TP_DeviceNode.Controls.Add(this.textBox_DevicePID);
            this.TP_DeviceNode.Controls.Add(this.button_CancelDeviceNode);
            this.TP_DeviceNode.Controls.Add(this.button_SaveDeviceNode);
            this.TP_DeviceNode.Location = new System.Drawing.Point(4, 22);
            this.TP_DeviceNode.Name = "TP_DeviceNode";
            this.TP_DeviceNode.Padding = new System.Windows.Forms.Padding(3);
            this.TP_DeviceNode.Size = new System.Drawing.Size(328, 271);
            this.TP_DeviceNode.TabIndex = 1;
            this.TP_DeviceNode.Text = "Device Node";
            this.TP_DeviceNode.UseVisualStyleBackColor = true;
            // 
            // label_CVFilePath
            // 
            this.label_CVFilePath.AutoSize = true;
            this.label_CVFilePath.Location = new System.Drawing.Point(6, 214);
            this.label_CVFilePath.Name = "label_CVFilePath";
            this.label_CVFilePath.Size = new System.Drawing.Size(10, 13);
            this.label_CVFilePath.TabIndex = 29;
            this.label_CVFilePath.Text = "-";
            // 
            // label_CVFile
            // 
            this.label_CVFile.AutoSize = true;
            this.label_CVFile.Location = new System.Drawing.Point(6, 199);
            this.label_CVFile.Name = "label_CVFile";
            this.label_CVFile.Size = new System.Drawing.Size(10, 13);
            this.label_CVFile.TabIndex = 28;
            this.label_CVFile.Text = "-";
            // 
            // buttonCVXMLFile
            // 
            this.buttonCVXMLFile.Location = new System.Drawing.Point(7, 164);
            this.buttonCVXMLFile.Name = "buttonCVXMLFile";
            this.buttonCVXMLFile.Size = new System.Drawing.Size(89, 23);
            this.buttonCVXMLFile.TabIndex = 26;
            this.buttonCVXMLFile.Text = "CV-File (*.xml)";
            this.buttonCVXMLFile.UseVisualStyleBackColor = true;
            this.buttonCVXMLFile.Click += new System.EventHandler(this.buttonCVXMLFile_Click);
            // 
            // textBox_DeviceDesDE
            // 
            this.textBox_DeviceDesDE.Location = new System.Drawing.Point(6, 138);
            this.textBox_DeviceDesDE.Name = "textBox_DeviceDesDE";
            this.textBox_DeviceDesDE.Size = new System.Drawing.Size(316, 20);
            this.textBox_DeviceDesDE.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 122);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(119, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Description (deutsch)  : ";
            // 
            // textBox_DeviceDesEN
            // 
            this.textBox_DeviceDesEN.Location = new System.Drawing.Point(6, 99);
            this.textBox_DeviceDesEN.Name = "textBox_DeviceDesEN";
            this.textBox_DeviceDesEN.Size = new System.Drawing.Size(316, 20);
            this.textBox_DeviceDesEN.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 83);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(114, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Description (english)  : ";
            // 
            // textBox_DeviceComment
            // 
            this.textBox_DeviceComment.Location = new System.Drawing.Point(70, 60);
            this.textBox_DeviceComment.Name = "textBox_DeviceComment";
            this.textBox_DeviceComment.Size = new System.Drawing.Size(252, 20);
            this.textBox_DeviceComment.TabIndex = 12;
            // 
            // CB_DeviceVendor
            // 
            this.CB_DeviceVendor.FormattingEnabled = true;
            this.CB_DeviceVendor.Location = new System.Drawing.Point(70, 33);
            this.CB_DeviceVendor.Name = "CB_DeviceVendor";
            this.CB_DeviceVendor.Size = new System.Drawing.Size(252, 21);
            this.CB_DeviceVendor.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Comment : ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Vendor : ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(30, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "PID : ";
            // 
            // textBox_DevicePID
            // 
            this.textBox_DevicePID.Location = new System.Drawing.Point(70, 7);
            this.textBox_DevicePID.Name = "textBox_DevicePID";
            this.textBox_DevicePID.Size = new System.Drawing.Size(96, 20);
            this.textBox_DevicePID.TabIndex = 10;
            // 
            // button_CancelDeviceNode
            // 
            this.button_CancelDeviceNode.Location = new System.Drawing.Point(145, 242);
            this.button_CancelDeviceNode.Name = "button_CancelDeviceNode";
            this.button_CancelDeviceNode.Size = new System.Drawing.Size(133, 23);
            this.button_CancelDeviceNode.TabIndex = 16;
            this.button_CancelDeviceNode.Text = "Cancel";
            this.button_CancelDeviceNode.UseVisualStyleBackColor = true;
            this.button_CancelDeviceNode.Click += new System.EventHandler(this.button_CancelDeviceNode_Click);
            // 
            // button_SaveDeviceNode
            // 
            this.button_SaveDeviceNode.Location = new System.Drawing.Point(6, 242);
            this.button_SaveDeviceNode.Name = "button_SaveDeviceNode";
            this.button_SaveDeviceNode.Size = new System.Drawing.Size(133, 23);
            this.button_SaveDeviceNode.TabIndex = 15;
            this.button_SaveDeviceNode.Text = "Save";
            this.button_SaveDeviceNode.UseVisualStyleBackColor = true;
            this.button_SaveDeviceNode.Click += new System.EventHandler(this.button_SaveDeviceNode_Click);
            // 
            // TP_Firmware
            // 
            this.TP_Firmware.Controls.Add(this.label_HexPath);
            this.TP_Firmware.Controls.Add(this.CB_FirmwareDestination);
            this.TP_Firmware.Controls.Add(this.label13);
            this.TP_Firmware.Controls.Add(this.label_HexFile);
            this.TP_Firmware.Controls.Add(this.button_GetHexFile);
            this.TP_Firmware.Controls.Add(this.textBox_FirmwareDescDE);
            this.TP_Firmware.Controls.Add(this.label10);
            this.TP_Firmware.Controls.Add(this.textBox_FirmwareDescEN);
            this.TP_Firmware.Controls.Add(this.label11);
            this.TP_Firmware.Controls.Add(this.textBox_FirmwareComment);
            this.TP_Firmware.Controls.Add(this.label12);
            this.TP_Firmware.Controls.Add(this.button_CancelFirmewareNode);
            this.TP_Firmware.Controls.Add(this.button_SaveFirmewareNode);
            this.TP_Firmware.Location = new System.Drawing.Point(4, 22);
            this.TP_Firmware.Name = "TP_Firmware";
            this.TP_Firmware.Padding = new System.Windows.Forms.Padding(3);
            this.TP_Firmware.Size = new System.Drawing.Size(328, 271);
            this.TP_Firmware.TabIndex = 2;
            this.TP_Firmware.Text = "Firmware Node";
            this.TP_Firmware.UseVisualStyleBackColor = true;
            // 
            // label_HexPath
            // 
            this.label_HexPath.AutoSize = true;
            this.label_HexPath.Location = new System.Drawing.Point(10, 209);
            this.label_HexPath.Name = "label_HexPath";
            this.label_HexPath.Size = new System.Drawing.Size(10, 13);
            this.label_HexPath.TabIndex = 30;
            this.label_HexPath.Text = "-";
            this.label_HexPath.Visible = false;
            // 
            // CB_FirmwareDestination
            // 
            this.CB_FirmwareDestination.FormattingEnabled = true;
            this.CB_FirmwareDestination.Location = new System.Drawing.Point(95, 176);
            this.CB_FirmwareDestination.Name = "CB_FirmwareDestination";
            this.CB_FirmwareDestination.Size = new System.Drawing.Size(83, 21);
            this.CB_FirmwareDestination.TabIndex = 28;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 179);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "Destination-Nr. : ";
            // 
            // label_HexFile
            // 
            this.label_HexFile.AutoSize = true;
            this.label_HexFile.Location = new System.Drawing.Point(7, 152);
            this.label_HexFile.Name = "label_HexFile";
            this.label_HexFile.Size = new System.Drawing.Size(10, 13);
            this.label_HexFile.TabIndex = 27;
            this.label_HexFile.Text = "-";
            // 
            // button_GetHexFile
            // 
            this.button_GetHexFile.Location = new System.Drawing.Point(7, 122);
            this.button_GetHexFile.Name = "button_GetHexFile";
            this.button_GetHexFile.Size = new System.Drawing.Size(89, 23);
            this.button_GetHexFile.TabIndex = 25;
            this.button_GetHexFile.Text = "HEX-File (*.hex)";
            this.button_GetHexFile.UseVisualStyleBackColor = true;
            this.button_GetHexFile.Click += new System.EventHandler(this.button_GetHexFile_Click);
            // 
            // textBox_FirmwareDescDE
            // 
            this.textBox_FirmwareDescDE.Location = new System.Drawing.Point(6, 95);
            this.textBox_FirmwareDescDE.Name = "textBox_FirmwareDescDE";
            this.textBox_FirmwareDescDE.Size = new System.Drawing.Size(316, 20);
            this.textBox_FirmwareDescDE.TabIndex = 24;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 79);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(119, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Description (deutsch)  : ";
            // 
            // textBox_FirmwareDescEN
            // 
            this.textBox_FirmwareDescEN.Location = new System.Drawing.Point(6, 53);
            this.textBox_FirmwareDescEN.Name = "textBox_FirmwareDescEN";
            this.textBox_FirmwareDescEN.Size = new System.Drawing.Size(316, 20);
            this.textBox_FirmwareDescEN.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 37);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(114, 13);
            this.label11.TabIndex = 23;
            this.label11.Text = "Description (english)  : ";
            // 
            // textBox_FirmwareComment
            // 
            this.textBox_FirmwareComment.Location = new System.Drawing.Point(59, 6);
            this.textBox_FirmwareComment.Name = "textBox_FirmwareComment";
            this.textBox_FirmwareComment.Size = new System.Drawing.Size(263, 20);
            this.textBox_FirmwareComment.TabIndex = 22;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(60, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "Comment : ";
            // 
            // button_CancelFirmewareNode
            // 
            this.button_CancelFirmewareNode.Location = new System.Drawing.Point(145, 242);
            this.button_CancelFirmewareNode.Name = "button_CancelFirmewareNode";
            this.button_CancelFirmewareNode.Size = new System.Drawing.Size(133, 23);
            this.button_CancelFirmewareNode.TabIndex = 9;
            this.button_CancelFirmewareNode.Text = "Cancel";
            this.button_CancelFirmewareNode.UseVisualStyleBackColor = true;
            this.button_CancelFirmewareNode.Click += new System.EventHandler(this.button_CancelFirmewareNode_Click);
            // 
            // button_SaveFirmewareNode
            // 
            this.button_SaveFirmewareNode.Location = new System.Drawing.Point(6, 242);
            this.button_SaveFirmewareNode.Name = "button_SaveFirmewareNode";
            this.button_SaveFirmewareNode.Size = new System.Drawing.Size(133, 23);
            this.button_SaveFirmewareNode.TabIndex = 8;
            this.button_SaveFirmewareNode.Text = "Save";
            this.button_SaveFirmewareNode.UseVisualStyleBackColor = true;
            this.button_SaveFirmewareNode.Click += new System.EventHandler(this.button_SaveFirmewareNode_Click);
            // 
            // TP_Simple
            // 
            this.TP_Simple.Controls.Add(this.button_CancelSimple);
            this.TP_Simple.Controls.Add(this.button_SaveSimple);
            this.TP_Simple.Controls.Add(this.textBox_SimpleDescDE);
            this.TP_Simple.Controls.Add(this.label14);
            this.TP_Simple.Controls.Add(this.textBox_SimpleDescEN);
            this.TP_Simple.Controls.Add(this.label15);
            this.TP_Simple.Location = new System.Drawing.Point(4, 22);
            this.TP_Simple.Name = "TP_Simple";
            this.TP_Simple.Padding = new System.Windows.Forms.Padding(3);
            this.TP_Simple.Size = new System.Drawing.Size(328, 271);
            this.TP_Simple.TabIndex = 3;
            this.TP_Simple.Text = "Simple Node";
            this.TP_Simple.UseVisualStyleBackColor = true;
            // 
            // button_CancelSimple
            // 
            this.button_CancelSimple.Location = new System.Drawing.Point(145, 242);
            this.button_CancelSimple.Name = "button_CancelSimple";
            this.button_CancelSimple.Size = new System.Drawing.Size(133, 23);
            this.button_CancelSimple.TabIndex = 31;
            this.button_CancelSimple.Text = "Cancel";
            this.button_CancelSimple.UseVisualStyleBackColor = true;
            this.button_CancelSimple.Click += new System.EventHandler(this.button_CancelSimple_Click);
            // 
            // button_SaveSimple
            // 
            this.button_SaveSimple.Location = new System.Drawing.Point(6, 242);
            this.button_SaveSimple.Name = "button_SaveSimple";
            this.button_SaveSimple.Size = new System.Drawing.Size(133, 23);
            this.button_SaveSimple.TabIndex = 30;
            this.button_SaveSimple.Text = "Save";
            this.button_SaveSimple.UseVisualStyleBackColor = true;
            this.button_SaveSimple.Click += new System.EventHandler(this.button_SaveSimple_Click);
            // 
            // textBox_SimpleDescDE
            // 
            this.textBox_SimpleDescDE.Location = new System.Drawing.Point(6, 71);
            this.textBox_SimpleDescDE.Name = "textBox_SimpleDescDE";
            this.textBox_SimpleDescDE.Size = new System.Drawing.Size(272, 20);
            this.textBox_SimpleDescDE.TabIndex = 28;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 55);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(119, 13);
            this.label14.TabIndex = 29;
            this.label14.Text = "Description (deutsch)  : ";
            // 
            // textBox_SimpleDescEN
            // 
            this.textBox_SimpleDescEN.Location = new System.Drawing.Point(6, 32);
            this.textBox_SimpleDescEN.Name = "textBox_SimpleDescEN";
            this.textBox_SimpleDescEN.Size = new System.Drawing.Size(272, 20);
            this.textBox_SimpleDescEN.TabIndex = 26;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(3, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(114, 13);
            this.label15.TabIndex = 27;
            this.label15.Text = "Description (english)  : ";
            // 
            // button_LoadXML
            // 
            this.button_LoadXML.Location = new System.Drawing.Point(13, 317);
            this.button_LoadXML.Name = "button_LoadXML";
            this.button_LoadXML.Size = new System.Drawing.Size(128, 23);
            this.button_LoadXML.TabIndex = 5;
            this.button_LoadXML.Text = "Load XML";
            this.button_LoadXML.UseVisualStyleBackColor = true;
            this.button_LoadXML.Click += new System.EventHandler(this.button_LoadXML_Click);
            // 
            // button_SaveAndZip
            // 
            this.button_SaveAndZip.Location = new System.Drawing.Point(280, 317);
            this.button_SaveAndZip.Name = "button_SaveAndZip";
            this.button_SaveAndZip.Size = new System.Drawing.Size(127, 23);
            this.button_SaveAndZip.TabIndex = 6;
            this.button_SaveAndZip.Text = "Create ZIP";
            this.button_SaveAndZip.UseVisualStyleBackColor = true;
            this.button_SaveAndZip.Click += new System.EventHandler(this.button_SaveAndZip_Click);
            // 
            // FirmWareZip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 347);
            this.Controls.Add(this.button_SaveAndZip);
            this.Controls.Add(this.button_LoadXML);
            this.Controls.Add(this.TC_XMLInput);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.TV_NewFirmware);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FirmWareZip";
            this.Text = "FirmWareZip";
            this.CMS_Firmware.ResumeLayout(false);
            this.TC_XMLInput.ResumeLayout(false);
            this.TP_Version.ResumeLayout(false);
            this.TP_Version.PerformLayout();
            this.TP_DeviceNode.ResumeLayout(false);
            this.TP_DeviceNode.PerformLayout();
            this.TP_Firmware.ResumeLayout(false);
            this.TP_Firmware.PerformLayout();
            this.TP_Simple.ResumeLayout(false);
            this.TP_Simple.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView TV_NewFirmware;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.ContextMenuStrip CMS_Firmware;
        private System.Windows.Forms.ToolStripMenuItem addXMLFirmwareNodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addXMLDeviceNodeToolStripMenuItem;
        private System.Windows.Forms.TabControl TC_XMLInput;
        private System.Windows.Forms.TabPage TP_Version;
        private System.Windows.Forms.Label label_PID;
        private System.Windows.Forms.TextBox textBox_PID;
        private System.Windows.Forms.TextBox textBox_Autor;
        private System.Windows.Forms.TextBox TextBox_Version;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_CancelVersion;
        private System.Windows.Forms.Button button_VersionSave;
        private System.Windows.Forms.TabPage TP_DeviceNode;
        private System.Windows.Forms.TabPage TP_Firmware;
        private System.Windows.Forms.ComboBox CB_VersionVendor;
        private System.Windows.Forms.RichTextBox RTB_Description;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_CancelDeviceNode;
        private System.Windows.Forms.Button button_SaveDeviceNode;
        private System.Windows.Forms.Button button_CancelFirmewareNode;
        private System.Windows.Forms.Button button_SaveFirmewareNode;
        private System.Windows.Forms.TextBox textBox_DeviceDesDE;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_DeviceDesEN;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_DeviceComment;
        private System.Windows.Forms.ComboBox CB_DeviceVendor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_DevicePID;
        private System.Windows.Forms.ComboBox CB_FirmwareDestination;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label_HexFile;
        private System.Windows.Forms.Button button_GetHexFile;
        private System.Windows.Forms.TextBox textBox_FirmwareDescDE;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_FirmwareDescEN;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_FirmwareComment;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label_HexPath;
        private System.Windows.Forms.Button button_LoadXML;
        private System.Windows.Forms.ToolStripMenuItem addXMLSimpleNodeToolStripMenuItem;
        private System.Windows.Forms.TabPage TP_Simple;
        private System.Windows.Forms.TextBox textBox_SimpleDescDE;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox_SimpleDescEN;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button_CancelSimple;
        private System.Windows.Forms.Button button_SaveSimple;
        private System.Windows.Forms.DateTimePicker DTP_Datum;
        private System.Windows.Forms.Label L_Datum;
        private System.Windows.Forms.Button button_SaveAndZip;
        private System.Windows.Forms.Label label_CVFile;
        private System.Windows.Forms.Button buttonCVXMLFile;
        private System.Windows.Forms.Label label_CVFilePath;
    }
}
