using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace BiDiBMonitor
{
    partial class MSG_CS_POM_Direct
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Vom Designer generierter Code
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MSG_CS_POM_Direct));
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.labelMID = new System.Windows.Forms.Label();
            this.labelData = new System.Windows.Forms.Label();
            this.CBToDo = new System.Windows.Forms.ComboBox();
            this.RTBmsg = new System.Windows.Forms.RichTextBox();
            this.CBMid = new System.Windows.Forms.ComboBox();
            this.CBdata = new System.Windows.Forms.ComboBox();
            this.labelToDo = new System.Windows.Forms.Label();
            this.labelAddress = new System.Windows.Forms.Label();
            this.NUDAddress = new System.Windows.Forms.NumericUpDown();
            this.labelDID0 = new System.Windows.Forms.Label();
            this.CBDID0 = new System.Windows.Forms.ComboBox();
            this.CBDID1 = new System.Windows.Forms.ComboBox();
            this.labelDID1 = new System.Windows.Forms.Label();
            this.CBDID2 = new System.Windows.Forms.ComboBox();
            this.labelDID2 = new System.Windows.Forms.Label();
            this.CBDID3 = new System.Windows.Forms.ComboBox();
            this.labelDID3 = new System.Windows.Forms.Label();
            this.NUDcv = new System.Windows.Forms.NumericUpDown();
            this.labelCV = new System.Windows.Forms.Label();
            this.RBPom = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RBXPOM = new System.Windows.Forms.RadioButton();
            this.GB_POM = new System.Windows.Forms.GroupBox();
            this.RBReadBlock = new System.Windows.Forms.RadioButton();
            this.RBReadByte = new System.Windows.Forms.RadioButton();
            this.RBWriteBit = new System.Windows.Forms.RadioButton();
            this.RBWriteByte = new System.Windows.Forms.RadioButton();
            this.GBBit = new System.Windows.Forms.GroupBox();
            this.RBBit0 = new System.Windows.Forms.RadioButton();
            this.RBBit1 = new System.Windows.Forms.RadioButton();
            this.RBBit2 = new System.Windows.Forms.RadioButton();
            this.RBBit3 = new System.Windows.Forms.RadioButton();
            this.RBBit4 = new System.Windows.Forms.RadioButton();
            this.RBBit5 = new System.Windows.Forms.RadioButton();
            this.RBBit6 = new System.Windows.Forms.RadioButton();
            this.RBBit7 = new System.Windows.Forms.RadioButton();
            this.CBBitValue = new System.Windows.Forms.CheckBox();
            this.labelCVValue = new System.Windows.Forms.Label();
            this.GB_XPOM = new System.Windows.Forms.GroupBox();
            this.RB_xPOM_WR_BYTE4 = new System.Windows.Forms.RadioButton();
            this.RB_xPOM_WR_BYTE3 = new System.Windows.Forms.RadioButton();
            this.RB_xPOM_WR_BYTE2 = new System.Windows.Forms.RadioButton();
            this.RB_xPOM_WR_BYTE1 = new System.Windows.Forms.RadioButton();
            this.RB_xPOM_WR_BIT = new System.Windows.Forms.RadioButton();
            this.RB_xPOM_RD_BLOCK = new System.Windows.Forms.RadioButton();
            this.label_repeattime = new System.Windows.Forms.Label();
            this.NUD_RepeatTime = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDcv)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.GB_POM.SuspendLayout();
            this.GBBit.SuspendLayout();
            this.GB_XPOM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_RepeatTime)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSend
            // 
            resources.ApplyResources(this.buttonSend, "buttonSend");
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // labelMID
            // 
            resources.ApplyResources(this.labelMID, "labelMID");
            this.labelMID.Name = "labelMID";
            // 
            // labelData
            // 
            resources.ApplyResources(this.labelData, "labelData");
            this.labelData.Name = "labelData";
            // 
            // CBToDo
            // 
            this.CBToDo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBToDo.FormattingEnabled = true;
            this.CBToDo.Items.AddRange(new object[] {
            resources.GetString("CBToDo.Items")});
            resources.ApplyResources(this.CBToDo, "CBToDo");
            this.CBToDo.Name = "CBToDo";
            this.CBToDo.SelectionChangeCommitted += new System.EventHandler(this.CBToDo_SelectionChangeCommitted);
            // 
            // RTBmsg
            // 
            resources.ApplyResources(this.RTBmsg, "RTBmsg");
            this.RTBmsg.Name = "RTBmsg";
            // 
            // CBMid
            // 
            this.CBMid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBMid.FormattingEnabled = true;
            this.CBMid.Items.AddRange(new object[] {
            resources.GetString("CBMid.Items"),
            resources.GetString("CBMid.Items1"),
            resources.GetString("CBMid.Items2"),
            resources.GetString("CBMid.Items3")});
            resources.ApplyResources(this.CBMid, "CBMid");
            this.CBMid.Name = "CBMid";
            this.CBMid.SelectionChangeCommitted += new System.EventHandler(this.CBMid_SelectionChangeCommitted);
            // 
            // CBdata
            // 
            this.CBdata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBdata.FormattingEnabled = true;
            resources.ApplyResources(this.CBdata, "CBdata");
            this.CBdata.Name = "CBdata";
            this.CBdata.SelectionChangeCommitted += new System.EventHandler(this.CBdata_SelectionChangeCommitted);
            // 
            // labelToDo
            // 
            resources.ApplyResources(this.labelToDo, "labelToDo");
            this.labelToDo.Name = "labelToDo";
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.Name = "labelAddress";
            // 
            // NUDAddress
            // 
            resources.ApplyResources(this.NUDAddress, "NUDAddress");
            this.NUDAddress.Maximum = new decimal(new int[] {
            10256,
            0,
            0,
            0});
            this.NUDAddress.Name = "NUDAddress";
            this.NUDAddress.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.NUDAddress.ValueChanged += new System.EventHandler(this.NUDAddress_ValueChanged);
            // 
            // labelDID0
            // 
            resources.ApplyResources(this.labelDID0, "labelDID0");
            this.labelDID0.Name = "labelDID0";
            // 
            // CBDID0
            // 
            this.CBDID0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBDID0.FormattingEnabled = true;
            resources.ApplyResources(this.CBDID0, "CBDID0");
            this.CBDID0.Name = "CBDID0";
            this.CBDID0.SelectionChangeCommitted += new System.EventHandler(this.CBDID0_SelectionChangeCommitted);
            // 
            // CBDID1
            // 
            this.CBDID1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBDID1.FormattingEnabled = true;
            resources.ApplyResources(this.CBDID1, "CBDID1");
            this.CBDID1.Name = "CBDID1";
            this.CBDID1.SelectionChangeCommitted += new System.EventHandler(this.CBDID1_SelectionChangeCommitted);
            // 
            // labelDID1
            // 
            resources.ApplyResources(this.labelDID1, "labelDID1");
            this.labelDID1.Name = "labelDID1";
            // 
            // CBDID2
            // 
            this.CBDID2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBDID2.FormattingEnabled = true;
            resources.ApplyResources(this.CBDID2, "CBDID2");
            this.CBDID2.Name = "CBDID2";
            this.CBDID2.SelectionChangeCommitted += new System.EventHandler(this.CBDID2_SelectionChangeCommitted);
            // 
            // labelDID2
            // 
            resources.ApplyResources(this.labelDID2, "labelDID2");
            this.labelDID2.Name = "labelDID2";
            // 
            // CBDID3
            // 
            this.CBDID3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBDID3.FormattingEnabled = true;
            resources.ApplyResources(this.CBDID3, "CBDID3");
            this.CBDID3.Name = "CBDID3";
            this.CBDID3.SelectionChangeCommitted += new System.EventHandler(this.CBDID3_SelectionChangeCommitted);
            // 
            // labelDID3
            // 
            resources.ApplyResources(this.labelDID3, "labelDID3");
            this.labelDID3.Name = "labelDID3";
            // 
            // NUDcv
            // 
            resources.ApplyResources(this.NUDcv, "NUDcv");
            this.NUDcv.Maximum = new decimal(new int[] {
            10256,
            0,
            0,
            0});
            this.NUDcv.Name = "NUDcv";
            this.NUDcv.ValueChanged += new System.EventHandler(this.NUDcv_ValueChanged);
            // 
            // labelCV
            // 
            resources.ApplyResources(this.labelCV, "labelCV");
            this.labelCV.Name = "labelCV";
            // 
            // RBPom
            // 
            resources.ApplyResources(this.RBPom, "RBPom");
            this.RBPom.Name = "RBPom";
            this.RBPom.TabStop = true;
            this.RBPom.UseVisualStyleBackColor = true;
            this.RBPom.CheckedChanged += new System.EventHandler(this.RBPom_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RBXPOM);
            this.groupBox1.Controls.Add(this.RBPom);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // RBXPOM
            // 
            resources.ApplyResources(this.RBXPOM, "RBXPOM");
            this.RBXPOM.Name = "RBXPOM";
            this.RBXPOM.TabStop = true;
            this.RBXPOM.UseVisualStyleBackColor = true;
            this.RBXPOM.CheckedChanged += new System.EventHandler(this.RBXPOM_CheckedChanged);
            // 
            // GB_POM
            // 
            this.GB_POM.Controls.Add(this.RBReadBlock);
            this.GB_POM.Controls.Add(this.RBReadByte);
            this.GB_POM.Controls.Add(this.RBWriteBit);
            this.GB_POM.Controls.Add(this.RBWriteByte);
            resources.ApplyResources(this.GB_POM, "GB_POM");
            this.GB_POM.Name = "GB_POM";
            this.GB_POM.TabStop = false;
            // 
            // RBReadBlock
            // 
            resources.ApplyResources(this.RBReadBlock, "RBReadBlock");
            this.RBReadBlock.Name = "RBReadBlock";
            this.RBReadBlock.UseVisualStyleBackColor = true;
            this.RBReadBlock.CheckedChanged += new System.EventHandler(this.RBReadBlock_CheckedChanged);
            // 
            // RBReadByte
            // 
            resources.ApplyResources(this.RBReadByte, "RBReadByte");
            this.RBReadByte.Checked = true;
            this.RBReadByte.Name = "RBReadByte";
            this.RBReadByte.TabStop = true;
            this.RBReadByte.UseVisualStyleBackColor = true;
            this.RBReadByte.CheckedChanged += new System.EventHandler(this.RBReadByte_CheckedChanged);
            // 
            // RBWriteBit
            // 
            resources.ApplyResources(this.RBWriteBit, "RBWriteBit");
            this.RBWriteBit.Name = "RBWriteBit";
            this.RBWriteBit.UseVisualStyleBackColor = true;
            this.RBWriteBit.CheckedChanged += new System.EventHandler(this.RBWriteBit_CheckedChanged);
            // 
            // RBWriteByte
            // 
            resources.ApplyResources(this.RBWriteByte, "RBWriteByte");
            this.RBWriteByte.Name = "RBWriteByte";
            this.RBWriteByte.UseVisualStyleBackColor = true;
            this.RBWriteByte.CheckedChanged += new System.EventHandler(this.RBWriteByte_CheckedChanged);
            // 
            // GBBit
            // 
            this.GBBit.Controls.Add(this.RBBit0);
            this.GBBit.Controls.Add(this.RBBit1);
            this.GBBit.Controls.Add(this.RBBit2);
            this.GBBit.Controls.Add(this.RBBit3);
            this.GBBit.Controls.Add(this.RBBit4);
            this.GBBit.Controls.Add(this.RBBit5);
            this.GBBit.Controls.Add(this.RBBit6);
            this.GBBit.Controls.Add(this.RBBit7);
            resources.ApplyResources(this.GBBit, "GBBit");
            this.GBBit.Name = "GBBit";
            this.GBBit.TabStop = false;
            // 
            // RBBit0
            // 
            resources.ApplyResources(this.RBBit0, "RBBit0");
            this.RBBit0.Name = "RBBit0";
            this.RBBit0.TabStop = true;
            this.RBBit0.UseVisualStyleBackColor = true;
            this.RBBit0.CheckedChanged += new System.EventHandler(this.RBBit0_CheckedChanged);
            // 
            // RBBit1
            // 
            resources.ApplyResources(this.RBBit1, "RBBit1");
            this.RBBit1.Name = "RBBit1";
            this.RBBit1.TabStop = true;
            this.RBBit1.UseVisualStyleBackColor = true;
            this.RBBit1.CheckedChanged += new System.EventHandler(this.RBBit1_CheckedChanged);
            // 
            // RBBit2
            // 
            resources.ApplyResources(this.RBBit2, "RBBit2");
            this.RBBit2.Name = "RBBit2";
            this.RBBit2.TabStop = true;
            this.RBBit2.UseVisualStyleBackColor = true;
            this.RBBit2.CheckedChanged += new System.EventHandler(this.RBBit2_CheckedChanged);
            // 
            // RBBit3
            // 
            resources.ApplyResources(this.RBBit3, "RBBit3");
            this.RBBit3.Name = "RBBit3";
            this.RBBit3.TabStop = true;
            this.RBBit3.UseVisualStyleBackColor = true;
            this.RBBit3.CheckedChanged += new System.EventHandler(this.RBBit3_CheckedChanged);
            // 
            // RBBit4
            // 
            resources.ApplyResources(this.RBBit4, "RBBit4");
            this.RBBit4.Name = "RBBit4";
            this.RBBit4.TabStop = true;
            this.RBBit4.UseVisualStyleBackColor = true;
            this.RBBit4.CheckedChanged += new System.EventHandler(this.RBBit4_CheckedChanged);
            // 
            // RBBit5
            // 
            resources.ApplyResources(this.RBBit5, "RBBit5");
            this.RBBit5.Name = "RBBit5";
            this.RBBit5.TabStop = true;
            this.RBBit5.UseVisualStyleBackColor = true;
            this.RBBit5.CheckedChanged += new System.EventHandler(this.RBBit5_CheckedChanged);
            // 
            // RBBit6
            // 
            resources.ApplyResources(this.RBBit6, "RBBit6");
            this.RBBit6.Name = "RBBit6";
            this.RBBit6.TabStop = true;
            this.RBBit6.UseVisualStyleBackColor = true;
            this.RBBit6.CheckedChanged += new System.EventHandler(this.RBBit6_CheckedChanged);
            // 
            // RBBit7
            // 
            resources.ApplyResources(this.RBBit7, "RBBit7");
            this.RBBit7.Name = "RBBit7";
            this.RBBit7.TabStop = true;
            this.RBBit7.UseVisualStyleBackColor = true;
            this.RBBit7.CheckedChanged += new System.EventHandler(this.RBBit7_CheckedChanged);
            // 
            // CBBitValue
            // 
            resources.ApplyResources(this.CBBitValue, "CBBitValue");
            this.CBBitValue.Name = "CBBitValue";
            this.CBBitValue.UseVisualStyleBackColor = true;
            this.CBBitValue.CheckedChanged += new System.EventHandler(this.CBBitValue_CheckedChanged);
            // 
            // labelCVValue
            // 
            resources.ApplyResources(this.labelCVValue, "labelCVValue");
            this.labelCVValue.Name = "labelCVValue";
            // 
            // GB_XPOM
            // 
            this.GB_XPOM.Controls.Add(this.RB_xPOM_WR_BYTE4);
            this.GB_XPOM.Controls.Add(this.RB_xPOM_WR_BYTE3);
            this.GB_XPOM.Controls.Add(this.RB_xPOM_WR_BYTE2);
            this.GB_XPOM.Controls.Add(this.RB_xPOM_WR_BYTE1);
            this.GB_XPOM.Controls.Add(this.RB_xPOM_WR_BIT);
            this.GB_XPOM.Controls.Add(this.RB_xPOM_RD_BLOCK);
            resources.ApplyResources(this.GB_XPOM, "GB_XPOM");
            this.GB_XPOM.Name = "GB_XPOM";
            this.GB_XPOM.TabStop = false;
            // 
            // RB_xPOM_WR_BYTE4
            // 
            resources.ApplyResources(this.RB_xPOM_WR_BYTE4, "RB_xPOM_WR_BYTE4");
            this.RB_xPOM_WR_BYTE4.Name = "RB_xPOM_WR_BYTE4";
            this.RB_xPOM_WR_BYTE4.UseVisualStyleBackColor = true;
            this.RB_xPOM_WR_BYTE4.CheckedChanged += new System.EventHandler(this.RB_xPOM_WR_BYTE4_CheckedChanged);
            // 
            // RB_xPOM_WR_BYTE3
            // 
            resources.ApplyResources(this.RB_xPOM_WR_BYTE3, "RB_xPOM_WR_BYTE3");
            this.RB_xPOM_WR_BYTE3.Name = "RB_xPOM_WR_BYTE3";
            this.RB_xPOM_WR_BYTE3.UseVisualStyleBackColor = true;
            this.RB_xPOM_WR_BYTE3.CheckedChanged += new System.EventHandler(this.RB_xPOM_WR_BYTE3_CheckedChanged);
            // 
            // RB_xPOM_WR_BYTE2
            // 
            resources.ApplyResources(this.RB_xPOM_WR_BYTE2, "RB_xPOM_WR_BYTE2");
            this.RB_xPOM_WR_BYTE2.Name = "RB_xPOM_WR_BYTE2";
            this.RB_xPOM_WR_BYTE2.UseVisualStyleBackColor = true;
            this.RB_xPOM_WR_BYTE2.CheckedChanged += new System.EventHandler(this.RB_xPOM_WR_BYTE2_CheckedChanged);
            // 
            // RB_xPOM_WR_BYTE1
            // 
            resources.ApplyResources(this.RB_xPOM_WR_BYTE1, "RB_xPOM_WR_BYTE1");
            this.RB_xPOM_WR_BYTE1.Checked = true;
            this.RB_xPOM_WR_BYTE1.Name = "RB_xPOM_WR_BYTE1";
            this.RB_xPOM_WR_BYTE1.TabStop = true;
            this.RB_xPOM_WR_BYTE1.UseVisualStyleBackColor = true;
            this.RB_xPOM_WR_BYTE1.CheckedChanged += new System.EventHandler(this.RB_xPOM_WR_BYTE1_CheckedChanged);
            // 
            // RB_xPOM_WR_BIT
            // 
            resources.ApplyResources(this.RB_xPOM_WR_BIT, "RB_xPOM_WR_BIT");
            this.RB_xPOM_WR_BIT.Name = "RB_xPOM_WR_BIT";
            this.RB_xPOM_WR_BIT.UseVisualStyleBackColor = true;
            this.RB_xPOM_WR_BIT.CheckedChanged += new System.EventHandler(this.RB_xPOM_WR_BIT_CheckedChanged);
            // 
            // RB_xPOM_RD_BLOCK
            // 
            resources.ApplyResources(this.RB_xPOM_RD_BLOCK, "RB_xPOM_RD_BLOCK");
            this.RB_xPOM_RD_BLOCK.Name = "RB_xPOM_RD_BLOCK";
            this.RB_xPOM_RD_BLOCK.UseVisualStyleBackColor = true;
            this.RB_xPOM_RD_BLOCK.CheckedChanged += new System.EventHandler(this.RB_xPOM_RD_BLOCK_CheckedChanged);
            // 
            // label_repeattime
            // 
            resources.ApplyResources(this.label_repeattime, "label_repeattime");
            this.label_repeattime.Name = "label_repeattime";
            // 
            // NUD_RepeatTime
            // 
            resources.ApplyResources(this.NUD_RepeatTime, "NUD_RepeatTime");
            this.NUD_RepeatTime.Maximum = new decimal(new int[] {
            10256,
            0,
            0,
            0});
            this.NUD_RepeatTime.Name = "NUD_RepeatTime";
            this.NUD_RepeatTime.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NUD_RepeatTime.ValueChanged += new System.EventHandler(this.NUD_RepeatTime_ValueChanged);
            // 
            // MSG_CS_POM_Direct
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NUD_RepeatTime);
            this.Controls.Add(this.label_repeattime);
            this.Controls.Add(this.GB_XPOM);
            this.Controls.Add(this.labelCVValue);
            this.Controls.Add(this.CBBitValue);
            this.Controls.Add(this.GBBit);
            this.Controls.Add(this.GB_POM);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.NUDcv);
            this.Controls.Add(this.labelCV);
            this.Controls.Add(this.CBDID3);
            this.Controls.Add(this.labelDID3);
            this.Controls.Add(this.CBDID2);
            this.Controls.Add(this.labelDID2);
            this.Controls.Add(this.CBDID1);
            this.Controls.Add(this.labelDID1);
            this.Controls.Add(this.CBDID0);
            this.Controls.Add(this.labelDID0);
            this.Controls.Add(this.NUDAddress);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.labelToDo);
            this.Controls.Add(this.CBdata);
            this.Controls.Add(this.CBMid);
            this.Controls.Add(this.RTBmsg);
            this.Controls.Add(this.CBToDo);
            this.Controls.Add(this.labelData);
            this.Controls.Add(this.labelMID);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonSend);
            this.Name = "MSG_CS_POM_Direct";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MSG_CS_POM_Direct_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MSG_CS_POM_Direct_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.NUDAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDcv)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.GB_POM.ResumeLayout(false);
            this.GB_POM.PerformLayout();
            this.GBBit.ResumeLayout(false);
            this.GB_XPOM.ResumeLayout(false);
            this.GB_XPOM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_RepeatTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label labelMID;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.ComboBox CBToDo;
        private System.Windows.Forms.RichTextBox RTBmsg;
        protected System.Windows.Forms.ComboBox CBdata;
        private System.Windows.Forms.Label labelToDo;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.NumericUpDown NUDAddress;
        private System.Windows.Forms.Label labelDID0;
        protected System.Windows.Forms.ComboBox CBDID0;
        protected System.Windows.Forms.ComboBox CBDID1;
        private System.Windows.Forms.Label labelDID1;
        protected System.Windows.Forms.ComboBox CBDID2;
        private System.Windows.Forms.Label labelDID2;
        protected System.Windows.Forms.ComboBox CBDID3;
        private System.Windows.Forms.Label labelDID3;
        private System.Windows.Forms.NumericUpDown NUDcv;
        private System.Windows.Forms.Label labelCV;
        private System.Windows.Forms.RadioButton RBPom;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RBXPOM;
        private System.Windows.Forms.GroupBox GB_POM;
        private System.Windows.Forms.RadioButton RBReadBlock;
        private System.Windows.Forms.RadioButton RBReadByte;
        private System.Windows.Forms.RadioButton RBWriteBit;
        private System.Windows.Forms.RadioButton RBWriteByte;
        protected System.Windows.Forms.ComboBox CBMid;
        private System.Windows.Forms.GroupBox GBBit;
        private System.Windows.Forms.RadioButton RBBit0;
        private System.Windows.Forms.RadioButton RBBit1;
        private System.Windows.Forms.RadioButton RBBit2;
        private System.Windows.Forms.RadioButton RBBit3;
        private System.Windows.Forms.RadioButton RBBit4;
        private System.Windows.Forms.RadioButton RBBit5;
        private System.Windows.Forms.RadioButton RBBit6;
        private System.Windows.Forms.RadioButton RBBit7;
        private System.Windows.Forms.CheckBox CBBitValue;
        private System.Windows.Forms.Label labelCVValue;
        private System.Windows.Forms.GroupBox GB_XPOM;
        private System.Windows.Forms.RadioButton RB_xPOM_WR_BYTE4;
        private System.Windows.Forms.RadioButton RB_xPOM_WR_BYTE3;
        private System.Windows.Forms.RadioButton RB_xPOM_WR_BYTE2;
        private System.Windows.Forms.RadioButton RB_xPOM_WR_BYTE1;
        private System.Windows.Forms.RadioButton RB_xPOM_WR_BIT;
        private System.Windows.Forms.RadioButton RB_xPOM_RD_BLOCK;
        private Label label_repeattime;
        private NumericUpDown NUD_RepeatTime;
    }
}
