/*
 * Builds the decoder CV editor window by creating and nesting its controls, applying resource
 * settings to them and wiring their events to the form's handlers.
 */
namespace DecoderCVHandler
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using BrightIdeasSoftware;

    public partial class DecoderCVHandlerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layout stays suspended until every property is set, so the controls lay out once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecoderCVHandlerForm));
            this.SP_Main = new System.Windows.Forms.SplitContainer();
            this.TC_Decoder = new System.Windows.Forms.TabControl();
            this.TP_CVTree = new System.Windows.Forms.TabPage();
            this.TLVDecoderCV = new BrightIdeasSoftware.TreeListView();
            this.IL_Decoder = new System.Windows.Forms.ImageList(this.components);
            this.TP_CVList = new System.Windows.Forms.TabPage();
            this.OLV_CVList = new BrightIdeasSoftware.ObjectListView();
            this.Description = new BrightIdeasSoftware.OLVColumn();
            this.CV = new BrightIdeasSoftware.OLVColumn();
            this.Value = new BrightIdeasSoftware.OLVColumn();
            this.NewValue = new BrightIdeasSoftware.OLVColumn();
            this.ReadWrite = new BrightIdeasSoftware.OLVColumn();
            this.SP_Right = new System.Windows.Forms.SplitContainer();
            this.GB_Info = new System.Windows.Forms.GroupBox();
            this.TB_Loco_Comment = new System.Windows.Forms.RichTextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.DTP_Loco_bought = new System.Windows.Forms.DateTimePicker();
            this.TB_Loco_Epoch = new System.Windows.Forms.TextBox();
            this.LB_Loco_Epoch = new System.Windows.Forms.Label();
            this.TB_Loco_Owner = new System.Windows.Forms.TextBox();
            this.LB_Loco_Owner = new System.Windows.Forms.Label();
            this.TB_Loco_Price = new System.Windows.Forms.TextBox();
            this.LB_Loco_Price = new System.Windows.Forms.Label();
            this.TB_LocoArtNo = new System.Windows.Forms.TextBox();
            this.LB_Loco_ArtNo = new System.Windows.Forms.Label();
            this.TB_LocoManufacturer = new System.Windows.Forms.TextBox();
            this.Label_LocoVendor = new System.Windows.Forms.Label();
            this.PB_LocoImage = new System.Windows.Forms.PictureBox();
            this.GBDecoder = new System.Windows.Forms.GroupBox();
            this.label69 = new System.Windows.Forms.Label();
            this.TB_DID = new System.Windows.Forms.TextBox();
            this.PB_DecoderImage = new System.Windows.Forms.PictureBox();
            this.TB_FWVersionInfo = new System.Windows.Forms.TextBox();
            this.TB_DecoderInfo = new System.Windows.Forms.TextBox();
            this.button_ReadDecoderInfo = new System.Windows.Forms.Button();
            this.label_FWVersion = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.CB_Vendor = new System.Windows.Forms.ComboBox();
            this.label_Vendor = new System.Windows.Forms.Label();
            this.CB_Decoder = new System.Windows.Forms.ComboBox();
            this.CB_SpeedSteps = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.GB_decoderType = new System.Windows.Forms.GroupBox();
            this.RB_Function = new System.Windows.Forms.RadioButton();
            this.RB_Loco = new System.Windows.Forms.RadioButton();
            this.TB_Version = new System.Windows.Forms.TextBox();
            this.LL_Url = new System.Windows.Forms.LinkLabel();
            this.TB_LastUpdate = new System.Windows.Forms.TextBox();
            this.label_LastUpdate = new System.Windows.Forms.Label();
            this.label_Version = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TB_Autor = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TSPB_CVReadWrite = new System.Windows.Forms.ToolStripProgressBar();
            this.TSSL_CVReadWrite = new System.Windows.Forms.ToolStripStatusLabel();
            this.TB_POMAdress = new System.Windows.Forms.TextBox();
            this.label_Address = new System.Windows.Forms.Label();
            this.TB_UserDeviceName = new System.Windows.Forms.TextBox();
            this.label_Name = new System.Windows.Forms.Label();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.TSSL_CVMessages = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSSL_HelpText = new System.Windows.Forms.ToolStripStatusLabel();
            this.TC_CVInput = new System.Windows.Forms.TabControl();
            this.TP_CVLowHigh = new System.Windows.Forms.TabPage();
            this.TB_CVIntegerValue = new System.Windows.Forms.TextBox();
            this.label_CVLowHigh = new System.Windows.Forms.Label();
            this.TB_CVHighValue = new System.Windows.Forms.TextBox();
            this.TB_CVLowValue = new System.Windows.Forms.TextBox();
            this.label_CVHighName = new System.Windows.Forms.Label();
            this.label_CVLowName = new System.Windows.Forms.Label();
            this.TP_CVTerminal_Loop = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CBReverserMode = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CB_ReverserPrio_15 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_15 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_7 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_6 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_5 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_4 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_3 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_2 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_1 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_0 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_14 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_13 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_12 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_11 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_10 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_9 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_8 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_14 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_13 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_12 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_11 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_10 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_9 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserPrio_8 = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_0 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_1 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_2 = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_3 = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.CB_ReverserOff_0 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_1 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_2 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_3 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_4 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_5 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_6 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOff_7 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_15 = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_14 = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_13 = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_12 = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_11 = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.CB_ReverserOn_10 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_4 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_9 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_5 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_8 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_6 = new System.Windows.Forms.CheckBox();
            this.CB_ReverserOn_7 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.TP_CVBit = new System.Windows.Forms.TabPage();
            this.GB_CVBitarray = new System.Windows.Forms.GroupBox();
            this.RB_Bit7 = new System.Windows.Forms.RadioButton();
            this.RB_Bit6 = new System.Windows.Forms.RadioButton();
            this.RB_Bit5 = new System.Windows.Forms.RadioButton();
            this.RB_Bit4 = new System.Windows.Forms.RadioButton();
            this.RB_Bit3 = new System.Windows.Forms.RadioButton();
            this.RB_Bit2 = new System.Windows.Forms.RadioButton();
            this.RB_Bit1 = new System.Windows.Forms.RadioButton();
            this.RB_Bit0 = new System.Windows.Forms.RadioButton();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.TB_CVBitInteger = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LabelBit0 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.CB_Bit7 = new System.Windows.Forms.CheckBox();
            this.CB_Bit6 = new System.Windows.Forms.CheckBox();
            this.CB_Bit5 = new System.Windows.Forms.CheckBox();
            this.CB_Bit4 = new System.Windows.Forms.CheckBox();
            this.CB_Bit3 = new System.Windows.Forms.CheckBox();
            this.CB_Bit2 = new System.Windows.Forms.CheckBox();
            this.CB_Bit1 = new System.Windows.Forms.CheckBox();
            this.CB_Bit0 = new System.Windows.Forms.CheckBox();
            this.TP_CVInhibit = new System.Windows.Forms.TabPage();
            this.TB_DCC_ADDR_RG_High = new System.Windows.Forms.TextBox();
            this.TB_DCC_ADDR_RG_Low = new System.Windows.Forms.TextBox();
            this.LabelDCC_ADDR_RG_Low = new System.Windows.Forms.Label();
            this.TBInhibitON = new System.Windows.Forms.TextBox();
            this.labelDCC_ADDR_RG_High = new System.Windows.Forms.Label();
            this.LabelDCC_ADR_RG = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RBInhibitON_G = new System.Windows.Forms.RadioButton();
            this.RBInhibitON_R = new System.Windows.Forms.RadioButton();
            this.TP_BiDiBTrack_Settings = new System.Windows.Forms.TabPage();
            this.BUT_CancelBiDiBTrack_Settings = new System.Windows.Forms.Button();
            this.BUT_SaveBiDiBTrack_Settings = new System.Windows.Forms.Button();
            this.label34 = new System.Windows.Forms.Label();
            this.CB_BiDiBTrack_Node = new System.Windows.Forms.ComboBox();
            this.TP_CVByte = new System.Windows.Forms.TabPage();
            this.label_ValidValues = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.TB_CVByteValue = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.TB_CVByteValueReal = new System.Windows.Forms.TextBox();
            this.label_CVName = new System.Windows.Forms.Label();
            this.TP_Converter = new System.Windows.Forms.TabPage();
            this.button_Start = new System.Windows.Forms.Button();
            this.TB_InputFile = new System.Windows.Forms.TextBox();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.TP_CVBitr = new System.Windows.Forms.TabPage();
            this.GB_Bitr = new System.Windows.Forms.GroupBox();
            this.label_RadioGroup2 = new System.Windows.Forms.Label();
            this.CB_RadioGroup2 = new System.Windows.Forms.ComboBox();
            this.RB_Bitr15 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr14 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr13 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr12 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr11 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr10 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr9 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr8 = new System.Windows.Forms.RadioButton();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.RB_Bitr7 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr6 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr5 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr4 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr3 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr2 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr1 = new System.Windows.Forms.RadioButton();
            this.RB_Bitr0 = new System.Windows.Forms.RadioButton();
            this.TB_CVBitr = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.TP_Messages = new System.Windows.Forms.TabPage();
            this.RTB_CVMessages = new System.Windows.Forms.RichTextBox();
            this.TP_CVDirect = new System.Windows.Forms.TabPage();
            this.button_CVWriteDirect = new System.Windows.Forms.Button();
            this.button_CVReadDirect = new System.Windows.Forms.Button();
            this.TB_CVValue = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.TB_CVNumber = new System.Windows.Forms.TextBox();
            this.label65 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSB_Exit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.TSB_ReadAllCV = new System.Windows.Forms.ToolStripButton();
            this.TSB_WriteAllCV = new System.Windows.Forms.ToolStripButton();
            this.TSB_StopCVActivieties = new System.Windows.Forms.ToolStripButton();
            this.TSB_ReadCVXml = new System.Windows.Forms.ToolStripButton();
            this.TSB_WriteCVXml = new System.Windows.Forms.ToolStripButton();
            this.TSL_SearchCV = new System.Windows.Forms.ToolStripLabel();
            this.TSTB_SearchCV = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TSL_Decoder = new System.Windows.Forms.ToolStripLabel();
            this.TSCB_UserDevice = new System.Windows.Forms.ToolStripComboBox();
            this.TSB_SaveUserDevice = new System.Windows.Forms.ToolStripButton();
            this.TSB_DeleteUserDevice = new System.Windows.Forms.ToolStripButton();
            this.TSB_ExportDecoderAsCSV = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TSLabel_DigitalSystem = new System.Windows.Forms.ToolStripLabel();
            this.TSCB_DigitalSystem = new System.Windows.Forms.ToolStripComboBox();
            this.TSB_NewDigitalSystem = new System.Windows.Forms.ToolStripButton();
            this.TSB_ChangeDigitalSystem = new System.Windows.Forms.ToolStripButton();
            this.TSB_DeleteDigitalSystem = new System.Windows.Forms.ToolStripButton();
            this.TSL_DSSettings = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.TSB_HandleDecoderXML = new System.Windows.Forms.ToolStripButton();
            this.TSB_DecoderConverter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.TSMI_AutoSave = new System.Windows.Forms.ToolStripMenuItem();
            this.CMSDecoderCV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.readCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readCVsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeCVsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.SP_Main)).BeginInit();
            this.SP_Main.Panel1.SuspendLayout();
            this.SP_Main.Panel2.SuspendLayout();
            this.SP_Main.SuspendLayout();
            this.TC_Decoder.SuspendLayout();
            this.TP_CVTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TLVDecoderCV)).BeginInit();
            this.TP_CVList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OLV_CVList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SP_Right)).BeginInit();
            this.SP_Right.Panel1.SuspendLayout();
            this.SP_Right.Panel2.SuspendLayout();
            this.SP_Right.SuspendLayout();
            this.GB_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_LocoImage)).BeginInit();
            this.GBDecoder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_DecoderImage)).BeginInit();
            this.GB_decoderType.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.TC_CVInput.SuspendLayout();
            this.TP_CVLowHigh.SuspendLayout();
            this.TP_CVTerminal_Loop.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TP_CVBit.SuspendLayout();
            this.GB_CVBitarray.SuspendLayout();
            this.TP_CVInhibit.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.TP_BiDiBTrack_Settings.SuspendLayout();
            this.TP_CVByte.SuspendLayout();
            this.TP_Converter.SuspendLayout();
            this.TP_CVBitr.SuspendLayout();
            this.GB_Bitr.SuspendLayout();
            this.TP_Messages.SuspendLayout();
            this.TP_CVDirect.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.CMSDecoderCV.SuspendLayout();
            this.SuspendLayout();
            // 
            // SP_Main
            // 
            resources.ApplyResources(this.SP_Main, "SP_Main");
            this.SP_Main.Name = "SP_Main";
            // 
            // SP_Main.Panel1
            // 
            this.SP_Main.Panel1.Controls.Add(this.TC_Decoder);
            // 
            // SP_Main.Panel2
            // 
            this.SP_Main.Panel2.Controls.Add(this.SP_Right);
            // 
            // TC_Decoder
            // 
            this.TC_Decoder.Controls.Add(this.TP_CVTree);
            this.TC_Decoder.Controls.Add(this.TP_CVList);
            resources.ApplyResources(this.TC_Decoder, "TC_Decoder");
            this.TC_Decoder.Name = "TC_Decoder";
            this.TC_Decoder.SelectedIndex = 0;
            // 
            // TP_CVTree
            // 
            this.TP_CVTree.Controls.Add(this.TLVDecoderCV);
            resources.ApplyResources(this.TP_CVTree, "TP_CVTree");
            this.TP_CVTree.Name = "TP_CVTree";
            this.TP_CVTree.UseVisualStyleBackColor = true;
            this.TP_CVTree.Enter += new System.EventHandler(this.TP_CVTree_Enter);
            // 
            // TLVDecoderCV
            // 
            resources.ApplyResources(this.TLVDecoderCV, "TLVDecoderCV");
            this.TLVDecoderCV.LargeImageList = this.IL_Decoder;
            this.TLVDecoderCV.Name = "TLVDecoderCV";
            this.TLVDecoderCV.OwnerDraw = true;
            this.TLVDecoderCV.ShowGroups = false;
            this.TLVDecoderCV.SmallImageList = this.IL_Decoder;
            this.TLVDecoderCV.UseCompatibleStateImageBehavior = false;
            this.TLVDecoderCV.View = System.Windows.Forms.View.Details;
            this.TLVDecoderCV.VirtualMode = true;
            // 
            // IL_Decoder
            // 
            this.IL_Decoder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_Decoder.ImageStream")));
            this.IL_Decoder.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_Decoder.Images.SetKeyName(0, "treenode");
            this.IL_Decoder.Images.SetKeyName(1, "bit");
            this.IL_Decoder.Images.SetKeyName(2, "normal");
            this.IL_Decoder.Images.SetKeyName(3, "adrparent");
            this.IL_Decoder.Images.SetKeyName(4, "intparent");
            this.IL_Decoder.Images.SetKeyName(5, "bitr");
            // 
            // TP_CVList
            // 
            this.TP_CVList.Controls.Add(this.OLV_CVList);
            resources.ApplyResources(this.TP_CVList, "TP_CVList");
            this.TP_CVList.Name = "TP_CVList";
            this.TP_CVList.UseVisualStyleBackColor = true;
            this.TP_CVList.Enter += new System.EventHandler(this.TP_CVList_Enter);
            // 
            // OLV_CVList
            // 
            this.OLV_CVList.AllColumns.Add(this.Description);
            this.OLV_CVList.AllColumns.Add(this.CV);
            this.OLV_CVList.AllColumns.Add(this.Value);
            this.OLV_CVList.AllColumns.Add(this.NewValue);
            this.OLV_CVList.AllColumns.Add(this.ReadWrite);
            this.OLV_CVList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Description,
            this.CV,
            this.Value,
            this.NewValue,
            this.ReadWrite});
            resources.ApplyResources(this.OLV_CVList, "OLV_CVList");
            this.OLV_CVList.Name = "OLV_CVList";
            this.OLV_CVList.ShowGroups = false;
            this.OLV_CVList.UseCompatibleStateImageBehavior = false;
            this.OLV_CVList.View = System.Windows.Forms.View.Details;
            // 
            // Description
            // 
            this.Description.AspectName = "Description";
            resources.ApplyResources(this.Description, "Description");
            this.Description.WordWrap = true;
            // 
            // CV
            // 
            this.CV.AspectName = "CVint";
            resources.ApplyResources(this.CV, "CV");
            // 
            // Value
            // 
            this.Value.AspectName = "Value";
            resources.ApplyResources(this.Value, "Value");
            // 
            // NewValue
            // 
            this.NewValue.AspectName = "NewValue";
            resources.ApplyResources(this.NewValue, "NewValue");
            // 
            // ReadWrite
            // 
            this.ReadWrite.AspectName = "ReadWrite";
            resources.ApplyResources(this.ReadWrite, "ReadWrite");
            // 
            // SP_Right
            // 
            resources.ApplyResources(this.SP_Right, "SP_Right");
            this.SP_Right.Name = "SP_Right";
            // 
            // SP_Right.Panel1
            // 
            this.SP_Right.Panel1.Controls.Add(this.GB_Info);
            // 
            // SP_Right.Panel2
            // 
            this.SP_Right.Panel2.Controls.Add(this.statusStrip2);
            this.SP_Right.Panel2.Controls.Add(this.TC_CVInput);
            // 
            // GB_Info
            // 
            this.GB_Info.Controls.Add(this.TB_Loco_Comment);
            this.GB_Info.Controls.Add(this.label68);
            this.GB_Info.Controls.Add(this.DTP_Loco_bought);
            this.GB_Info.Controls.Add(this.TB_Loco_Epoch);
            this.GB_Info.Controls.Add(this.LB_Loco_Epoch);
            this.GB_Info.Controls.Add(this.TB_Loco_Owner);
            this.GB_Info.Controls.Add(this.LB_Loco_Owner);
            this.GB_Info.Controls.Add(this.TB_Loco_Price);
            this.GB_Info.Controls.Add(this.LB_Loco_Price);
            this.GB_Info.Controls.Add(this.TB_LocoArtNo);
            this.GB_Info.Controls.Add(this.LB_Loco_ArtNo);
            this.GB_Info.Controls.Add(this.TB_LocoManufacturer);
            this.GB_Info.Controls.Add(this.Label_LocoVendor);
            this.GB_Info.Controls.Add(this.PB_LocoImage);
            this.GB_Info.Controls.Add(this.GBDecoder);
            this.GB_Info.Controls.Add(this.statusStrip1);
            this.GB_Info.Controls.Add(this.TB_POMAdress);
            this.GB_Info.Controls.Add(this.label_Address);
            this.GB_Info.Controls.Add(this.TB_UserDeviceName);
            this.GB_Info.Controls.Add(this.label_Name);
            resources.ApplyResources(this.GB_Info, "GB_Info");
            this.GB_Info.Name = "GB_Info";
            this.GB_Info.TabStop = false;
            // 
            // TB_Loco_Comment
            // 
            resources.ApplyResources(this.TB_Loco_Comment, "TB_Loco_Comment");
            this.TB_Loco_Comment.Name = "TB_Loco_Comment";
            // 
            // label68
            // 
            resources.ApplyResources(this.label68, "label68");
            this.label68.Name = "label68";
            // 
            // DTP_Loco_bought
            // 
            this.DTP_Loco_bought.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.DTP_Loco_bought, "DTP_Loco_bought");
            this.DTP_Loco_bought.Name = "DTP_Loco_bought";
            // 
            // TB_Loco_Epoch
            // 
            resources.ApplyResources(this.TB_Loco_Epoch, "TB_Loco_Epoch");
            this.TB_Loco_Epoch.Name = "TB_Loco_Epoch";
            // 
            // LB_Loco_Epoch
            // 
            resources.ApplyResources(this.LB_Loco_Epoch, "LB_Loco_Epoch");
            this.LB_Loco_Epoch.Name = "LB_Loco_Epoch";
            // 
            // TB_Loco_Owner
            // 
            resources.ApplyResources(this.TB_Loco_Owner, "TB_Loco_Owner");
            this.TB_Loco_Owner.Name = "TB_Loco_Owner";
            // 
            // LB_Loco_Owner
            // 
            resources.ApplyResources(this.LB_Loco_Owner, "LB_Loco_Owner");
            this.LB_Loco_Owner.Name = "LB_Loco_Owner";
            // 
            // TB_Loco_Price
            // 
            resources.ApplyResources(this.TB_Loco_Price, "TB_Loco_Price");
            this.TB_Loco_Price.Name = "TB_Loco_Price";
            // 
            // LB_Loco_Price
            // 
            resources.ApplyResources(this.LB_Loco_Price, "LB_Loco_Price");
            this.LB_Loco_Price.Name = "LB_Loco_Price";
            // 
            // TB_LocoArtNo
            // 
            resources.ApplyResources(this.TB_LocoArtNo, "TB_LocoArtNo");
            this.TB_LocoArtNo.Name = "TB_LocoArtNo";
            // 
            // LB_Loco_ArtNo
            // 
            resources.ApplyResources(this.LB_Loco_ArtNo, "LB_Loco_ArtNo");
            this.LB_Loco_ArtNo.Name = "LB_Loco_ArtNo";
            // 
            // TB_LocoManufacturer
            // 
            resources.ApplyResources(this.TB_LocoManufacturer, "TB_LocoManufacturer");
            this.TB_LocoManufacturer.Name = "TB_LocoManufacturer";
            // 
            // Label_LocoVendor
            // 
            resources.ApplyResources(this.Label_LocoVendor, "Label_LocoVendor");
            this.Label_LocoVendor.Name = "Label_LocoVendor";
            // 
            // PB_LocoImage
            // 
            resources.ApplyResources(this.PB_LocoImage, "PB_LocoImage");
            this.PB_LocoImage.Name = "PB_LocoImage";
            this.PB_LocoImage.TabStop = false;
            this.PB_LocoImage.DoubleClick += new System.EventHandler(this.PB_LocoImage_DoubleClick);
            // 
            // GBDecoder
            // 
            this.GBDecoder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.GBDecoder.Controls.Add(this.label69);
            this.GBDecoder.Controls.Add(this.TB_DID);
            this.GBDecoder.Controls.Add(this.PB_DecoderImage);
            this.GBDecoder.Controls.Add(this.TB_FWVersionInfo);
            this.GBDecoder.Controls.Add(this.TB_DecoderInfo);
            this.GBDecoder.Controls.Add(this.button_ReadDecoderInfo);
            this.GBDecoder.Controls.Add(this.label_FWVersion);
            this.GBDecoder.Controls.Add(this.label66);
            this.GBDecoder.Controls.Add(this.CB_Vendor);
            this.GBDecoder.Controls.Add(this.label_Vendor);
            this.GBDecoder.Controls.Add(this.CB_Decoder);
            this.GBDecoder.Controls.Add(this.CB_SpeedSteps);
            this.GBDecoder.Controls.Add(this.label4);
            this.GBDecoder.Controls.Add(this.label1);
            this.GBDecoder.Controls.Add(this.GB_decoderType);
            this.GBDecoder.Controls.Add(this.TB_Version);
            this.GBDecoder.Controls.Add(this.LL_Url);
            this.GBDecoder.Controls.Add(this.TB_LastUpdate);
            this.GBDecoder.Controls.Add(this.label_LastUpdate);
            this.GBDecoder.Controls.Add(this.label_Version);
            this.GBDecoder.Controls.Add(this.label2);
            this.GBDecoder.Controls.Add(this.TB_Autor);
            this.GBDecoder.Controls.Add(this.label3);
            resources.ApplyResources(this.GBDecoder, "GBDecoder");
            this.GBDecoder.Name = "GBDecoder";
            this.GBDecoder.TabStop = false;
            // 
            // label69
            // 
            resources.ApplyResources(this.label69, "label69");
            this.label69.Name = "label69";
            // 
            // TB_DID
            // 
            resources.ApplyResources(this.TB_DID, "TB_DID");
            this.TB_DID.Name = "TB_DID";
            this.TB_DID.TextChanged += new System.EventHandler(this.TB_DID_TextChanged);
            this.TB_DID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_DID_KeyPress);
            // 
            // PB_DecoderImage
            // 
            resources.ApplyResources(this.PB_DecoderImage, "PB_DecoderImage");
            this.PB_DecoderImage.Name = "PB_DecoderImage";
            this.PB_DecoderImage.TabStop = false;
            // 
            // TB_FWVersionInfo
            // 
            resources.ApplyResources(this.TB_FWVersionInfo, "TB_FWVersionInfo");
            this.TB_FWVersionInfo.Name = "TB_FWVersionInfo";
            // 
            // TB_DecoderInfo
            // 
            resources.ApplyResources(this.TB_DecoderInfo, "TB_DecoderInfo");
            this.TB_DecoderInfo.Name = "TB_DecoderInfo";
            // 
            // button_ReadDecoderInfo
            // 
            resources.ApplyResources(this.button_ReadDecoderInfo, "button_ReadDecoderInfo");
            this.button_ReadDecoderInfo.Name = "button_ReadDecoderInfo";
            this.button_ReadDecoderInfo.UseVisualStyleBackColor = true;
            this.button_ReadDecoderInfo.Click += new System.EventHandler(this.button_ReadDecoderInfo_Click);
            // 
            // label_FWVersion
            // 
            resources.ApplyResources(this.label_FWVersion, "label_FWVersion");
            this.label_FWVersion.Name = "label_FWVersion";
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.Name = "label66";
            // 
            // CB_Vendor
            // 
            this.CB_Vendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CB_Vendor, "CB_Vendor");
            this.CB_Vendor.FormattingEnabled = true;
            this.CB_Vendor.Name = "CB_Vendor";
            this.CB_Vendor.SelectedIndexChanged += new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
            // 
            // label_Vendor
            // 
            resources.ApplyResources(this.label_Vendor, "label_Vendor");
            this.label_Vendor.Name = "label_Vendor";
            // 
            // CB_Decoder
            // 
            this.CB_Decoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CB_Decoder, "CB_Decoder");
            this.CB_Decoder.FormattingEnabled = true;
            this.CB_Decoder.Name = "CB_Decoder";
            this.CB_Decoder.SelectedIndexChanged += new System.EventHandler(this.CB_Decoder_SelectedIndexChanged);
            // 
            // CB_SpeedSteps
            // 
            this.CB_SpeedSteps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CB_SpeedSteps, "CB_SpeedSteps");
            this.CB_SpeedSteps.FormattingEnabled = true;
            this.CB_SpeedSteps.Items.AddRange(new object[] {
            resources.GetString("CB_SpeedSteps.Items"),
            resources.GetString("CB_SpeedSteps.Items1"),
            resources.GetString("CB_SpeedSteps.Items2")});
            this.CB_SpeedSteps.Name = "CB_SpeedSteps";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // GB_decoderType
            // 
            this.GB_decoderType.Controls.Add(this.RB_Function);
            this.GB_decoderType.Controls.Add(this.RB_Loco);
            resources.ApplyResources(this.GB_decoderType, "GB_decoderType");
            this.GB_decoderType.Name = "GB_decoderType";
            this.GB_decoderType.TabStop = false;
            // 
            // RB_Function
            // 
            resources.ApplyResources(this.RB_Function, "RB_Function");
            this.RB_Function.Name = "RB_Function";
            this.RB_Function.TabStop = true;
            this.RB_Function.UseVisualStyleBackColor = true;
            // 
            // RB_Loco
            // 
            resources.ApplyResources(this.RB_Loco, "RB_Loco");
            this.RB_Loco.Name = "RB_Loco";
            this.RB_Loco.TabStop = true;
            this.RB_Loco.UseVisualStyleBackColor = true;
            // 
            // TB_Version
            // 
            resources.ApplyResources(this.TB_Version, "TB_Version");
            this.TB_Version.Name = "TB_Version";
            this.TB_Version.ReadOnly = true;
            // 
            // LL_Url
            // 
            resources.ApplyResources(this.LL_Url, "LL_Url");
            this.LL_Url.LinkColor = System.Drawing.Color.MediumBlue;
            this.LL_Url.Name = "LL_Url";
            this.LL_Url.TabStop = true;
            this.LL_Url.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LL_Url_LinkClicked);
            // 
            // TB_LastUpdate
            // 
            resources.ApplyResources(this.TB_LastUpdate, "TB_LastUpdate");
            this.TB_LastUpdate.Name = "TB_LastUpdate";
            this.TB_LastUpdate.ReadOnly = true;
            // 
            // label_LastUpdate
            // 
            resources.ApplyResources(this.label_LastUpdate, "label_LastUpdate");
            this.label_LastUpdate.Name = "label_LastUpdate";
            // 
            // label_Version
            // 
            resources.ApplyResources(this.label_Version, "label_Version");
            this.label_Version.Name = "label_Version";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // TB_Autor
            // 
            resources.ApplyResources(this.TB_Autor, "TB_Autor");
            this.TB_Autor.Name = "TB_Autor";
            this.TB_Autor.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSPB_CVReadWrite,
            this.TSSL_CVReadWrite});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // TSPB_CVReadWrite
            // 
            this.TSPB_CVReadWrite.Name = "TSPB_CVReadWrite";
            resources.ApplyResources(this.TSPB_CVReadWrite, "TSPB_CVReadWrite");
            // 
            // TSSL_CVReadWrite
            // 
            this.TSSL_CVReadWrite.Name = "TSSL_CVReadWrite";
            resources.ApplyResources(this.TSSL_CVReadWrite, "TSSL_CVReadWrite");
            // 
            // TB_POMAdress
            // 
            resources.ApplyResources(this.TB_POMAdress, "TB_POMAdress");
            this.TB_POMAdress.Name = "TB_POMAdress";
            this.TB_POMAdress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // label_Address
            // 
            resources.ApplyResources(this.label_Address, "label_Address");
            this.label_Address.Name = "label_Address";
            // 
            // TB_UserDeviceName
            // 
            resources.ApplyResources(this.TB_UserDeviceName, "TB_UserDeviceName");
            this.TB_UserDeviceName.Name = "TB_UserDeviceName";
            // 
            // label_Name
            // 
            resources.ApplyResources(this.label_Name, "label_Name");
            this.label_Name.Name = "label_Name";
            // 
            // statusStrip2
            // 
            this.statusStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSSL_CVMessages,
            this.TSSL_HelpText});
            resources.ApplyResources(this.statusStrip2, "statusStrip2");
            this.statusStrip2.Name = "statusStrip2";
            // 
            // TSSL_CVMessages
            // 
            this.TSSL_CVMessages.Name = "TSSL_CVMessages";
            resources.ApplyResources(this.TSSL_CVMessages, "TSSL_CVMessages");
            // 
            // TSSL_HelpText
            // 
            this.TSSL_HelpText.Name = "TSSL_HelpText";
            resources.ApplyResources(this.TSSL_HelpText, "TSSL_HelpText");
            // 
            // TC_CVInput
            // 
            this.TC_CVInput.Controls.Add(this.TP_CVLowHigh);
            this.TC_CVInput.Controls.Add(this.TP_CVTerminal_Loop);
            this.TC_CVInput.Controls.Add(this.TP_CVBit);
            this.TC_CVInput.Controls.Add(this.TP_CVInhibit);
            this.TC_CVInput.Controls.Add(this.TP_BiDiBTrack_Settings);
            this.TC_CVInput.Controls.Add(this.TP_CVByte);
            this.TC_CVInput.Controls.Add(this.TP_Converter);
            this.TC_CVInput.Controls.Add(this.TP_CVBitr);
            this.TC_CVInput.Controls.Add(this.TP_Messages);
            this.TC_CVInput.Controls.Add(this.TP_CVDirect);
            resources.ApplyResources(this.TC_CVInput, "TC_CVInput");
            this.TC_CVInput.Name = "TC_CVInput";
            this.TC_CVInput.SelectedIndex = 0;
            this.TC_CVInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // TP_CVLowHigh
            // 
            this.TP_CVLowHigh.Controls.Add(this.TB_CVIntegerValue);
            this.TP_CVLowHigh.Controls.Add(this.label_CVLowHigh);
            this.TP_CVLowHigh.Controls.Add(this.TB_CVHighValue);
            this.TP_CVLowHigh.Controls.Add(this.TB_CVLowValue);
            this.TP_CVLowHigh.Controls.Add(this.label_CVHighName);
            this.TP_CVLowHigh.Controls.Add(this.label_CVLowName);
            resources.ApplyResources(this.TP_CVLowHigh, "TP_CVLowHigh");
            this.TP_CVLowHigh.Name = "TP_CVLowHigh";
            this.TP_CVLowHigh.UseVisualStyleBackColor = true;
            // 
            // TB_CVIntegerValue
            // 
            resources.ApplyResources(this.TB_CVIntegerValue, "TB_CVIntegerValue");
            this.TB_CVIntegerValue.Name = "TB_CVIntegerValue";
            this.TB_CVIntegerValue.TextChanged += new System.EventHandler(this.TB_TextChangedEvent);
            this.TB_CVIntegerValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            this.TB_CVIntegerValue.Leave += new System.EventHandler(this.TB_CVIntegerValue_Leave);
            // 
            // label_CVLowHigh
            // 
            resources.ApplyResources(this.label_CVLowHigh, "label_CVLowHigh");
            this.label_CVLowHigh.Name = "label_CVLowHigh";
            // 
            // TB_CVHighValue
            // 
            resources.ApplyResources(this.TB_CVHighValue, "TB_CVHighValue");
            this.TB_CVHighValue.Name = "TB_CVHighValue";
            this.TB_CVHighValue.ReadOnly = true;
            // 
            // TB_CVLowValue
            // 
            resources.ApplyResources(this.TB_CVLowValue, "TB_CVLowValue");
            this.TB_CVLowValue.Name = "TB_CVLowValue";
            this.TB_CVLowValue.ReadOnly = true;
            // 
            // label_CVHighName
            // 
            resources.ApplyResources(this.label_CVHighName, "label_CVHighName");
            this.label_CVHighName.Name = "label_CVHighName";
            // 
            // label_CVLowName
            // 
            resources.ApplyResources(this.label_CVLowName, "label_CVLowName");
            this.label_CVLowName.Name = "label_CVLowName";
            // 
            // TP_CVTerminal_Loop
            // 
            this.TP_CVTerminal_Loop.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.TP_CVTerminal_Loop, "TP_CVTerminal_Loop");
            this.TP_CVTerminal_Loop.Name = "TP_CVTerminal_Loop";
            this.TP_CVTerminal_Loop.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.CBReverserMode);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.label32);
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_15);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_15);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_7);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_6);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_5);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_4);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_3);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_2);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_1);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_0);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_14);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_13);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_12);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_11);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_10);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_9);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_8);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_14);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_13);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_12);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_11);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_10);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_9);
            this.groupBox1.Controls.Add(this.CB_ReverserPrio_8);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_0);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_1);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_2);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_3);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_0);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_1);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_2);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_3);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_4);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_5);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_6);
            this.groupBox1.Controls.Add(this.CB_ReverserOff_7);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_15);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_14);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_13);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_12);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_11);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_10);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_4);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_9);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_5);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_8);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_6);
            this.groupBox1.Controls.Add(this.CB_ReverserOn_7);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // CBReverserMode
            // 
            this.CBReverserMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBReverserMode.FormattingEnabled = true;
            this.CBReverserMode.Items.AddRange(new object[] {
            resources.GetString("CBReverserMode.Items"),
            resources.GetString("CBReverserMode.Items1"),
            resources.GetString("CBReverserMode.Items2"),
            resources.GetString("CBReverserMode.Items3")});
            resources.ApplyResources(this.CBReverserMode, "CBReverserMode");
            this.CBReverserMode.Name = "CBReverserMode";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // CB_ReverserPrio_15
            // 
            resources.ApplyResources(this.CB_ReverserPrio_15, "CB_ReverserPrio_15");
            this.CB_ReverserPrio_15.Name = "CB_ReverserPrio_15";
            this.CB_ReverserPrio_15.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_15
            // 
            resources.ApplyResources(this.CB_ReverserOff_15, "CB_ReverserOff_15");
            this.CB_ReverserOff_15.Name = "CB_ReverserOff_15";
            this.CB_ReverserOff_15.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_7
            // 
            resources.ApplyResources(this.CB_ReverserPrio_7, "CB_ReverserPrio_7");
            this.CB_ReverserPrio_7.Name = "CB_ReverserPrio_7";
            this.CB_ReverserPrio_7.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_6
            // 
            resources.ApplyResources(this.CB_ReverserPrio_6, "CB_ReverserPrio_6");
            this.CB_ReverserPrio_6.Name = "CB_ReverserPrio_6";
            this.CB_ReverserPrio_6.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_5
            // 
            resources.ApplyResources(this.CB_ReverserPrio_5, "CB_ReverserPrio_5");
            this.CB_ReverserPrio_5.Name = "CB_ReverserPrio_5";
            this.CB_ReverserPrio_5.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_4
            // 
            resources.ApplyResources(this.CB_ReverserPrio_4, "CB_ReverserPrio_4");
            this.CB_ReverserPrio_4.Name = "CB_ReverserPrio_4";
            this.CB_ReverserPrio_4.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_3
            // 
            resources.ApplyResources(this.CB_ReverserPrio_3, "CB_ReverserPrio_3");
            this.CB_ReverserPrio_3.Name = "CB_ReverserPrio_3";
            this.CB_ReverserPrio_3.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_2
            // 
            resources.ApplyResources(this.CB_ReverserPrio_2, "CB_ReverserPrio_2");
            this.CB_ReverserPrio_2.Name = "CB_ReverserPrio_2";
            this.CB_ReverserPrio_2.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_1
            // 
            resources.ApplyResources(this.CB_ReverserPrio_1, "CB_ReverserPrio_1");
            this.CB_ReverserPrio_1.Name = "CB_ReverserPrio_1";
            this.CB_ReverserPrio_1.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_0
            // 
            resources.ApplyResources(this.CB_ReverserPrio_0, "CB_ReverserPrio_0");
            this.CB_ReverserPrio_0.Name = "CB_ReverserPrio_0";
            this.CB_ReverserPrio_0.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_14
            // 
            resources.ApplyResources(this.CB_ReverserOff_14, "CB_ReverserOff_14");
            this.CB_ReverserOff_14.Name = "CB_ReverserOff_14";
            this.CB_ReverserOff_14.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_13
            // 
            resources.ApplyResources(this.CB_ReverserOff_13, "CB_ReverserOff_13");
            this.CB_ReverserOff_13.Name = "CB_ReverserOff_13";
            this.CB_ReverserOff_13.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_12
            // 
            resources.ApplyResources(this.CB_ReverserOff_12, "CB_ReverserOff_12");
            this.CB_ReverserOff_12.Name = "CB_ReverserOff_12";
            this.CB_ReverserOff_12.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_11
            // 
            resources.ApplyResources(this.CB_ReverserOff_11, "CB_ReverserOff_11");
            this.CB_ReverserOff_11.Name = "CB_ReverserOff_11";
            this.CB_ReverserOff_11.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_10
            // 
            resources.ApplyResources(this.CB_ReverserOff_10, "CB_ReverserOff_10");
            this.CB_ReverserOff_10.Name = "CB_ReverserOff_10";
            this.CB_ReverserOff_10.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_9
            // 
            resources.ApplyResources(this.CB_ReverserOff_9, "CB_ReverserOff_9");
            this.CB_ReverserOff_9.Name = "CB_ReverserOff_9";
            this.CB_ReverserOff_9.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_8
            // 
            resources.ApplyResources(this.CB_ReverserOff_8, "CB_ReverserOff_8");
            this.CB_ReverserOff_8.Name = "CB_ReverserOff_8";
            this.CB_ReverserOff_8.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_14
            // 
            resources.ApplyResources(this.CB_ReverserPrio_14, "CB_ReverserPrio_14");
            this.CB_ReverserPrio_14.Name = "CB_ReverserPrio_14";
            this.CB_ReverserPrio_14.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_13
            // 
            resources.ApplyResources(this.CB_ReverserPrio_13, "CB_ReverserPrio_13");
            this.CB_ReverserPrio_13.Name = "CB_ReverserPrio_13";
            this.CB_ReverserPrio_13.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_12
            // 
            resources.ApplyResources(this.CB_ReverserPrio_12, "CB_ReverserPrio_12");
            this.CB_ReverserPrio_12.Name = "CB_ReverserPrio_12";
            this.CB_ReverserPrio_12.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_11
            // 
            resources.ApplyResources(this.CB_ReverserPrio_11, "CB_ReverserPrio_11");
            this.CB_ReverserPrio_11.Name = "CB_ReverserPrio_11";
            this.CB_ReverserPrio_11.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_10
            // 
            resources.ApplyResources(this.CB_ReverserPrio_10, "CB_ReverserPrio_10");
            this.CB_ReverserPrio_10.Name = "CB_ReverserPrio_10";
            this.CB_ReverserPrio_10.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_9
            // 
            resources.ApplyResources(this.CB_ReverserPrio_9, "CB_ReverserPrio_9");
            this.CB_ReverserPrio_9.Name = "CB_ReverserPrio_9";
            this.CB_ReverserPrio_9.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserPrio_8
            // 
            resources.ApplyResources(this.CB_ReverserPrio_8, "CB_ReverserPrio_8");
            this.CB_ReverserPrio_8.Name = "CB_ReverserPrio_8";
            this.CB_ReverserPrio_8.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // CB_ReverserOn_0
            // 
            resources.ApplyResources(this.CB_ReverserOn_0, "CB_ReverserOn_0");
            this.CB_ReverserOn_0.Name = "CB_ReverserOn_0";
            this.CB_ReverserOn_0.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_1
            // 
            resources.ApplyResources(this.CB_ReverserOn_1, "CB_ReverserOn_1");
            this.CB_ReverserOn_1.Name = "CB_ReverserOn_1";
            this.CB_ReverserOn_1.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_2
            // 
            resources.ApplyResources(this.CB_ReverserOn_2, "CB_ReverserOn_2");
            this.CB_ReverserOn_2.Name = "CB_ReverserOn_2";
            this.CB_ReverserOn_2.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // CB_ReverserOn_3
            // 
            resources.ApplyResources(this.CB_ReverserOn_3, "CB_ReverserOn_3");
            this.CB_ReverserOn_3.Name = "CB_ReverserOn_3";
            this.CB_ReverserOn_3.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // CB_ReverserOff_0
            // 
            resources.ApplyResources(this.CB_ReverserOff_0, "CB_ReverserOff_0");
            this.CB_ReverserOff_0.Name = "CB_ReverserOff_0";
            this.CB_ReverserOff_0.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_1
            // 
            resources.ApplyResources(this.CB_ReverserOff_1, "CB_ReverserOff_1");
            this.CB_ReverserOff_1.Name = "CB_ReverserOff_1";
            this.CB_ReverserOff_1.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_2
            // 
            resources.ApplyResources(this.CB_ReverserOff_2, "CB_ReverserOff_2");
            this.CB_ReverserOff_2.Name = "CB_ReverserOff_2";
            this.CB_ReverserOff_2.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_3
            // 
            resources.ApplyResources(this.CB_ReverserOff_3, "CB_ReverserOff_3");
            this.CB_ReverserOff_3.Name = "CB_ReverserOff_3";
            this.CB_ReverserOff_3.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_4
            // 
            resources.ApplyResources(this.CB_ReverserOff_4, "CB_ReverserOff_4");
            this.CB_ReverserOff_4.Name = "CB_ReverserOff_4";
            this.CB_ReverserOff_4.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_5
            // 
            resources.ApplyResources(this.CB_ReverserOff_5, "CB_ReverserOff_5");
            this.CB_ReverserOff_5.Name = "CB_ReverserOff_5";
            this.CB_ReverserOff_5.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_6
            // 
            resources.ApplyResources(this.CB_ReverserOff_6, "CB_ReverserOff_6");
            this.CB_ReverserOff_6.Name = "CB_ReverserOff_6";
            this.CB_ReverserOff_6.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOff_7
            // 
            resources.ApplyResources(this.CB_ReverserOff_7, "CB_ReverserOff_7");
            this.CB_ReverserOff_7.Name = "CB_ReverserOff_7";
            this.CB_ReverserOff_7.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_15
            // 
            resources.ApplyResources(this.CB_ReverserOn_15, "CB_ReverserOn_15");
            this.CB_ReverserOn_15.Name = "CB_ReverserOn_15";
            this.CB_ReverserOn_15.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // CB_ReverserOn_14
            // 
            resources.ApplyResources(this.CB_ReverserOn_14, "CB_ReverserOn_14");
            this.CB_ReverserOn_14.Name = "CB_ReverserOn_14";
            this.CB_ReverserOn_14.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // CB_ReverserOn_13
            // 
            resources.ApplyResources(this.CB_ReverserOn_13, "CB_ReverserOn_13");
            this.CB_ReverserOn_13.Name = "CB_ReverserOn_13";
            this.CB_ReverserOn_13.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // CB_ReverserOn_12
            // 
            resources.ApplyResources(this.CB_ReverserOn_12, "CB_ReverserOn_12");
            this.CB_ReverserOn_12.Name = "CB_ReverserOn_12";
            this.CB_ReverserOn_12.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // CB_ReverserOn_11
            // 
            resources.ApplyResources(this.CB_ReverserOn_11, "CB_ReverserOn_11");
            this.CB_ReverserOn_11.Name = "CB_ReverserOn_11";
            this.CB_ReverserOn_11.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // CB_ReverserOn_10
            // 
            resources.ApplyResources(this.CB_ReverserOn_10, "CB_ReverserOn_10");
            this.CB_ReverserOn_10.Name = "CB_ReverserOn_10";
            this.CB_ReverserOn_10.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_4
            // 
            resources.ApplyResources(this.CB_ReverserOn_4, "CB_ReverserOn_4");
            this.CB_ReverserOn_4.Name = "CB_ReverserOn_4";
            this.CB_ReverserOn_4.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_9
            // 
            resources.ApplyResources(this.CB_ReverserOn_9, "CB_ReverserOn_9");
            this.CB_ReverserOn_9.Name = "CB_ReverserOn_9";
            this.CB_ReverserOn_9.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_5
            // 
            resources.ApplyResources(this.CB_ReverserOn_5, "CB_ReverserOn_5");
            this.CB_ReverserOn_5.Name = "CB_ReverserOn_5";
            this.CB_ReverserOn_5.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_8
            // 
            resources.ApplyResources(this.CB_ReverserOn_8, "CB_ReverserOn_8");
            this.CB_ReverserOn_8.Name = "CB_ReverserOn_8";
            this.CB_ReverserOn_8.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_6
            // 
            resources.ApplyResources(this.CB_ReverserOn_6, "CB_ReverserOn_6");
            this.CB_ReverserOn_6.Name = "CB_ReverserOn_6";
            this.CB_ReverserOn_6.UseVisualStyleBackColor = true;
            // 
            // CB_ReverserOn_7
            // 
            resources.ApplyResources(this.CB_ReverserOn_7, "CB_ReverserOn_7");
            this.CB_ReverserOn_7.Name = "CB_ReverserOn_7";
            this.CB_ReverserOn_7.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // TP_CVBit
            // 
            this.TP_CVBit.Controls.Add(this.GB_CVBitarray);
            resources.ApplyResources(this.TP_CVBit, "TP_CVBit");
            this.TP_CVBit.Name = "TP_CVBit";
            this.TP_CVBit.UseVisualStyleBackColor = true;
            // 
            // GB_CVBitarray
            // 
            this.GB_CVBitarray.Controls.Add(this.RB_Bit7);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit6);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit5);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit4);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit3);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit2);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit1);
            this.GB_CVBitarray.Controls.Add(this.RB_Bit0);
            this.GB_CVBitarray.Controls.Add(this.label37);
            this.GB_CVBitarray.Controls.Add(this.label38);
            this.GB_CVBitarray.Controls.Add(this.label39);
            this.GB_CVBitarray.Controls.Add(this.label40);
            this.GB_CVBitarray.Controls.Add(this.label41);
            this.GB_CVBitarray.Controls.Add(this.label42);
            this.GB_CVBitarray.Controls.Add(this.label43);
            this.GB_CVBitarray.Controls.Add(this.label44);
            this.GB_CVBitarray.Controls.Add(this.label54);
            this.GB_CVBitarray.Controls.Add(this.TB_CVBitInteger);
            this.GB_CVBitarray.Controls.Add(this.label14);
            this.GB_CVBitarray.Controls.Add(this.label13);
            this.GB_CVBitarray.Controls.Add(this.label12);
            this.GB_CVBitarray.Controls.Add(this.label11);
            this.GB_CVBitarray.Controls.Add(this.label10);
            this.GB_CVBitarray.Controls.Add(this.label9);
            this.GB_CVBitarray.Controls.Add(this.label8);
            this.GB_CVBitarray.Controls.Add(this.label7);
            this.GB_CVBitarray.Controls.Add(this.LabelBit0);
            this.GB_CVBitarray.Controls.Add(this.label5);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit7);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit6);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit5);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit4);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit3);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit2);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit1);
            this.GB_CVBitarray.Controls.Add(this.CB_Bit0);
            resources.ApplyResources(this.GB_CVBitarray, "GB_CVBitarray");
            this.GB_CVBitarray.Name = "GB_CVBitarray";
            this.GB_CVBitarray.TabStop = false;
            // 
            // RB_Bit7
            // 
            resources.ApplyResources(this.RB_Bit7, "RB_Bit7");
            this.RB_Bit7.Name = "RB_Bit7";
            this.RB_Bit7.TabStop = true;
            this.RB_Bit7.UseVisualStyleBackColor = true;
            this.RB_Bit7.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit6
            // 
            resources.ApplyResources(this.RB_Bit6, "RB_Bit6");
            this.RB_Bit6.Name = "RB_Bit6";
            this.RB_Bit6.TabStop = true;
            this.RB_Bit6.UseVisualStyleBackColor = true;
            this.RB_Bit6.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit5
            // 
            resources.ApplyResources(this.RB_Bit5, "RB_Bit5");
            this.RB_Bit5.Name = "RB_Bit5";
            this.RB_Bit5.TabStop = true;
            this.RB_Bit5.UseVisualStyleBackColor = true;
            this.RB_Bit5.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit4
            // 
            resources.ApplyResources(this.RB_Bit4, "RB_Bit4");
            this.RB_Bit4.Name = "RB_Bit4";
            this.RB_Bit4.TabStop = true;
            this.RB_Bit4.UseVisualStyleBackColor = true;
            this.RB_Bit4.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit3
            // 
            resources.ApplyResources(this.RB_Bit3, "RB_Bit3");
            this.RB_Bit3.Name = "RB_Bit3";
            this.RB_Bit3.TabStop = true;
            this.RB_Bit3.UseVisualStyleBackColor = true;
            this.RB_Bit3.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit2
            // 
            resources.ApplyResources(this.RB_Bit2, "RB_Bit2");
            this.RB_Bit2.Name = "RB_Bit2";
            this.RB_Bit2.TabStop = true;
            this.RB_Bit2.UseVisualStyleBackColor = true;
            this.RB_Bit2.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit1
            // 
            resources.ApplyResources(this.RB_Bit1, "RB_Bit1");
            this.RB_Bit1.Name = "RB_Bit1";
            this.RB_Bit1.TabStop = true;
            this.RB_Bit1.UseVisualStyleBackColor = true;
            this.RB_Bit1.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bit0
            // 
            resources.ApplyResources(this.RB_Bit0, "RB_Bit0");
            this.RB_Bit0.Name = "RB_Bit0";
            this.RB_Bit0.TabStop = true;
            this.RB_Bit0.UseVisualStyleBackColor = true;
            this.RB_Bit0.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // TB_CVBitInteger
            // 
            resources.ApplyResources(this.TB_CVBitInteger, "TB_CVBitInteger");
            this.TB_CVBitInteger.Name = "TB_CVBitInteger";
            this.TB_CVBitInteger.ReadOnly = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // LabelBit0
            // 
            resources.ApplyResources(this.LabelBit0, "LabelBit0");
            this.LabelBit0.Name = "LabelBit0";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // CB_Bit7
            // 
            resources.ApplyResources(this.CB_Bit7, "CB_Bit7");
            this.CB_Bit7.Name = "CB_Bit7";
            this.CB_Bit7.UseVisualStyleBackColor = true;
            this.CB_Bit7.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit6
            // 
            resources.ApplyResources(this.CB_Bit6, "CB_Bit6");
            this.CB_Bit6.Name = "CB_Bit6";
            this.CB_Bit6.UseVisualStyleBackColor = true;
            this.CB_Bit6.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit5
            // 
            resources.ApplyResources(this.CB_Bit5, "CB_Bit5");
            this.CB_Bit5.Name = "CB_Bit5";
            this.CB_Bit5.UseVisualStyleBackColor = true;
            this.CB_Bit5.CheckStateChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit4
            // 
            resources.ApplyResources(this.CB_Bit4, "CB_Bit4");
            this.CB_Bit4.Name = "CB_Bit4";
            this.CB_Bit4.UseVisualStyleBackColor = true;
            this.CB_Bit4.CheckStateChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit3
            // 
            resources.ApplyResources(this.CB_Bit3, "CB_Bit3");
            this.CB_Bit3.Name = "CB_Bit3";
            this.CB_Bit3.UseVisualStyleBackColor = true;
            this.CB_Bit3.CheckStateChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit2
            // 
            resources.ApplyResources(this.CB_Bit2, "CB_Bit2");
            this.CB_Bit2.Name = "CB_Bit2";
            this.CB_Bit2.UseVisualStyleBackColor = true;
            this.CB_Bit2.CheckStateChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit1
            // 
            resources.ApplyResources(this.CB_Bit1, "CB_Bit1");
            this.CB_Bit1.Name = "CB_Bit1";
            this.CB_Bit1.UseVisualStyleBackColor = true;
            this.CB_Bit1.CheckStateChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // CB_Bit0
            // 
            resources.ApplyResources(this.CB_Bit0, "CB_Bit0");
            this.CB_Bit0.Name = "CB_Bit0";
            this.CB_Bit0.UseVisualStyleBackColor = true;
            this.CB_Bit0.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
            // 
            // TP_CVInhibit
            // 
            this.TP_CVInhibit.Controls.Add(this.TB_DCC_ADDR_RG_High);
            this.TP_CVInhibit.Controls.Add(this.TB_DCC_ADDR_RG_Low);
            this.TP_CVInhibit.Controls.Add(this.LabelDCC_ADDR_RG_Low);
            this.TP_CVInhibit.Controls.Add(this.TBInhibitON);
            this.TP_CVInhibit.Controls.Add(this.labelDCC_ADDR_RG_High);
            this.TP_CVInhibit.Controls.Add(this.LabelDCC_ADR_RG);
            this.TP_CVInhibit.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.TP_CVInhibit, "TP_CVInhibit");
            this.TP_CVInhibit.Name = "TP_CVInhibit";
            this.TP_CVInhibit.UseVisualStyleBackColor = true;
            // 
            // TB_DCC_ADDR_RG_High
            // 
            resources.ApplyResources(this.TB_DCC_ADDR_RG_High, "TB_DCC_ADDR_RG_High");
            this.TB_DCC_ADDR_RG_High.Name = "TB_DCC_ADDR_RG_High";
            this.TB_DCC_ADDR_RG_High.ReadOnly = true;
            // 
            // TB_DCC_ADDR_RG_Low
            // 
            resources.ApplyResources(this.TB_DCC_ADDR_RG_Low, "TB_DCC_ADDR_RG_Low");
            this.TB_DCC_ADDR_RG_Low.Name = "TB_DCC_ADDR_RG_Low";
            this.TB_DCC_ADDR_RG_Low.ReadOnly = true;
            // 
            // LabelDCC_ADDR_RG_Low
            // 
            resources.ApplyResources(this.LabelDCC_ADDR_RG_Low, "LabelDCC_ADDR_RG_Low");
            this.LabelDCC_ADDR_RG_Low.Name = "LabelDCC_ADDR_RG_Low";
            // 
            // TBInhibitON
            // 
            resources.ApplyResources(this.TBInhibitON, "TBInhibitON");
            this.TBInhibitON.Name = "TBInhibitON";
            this.TBInhibitON.TextChanged += new System.EventHandler(this.TB_TextInhibitONChangedEvent);
            this.TBInhibitON.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
            // 
            // labelDCC_ADDR_RG_High
            // 
            resources.ApplyResources(this.labelDCC_ADDR_RG_High, "labelDCC_ADDR_RG_High");
            this.labelDCC_ADDR_RG_High.Name = "labelDCC_ADDR_RG_High";
            // 
            // LabelDCC_ADR_RG
            // 
            resources.ApplyResources(this.LabelDCC_ADR_RG, "LabelDCC_ADR_RG");
            this.LabelDCC_ADR_RG.Name = "LabelDCC_ADR_RG";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RBInhibitON_G);
            this.groupBox2.Controls.Add(this.RBInhibitON_R);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // RBInhibitON_G
            // 
            resources.ApplyResources(this.RBInhibitON_G, "RBInhibitON_G");
            this.RBInhibitON_G.Name = "RBInhibitON_G";
            this.RBInhibitON_G.TabStop = true;
            this.RBInhibitON_G.UseVisualStyleBackColor = true;
            // 
            // RBInhibitON_R
            // 
            resources.ApplyResources(this.RBInhibitON_R, "RBInhibitON_R");
            this.RBInhibitON_R.Name = "RBInhibitON_R";
            this.RBInhibitON_R.TabStop = true;
            this.RBInhibitON_R.UseVisualStyleBackColor = true;
            this.RBInhibitON_R.CheckedChanged += new System.EventHandler(this.TB_TextInhibitONChangedEvent);
            // 
            // TP_BiDiBTrack_Settings
            // 
            this.TP_BiDiBTrack_Settings.Controls.Add(this.BUT_CancelBiDiBTrack_Settings);
            this.TP_BiDiBTrack_Settings.Controls.Add(this.BUT_SaveBiDiBTrack_Settings);
            this.TP_BiDiBTrack_Settings.Controls.Add(this.label34);
            this.TP_BiDiBTrack_Settings.Controls.Add(this.CB_BiDiBTrack_Node);
            resources.ApplyResources(this.TP_BiDiBTrack_Settings, "TP_BiDiBTrack_Settings");
            this.TP_BiDiBTrack_Settings.Name = "TP_BiDiBTrack_Settings";
            this.TP_BiDiBTrack_Settings.UseVisualStyleBackColor = true;
            // 
            // BUT_CancelBiDiBTrack_Settings
            // 
            resources.ApplyResources(this.BUT_CancelBiDiBTrack_Settings, "BUT_CancelBiDiBTrack_Settings");
            this.BUT_CancelBiDiBTrack_Settings.Name = "BUT_CancelBiDiBTrack_Settings";
            this.BUT_CancelBiDiBTrack_Settings.UseVisualStyleBackColor = true;
            this.BUT_CancelBiDiBTrack_Settings.Click += new System.EventHandler(this.BUT_CancelBiDiBTrack_Settings_Click);
            // 
            // BUT_SaveBiDiBTrack_Settings
            // 
            resources.ApplyResources(this.BUT_SaveBiDiBTrack_Settings, "BUT_SaveBiDiBTrack_Settings");
            this.BUT_SaveBiDiBTrack_Settings.Name = "BUT_SaveBiDiBTrack_Settings";
            this.BUT_SaveBiDiBTrack_Settings.UseVisualStyleBackColor = true;
            this.BUT_SaveBiDiBTrack_Settings.Click += new System.EventHandler(this.BUT_SaveBiDiBTrack_Settings_Click);
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // CB_BiDiBTrack_Node
            // 
            this.CB_BiDiBTrack_Node.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_BiDiBTrack_Node.FormattingEnabled = true;
            resources.ApplyResources(this.CB_BiDiBTrack_Node, "CB_BiDiBTrack_Node");
            this.CB_BiDiBTrack_Node.Name = "CB_BiDiBTrack_Node";
            // 
            // TP_CVByte
            // 
            this.TP_CVByte.Controls.Add(this.label_ValidValues);
            this.TP_CVByte.Controls.Add(this.label36);
            this.TP_CVByte.Controls.Add(this.TB_CVByteValue);
            this.TP_CVByte.Controls.Add(this.label35);
            this.TP_CVByte.Controls.Add(this.TB_CVByteValueReal);
            this.TP_CVByte.Controls.Add(this.label_CVName);
            resources.ApplyResources(this.TP_CVByte, "TP_CVByte");
            this.TP_CVByte.Name = "TP_CVByte";
            this.TP_CVByte.UseVisualStyleBackColor = true;
            // 
            // label_ValidValues
            // 
            resources.ApplyResources(this.label_ValidValues, "label_ValidValues");
            this.label_ValidValues.Name = "label_ValidValues";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // TB_CVByteValue
            // 
            resources.ApplyResources(this.TB_CVByteValue, "TB_CVByteValue");
            this.TB_CVByteValue.Name = "TB_CVByteValue";
            this.TB_CVByteValue.TextChanged += new System.EventHandler(this.TB_CVByteValue_TextChanged);
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // TB_CVByteValueReal
            // 
            resources.ApplyResources(this.TB_CVByteValueReal, "TB_CVByteValueReal");
            this.TB_CVByteValueReal.Name = "TB_CVByteValueReal";
            this.TB_CVByteValueReal.ReadOnly = true;
            // 
            // label_CVName
            // 
            resources.ApplyResources(this.label_CVName, "label_CVName");
            this.label_CVName.Name = "label_CVName";
            // 
            // TP_Converter
            // 
            this.TP_Converter.Controls.Add(this.button_Start);
            this.TP_Converter.Controls.Add(this.TB_InputFile);
            this.TP_Converter.Controls.Add(this.buttonSelectFile);
            resources.ApplyResources(this.TP_Converter, "TP_Converter");
            this.TP_Converter.Name = "TP_Converter";
            this.TP_Converter.UseVisualStyleBackColor = true;
            // 
            // button_Start
            // 
            resources.ApplyResources(this.button_Start, "button_Start");
            this.button_Start.Name = "button_Start";
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // TB_InputFile
            // 
            resources.ApplyResources(this.TB_InputFile, "TB_InputFile");
            this.TB_InputFile.Name = "TB_InputFile";
            // 
            // buttonSelectFile
            // 
            resources.ApplyResources(this.buttonSelectFile, "buttonSelectFile");
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // TP_CVBitr
            // 
            this.TP_CVBitr.Controls.Add(this.GB_Bitr);
            resources.ApplyResources(this.TP_CVBitr, "TP_CVBitr");
            this.TP_CVBitr.Name = "TP_CVBitr";
            this.TP_CVBitr.UseVisualStyleBackColor = true;
            // 
            // GB_Bitr
            // 
            this.GB_Bitr.Controls.Add(this.label_RadioGroup2);
            this.GB_Bitr.Controls.Add(this.CB_RadioGroup2);
            this.GB_Bitr.Controls.Add(this.RB_Bitr15);
            this.GB_Bitr.Controls.Add(this.RB_Bitr14);
            this.GB_Bitr.Controls.Add(this.RB_Bitr13);
            this.GB_Bitr.Controls.Add(this.RB_Bitr12);
            this.GB_Bitr.Controls.Add(this.RB_Bitr11);
            this.GB_Bitr.Controls.Add(this.RB_Bitr10);
            this.GB_Bitr.Controls.Add(this.RB_Bitr9);
            this.GB_Bitr.Controls.Add(this.RB_Bitr8);
            this.GB_Bitr.Controls.Add(this.label55);
            this.GB_Bitr.Controls.Add(this.label56);
            this.GB_Bitr.Controls.Add(this.label57);
            this.GB_Bitr.Controls.Add(this.label58);
            this.GB_Bitr.Controls.Add(this.label59);
            this.GB_Bitr.Controls.Add(this.label60);
            this.GB_Bitr.Controls.Add(this.label61);
            this.GB_Bitr.Controls.Add(this.label62);
            this.GB_Bitr.Controls.Add(this.label63);
            this.GB_Bitr.Controls.Add(this.RB_Bitr7);
            this.GB_Bitr.Controls.Add(this.RB_Bitr6);
            this.GB_Bitr.Controls.Add(this.RB_Bitr5);
            this.GB_Bitr.Controls.Add(this.RB_Bitr4);
            this.GB_Bitr.Controls.Add(this.RB_Bitr3);
            this.GB_Bitr.Controls.Add(this.RB_Bitr2);
            this.GB_Bitr.Controls.Add(this.RB_Bitr1);
            this.GB_Bitr.Controls.Add(this.RB_Bitr0);
            this.GB_Bitr.Controls.Add(this.TB_CVBitr);
            this.GB_Bitr.Controls.Add(this.label45);
            this.GB_Bitr.Controls.Add(this.label46);
            this.GB_Bitr.Controls.Add(this.label47);
            this.GB_Bitr.Controls.Add(this.label48);
            this.GB_Bitr.Controls.Add(this.label49);
            this.GB_Bitr.Controls.Add(this.label50);
            this.GB_Bitr.Controls.Add(this.label51);
            this.GB_Bitr.Controls.Add(this.label52);
            this.GB_Bitr.Controls.Add(this.label53);
            this.GB_Bitr.Controls.Add(this.label64);
            resources.ApplyResources(this.GB_Bitr, "GB_Bitr");
            this.GB_Bitr.Name = "GB_Bitr";
            this.GB_Bitr.TabStop = false;
            // 
            // label_RadioGroup2
            // 
            resources.ApplyResources(this.label_RadioGroup2, "label_RadioGroup2");
            this.label_RadioGroup2.Name = "label_RadioGroup2";
            // 
            // CB_RadioGroup2
            // 
            this.CB_RadioGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_RadioGroup2.FormattingEnabled = true;
            resources.ApplyResources(this.CB_RadioGroup2, "CB_RadioGroup2");
            this.CB_RadioGroup2.Name = "CB_RadioGroup2";
            this.CB_RadioGroup2.SelectedIndexChanged += new System.EventHandler(this.CB_RadioGroup2_SelectedIndexChanged);
            // 
            // RB_Bitr15
            // 
            resources.ApplyResources(this.RB_Bitr15, "RB_Bitr15");
            this.RB_Bitr15.Name = "RB_Bitr15";
            this.RB_Bitr15.TabStop = true;
            this.RB_Bitr15.UseVisualStyleBackColor = true;
            this.RB_Bitr15.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr14
            // 
            resources.ApplyResources(this.RB_Bitr14, "RB_Bitr14");
            this.RB_Bitr14.Name = "RB_Bitr14";
            this.RB_Bitr14.TabStop = true;
            this.RB_Bitr14.UseVisualStyleBackColor = true;
            this.RB_Bitr14.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr13
            // 
            resources.ApplyResources(this.RB_Bitr13, "RB_Bitr13");
            this.RB_Bitr13.Name = "RB_Bitr13";
            this.RB_Bitr13.TabStop = true;
            this.RB_Bitr13.UseVisualStyleBackColor = true;
            this.RB_Bitr13.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr12
            // 
            resources.ApplyResources(this.RB_Bitr12, "RB_Bitr12");
            this.RB_Bitr12.Name = "RB_Bitr12";
            this.RB_Bitr12.TabStop = true;
            this.RB_Bitr12.UseVisualStyleBackColor = true;
            this.RB_Bitr12.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr11
            // 
            resources.ApplyResources(this.RB_Bitr11, "RB_Bitr11");
            this.RB_Bitr11.Name = "RB_Bitr11";
            this.RB_Bitr11.TabStop = true;
            this.RB_Bitr11.UseVisualStyleBackColor = true;
            this.RB_Bitr11.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr10
            // 
            resources.ApplyResources(this.RB_Bitr10, "RB_Bitr10");
            this.RB_Bitr10.Name = "RB_Bitr10";
            this.RB_Bitr10.TabStop = true;
            this.RB_Bitr10.UseVisualStyleBackColor = true;
            this.RB_Bitr10.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr9
            // 
            resources.ApplyResources(this.RB_Bitr9, "RB_Bitr9");
            this.RB_Bitr9.Name = "RB_Bitr9";
            this.RB_Bitr9.TabStop = true;
            this.RB_Bitr9.UseVisualStyleBackColor = true;
            this.RB_Bitr9.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr8
            // 
            resources.ApplyResources(this.RB_Bitr8, "RB_Bitr8");
            this.RB_Bitr8.Name = "RB_Bitr8";
            this.RB_Bitr8.TabStop = true;
            this.RB_Bitr8.UseVisualStyleBackColor = true;
            this.RB_Bitr8.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.Name = "label60";
            // 
            // label61
            // 
            resources.ApplyResources(this.label61, "label61");
            this.label61.Name = "label61";
            // 
            // label62
            // 
            resources.ApplyResources(this.label62, "label62");
            this.label62.Name = "label62";
            // 
            // label63
            // 
            resources.ApplyResources(this.label63, "label63");
            this.label63.Name = "label63";
            // 
            // RB_Bitr7
            // 
            resources.ApplyResources(this.RB_Bitr7, "RB_Bitr7");
            this.RB_Bitr7.Name = "RB_Bitr7";
            this.RB_Bitr7.TabStop = true;
            this.RB_Bitr7.UseVisualStyleBackColor = true;
            this.RB_Bitr7.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr6
            // 
            resources.ApplyResources(this.RB_Bitr6, "RB_Bitr6");
            this.RB_Bitr6.Name = "RB_Bitr6";
            this.RB_Bitr6.TabStop = true;
            this.RB_Bitr6.UseVisualStyleBackColor = true;
            this.RB_Bitr6.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr5
            // 
            resources.ApplyResources(this.RB_Bitr5, "RB_Bitr5");
            this.RB_Bitr5.Name = "RB_Bitr5";
            this.RB_Bitr5.TabStop = true;
            this.RB_Bitr5.UseVisualStyleBackColor = true;
            this.RB_Bitr5.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr4
            // 
            resources.ApplyResources(this.RB_Bitr4, "RB_Bitr4");
            this.RB_Bitr4.Name = "RB_Bitr4";
            this.RB_Bitr4.TabStop = true;
            this.RB_Bitr4.UseVisualStyleBackColor = true;
            this.RB_Bitr4.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr3
            // 
            resources.ApplyResources(this.RB_Bitr3, "RB_Bitr3");
            this.RB_Bitr3.Name = "RB_Bitr3";
            this.RB_Bitr3.TabStop = true;
            this.RB_Bitr3.UseVisualStyleBackColor = true;
            this.RB_Bitr3.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr2
            // 
            resources.ApplyResources(this.RB_Bitr2, "RB_Bitr2");
            this.RB_Bitr2.Name = "RB_Bitr2";
            this.RB_Bitr2.TabStop = true;
            this.RB_Bitr2.UseVisualStyleBackColor = true;
            this.RB_Bitr2.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr1
            // 
            resources.ApplyResources(this.RB_Bitr1, "RB_Bitr1");
            this.RB_Bitr1.Name = "RB_Bitr1";
            this.RB_Bitr1.TabStop = true;
            this.RB_Bitr1.UseVisualStyleBackColor = true;
            this.RB_Bitr1.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // RB_Bitr0
            // 
            resources.ApplyResources(this.RB_Bitr0, "RB_Bitr0");
            this.RB_Bitr0.Name = "RB_Bitr0";
            this.RB_Bitr0.TabStop = true;
            this.RB_Bitr0.UseVisualStyleBackColor = true;
            this.RB_Bitr0.CheckedChanged += new System.EventHandler(this.RB_Bitr_CheckedChanged);
            // 
            // TB_CVBitr
            // 
            resources.ApplyResources(this.TB_CVBitr, "TB_CVBitr");
            this.TB_CVBitr.Name = "TB_CVBitr";
            this.TB_CVBitr.ReadOnly = true;
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.Name = "label49";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // TP_Messages
            // 
            this.TP_Messages.Controls.Add(this.RTB_CVMessages);
            resources.ApplyResources(this.TP_Messages, "TP_Messages");
            this.TP_Messages.Name = "TP_Messages";
            this.TP_Messages.UseVisualStyleBackColor = true;
            // 
            // RTB_CVMessages
            // 
            resources.ApplyResources(this.RTB_CVMessages, "RTB_CVMessages");
            this.RTB_CVMessages.Name = "RTB_CVMessages";
            // 
            // TP_CVDirect
            // 
            this.TP_CVDirect.Controls.Add(this.button_CVWriteDirect);
            this.TP_CVDirect.Controls.Add(this.button_CVReadDirect);
            this.TP_CVDirect.Controls.Add(this.TB_CVValue);
            this.TP_CVDirect.Controls.Add(this.label67);
            this.TP_CVDirect.Controls.Add(this.TB_CVNumber);
            this.TP_CVDirect.Controls.Add(this.label65);
            resources.ApplyResources(this.TP_CVDirect, "TP_CVDirect");
            this.TP_CVDirect.Name = "TP_CVDirect";
            this.TP_CVDirect.UseVisualStyleBackColor = true;
            // 
            // button_CVWriteDirect
            // 
            resources.ApplyResources(this.button_CVWriteDirect, "button_CVWriteDirect");
            this.button_CVWriteDirect.Name = "button_CVWriteDirect";
            this.button_CVWriteDirect.UseVisualStyleBackColor = true;
            this.button_CVWriteDirect.Click += new System.EventHandler(this.button_CVWriteDirect_Click);
            // 
            // button_CVReadDirect
            // 
            resources.ApplyResources(this.button_CVReadDirect, "button_CVReadDirect");
            this.button_CVReadDirect.Name = "button_CVReadDirect";
            this.button_CVReadDirect.UseVisualStyleBackColor = true;
            this.button_CVReadDirect.Click += new System.EventHandler(this.button_CVReadDirect_Click);
            // 
            // TB_CVValue
            // 
            resources.ApplyResources(this.TB_CVValue, "TB_CVValue");
            this.TB_CVValue.Name = "TB_CVValue";
            // 
            // label67
            // 
            resources.ApplyResources(this.label67, "label67");
            this.label67.Name = "label67";
            // 
            // TB_CVNumber
            // 
            resources.ApplyResources(this.TB_CVNumber, "TB_CVNumber");
            this.TB_CVNumber.Name = "TB_CVNumber";
            this.TB_CVNumber.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label65
            // 
            resources.ApplyResources(this.label65, "label65");
            this.label65.Name = "label65";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSB_Exit,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.TSB_ReadAllCV,
            this.TSB_WriteAllCV,
            this.TSB_StopCVActivieties,
            this.TSB_ReadCVXml,
            this.TSB_WriteCVXml,
            this.TSL_SearchCV,
            this.TSTB_SearchCV,
            this.toolStripSeparator4,
            this.TSL_Decoder,
            this.TSCB_UserDevice,
            this.TSB_SaveUserDevice,
            this.TSB_DeleteUserDevice,
            this.TSB_ExportDecoderAsCSV,
            this.toolStripSeparator2,
            this.TSLabel_DigitalSystem,
            this.TSCB_DigitalSystem,
            this.TSB_NewDigitalSystem,
            this.TSB_ChangeDigitalSystem,
            this.TSB_DeleteDigitalSystem,
            this.TSL_DSSettings,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.TSB_HandleDecoderXML,
            this.TSB_DecoderConverter,
            this.toolStripSeparator5,
            this.toolStripDropDownButton1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // TSB_Exit
            // 
            this.TSB_Exit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_Exit.Image = global::DecoderCVHandler.Properties.Resources.exit1;
            resources.ApplyResources(this.TSB_Exit, "TSB_Exit");
            this.TSB_Exit.Name = "TSB_Exit";
            this.TSB_Exit.Click += new System.EventHandler(this.TSB_Exit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // TSB_ReadAllCV
            // 
            this.TSB_ReadAllCV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ReadAllCV.Image = global::DecoderCVHandler.Properties.Resources.readcv1;
            resources.ApplyResources(this.TSB_ReadAllCV, "TSB_ReadAllCV");
            this.TSB_ReadAllCV.Name = "TSB_ReadAllCV";
            this.TSB_ReadAllCV.Click += new System.EventHandler(this.TSB_ReadAllCV_Click);
            // 
            // TSB_WriteAllCV
            // 
            this.TSB_WriteAllCV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_WriteAllCV.Image = global::DecoderCVHandler.Properties.Resources.WriteCV1;
            resources.ApplyResources(this.TSB_WriteAllCV, "TSB_WriteAllCV");
            this.TSB_WriteAllCV.Name = "TSB_WriteAllCV";
            this.TSB_WriteAllCV.Click += new System.EventHandler(this.TSB_WriteAllCV_Click);
            // 
            // TSB_StopCVActivieties
            // 
            this.TSB_StopCVActivieties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_StopCVActivieties.Image = global::DecoderCVHandler.Properties.Resources.Stopsign;
            resources.ApplyResources(this.TSB_StopCVActivieties, "TSB_StopCVActivieties");
            this.TSB_StopCVActivieties.Name = "TSB_StopCVActivieties";
            this.TSB_StopCVActivieties.Click += new System.EventHandler(this.TSB_StopCVActivieties_Click);
            // 
            // TSB_ReadCVXml
            // 
            this.TSB_ReadCVXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ReadCVXml.Image = global::DecoderCVHandler.Properties.Resources.openfile11;
            resources.ApplyResources(this.TSB_ReadCVXml, "TSB_ReadCVXml");
            this.TSB_ReadCVXml.Name = "TSB_ReadCVXml";
            this.TSB_ReadCVXml.Click += new System.EventHandler(this.TSB_ReadCVXml_Click);
            // 
            // TSB_WriteCVXml
            // 
            this.TSB_WriteCVXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_WriteCVXml.Image = global::DecoderCVHandler.Properties.Resources.save2411;
            resources.ApplyResources(this.TSB_WriteCVXml, "TSB_WriteCVXml");
            this.TSB_WriteCVXml.Name = "TSB_WriteCVXml";
            this.TSB_WriteCVXml.Click += new System.EventHandler(this.TSB_WriteCVXml_Click);
            // 
            // TSL_SearchCV
            // 
            this.TSL_SearchCV.Name = "TSL_SearchCV";
            resources.ApplyResources(this.TSL_SearchCV, "TSL_SearchCV");
            // 
            // TSTB_SearchCV
            // 
            this.TSTB_SearchCV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TSTB_SearchCV.Name = "TSTB_SearchCV";
            resources.ApplyResources(this.TSTB_SearchCV, "TSTB_SearchCV");
            this.TSTB_SearchCV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TSTB_SearchCV_KeyPress);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // TSL_Decoder
            // 
            this.TSL_Decoder.Name = "TSL_Decoder";
            resources.ApplyResources(this.TSL_Decoder, "TSL_Decoder");
            // 
            // TSCB_UserDevice
            // 
            this.TSCB_UserDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.TSCB_UserDevice, "TSCB_UserDevice");
            this.TSCB_UserDevice.Name = "TSCB_UserDevice";
            this.TSCB_UserDevice.SelectedIndexChanged += new System.EventHandler(this.TSCB_UserDevice_SelectedIndexChanged);
            // 
            // TSB_SaveUserDevice
            // 
            this.TSB_SaveUserDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_SaveUserDevice.Image = global::DecoderCVHandler.Properties.Resources.save2411;
            resources.ApplyResources(this.TSB_SaveUserDevice, "TSB_SaveUserDevice");
            this.TSB_SaveUserDevice.Name = "TSB_SaveUserDevice";
            this.TSB_SaveUserDevice.Click += new System.EventHandler(this.TSB_Save_Click);
            // 
            // TSB_DeleteUserDevice
            // 
            this.TSB_DeleteUserDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_DeleteUserDevice.Image = global::DecoderCVHandler.Properties.Resources.trashcan;
            resources.ApplyResources(this.TSB_DeleteUserDevice, "TSB_DeleteUserDevice");
            this.TSB_DeleteUserDevice.Name = "TSB_DeleteUserDevice";
            this.TSB_DeleteUserDevice.Click += new System.EventHandler(this.TSB_DeleteUserDevice_Click);
            // 
            // TSB_ExportDecoderAsCSV
            // 
            this.TSB_ExportDecoderAsCSV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ExportDecoderAsCSV.Image = global::DecoderCVHandler.Properties.Resources.DecoderExport1;
            resources.ApplyResources(this.TSB_ExportDecoderAsCSV, "TSB_ExportDecoderAsCSV");
            this.TSB_ExportDecoderAsCSV.Name = "TSB_ExportDecoderAsCSV";
            this.TSB_ExportDecoderAsCSV.Click += new System.EventHandler(this.TSB_ExportDecoderAsCSV_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // TSLabel_DigitalSystem
            // 
            this.TSLabel_DigitalSystem.Name = "TSLabel_DigitalSystem";
            resources.ApplyResources(this.TSLabel_DigitalSystem, "TSLabel_DigitalSystem");
            // 
            // TSCB_DigitalSystem
            // 
            this.TSCB_DigitalSystem.BackColor = System.Drawing.SystemColors.Window;
            this.TSCB_DigitalSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.TSCB_DigitalSystem, "TSCB_DigitalSystem");
            this.TSCB_DigitalSystem.Name = "TSCB_DigitalSystem";
            this.TSCB_DigitalSystem.SelectedIndexChanged += new System.EventHandler(this.TSBC_DigitalSystem_SelectedIndexChanged);
            // 
            // TSB_NewDigitalSystem
            // 
            this.TSB_NewDigitalSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TSB_NewDigitalSystem, "TSB_NewDigitalSystem");
            this.TSB_NewDigitalSystem.Image = global::DecoderCVHandler.Properties.Resources.DecoderNew;
            this.TSB_NewDigitalSystem.Name = "TSB_NewDigitalSystem";
            // 
            // TSB_ChangeDigitalSystem
            // 
            this.TSB_ChangeDigitalSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_ChangeDigitalSystem.Image = global::DecoderCVHandler.Properties.Resources.technical;
            resources.ApplyResources(this.TSB_ChangeDigitalSystem, "TSB_ChangeDigitalSystem");
            this.TSB_ChangeDigitalSystem.Name = "TSB_ChangeDigitalSystem";
            this.TSB_ChangeDigitalSystem.Click += new System.EventHandler(this.TSB_ChangeDigitalSystem_Click);
            // 
            // TSB_DeleteDigitalSystem
            // 
            this.TSB_DeleteDigitalSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.TSB_DeleteDigitalSystem, "TSB_DeleteDigitalSystem");
            this.TSB_DeleteDigitalSystem.Image = global::DecoderCVHandler.Properties.Resources.trashcan;
            this.TSB_DeleteDigitalSystem.Name = "TSB_DeleteDigitalSystem";
            // 
            // TSL_DSSettings
            // 
            this.TSL_DSSettings.Name = "TSL_DSSettings";
            resources.ApplyResources(this.TSL_DSSettings, "TSL_DSSettings");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // TSB_HandleDecoderXML
            // 
            this.TSB_HandleDecoderXML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_HandleDecoderXML.Image = global::DecoderCVHandler.Properties.Resources.CVImport1;
            resources.ApplyResources(this.TSB_HandleDecoderXML, "TSB_HandleDecoderXML");
            this.TSB_HandleDecoderXML.Name = "TSB_HandleDecoderXML";
            this.TSB_HandleDecoderXML.Click += new System.EventHandler(this.TSB_HandleDecoderXML_Click);
            // 
            // TSB_DecoderConverter
            // 
            this.TSB_DecoderConverter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSB_DecoderConverter.Image = global::DecoderCVHandler.Properties.Resources.DecConverter;
            resources.ApplyResources(this.TSB_DecoderConverter, "TSB_DecoderConverter");
            this.TSB_DecoderConverter.Name = "TSB_DecoderConverter";
            this.TSB_DecoderConverter.Click += new System.EventHandler(this.TSB_DecoderConverter_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMI_AutoSave});
            this.toolStripDropDownButton1.Image = global::DecoderCVHandler.Properties.Resources.config_Icon;
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // TSMI_AutoSave
            // 
            this.TSMI_AutoSave.Name = "TSMI_AutoSave";
            resources.ApplyResources(this.TSMI_AutoSave, "TSMI_AutoSave");
            // 
            // CMSDecoderCV
            // 
            this.CMSDecoderCV.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.CMSDecoderCV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readCVToolStripMenuItem,
            this.writeCVToolStripMenuItem,
            this.readCVsToolStripMenuItem,
            this.writeCVsToolStripMenuItem});
            this.CMSDecoderCV.Name = "CMSVenodrCV";
            resources.ApplyResources(this.CMSDecoderCV, "CMSDecoderCV");
            // 
            // readCVToolStripMenuItem
            // 
            this.readCVToolStripMenuItem.Name = "readCVToolStripMenuItem";
            resources.ApplyResources(this.readCVToolStripMenuItem, "readCVToolStripMenuItem");
            this.readCVToolStripMenuItem.Click += new System.EventHandler(this.readCVToolStripMenuItem_Click);
            // 
            // writeCVToolStripMenuItem
            // 
            this.writeCVToolStripMenuItem.Name = "writeCVToolStripMenuItem";
            resources.ApplyResources(this.writeCVToolStripMenuItem, "writeCVToolStripMenuItem");
            this.writeCVToolStripMenuItem.Click += new System.EventHandler(this.writeCVToolStripMenuItem_Click);
            // 
            // readCVsToolStripMenuItem
            // 
            this.readCVsToolStripMenuItem.Name = "readCVsToolStripMenuItem";
            resources.ApplyResources(this.readCVsToolStripMenuItem, "readCVsToolStripMenuItem");
            this.readCVsToolStripMenuItem.Click += new System.EventHandler(this.readCVsToolStripMenuItem_Click);
            // 
            // writeCVsToolStripMenuItem
            // 
            this.writeCVsToolStripMenuItem.Name = "writeCVsToolStripMenuItem";
            resources.ApplyResources(this.writeCVsToolStripMenuItem, "writeCVsToolStripMenuItem");
            this.writeCVsToolStripMenuItem.Click += new System.EventHandler(this.writeCVsToolStripMenuItem_Click);
            // 
            // DecoderCVHandlerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SP_Main);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DecoderCVHandlerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DecoderCVHandlerForm_FormClosing);
            this.Load += new System.EventHandler(this.DecoderCVHandlerForm_Load);
            this.SP_Main.Panel1.ResumeLayout(false);
            this.SP_Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SP_Main)).EndInit();
            this.SP_Main.ResumeLayout(false);
            this.TC_Decoder.ResumeLayout(false);
            this.TP_CVTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TLVDecoderCV)).EndInit();
            this.TP_CVList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OLV_CVList)).EndInit();
            this.SP_Right.Panel1.ResumeLayout(false);
            this.SP_Right.Panel2.ResumeLayout(false);
            this.SP_Right.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SP_Right)).EndInit();
            this.SP_Right.ResumeLayout(false);
            this.GB_Info.ResumeLayout(false);
            this.GB_Info.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_LocoImage)).EndInit();
            this.GBDecoder.ResumeLayout(false);
            this.GBDecoder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_DecoderImage)).EndInit();
            this.GB_decoderType.ResumeLayout(false);
            this.GB_decoderType.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.TC_CVInput.ResumeLayout(false);
            this.TP_CVLowHigh.ResumeLayout(false);
            this.TP_CVLowHigh.PerformLayout();
            this.TP_CVTerminal_Loop.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TP_CVBit.ResumeLayout(false);
            this.GB_CVBitarray.ResumeLayout(false);
            this.GB_CVBitarray.PerformLayout();
            this.TP_CVInhibit.ResumeLayout(false);
            this.TP_CVInhibit.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.TP_BiDiBTrack_Settings.ResumeLayout(false);
            this.TP_BiDiBTrack_Settings.PerformLayout();
            this.TP_CVByte.ResumeLayout(false);
            this.TP_CVByte.PerformLayout();
            this.TP_Converter.ResumeLayout(false);
            this.TP_Converter.PerformLayout();
            this.TP_CVBitr.ResumeLayout(false);
            this.GB_Bitr.ResumeLayout(false);
            this.GB_Bitr.PerformLayout();
            this.TP_Messages.ResumeLayout(false);
            this.TP_CVDirect.ResumeLayout(false);
            this.TP_CVDirect.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.CMSDecoderCV.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
