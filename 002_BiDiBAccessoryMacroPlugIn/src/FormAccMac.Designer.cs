namespace BiDiBAccessoryMacroPlugIn {
    partial class FormAccMac {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAccMac));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.OLV_LightOutput = new BrightIdeasSoftware.ObjectListView();
            this.SP_LPRight = new System.Windows.Forms.SplitContainer();
            this.GB_LPAll = new System.Windows.Forms.GroupBox();
            this.button_LPAllNeonON = new System.Windows.Forms.Button();
            this.button_LPAllDoubleFlash = new System.Windows.Forms.Button();
            this.button_LPAllBlinkA = new System.Windows.Forms.Button();
            this.button_LPAllBlinkB = new System.Windows.Forms.Button();
            this.button_LPAllFlashA = new System.Windows.Forms.Button();
            this.button_LPAllFlashB = new System.Windows.Forms.Button();
            this.button_LPAllDimOn = new System.Windows.Forms.Button();
            this.button_LPAllDimOff = new System.Windows.Forms.Button();
            this.button_LPAllOff = new System.Windows.Forms.Button();
            this.button_LPAllOn = new System.Windows.Forms.Button();
            this.TC_LC_LightOutput = new System.Windows.Forms.TabControl();
            this.TP_LC_LightOutput = new System.Windows.Forms.TabPage();
            this.TB_LC_HumanName = new System.Windows.Forms.TextBox();
            this.TB_LC_DimmON = new System.Windows.Forms.TextBox();
            this.TB_LC_DimmOFF = new System.Windows.Forms.TextBox();
            this.TB_LC_BrightnessON = new System.Windows.Forms.TextBox();
            this.TB_LC_BrightnessOFF = new System.Windows.Forms.TextBox();
            this.trackBar_LC_DimmON = new System.Windows.Forms.TrackBar();
            this.trackBar_LC_DimmOFF = new System.Windows.Forms.TrackBar();
            this.trackBar_LC_BrightnessON = new System.Windows.Forms.TrackBar();
            this.trackBar_LC_BrightnessOFF = new System.Windows.Forms.TrackBar();
            this.button_LC_LightPortSave = new System.Windows.Forms.Button();
            this.button_LPSingleNeonOn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.button_LPSingleDoubleFlash = new System.Windows.Forms.Button();
            this.button_LPSingleBlinkA = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.button_LPSingleBlinkB = new System.Windows.Forms.Button();
            this.button_LPSingleFlashA = new System.Windows.Forms.Button();
            this.button_LPSingleFlashB = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.button_LPSingleDimOn = new System.Windows.Forms.Button();
            this.button_LPSingleDimOff = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button_LPSingleOff = new System.Windows.Forms.Button();
            this.button_LPSingleOn = new System.Windows.Forms.Button();
            this.SC_MacroBasis = new System.Windows.Forms.SplitContainer();
            this.OLV_MacroList = new BrightIdeasSoftware.ObjectListView();
            this.SC_MakroSingle = new System.Windows.Forms.SplitContainer();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.TSB_ReadFromNode = new System.Windows.Forms.ToolStripButton();
            this.TSB_WriteToNode = new System.Windows.Forms.ToolStripButton();
            this.TSB_SavePerm = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.TSB_RestoreFromPermanent = new System.Windows.Forms.ToolStripButton();
            this.TSB_StartOnNode = new System.Windows.Forms.ToolStripButton();
            this.TSB_StopMacro = new System.Windows.Forms.ToolStripButton();
            this.TSB_DeleteMacro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.TSB_ImportMacro = new System.Windows.Forms.ToolStripButton();
            this.TSB_ExportMacro = new System.Windows.Forms.ToolStripButton();
            this.LabelStartTime = new System.Windows.Forms.Label();
            this.LabelStartDay = new System.Windows.Forms.Label();
            this.CB_StartDay = new System.Windows.Forms.ComboBox();
            this.CB_StartTime = new System.Windows.Forms.ComboBox();
            this.Label_MacroRepeat = new System.Windows.Forms.Label();
            this.RTB_MacroRepeat = new System.Windows.Forms.RichTextBox();
            this.TB_MacroRepeat = new System.Windows.Forms.TrackBar();
            this.Label_MacroSpeed = new System.Windows.Forms.Label();
            this.RTB_MacroSpeed = new System.Windows.Forms.RichTextBox();
            this.TB_MacroSpeed = new System.Windows.Forms.TrackBar();
            this.CB_Time = new System.Windows.Forms.CheckBox();
            this.DTP_Macro = new System.Windows.Forms.DateTimePicker();
            this.Lable_MacroName = new System.Windows.Forms.Label();
            this.OLV_MacroSteps = new BrightIdeasSoftware.ObjectListView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TVAccessory = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSBExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TSB_ReadObjects = new System.Windows.Forms.ToolStripButton();
            this.TSB_WriteObjects = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TSB_Load = new System.Windows.Forms.ToolStripButton();
            this.TSB_Save = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TCMacroAccessory = new System.Windows.Forms.TabControl();
            this.TPMacro = new System.Windows.Forms.TabPage();
            this.TPAccessory = new System.Windows.Forms.TabPage();
            this.TPLightOutput = new System.Windows.Forms.TabPage();
            this.TPSwitchPorts = new System.Windows.Forms.TabPage();
            this.OLV_SwitchOutput = new BrightIdeasSoftware.ObjectListView();
            this.TPInputPorts = new System.Windows.Forms.TabPage();
            this.TPServoPorts = new System.Windows.Forms.TabPage();
            this.OLV_ServoPorts = new BrightIdeasSoftware.ObjectListView();
            this.CMSMacroSteps = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Paste_step_above = new System.Windows.Forms.ToolStripMenuItem();
            this.Paste_step_below = new System.Windows.Forms.ToolStripMenuItem();
            this.Empty_step_above = new System.Windows.Forms.ToolStripMenuItem();
            this.Empty_step_below = new System.Windows.Forms.ToolStripMenuItem();
            this.Delete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_LightOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SP_LPRight)).BeginInit();
            this.SP_LPRight.Panel1.SuspendLayout();
            this.SP_LPRight.Panel2.SuspendLayout();
            this.SP_LPRight.SuspendLayout();
            this.GB_LPAll.SuspendLayout();
            this.TC_LC_LightOutput.SuspendLayout();
            this.TP_LC_LightOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_DimmON)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_DimmOFF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_BrightnessON)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_BrightnessOFF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SC_MacroBasis)).BeginInit();
            this.SC_MacroBasis.Panel1.SuspendLayout();
            this.SC_MacroBasis.Panel2.SuspendLayout();
            this.SC_MacroBasis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_MacroList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SC_MakroSingle)).BeginInit();
            this.SC_MakroSingle.Panel1.SuspendLayout();
            this.SC_MakroSingle.Panel2.SuspendLayout();
            this.SC_MakroSingle.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TB_MacroRepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TB_MacroSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_MacroSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.TCMacroAccessory.SuspendLayout();
            this.TPMacro.SuspendLayout();
            this.TPAccessory.SuspendLayout();
            this.TPLightOutput.SuspendLayout();
            this.TPSwitchPorts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_SwitchOutput)).BeginInit();
            this.TPServoPorts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_ServoPorts)).BeginInit();
            this.CMSMacroSteps.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.OLV_LightOutput);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.SP_LPRight);
            // 
            // OLV_LightOutput
            // 
            this.OLV_LightOutput.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.OLV_LightOutput, "OLV_LightOutput");
            this.OLV_LightOutput.FullRowSelect = true;
            this.OLV_LightOutput.Name = "OLV_LightOutput";
            this.OLV_LightOutput.OverlayText.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F);
            this.OLV_LightOutput.OverlayText.Text = resources.GetString("resource.Text");
            this.OLV_LightOutput.OverlayText.TextColor = System.Drawing.Color.Brown;
            this.OLV_LightOutput.OwnerDraw = true;
            this.OLV_LightOutput.UseAlternatingBackColors = true;
            this.OLV_LightOutput.UseCompatibleStateImageBehavior = false;
            this.OLV_LightOutput.View = System.Windows.Forms.View.Details;
            // 
            // SP_LPRight
            // 
            resources.ApplyResources(this.SP_LPRight, "SP_LPRight");
            this.SP_LPRight.Name = "SP_LPRight";
            // 
            // SP_LPRight.Panel1
            // 
            this.SP_LPRight.Panel1.Controls.Add(this.GB_LPAll);
            // 
            // SP_LPRight.Panel2
            // 
            this.SP_LPRight.Panel2.Controls.Add(this.TC_LC_LightOutput);
            // 
            // GB_LPAll
            // 
            this.GB_LPAll.Controls.Add(this.button_LPAllNeonON);
            this.GB_LPAll.Controls.Add(this.button_LPAllDoubleFlash);
            this.GB_LPAll.Controls.Add(this.button_LPAllBlinkA);
            this.GB_LPAll.Controls.Add(this.button_LPAllBlinkB);
            this.GB_LPAll.Controls.Add(this.button_LPAllFlashA);
            this.GB_LPAll.Controls.Add(this.button_LPAllFlashB);
            this.GB_LPAll.Controls.Add(this.button_LPAllDimOn);
            this.GB_LPAll.Controls.Add(this.button_LPAllDimOff);
            this.GB_LPAll.Controls.Add(this.button_LPAllOff);
            this.GB_LPAll.Controls.Add(this.button_LPAllOn);
            resources.ApplyResources(this.GB_LPAll, "GB_LPAll");
            this.GB_LPAll.Name = "GB_LPAll";
            this.GB_LPAll.TabStop = false;
            // 
            // button_LPAllNeonON
            // 
            resources.ApplyResources(this.button_LPAllNeonON, "button_LPAllNeonON");
            this.button_LPAllNeonON.Name = "button_LPAllNeonON";
            this.button_LPAllNeonON.UseVisualStyleBackColor = true;
            this.button_LPAllNeonON.Click += new System.EventHandler(this.button_LPAllNeonON_Click);
            // 
            // button_LPAllDoubleFlash
            // 
            resources.ApplyResources(this.button_LPAllDoubleFlash, "button_LPAllDoubleFlash");
            this.button_LPAllDoubleFlash.Name = "button_LPAllDoubleFlash";
            this.button_LPAllDoubleFlash.UseVisualStyleBackColor = true;
            this.button_LPAllDoubleFlash.Click += new System.EventHandler(this.button_LPAllDoubleFlash_Click);
            // 
            // button_LPAllBlinkA
            // 
            resources.ApplyResources(this.button_LPAllBlinkA, "button_LPAllBlinkA");
            this.button_LPAllBlinkA.Name = "button_LPAllBlinkA";
            this.button_LPAllBlinkA.UseVisualStyleBackColor = true;
            this.button_LPAllBlinkA.Click += new System.EventHandler(this.button_LPAllBlinkA_Click);
            // 
            // button_LPAllBlinkB
            // 
            resources.ApplyResources(this.button_LPAllBlinkB, "button_LPAllBlinkB");
            this.button_LPAllBlinkB.Name = "button_LPAllBlinkB";
            this.button_LPAllBlinkB.UseVisualStyleBackColor = true;
            this.button_LPAllBlinkB.Click += new System.EventHandler(this.button_LPAllBlinkB_Click);
            // 
            // button_LPAllFlashA
            // 
            resources.ApplyResources(this.button_LPAllFlashA, "button_LPAllFlashA");
            this.button_LPAllFlashA.Name = "button_LPAllFlashA";
            this.button_LPAllFlashA.UseVisualStyleBackColor = true;
            this.button_LPAllFlashA.Click += new System.EventHandler(this.button_LPAllFlashA_Click);
            // 
            // button_LPAllFlashB
            // 
            resources.ApplyResources(this.button_LPAllFlashB, "button_LPAllFlashB");
            this.button_LPAllFlashB.Name = "button_LPAllFlashB";
            this.button_LPAllFlashB.UseVisualStyleBackColor = true;
            this.button_LPAllFlashB.Click += new System.EventHandler(this.button_LPAllFlashB_Click);
            // 
            // button_LPAllDimOn
            // 
            resources.ApplyResources(this.button_LPAllDimOn, "button_LPAllDimOn");
            this.button_LPAllDimOn.Name = "button_LPAllDimOn";
            this.button_LPAllDimOn.UseVisualStyleBackColor = true;
            this.button_LPAllDimOn.Click += new System.EventHandler(this.button_LPAllDimOn_Click);
            // 
            // button_LPAllDimOff
            // 
            resources.ApplyResources(this.button_LPAllDimOff, "button_LPAllDimOff");
            this.button_LPAllDimOff.Name = "button_LPAllDimOff";
            this.button_LPAllDimOff.UseVisualStyleBackColor = true;
            this.button_LPAllDimOff.Click += new System.EventHandler(this.button_LPAllDimOff_Click);
            // 
            // button_LPAllOff
            // 
            resources.ApplyResources(this.button_LPAllOff, "button_LPAllOff");
            this.button_LPAllOff.Name = "button_LPAllOff";
            this.button_LPAllOff.UseVisualStyleBackColor = true;
            this.button_LPAllOff.Click += new System.EventHandler(this.button_LPAllOff_Click);
            // 
            // button_LPAllOn
            // 
            resources.ApplyResources(this.button_LPAllOn, "button_LPAllOn");
            this.button_LPAllOn.Name = "button_LPAllOn";
            this.button_LPAllOn.UseVisualStyleBackColor = true;
            this.button_LPAllOn.Click += new System.EventHandler(this.button_LPAllOn_Click);
            // 
            // TC_LC_LightOutput
            // 
            this.TC_LC_LightOutput.Controls.Add(this.TP_LC_LightOutput);
            resources.ApplyResources(this.TC_LC_LightOutput, "TC_LC_LightOutput");
            this.TC_LC_LightOutput.Name = "TC_LC_LightOutput";
            this.TC_LC_LightOutput.SelectedIndex = 0;
            // 
            // TP_LC_LightOutput
            // 
            this.TP_LC_LightOutput.BackColor = System.Drawing.Color.Linen;
            this.TP_LC_LightOutput.Controls.Add(this.TB_LC_HumanName);
            this.TP_LC_LightOutput.Controls.Add(this.TB_LC_DimmON);
            this.TP_LC_LightOutput.Controls.Add(this.TB_LC_DimmOFF);
            this.TP_LC_LightOutput.Controls.Add(this.TB_LC_BrightnessON);
            this.TP_LC_LightOutput.Controls.Add(this.TB_LC_BrightnessOFF);
            this.TP_LC_LightOutput.Controls.Add(this.trackBar_LC_DimmON);
            this.TP_LC_LightOutput.Controls.Add(this.trackBar_LC_DimmOFF);
            this.TP_LC_LightOutput.Controls.Add(this.trackBar_LC_BrightnessON);
            this.TP_LC_LightOutput.Controls.Add(this.trackBar_LC_BrightnessOFF);
            this.TP_LC_LightOutput.Controls.Add(this.button_LC_LightPortSave);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleNeonOn);
            this.TP_LC_LightOutput.Controls.Add(this.label4);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleDoubleFlash);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleBlinkA);
            this.TP_LC_LightOutput.Controls.Add(this.label3);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleBlinkB);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleFlashA);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleFlashB);
            this.TP_LC_LightOutput.Controls.Add(this.label2);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleDimOn);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleDimOff);
            this.TP_LC_LightOutput.Controls.Add(this.label1);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleOff);
            this.TP_LC_LightOutput.Controls.Add(this.button_LPSingleOn);
            resources.ApplyResources(this.TP_LC_LightOutput, "TP_LC_LightOutput");
            this.TP_LC_LightOutput.Name = "TP_LC_LightOutput";
            // 
            // TB_LC_HumanName
            // 
            resources.ApplyResources(this.TB_LC_HumanName, "TB_LC_HumanName");
            this.TB_LC_HumanName.Name = "TB_LC_HumanName";
            this.TB_LC_HumanName.Tag = "LastGoodValue";
            // 
            // TB_LC_DimmON
            // 
            resources.ApplyResources(this.TB_LC_DimmON, "TB_LC_DimmON");
            this.TB_LC_DimmON.Name = "TB_LC_DimmON";
            this.TB_LC_DimmON.Tag = "LastGoodValue";
            this.TB_LC_DimmON.TextChanged += new System.EventHandler(this.TB_LC_DimmON_TextChanged);
            this.TB_LC_DimmON.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // TB_LC_DimmOFF
            // 
            resources.ApplyResources(this.TB_LC_DimmOFF, "TB_LC_DimmOFF");
            this.TB_LC_DimmOFF.Name = "TB_LC_DimmOFF";
            this.TB_LC_DimmOFF.Tag = "LastGoodValue";
            this.TB_LC_DimmOFF.TextChanged += new System.EventHandler(this.TB_LC_DimmOFF_TextChanged);
            this.TB_LC_DimmOFF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // TB_LC_BrightnessON
            // 
            resources.ApplyResources(this.TB_LC_BrightnessON, "TB_LC_BrightnessON");
            this.TB_LC_BrightnessON.Name = "TB_LC_BrightnessON";
            this.TB_LC_BrightnessON.Tag = "LastGoodValue";
            this.TB_LC_BrightnessON.TextChanged += new System.EventHandler(this.TB_LC_BrightnessON_TextChanged);
            this.TB_LC_BrightnessON.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // TB_LC_BrightnessOFF
            // 
            resources.ApplyResources(this.TB_LC_BrightnessOFF, "TB_LC_BrightnessOFF");
            this.TB_LC_BrightnessOFF.Name = "TB_LC_BrightnessOFF";
            this.TB_LC_BrightnessOFF.Tag = "LastGoodValue";
            this.TB_LC_BrightnessOFF.TextChanged += new System.EventHandler(this.TB_LC_BrightnessOFF_TextChanged);
            this.TB_LC_BrightnessOFF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // trackBar_LC_DimmON
            // 
            resources.ApplyResources(this.trackBar_LC_DimmON, "trackBar_LC_DimmON");
            this.trackBar_LC_DimmON.Maximum = 255;
            this.trackBar_LC_DimmON.Name = "trackBar_LC_DimmON";
            this.trackBar_LC_DimmON.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_LC_DimmON.Scroll += new System.EventHandler(this.trackBar_LC_DimmON_Scroll);
            // 
            // trackBar_LC_DimmOFF
            // 
            resources.ApplyResources(this.trackBar_LC_DimmOFF, "trackBar_LC_DimmOFF");
            this.trackBar_LC_DimmOFF.Maximum = 255;
            this.trackBar_LC_DimmOFF.Name = "trackBar_LC_DimmOFF";
            this.trackBar_LC_DimmOFF.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_LC_DimmOFF.Scroll += new System.EventHandler(this.trackBar_LC_DimmOFF_Scroll);
            // 
            // trackBar_LC_BrightnessON
            // 
            resources.ApplyResources(this.trackBar_LC_BrightnessON, "trackBar_LC_BrightnessON");
            this.trackBar_LC_BrightnessON.Maximum = 255;
            this.trackBar_LC_BrightnessON.Name = "trackBar_LC_BrightnessON";
            this.trackBar_LC_BrightnessON.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_LC_BrightnessON.Scroll += new System.EventHandler(this.trackBar_LC_BrightnessON_Scroll);
            // 
            // trackBar_LC_BrightnessOFF
            // 
            resources.ApplyResources(this.trackBar_LC_BrightnessOFF, "trackBar_LC_BrightnessOFF");
            this.trackBar_LC_BrightnessOFF.Maximum = 255;
            this.trackBar_LC_BrightnessOFF.Name = "trackBar_LC_BrightnessOFF";
            this.trackBar_LC_BrightnessOFF.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_LC_BrightnessOFF.Scroll += new System.EventHandler(this.trackBar_LC_BrightnessOFF_Scroll);
            // 
            // button_LC_LightPortSave
            // 
            resources.ApplyResources(this.button_LC_LightPortSave, "button_LC_LightPortSave");
            this.button_LC_LightPortSave.Name = "button_LC_LightPortSave";
            this.button_LC_LightPortSave.UseVisualStyleBackColor = true;
            this.button_LC_LightPortSave.Click += new System.EventHandler(this.button_LC_LightPortSave_Click);
            // 
            // button_LPSingleNeonOn
            // 
            resources.ApplyResources(this.button_LPSingleNeonOn, "button_LPSingleNeonOn");
            this.button_LPSingleNeonOn.Name = "button_LPSingleNeonOn";
            this.button_LPSingleNeonOn.UseVisualStyleBackColor = true;
            this.button_LPSingleNeonOn.Click += new System.EventHandler(this.button_LPSingleNeonOn_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // button_LPSingleDoubleFlash
            // 
            resources.ApplyResources(this.button_LPSingleDoubleFlash, "button_LPSingleDoubleFlash");
            this.button_LPSingleDoubleFlash.Name = "button_LPSingleDoubleFlash";
            this.button_LPSingleDoubleFlash.UseVisualStyleBackColor = true;
            this.button_LPSingleDoubleFlash.Click += new System.EventHandler(this.button_LPSingleDoubleFlash_Click);
            // 
            // button_LPSingleBlinkA
            // 
            resources.ApplyResources(this.button_LPSingleBlinkA, "button_LPSingleBlinkA");
            this.button_LPSingleBlinkA.Name = "button_LPSingleBlinkA";
            this.button_LPSingleBlinkA.UseVisualStyleBackColor = true;
            this.button_LPSingleBlinkA.Click += new System.EventHandler(this.button_LPSingleBlinkA_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // button_LPSingleBlinkB
            // 
            resources.ApplyResources(this.button_LPSingleBlinkB, "button_LPSingleBlinkB");
            this.button_LPSingleBlinkB.Name = "button_LPSingleBlinkB";
            this.button_LPSingleBlinkB.UseVisualStyleBackColor = true;
            this.button_LPSingleBlinkB.Click += new System.EventHandler(this.button_LPSingleBlinkB_Click);
            // 
            // button_LPSingleFlashA
            // 
            resources.ApplyResources(this.button_LPSingleFlashA, "button_LPSingleFlashA");
            this.button_LPSingleFlashA.Name = "button_LPSingleFlashA";
            this.button_LPSingleFlashA.UseVisualStyleBackColor = true;
            this.button_LPSingleFlashA.Click += new System.EventHandler(this.button_LPSingleFlashA_Click);
            // 
            // button_LPSingleFlashB
            // 
            resources.ApplyResources(this.button_LPSingleFlashB, "button_LPSingleFlashB");
            this.button_LPSingleFlashB.Name = "button_LPSingleFlashB";
            this.button_LPSingleFlashB.UseVisualStyleBackColor = true;
            this.button_LPSingleFlashB.Click += new System.EventHandler(this.button_LPSingleFlashB_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button_LPSingleDimOn
            // 
            resources.ApplyResources(this.button_LPSingleDimOn, "button_LPSingleDimOn");
            this.button_LPSingleDimOn.Name = "button_LPSingleDimOn";
            this.button_LPSingleDimOn.UseVisualStyleBackColor = true;
            this.button_LPSingleDimOn.Click += new System.EventHandler(this.button_LPSingleDimOn_Click);
            // 
            // button_LPSingleDimOff
            // 
            resources.ApplyResources(this.button_LPSingleDimOff, "button_LPSingleDimOff");
            this.button_LPSingleDimOff.Name = "button_LPSingleDimOff";
            this.button_LPSingleDimOff.UseVisualStyleBackColor = true;
            this.button_LPSingleDimOff.Click += new System.EventHandler(this.button_LPSingleDimOff_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button_LPSingleOff
            // 
            resources.ApplyResources(this.button_LPSingleOff, "button_LPSingleOff");
            this.button_LPSingleOff.Name = "button_LPSingleOff";
            this.button_LPSingleOff.UseVisualStyleBackColor = true;
            this.button_LPSingleOff.Click += new System.EventHandler(this.button_LPSingleOff_Click);
            // 
            // button_LPSingleOn
            // 
            resources.ApplyResources(this.button_LPSingleOn, "button_LPSingleOn");
            this.button_LPSingleOn.Name = "button_LPSingleOn";
            this.button_LPSingleOn.UseVisualStyleBackColor = true;
            this.button_LPSingleOn.Click += new System.EventHandler(this.button_LPSingleOn_Click);
            // 
            // SC_MacroBasis
            // 
            resources.ApplyResources(this.SC_MacroBasis, "SC_MacroBasis");
            this.SC_MacroBasis.Name = "SC_MacroBasis";
            // 
            // SC_MacroBasis.Panel1
            // 
            this.SC_MacroBasis.Panel1.Controls.Add(this.OLV_MacroList);
            // 
            // SC_MacroBasis.Panel2
            // 
            this.SC_MacroBasis.Panel2.Controls.Add(this.SC_MakroSingle);
            // 
            // OLV_MacroList
            // 
            this.OLV_MacroList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.OLV_MacroList, "OLV_MacroList");
            this.OLV_MacroList.FullRowSelect = true;
            this.OLV_MacroList.Name = "OLV_MacroList";
            this.OLV_MacroList.OverlayText.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F);
            this.OLV_MacroList.OverlayText.Text = resources.GetString("resource.Text1");
            this.OLV_MacroList.OverlayText.TextColor = System.Drawing.Color.Brown;
            this.OLV_MacroList.OwnerDraw = true;
            this.OLV_MacroList.UseAlternatingBackColors = true;
            this.OLV_MacroList.UseCompatibleStateImageBehavior = false;
            this.OLV_MacroList.View = System.Windows.Forms.View.Details;
            // 
            // SC_MakroSingle
            // 
            resources.ApplyResources(this.SC_MakroSingle, "SC_MakroSingle");
            this.SC_MakroSingle.Name = "SC_MakroSingle";
            // 
            // SC_MakroSingle.Panel1
            // 
            this.SC_MakroSingle.Panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.SC_MakroSingle.Panel1.Controls.Add(this.toolStrip2);
            this.SC_MakroSingle.Panel1.Controls.Add(this.LabelStartTime);
            this.SC_MakroSingle.Panel1.Controls.Add(this.LabelStartDay);
            this.SC_MakroSingle.Panel1.Controls.Add(this.CB_StartDay);
            this.SC_MakroSingle.Panel1.Controls.Add(this.CB_StartTime);
            this.SC_MakroSingle.Panel1.Controls.Add(this.Label_MacroRepeat);
            this.SC_MakroSingle.Panel1.Controls.Add(this.RTB_MacroRepeat);
            this.SC_MakroSingle.Panel1.Controls.Add(this.TB_MacroRepeat);
            this.SC_MakroSingle.Panel1.Controls.Add(this.Label_MacroSpeed);
            this.SC_MakroSingle.Panel1.Controls.Add(this.RTB_MacroSpeed);
            this.SC_MakroSingle.Panel1.Controls.Add(this.TB_MacroSpeed);
            this.SC_MakroSingle.Panel1.Controls.Add(this.CB_Time);
            this.SC_MakroSingle.Panel1.Controls.Add(this.DTP_Macro);
            this.SC_MakroSingle.Panel1.Controls.Add(this.Lable_MacroName);
            // 
            // SC_MakroSingle.Panel2
            // 
            this.SC_MakroSingle.Panel2.Controls.Add(this.OLV_MacroSteps);
            // 
            // toolStrip2
            // 
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.TSB_ReadFromNode,
            this.TSB_WriteToNode,
            this.TSB_SavePerm,
            this.toolStripSeparator5,
            this.toolStripLabel1,
            this.TSB_RestoreFromPermanent,
            this.TSB_StartOnNode,
            this.TSB_StopMacro,
            this.TSB_DeleteMacro,
            this.toolStripSeparator6,
            this.toolStripLabel3,
            this.TSB_ImportMacro,
            this.TSB_ExportMacro});
            this.toolStrip2.Name = "toolStrip2";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // TSB_ReadFromNode
            // 
            this.TSB_ReadFromNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ReadFromNode.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.readcv1;
            resources.ApplyResources(this.TSB_ReadFromNode, "TSB_ReadFromNode");
            this.TSB_ReadFromNode.Name = "TSB_ReadFromNode";
            this.TSB_ReadFromNode.Click += new System.EventHandler(this.TSB_ReadFromNode_Click);
            // 
            // TSB_WriteToNode
            // 
            this.TSB_WriteToNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_WriteToNode.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.Transfer;
            resources.ApplyResources(this.TSB_WriteToNode, "TSB_WriteToNode");
            this.TSB_WriteToNode.Name = "TSB_WriteToNode";
            this.TSB_WriteToNode.Click += new System.EventHandler(this.TSB_WriteToNode_Click);
            // 
            // TSB_SavePerm
            // 
            this.TSB_SavePerm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_SavePerm.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.SavePermanent;
            resources.ApplyResources(this.TSB_SavePerm, "TSB_SavePerm");
            this.TSB_SavePerm.Name = "TSB_SavePerm";
            this.TSB_SavePerm.Click += new System.EventHandler(this.TSB_SavePerm_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // TSB_RestoreFromPermanent
            // 
            this.TSB_RestoreFromPermanent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_RestoreFromPermanent.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.reload1;
            resources.ApplyResources(this.TSB_RestoreFromPermanent, "TSB_RestoreFromPermanent");
            this.TSB_RestoreFromPermanent.Name = "TSB_RestoreFromPermanent";
            // 
            // TSB_StartOnNode
            // 
            this.TSB_StartOnNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_StartOnNode.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.play;
            resources.ApplyResources(this.TSB_StartOnNode, "TSB_StartOnNode");
            this.TSB_StartOnNode.Name = "TSB_StartOnNode";
            this.TSB_StartOnNode.Click += new System.EventHandler(this.TSB_StartOnNode_Click);
            // 
            // TSB_StopMacro
            // 
            this.TSB_StopMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_StopMacro.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.Stop;
            resources.ApplyResources(this.TSB_StopMacro, "TSB_StopMacro");
            this.TSB_StopMacro.Name = "TSB_StopMacro";
            this.TSB_StopMacro.Click += new System.EventHandler(this.TSB_StopMacro_Click);
            // 
            // TSB_DeleteMacro
            // 
            this.TSB_DeleteMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_DeleteMacro.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.trashcan;
            resources.ApplyResources(this.TSB_DeleteMacro, "TSB_DeleteMacro");
            this.TSB_DeleteMacro.Name = "TSB_DeleteMacro";
            this.TSB_DeleteMacro.Click += new System.EventHandler(this.TSB_DeleteMacro_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            resources.ApplyResources(this.toolStripLabel3, "toolStripLabel3");
            // 
            // TSB_ImportMacro
            // 
            this.TSB_ImportMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ImportMacro.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.openfile1;
            resources.ApplyResources(this.TSB_ImportMacro, "TSB_ImportMacro");
            this.TSB_ImportMacro.Name = "TSB_ImportMacro";
            this.TSB_ImportMacro.Click += new System.EventHandler(this.TSB_ImportMacro_Click);
            // 
            // TSB_ExportMacro
            // 
            this.TSB_ExportMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ExportMacro.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.save241;
            resources.ApplyResources(this.TSB_ExportMacro, "TSB_ExportMacro");
            this.TSB_ExportMacro.Name = "TSB_ExportMacro";
            this.TSB_ExportMacro.Click += new System.EventHandler(this.TSB_ExportMacro_Click);
            // 
            // LabelStartTime
            // 
            resources.ApplyResources(this.LabelStartTime, "LabelStartTime");
            this.LabelStartTime.Name = "LabelStartTime";
            // 
            // LabelStartDay
            // 
            resources.ApplyResources(this.LabelStartDay, "LabelStartDay");
            this.LabelStartDay.Name = "LabelStartDay";
            // 
            // CB_StartDay
            // 
            this.CB_StartDay.FormattingEnabled = true;
            resources.ApplyResources(this.CB_StartDay, "CB_StartDay");
            this.CB_StartDay.Name = "CB_StartDay";
            this.CB_StartDay.SelectionChangeCommitted += new System.EventHandler(this.CB_StartDay_SelectionChangeCommitted);
            // 
            // CB_StartTime
            // 
            this.CB_StartTime.FormattingEnabled = true;
            resources.ApplyResources(this.CB_StartTime, "CB_StartTime");
            this.CB_StartTime.Name = "CB_StartTime";
            this.CB_StartTime.SelectionChangeCommitted += new System.EventHandler(this.CB_StartTime_SelectionChangeCommitted);
            // 
            // Label_MacroRepeat
            // 
            resources.ApplyResources(this.Label_MacroRepeat, "Label_MacroRepeat");
            this.Label_MacroRepeat.Name = "Label_MacroRepeat";
            // 
            // RTB_MacroRepeat
            // 
            resources.ApplyResources(this.RTB_MacroRepeat, "RTB_MacroRepeat");
            this.RTB_MacroRepeat.Name = "RTB_MacroRepeat";
            this.RTB_MacroRepeat.TextChanged += new System.EventHandler(this.RTB_MacroRepeat_TextChanged);
            // 
            // TB_MacroRepeat
            // 
            resources.ApplyResources(this.TB_MacroRepeat, "TB_MacroRepeat");
            this.TB_MacroRepeat.Name = "TB_MacroRepeat";
            this.TB_MacroRepeat.Scroll += new System.EventHandler(this.TB_MacroRepeat_Scroll);
            // 
            // Label_MacroSpeed
            // 
            resources.ApplyResources(this.Label_MacroSpeed, "Label_MacroSpeed");
            this.Label_MacroSpeed.Name = "Label_MacroSpeed";
            // 
            // RTB_MacroSpeed
            // 
            resources.ApplyResources(this.RTB_MacroSpeed, "RTB_MacroSpeed");
            this.RTB_MacroSpeed.Name = "RTB_MacroSpeed";
            this.RTB_MacroSpeed.TextChanged += new System.EventHandler(this.RTB_MacroSpeed_TextChanged);
            // 
            // TB_MacroSpeed
            // 
            resources.ApplyResources(this.TB_MacroSpeed, "TB_MacroSpeed");
            this.TB_MacroSpeed.Name = "TB_MacroSpeed";
            this.TB_MacroSpeed.Scroll += new System.EventHandler(this.TB_MacroSpeed_Scroll);
            // 
            // CB_Time
            // 
            resources.ApplyResources(this.CB_Time, "CB_Time");
            this.CB_Time.Name = "CB_Time";
            this.CB_Time.UseVisualStyleBackColor = true;
            this.CB_Time.CheckedChanged += new System.EventHandler(this.CB_Time_CheckedChanged);
            // 
            // DTP_Macro
            // 
            resources.ApplyResources(this.DTP_Macro, "DTP_Macro");
            this.DTP_Macro.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTP_Macro.Name = "DTP_Macro";
            this.DTP_Macro.ShowUpDown = true;
            this.DTP_Macro.ValueChanged += new System.EventHandler(this.DTP_Macro_ValueChanged);
            // 
            // Lable_MacroName
            // 
            resources.ApplyResources(this.Lable_MacroName, "Lable_MacroName");
            this.Lable_MacroName.ForeColor = System.Drawing.Color.DarkRed;
            this.Lable_MacroName.Name = "Lable_MacroName";
            // 
            // OLV_MacroSteps
            // 
            this.OLV_MacroSteps.AlternateRowBackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.OLV_MacroSteps, "OLV_MacroSteps");
            this.OLV_MacroSteps.FullRowSelect = true;
            this.OLV_MacroSteps.Name = "OLV_MacroSteps";
            this.OLV_MacroSteps.OverlayText.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F);
            this.OLV_MacroSteps.OverlayText.Text = resources.GetString("resource.Text2");
            this.OLV_MacroSteps.OverlayText.TextColor = System.Drawing.Color.Brown;
            this.OLV_MacroSteps.OwnerDraw = true;
            this.OLV_MacroSteps.UseAlternatingBackColors = true;
            this.OLV_MacroSteps.UseCompatibleStateImageBehavior = false;
            this.OLV_MacroSteps.View = System.Windows.Forms.View.Details;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TVAccessory);
            // 
            // TVAccessory
            // 
            resources.ApplyResources(this.TVAccessory, "TVAccessory");
            this.TVAccessory.Name = "TVAccessory";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBExit,
            this.toolStripSeparator1,
            this.TSB_ReadObjects,
            this.TSB_WriteObjects,
            this.toolStripSeparator2,
            this.TSB_Load,
            this.TSB_Save,
            this.toolStripSeparator3});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // TSBExit
            // 
            this.TSBExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBExit.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.exit1;
            resources.ApplyResources(this.TSBExit, "TSBExit");
            this.TSBExit.Name = "TSBExit";
            this.TSBExit.Click += new System.EventHandler(this.TSBExit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // TSB_ReadObjects
            // 
            this.TSB_ReadObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ReadObjects.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.readcv1;
            resources.ApplyResources(this.TSB_ReadObjects, "TSB_ReadObjects");
            this.TSB_ReadObjects.Name = "TSB_ReadObjects";
            this.TSB_ReadObjects.Click += new System.EventHandler(this.TSB_ReadObjects_Click);
            // 
            // TSB_WriteObjects
            // 
            this.TSB_WriteObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_WriteObjects.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.WriteCV;
            resources.ApplyResources(this.TSB_WriteObjects, "TSB_WriteObjects");
            this.TSB_WriteObjects.Name = "TSB_WriteObjects";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // TSB_Load
            // 
            this.TSB_Load.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_Load.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.openfile1;
            resources.ApplyResources(this.TSB_Load, "TSB_Load");
            this.TSB_Load.Name = "TSB_Load";
            this.TSB_Load.Click += new System.EventHandler(this.TSB_Load_Click);
            // 
            // TSB_Save
            // 
            this.TSB_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_Save.Image = global::BiDiBAccessoryMacroPlugIn.Properties.Resources.save241;
            resources.ApplyResources(this.TSB_Save, "TSB_Save");
            this.TSB_Save.Name = "TSB_Save";
            this.TSB_Save.Click += new System.EventHandler(this.TSB_Save_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TCMacroAccessory
            // 
            this.TCMacroAccessory.Controls.Add(this.TPMacro);
            this.TCMacroAccessory.Controls.Add(this.TPAccessory);
            this.TCMacroAccessory.Controls.Add(this.TPLightOutput);
            this.TCMacroAccessory.Controls.Add(this.TPSwitchPorts);
            this.TCMacroAccessory.Controls.Add(this.TPInputPorts);
            this.TCMacroAccessory.Controls.Add(this.TPServoPorts);
            resources.ApplyResources(this.TCMacroAccessory, "TCMacroAccessory");
            this.TCMacroAccessory.Name = "TCMacroAccessory";
            this.TCMacroAccessory.SelectedIndex = 0;
            // 
            // TPMacro
            // 
            this.TPMacro.Controls.Add(this.SC_MacroBasis);
            resources.ApplyResources(this.TPMacro, "TPMacro");
            this.TPMacro.Name = "TPMacro";
            this.TPMacro.UseVisualStyleBackColor = true;
            // 
            // TPAccessory
            // 
            this.TPAccessory.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.TPAccessory, "TPAccessory");
            this.TPAccessory.Name = "TPAccessory";
            this.TPAccessory.UseVisualStyleBackColor = true;
            // 
            // TPLightOutput
            // 
            this.TPLightOutput.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.TPLightOutput, "TPLightOutput");
            this.TPLightOutput.Name = "TPLightOutput";
            this.TPLightOutput.UseVisualStyleBackColor = true;
            // 
            // TPSwitchPorts
            // 
            this.TPSwitchPorts.Controls.Add(this.OLV_SwitchOutput);
            resources.ApplyResources(this.TPSwitchPorts, "TPSwitchPorts");
            this.TPSwitchPorts.Name = "TPSwitchPorts";
            this.TPSwitchPorts.UseVisualStyleBackColor = true;
            // 
            // OLV_SwitchOutput
            // 
            resources.ApplyResources(this.OLV_SwitchOutput, "OLV_SwitchOutput");
            this.OLV_SwitchOutput.Name = "OLV_SwitchOutput";
            this.OLV_SwitchOutput.UseCompatibleStateImageBehavior = false;
            this.OLV_SwitchOutput.View = System.Windows.Forms.View.Details;
            // 
            // TPInputPorts
            // 
            resources.ApplyResources(this.TPInputPorts, "TPInputPorts");
            this.TPInputPorts.Name = "TPInputPorts";
            this.TPInputPorts.UseVisualStyleBackColor = true;
            // 
            // TPServoPorts
            // 
            this.TPServoPorts.Controls.Add(this.OLV_ServoPorts);
            resources.ApplyResources(this.TPServoPorts, "TPServoPorts");
            this.TPServoPorts.Name = "TPServoPorts";
            this.TPServoPorts.UseVisualStyleBackColor = true;
            // 
            // OLV_ServoPorts
            // 
            resources.ApplyResources(this.OLV_ServoPorts, "OLV_ServoPorts");
            this.OLV_ServoPorts.Name = "OLV_ServoPorts";
            this.OLV_ServoPorts.UseCompatibleStateImageBehavior = false;
            this.OLV_ServoPorts.View = System.Windows.Forms.View.Details;
            // 
            // CMSMacroSteps
            // 
            this.CMSMacroSteps.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.CMSMacroSteps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Cut,
            this.Copy,
            this.Paste_step_above,
            this.Paste_step_below,
            this.Empty_step_above,
            this.Empty_step_below,
            this.Delete});
            this.CMSMacroSteps.Name = "CMSMacroSteps";
            resources.ApplyResources(this.CMSMacroSteps, "CMSMacroSteps");
            // 
            // Cut
            // 
            this.Cut.Name = "Cut";
            resources.ApplyResources(this.Cut, "Cut");
            this.Cut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // Copy
            // 
            this.Copy.Name = "Copy";
            resources.ApplyResources(this.Copy, "Copy");
            this.Copy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // Paste_step_above
            // 
            this.Paste_step_above.Name = "Paste_step_above";
            resources.ApplyResources(this.Paste_step_above, "Paste_step_above");
            this.Paste_step_above.Click += new System.EventHandler(this.Paste_step_above_Click);
            // 
            // Paste_step_below
            // 
            this.Paste_step_below.Name = "Paste_step_below";
            resources.ApplyResources(this.Paste_step_below, "Paste_step_below");
            this.Paste_step_below.Click += new System.EventHandler(this.Paste_step_below_Click);
            // 
            // Empty_step_above
            // 
            this.Empty_step_above.Name = "Empty_step_above";
            resources.ApplyResources(this.Empty_step_above, "Empty_step_above");
            this.Empty_step_above.Click += new System.EventHandler(this.Empty_step_above_Click);
            // 
            // Empty_step_below
            // 
            this.Empty_step_below.Name = "Empty_step_below";
            resources.ApplyResources(this.Empty_step_below, "Empty_step_below");
            this.Empty_step_below.Click += new System.EventHandler(this.Empty_step_below_Click);
            // 
            // Delete
            // 
            this.Delete.Name = "Delete";
            resources.ApplyResources(this.Delete, "Delete");
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // FormAccMac
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TCMacroAccessory);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormAccMac";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ClosePlugIn);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_LightOutput)).EndInit();
            this.SP_LPRight.Panel1.ResumeLayout(false);
            this.SP_LPRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SP_LPRight)).EndInit();
            this.SP_LPRight.ResumeLayout(false);
            this.GB_LPAll.ResumeLayout(false);
            this.TC_LC_LightOutput.ResumeLayout(false);
            this.TP_LC_LightOutput.ResumeLayout(false);
            this.TP_LC_LightOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_DimmON)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_DimmOFF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_BrightnessON)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_LC_BrightnessOFF)).EndInit();
            this.SC_MacroBasis.Panel1.ResumeLayout(false);
            this.SC_MacroBasis.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SC_MacroBasis)).EndInit();
            this.SC_MacroBasis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_MacroList)).EndInit();
            this.SC_MakroSingle.Panel1.ResumeLayout(false);
            this.SC_MakroSingle.Panel1.PerformLayout();
            this.SC_MakroSingle.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SC_MakroSingle)).EndInit();
            this.SC_MakroSingle.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TB_MacroRepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TB_MacroSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_MacroSteps)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.TCMacroAccessory.ResumeLayout(false);
            this.TPMacro.ResumeLayout(false);
            this.TPAccessory.ResumeLayout(false);
            this.TPLightOutput.ResumeLayout(false);
            this.TPSwitchPorts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_SwitchOutput)).EndInit();
            this.TPServoPorts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_ServoPorts)).EndInit();
            this.CMSMacroSteps.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton TSBExit;
        private System.Windows.Forms.TabControl TCMacroAccessory;
        private System.Windows.Forms.TabPage TPMacro;
        private System.Windows.Forms.TabPage TPAccessory;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView TVAccessory;
        private System.Windows.Forms.TabPage TPLightOutput;
        private System.Windows.Forms.TabPage TPSwitchPorts;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private BrightIdeasSoftware.ObjectListView OLV_LightOutput;
        private System.Windows.Forms.Button button_LPAllOn;
        private System.Windows.Forms.Button button_LPAllOff;
        private System.Windows.Forms.SplitContainer SP_LPRight;
        private System.Windows.Forms.GroupBox GB_LPAll;
        private System.Windows.Forms.Button button_LPAllDimOn;
        private System.Windows.Forms.Button button_LPAllDimOff;
        private System.Windows.Forms.Button button_LPAllNeonON;
        private System.Windows.Forms.Button button_LPAllDoubleFlash;
        private System.Windows.Forms.Button button_LPAllBlinkA;
        private System.Windows.Forms.Button button_LPAllBlinkB;
        private System.Windows.Forms.Button button_LPAllFlashA;
        private System.Windows.Forms.Button button_LPAllFlashB;
        private System.Windows.Forms.TabControl TC_LC_LightOutput;
        private System.Windows.Forms.TabPage TP_LC_LightOutput;
        private System.Windows.Forms.TextBox TB_LC_HumanName;
        private System.Windows.Forms.TextBox TB_LC_DimmON;
        private System.Windows.Forms.TextBox TB_LC_DimmOFF;
        private System.Windows.Forms.TextBox TB_LC_BrightnessON;
        private System.Windows.Forms.TextBox TB_LC_BrightnessOFF;
        private System.Windows.Forms.TrackBar trackBar_LC_DimmON;
        private System.Windows.Forms.TrackBar trackBar_LC_DimmOFF;
        private System.Windows.Forms.TrackBar trackBar_LC_BrightnessON;
        private System.Windows.Forms.TrackBar trackBar_LC_BrightnessOFF;
        private System.Windows.Forms.Button button_LC_LightPortSave;
        private System.Windows.Forms.Button button_LPSingleNeonOn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_LPSingleDoubleFlash;
        private System.Windows.Forms.Button button_LPSingleBlinkA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_LPSingleBlinkB;
        private System.Windows.Forms.Button button_LPSingleFlashA;
        private System.Windows.Forms.Button button_LPSingleFlashB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_LPSingleDimOn;
        private System.Windows.Forms.Button button_LPSingleDimOff;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_LPSingleOff;
        private System.Windows.Forms.Button button_LPSingleOn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TSB_Save;
        private System.Windows.Forms.ToolStripButton TSB_Load;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.SplitContainer SC_MacroBasis;
        private System.Windows.Forms.TabPage TPInputPorts;
        private System.Windows.Forms.SplitContainer SC_MakroSingle;
        private BrightIdeasSoftware.ObjectListView OLV_MacroList;
        private System.Windows.Forms.Label Lable_MacroName;
        private System.Windows.Forms.CheckBox CB_Time;
        private System.Windows.Forms.DateTimePicker DTP_Macro;
        private System.Windows.Forms.Label LabelStartTime;
        private System.Windows.Forms.Label LabelStartDay;
        private System.Windows.Forms.ComboBox CB_StartDay;
        private System.Windows.Forms.ComboBox CB_StartTime;
        private System.Windows.Forms.Label Label_MacroRepeat;
        private System.Windows.Forms.RichTextBox RTB_MacroRepeat;
        private System.Windows.Forms.TrackBar TB_MacroRepeat;
        private System.Windows.Forms.Label Label_MacroSpeed;
        private System.Windows.Forms.RichTextBox RTB_MacroSpeed;
        private System.Windows.Forms.TrackBar TB_MacroSpeed;
        private System.Windows.Forms.ToolStripButton TSB_ReadObjects;
        private System.Windows.Forms.ToolStripButton TSB_WriteObjects;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private BrightIdeasSoftware.ObjectListView OLV_MacroSteps;
        private System.Windows.Forms.ContextMenuStrip CMSMacroSteps;
        private System.Windows.Forms.ToolStripMenuItem Cut;
        private System.Windows.Forms.ToolStripMenuItem Copy;
        private System.Windows.Forms.ToolStripMenuItem Paste_step_above;
        private System.Windows.Forms.ToolStripMenuItem Paste_step_below;
        private System.Windows.Forms.ToolStripMenuItem Empty_step_above;
        private System.Windows.Forms.ToolStripMenuItem Empty_step_below;
        private System.Windows.Forms.ToolStripMenuItem Delete;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton TSB_ReadFromNode;
        private System.Windows.Forms.ToolStripButton TSB_WriteToNode;
        private System.Windows.Forms.ToolStripButton TSB_SavePerm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton TSB_RestoreFromPermanent;
        private System.Windows.Forms.ToolStripButton TSB_StartOnNode;
        private System.Windows.Forms.ToolStripButton TSB_StopMacro;
        private System.Windows.Forms.ToolStripButton TSB_DeleteMacro;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton TSB_ImportMacro;
        private System.Windows.Forms.ToolStripButton TSB_ExportMacro;
        private BrightIdeasSoftware.ObjectListView OLV_SwitchOutput;
        private System.Windows.Forms.TabPage TPServoPorts;
        private BrightIdeasSoftware.ObjectListView OLV_ServoPorts;
    }
}
