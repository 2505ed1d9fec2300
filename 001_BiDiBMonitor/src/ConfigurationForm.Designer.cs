namespace BiDiBMonitor
{
    partial class ConfigurationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.TabConfig = new System.Windows.Forms.TabControl();
            this.BiDiBConfig = new System.Windows.Forms.TabPage();
            this.CBSendDCCCmd = new System.Windows.Forms.CheckBox();
            this.CBDeveloperFunctions = new System.Windows.Forms.CheckBox();
            this.CBTechnicalFeatureView = new System.Windows.Forms.CheckBox();
            this.TechnicalView = new System.Windows.Forms.CheckBox();
            this.NodeTreeDelete = new System.Windows.Forms.CheckBox();
            this.DirectConnect = new System.Windows.Forms.CheckBox();
            this.LogWindow = new System.Windows.Forms.CheckBox();
            this.Interface = new System.Windows.Forms.TabPage();
            this.TB_IPAddress = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RB_Network = new System.Windows.Forms.RadioButton();
            this.RB_SerialPort = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxBaudrate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxComPort = new System.Windows.Forms.ComboBox();
            this.TabPageUser = new System.Windows.Forms.TabPage();
            this.RTB_LocationOfUserData = new System.Windows.Forms.RichTextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.CBWatchdogActive = new System.Windows.Forms.CheckBox();
            this.CBBoosterAndDccOFF = new System.Windows.Forms.CheckBox();
            this.CBSpeedInit = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CBLokControls = new System.Windows.Forms.ComboBox();
            this.CBSimulation = new System.Windows.Forms.CheckBox();
            this.MenuAsBiDiBMsgView = new System.Windows.Forms.CheckBox();
            this.tabPageLog = new System.Windows.Forms.TabPage();
            this.CB_PomLogFile = new System.Windows.Forms.CheckBox();
            this.CB_SimpleAndUserFriendlyOutput = new System.Windows.Forms.CheckBox();
            this.CB_UserFriendlyOutput = new System.Windows.Forms.CheckBox();
            this.LogFile = new System.Windows.Forms.CheckBox();
            this.TabConfig.SuspendLayout();
            this.BiDiBConfig.SuspendLayout();
            this.Interface.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TabPageUser.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // TabConfig
            // 
            resources.ApplyResources(this.TabConfig, "TabConfig");
            this.TabConfig.Controls.Add(this.BiDiBConfig);
            this.TabConfig.Controls.Add(this.Interface);
            this.TabConfig.Controls.Add(this.TabPageUser);
            this.TabConfig.Controls.Add(this.tabPageLog);
            this.TabConfig.Name = "TabConfig";
            this.TabConfig.SelectedIndex = 0;
            // 
            // BiDiBConfig
            // 
            resources.ApplyResources(this.BiDiBConfig, "BiDiBConfig");
            this.BiDiBConfig.BackColor = System.Drawing.Color.LightSteelBlue;
            this.BiDiBConfig.Controls.Add(this.CBSendDCCCmd);
            this.BiDiBConfig.Controls.Add(this.CBDeveloperFunctions);
            this.BiDiBConfig.Controls.Add(this.CBTechnicalFeatureView);
            this.BiDiBConfig.Controls.Add(this.TechnicalView);
            this.BiDiBConfig.Controls.Add(this.NodeTreeDelete);
            this.BiDiBConfig.Controls.Add(this.DirectConnect);
            this.BiDiBConfig.Controls.Add(this.LogWindow);
            this.BiDiBConfig.Name = "BiDiBConfig";
            // 
            // CBSendDCCCmd
            // 
            resources.ApplyResources(this.CBSendDCCCmd, "CBSendDCCCmd");
            this.CBSendDCCCmd.Name = "CBSendDCCCmd";
            this.CBSendDCCCmd.UseVisualStyleBackColor = true;
            // 
            // CBDeveloperFunctions
            // 
            resources.ApplyResources(this.CBDeveloperFunctions, "CBDeveloperFunctions");
            this.CBDeveloperFunctions.Name = "CBDeveloperFunctions";
            this.CBDeveloperFunctions.UseVisualStyleBackColor = true;
            // 
            // CBTechnicalFeatureView
            // 
            resources.ApplyResources(this.CBTechnicalFeatureView, "CBTechnicalFeatureView");
            this.CBTechnicalFeatureView.Name = "CBTechnicalFeatureView";
            this.CBTechnicalFeatureView.UseVisualStyleBackColor = true;
            // 
            // TechnicalView
            // 
            resources.ApplyResources(this.TechnicalView, "TechnicalView");
            this.TechnicalView.Name = "TechnicalView";
            this.TechnicalView.UseVisualStyleBackColor = true;
            // 
            // NodeTreeDelete
            // 
            resources.ApplyResources(this.NodeTreeDelete, "NodeTreeDelete");
            this.NodeTreeDelete.Name = "NodeTreeDelete";
            this.NodeTreeDelete.UseVisualStyleBackColor = true;
            // 
            // DirectConnect
            // 
            resources.ApplyResources(this.DirectConnect, "DirectConnect");
            this.DirectConnect.Name = "DirectConnect";
            this.DirectConnect.UseVisualStyleBackColor = true;
            // 
            // LogWindow
            // 
            resources.ApplyResources(this.LogWindow, "LogWindow");
            this.LogWindow.Name = "LogWindow";
            this.LogWindow.UseVisualStyleBackColor = true;
            // 
            // Interface
            // 
            resources.ApplyResources(this.Interface, "Interface");
            this.Interface.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Interface.Controls.Add(this.TB_IPAddress);
            this.Interface.Controls.Add(this.label4);
            this.Interface.Controls.Add(this.groupBox1);
            this.Interface.Controls.Add(this.label2);
            this.Interface.Controls.Add(this.comboBoxBaudrate);
            this.Interface.Controls.Add(this.label1);
            this.Interface.Controls.Add(this.comboBoxComPort);
            this.Interface.Name = "Interface";
            // 
            // TB_IPAddress
            // 
            resources.ApplyResources(this.TB_IPAddress, "TB_IPAddress");
            this.TB_IPAddress.Name = "TB_IPAddress";
            this.TB_IPAddress.TextChanged += new System.EventHandler(this.TB_IPAddress_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.RB_Network);
            this.groupBox1.Controls.Add(this.RB_SerialPort);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // RB_Network
            // 
            resources.ApplyResources(this.RB_Network, "RB_Network");
            this.RB_Network.Name = "RB_Network";
            this.RB_Network.TabStop = true;
            this.RB_Network.UseVisualStyleBackColor = true;
            this.RB_Network.CheckedChanged += new System.EventHandler(this.RB_Network_CheckedChanged);
            // 
            // RB_SerialPort
            // 
            resources.ApplyResources(this.RB_SerialPort, "RB_SerialPort");
            this.RB_SerialPort.Name = "RB_SerialPort";
            this.RB_SerialPort.TabStop = true;
            this.RB_SerialPort.UseVisualStyleBackColor = true;
            this.RB_SerialPort.CheckedChanged += new System.EventHandler(this.RB_SerialPort_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxBaudrate
            // 
            resources.ApplyResources(this.comboBoxBaudrate, "comboBoxBaudrate");
            this.comboBoxBaudrate.FormattingEnabled = true;
            this.comboBoxBaudrate.Name = "comboBoxBaudrate";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxComPort
            // 
            resources.ApplyResources(this.comboBoxComPort, "comboBoxComPort");
            this.comboBoxComPort.FormattingEnabled = true;
            this.comboBoxComPort.Name = "comboBoxComPort";
            // 
            // TabPageUser
            // 
            resources.ApplyResources(this.TabPageUser, "TabPageUser");
            this.TabPageUser.BackColor = System.Drawing.Color.LightSteelBlue;
            this.TabPageUser.Controls.Add(this.RTB_LocationOfUserData);
            this.TabPageUser.Controls.Add(this.button3);
            this.TabPageUser.Controls.Add(this.CBWatchdogActive);
            this.TabPageUser.Controls.Add(this.CBBoosterAndDccOFF);
            this.TabPageUser.Controls.Add(this.CBSpeedInit);
            this.TabPageUser.Controls.Add(this.label3);
            this.TabPageUser.Controls.Add(this.CBLokControls);
            this.TabPageUser.Controls.Add(this.CBSimulation);
            this.TabPageUser.Controls.Add(this.MenuAsBiDiBMsgView);
            this.TabPageUser.Name = "TabPageUser";
            // 
            // RTB_LocationOfUserData
            // 
            resources.ApplyResources(this.RTB_LocationOfUserData, "RTB_LocationOfUserData");
            this.RTB_LocationOfUserData.DetectUrls = false;
            this.RTB_LocationOfUserData.Name = "RTB_LocationOfUserData";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // CBWatchdogActive
            // 
            resources.ApplyResources(this.CBWatchdogActive, "CBWatchdogActive");
            this.CBWatchdogActive.Name = "CBWatchdogActive";
            this.CBWatchdogActive.UseVisualStyleBackColor = true;
            // 
            // CBBoosterAndDccOFF
            // 
            resources.ApplyResources(this.CBBoosterAndDccOFF, "CBBoosterAndDccOFF");
            this.CBBoosterAndDccOFF.Name = "CBBoosterAndDccOFF";
            this.CBBoosterAndDccOFF.UseVisualStyleBackColor = true;
            // 
            // CBSpeedInit
            // 
            resources.ApplyResources(this.CBSpeedInit, "CBSpeedInit");
            this.CBSpeedInit.Name = "CBSpeedInit";
            this.CBSpeedInit.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // CBLokControls
            // 
            resources.ApplyResources(this.CBLokControls, "CBLokControls");
            this.CBLokControls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBLokControls.FormattingEnabled = true;
            this.CBLokControls.Items.AddRange(new object[] {
            resources.GetString("CBLokControls.Items"),
            resources.GetString("CBLokControls.Items1"),
            resources.GetString("CBLokControls.Items2"),
            resources.GetString("CBLokControls.Items3"),
            resources.GetString("CBLokControls.Items4"),
            resources.GetString("CBLokControls.Items5"),
            resources.GetString("CBLokControls.Items6"),
            resources.GetString("CBLokControls.Items7"),
            resources.GetString("CBLokControls.Items8"),
            resources.GetString("CBLokControls.Items9")});
            this.CBLokControls.Name = "CBLokControls";
            // 
            // CBSimulation
            // 
            resources.ApplyResources(this.CBSimulation, "CBSimulation");
            this.CBSimulation.Name = "CBSimulation";
            this.CBSimulation.UseVisualStyleBackColor = true;
            this.CBSimulation.CheckedChanged += new System.EventHandler(this.CBSimulation_CheckedChanged);
            // 
            // MenuAsBiDiBMsgView
            // 
            resources.ApplyResources(this.MenuAsBiDiBMsgView, "MenuAsBiDiBMsgView");
            this.MenuAsBiDiBMsgView.Name = "MenuAsBiDiBMsgView";
            this.MenuAsBiDiBMsgView.UseVisualStyleBackColor = true;
            // 
            // tabPageLog
            // 
            resources.ApplyResources(this.tabPageLog, "tabPageLog");
            this.tabPageLog.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tabPageLog.Controls.Add(this.CB_PomLogFile);
            this.tabPageLog.Controls.Add(this.CB_SimpleAndUserFriendlyOutput);
            this.tabPageLog.Controls.Add(this.CB_UserFriendlyOutput);
            this.tabPageLog.Controls.Add(this.LogFile);
            this.tabPageLog.Name = "tabPageLog";
            // 
            // CB_PomLogFile
            // 
            resources.ApplyResources(this.CB_PomLogFile, "CB_PomLogFile");
            this.CB_PomLogFile.Name = "CB_PomLogFile";
            this.CB_PomLogFile.UseVisualStyleBackColor = true;
            // 
            // CB_SimpleAndUserFriendlyOutput
            // 
            resources.ApplyResources(this.CB_SimpleAndUserFriendlyOutput, "CB_SimpleAndUserFriendlyOutput");
            this.CB_SimpleAndUserFriendlyOutput.Name = "CB_SimpleAndUserFriendlyOutput";
            this.CB_SimpleAndUserFriendlyOutput.UseVisualStyleBackColor = true;
            // 
            // CB_UserFriendlyOutput
            // 
            resources.ApplyResources(this.CB_UserFriendlyOutput, "CB_UserFriendlyOutput");
            this.CB_UserFriendlyOutput.Name = "CB_UserFriendlyOutput";
            this.CB_UserFriendlyOutput.UseVisualStyleBackColor = true;
            // 
            // LogFile
            // 
            resources.ApplyResources(this.LogFile, "LogFile");
            this.LogFile.Name = "LogFile";
            this.LogFile.UseVisualStyleBackColor = true;
            // 
            // ConfigurationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TabConfig);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "ConfigurationForm";
            this.TabConfig.ResumeLayout(false);
            this.BiDiBConfig.ResumeLayout(false);
            this.BiDiBConfig.PerformLayout();
            this.Interface.ResumeLayout(false);
            this.Interface.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TabPageUser.ResumeLayout(false);
            this.TabPageUser.PerformLayout();
            this.tabPageLog.ResumeLayout(false);
            this.tabPageLog.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TabControl TabConfig;
        private System.Windows.Forms.TabPage BiDiBConfig;
        private System.Windows.Forms.TabPage Interface;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxBaudrate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxComPort;
        private System.Windows.Forms.CheckBox NodeTreeDelete;
        private System.Windows.Forms.CheckBox DirectConnect;
        private System.Windows.Forms.CheckBox LogWindow;
        private System.Windows.Forms.CheckBox TechnicalView;
        private System.Windows.Forms.TabPage TabPageUser;
        private System.Windows.Forms.CheckBox MenuAsBiDiBMsgView;
        private System.Windows.Forms.CheckBox CBSimulation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox CBLokControls;
        private System.Windows.Forms.CheckBox CBSpeedInit;
        private System.Windows.Forms.CheckBox CBBoosterAndDccOFF;
        private System.Windows.Forms.CheckBox CBTechnicalFeatureView;
        private System.Windows.Forms.CheckBox CBWatchdogActive;
        private System.Windows.Forms.TabPage tabPageLog;
        private System.Windows.Forms.CheckBox CB_SimpleAndUserFriendlyOutput;
        private System.Windows.Forms.CheckBox CB_UserFriendlyOutput;
        private System.Windows.Forms.CheckBox LogFile;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox CBSendDCCCmd;
        private System.Windows.Forms.CheckBox CBDeveloperFunctions;
        private System.Windows.Forms.TextBox TB_IPAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RB_Network;
        private System.Windows.Forms.RadioButton RB_SerialPort;
        private System.Windows.Forms.CheckBox CB_PomLogFile;
        private System.Windows.Forms.RichTextBox RTB_LocationOfUserData;
    }
}
