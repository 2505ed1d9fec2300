/*
 * Builds the vendor CV editor form: a CV tree or list beside file info and per-type value tabs,
 * with toolbar and menu events wired to handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using BiDiBMonitor.Properties;
using ConfigHandler;

#pragma warning disable 1591 // keine Warnung über fehlende XML-Kommentare

namespace BiDiBMonitor
{
  public partial class FormVendorCV : Form
  {
    /// <summary>
    /// Layout stays suspended while resource values are applied and is resumed only at the end, so
    /// the form is laid out in one pass.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVendorCV));
      this.SCVendorCV = new System.Windows.Forms.SplitContainer();
      this.TC_KnotenCV = new System.Windows.Forms.TabControl();
      this.TP_CVTree = new System.Windows.Forms.TabPage();
      this.TLVVendorCV = new BrightIdeasSoftware.TreeListView();
      this.ILVendorCV = new System.Windows.Forms.ImageList(this.components);
      this.TP_CVList = new System.Windows.Forms.TabPage();
      this.OLV_CVList = new BrightIdeasSoftware.ObjectListView();
      this.Description = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
      this.CV = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
      this.Value = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
      this.NewValue = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
      this.ReadWrite = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
      this.SCVendorCV_Inner = new System.Windows.Forms.SplitContainer();
      this.GBVendorCV_Info = new System.Windows.Forms.GroupBox();
      this.TBVendorCV_LastUpdate = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.TBVendorCV_Decribtion = new System.Windows.Forms.TextBox();
      this.TBVendorCV_Author = new System.Windows.Forms.TextBox();
      this.TBVendorCV_Version = new System.Windows.Forms.TextBox();
      this.TBVendorCV_XMLFile = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.LVendorXMLFileName = new System.Windows.Forms.Label();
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
      this.labelOCCRange = new System.Windows.Forms.Label();
      this.CB_OCCRange = new System.Windows.Forms.ComboBox();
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
      this.label14 = new System.Windows.Forms.Label();
      this.TB_CVBitInteger = new System.Windows.Forms.TextBox();
      this.RB_Bit7 = new System.Windows.Forms.RadioButton();
      this.RB_Bit6 = new System.Windows.Forms.RadioButton();
      this.RB_Bit5 = new System.Windows.Forms.RadioButton();
      this.RB_Bit4 = new System.Windows.Forms.RadioButton();
      this.RB_Bit3 = new System.Windows.Forms.RadioButton();
      this.RB_Bit2 = new System.Windows.Forms.RadioButton();
      this.RB_Bit1 = new System.Windows.Forms.RadioButton();
      this.RB_Bit0 = new System.Windows.Forms.RadioButton();
      this.label37 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label38 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label39 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label40 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label41 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label42 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label43 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label44 = new System.Windows.Forms.Label();
      this.LabelBit0 = new System.Windows.Forms.Label();
      this.label54 = new System.Windows.Forms.Label();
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
      this.labelDCC_ADDR_RG_High = new System.Windows.Forms.Label();
      this.LabelDCC_ADDR_RG_Low = new System.Windows.Forms.Label();
      this.LabelDCC_ADR_RG = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.RBInhibitON_G = new System.Windows.Forms.RadioButton();
      this.RBInhibitON_R = new System.Windows.Forms.RadioButton();
      this.TBInhibitON = new System.Windows.Forms.TextBox();
      this.TP_CVByte = new System.Windows.Forms.TabPage();
      this.label_ValidValues = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.TB_CVByteValue = new System.Windows.Forms.TextBox();
      this.label35 = new System.Windows.Forms.Label();
      this.TB_CVByteValueReal = new System.Windows.Forms.TextBox();
      this.label_CVName = new System.Windows.Forms.Label();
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
      this.label34 = new System.Windows.Forms.Label();
      this.label45 = new System.Windows.Forms.Label();
      this.label46 = new System.Windows.Forms.Label();
      this.label47 = new System.Windows.Forms.Label();
      this.label48 = new System.Windows.Forms.Label();
      this.label49 = new System.Windows.Forms.Label();
      this.label50 = new System.Windows.Forms.Label();
      this.label51 = new System.Windows.Forms.Label();
      this.label52 = new System.Windows.Forms.Label();
      this.label53 = new System.Windows.Forms.Label();
      this.TP_CVLong = new System.Windows.Forms.TabPage();
      this.TB_CVLong2 = new System.Windows.Forms.TextBox();
      this.TB_CVLong3 = new System.Windows.Forms.TextBox();
      this.LB_CVLong2 = new System.Windows.Forms.Label();
      this.LB_CVLong3 = new System.Windows.Forms.Label();
      this.TB_CVLongValue = new System.Windows.Forms.TextBox();
      this.label64 = new System.Windows.Forms.Label();
      this.TB_CVLong0 = new System.Windows.Forms.TextBox();
      this.TB_CVLong1 = new System.Windows.Forms.TextBox();
      this.LB_CVLong0 = new System.Windows.Forms.Label();
      this.LB_CVLong1 = new System.Windows.Forms.Label();
      this.CMSVenodrCV = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.readCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.writeCVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.readCVsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.writeCVsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.TSBExitVendorCV = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.TSBReadAllCV = new System.Windows.Forms.ToolStripButton();
      this.TSBWriteAllCV = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.TSBReadCVFile = new System.Windows.Forms.ToolStripButton();
      this.TSBWriteCVFile = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.TSBStartPermCVRead = new System.Windows.Forms.ToolStripButton();
      this.TSBStopPermCVRead = new System.Windows.Forms.ToolStripButton();
      this.TSL_SearchCV = new System.Windows.Forms.ToolStripLabel();
      this.TSTB_SearchCV = new System.Windows.Forms.ToolStripTextBox();
      this.describedTaskRenderer1 = ((BrightIdeasSoftware.DescribedTaskRenderer)(new BrightIdeasSoftware.DescribedTaskRenderer()));
      ((System.ComponentModel.ISupportInitialize)(this.SCVendorCV)).BeginInit();
      this.SCVendorCV.Panel1.SuspendLayout();
      this.SCVendorCV.Panel2.SuspendLayout();
      this.SCVendorCV.SuspendLayout();
      this.TC_KnotenCV.SuspendLayout();
      this.TP_CVTree.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.TLVVendorCV)).BeginInit();
      this.TP_CVList.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.OLV_CVList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SCVendorCV_Inner)).BeginInit();
      this.SCVendorCV_Inner.Panel1.SuspendLayout();
      this.SCVendorCV_Inner.Panel2.SuspendLayout();
      this.SCVendorCV_Inner.SuspendLayout();
      this.GBVendorCV_Info.SuspendLayout();
      this.TC_CVInput.SuspendLayout();
      this.TP_CVLowHigh.SuspendLayout();
      this.TP_CVTerminal_Loop.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.TP_CVBit.SuspendLayout();
      this.GB_CVBitarray.SuspendLayout();
      this.TP_CVInhibit.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.TP_CVByte.SuspendLayout();
      this.TP_CVBitr.SuspendLayout();
      this.GB_Bitr.SuspendLayout();
      this.TP_CVLong.SuspendLayout();
      this.CMSVenodrCV.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // SCVendorCV
      // 
      resources.ApplyResources(this.SCVendorCV, "SCVendorCV");
      this.SCVendorCV.Name = "SCVendorCV";
      // 
      // SCVendorCV.Panel1
      // 
      resources.ApplyResources(this.SCVendorCV.Panel1, "SCVendorCV.Panel1");
      this.SCVendorCV.Panel1.Controls.Add(this.TC_KnotenCV);
      // 
      // SCVendorCV.Panel2
      // 
      resources.ApplyResources(this.SCVendorCV.Panel2, "SCVendorCV.Panel2");
      this.SCVendorCV.Panel2.Controls.Add(this.SCVendorCV_Inner);
      // 
      // TC_KnotenCV
      // 
      resources.ApplyResources(this.TC_KnotenCV, "TC_KnotenCV");
      this.TC_KnotenCV.Controls.Add(this.TP_CVTree);
      this.TC_KnotenCV.Controls.Add(this.TP_CVList);
      this.TC_KnotenCV.Name = "TC_KnotenCV";
      this.TC_KnotenCV.SelectedIndex = 0;
      // 
      // TP_CVTree
      // 
      resources.ApplyResources(this.TP_CVTree, "TP_CVTree");
      this.TP_CVTree.Controls.Add(this.TLVVendorCV);
      this.TP_CVTree.Name = "TP_CVTree";
      this.TP_CVTree.UseVisualStyleBackColor = true;
      this.TP_CVTree.Enter += new System.EventHandler(this.TP_CVTree_Enter);
      // 
      // TLVVendorCV
      // 
      resources.ApplyResources(this.TLVVendorCV, "TLVVendorCV");
      this.TLVVendorCV.AlternateRowBackColor = System.Drawing.Color.White;
      this.TLVVendorCV.LargeImageList = this.ILVendorCV;
      this.TLVVendorCV.Name = "TLVVendorCV";
      this.TLVVendorCV.OverlayText.Text = resources.GetString("resource.Text");
      this.TLVVendorCV.OwnerDraw = true;
      this.TLVVendorCV.ShowGroups = false;
      this.TLVVendorCV.SmallImageList = this.ILVendorCV;
      this.TLVVendorCV.UseCompatibleStateImageBehavior = false;
      this.TLVVendorCV.View = System.Windows.Forms.View.Details;
      this.TLVVendorCV.VirtualMode = true;
      // 
      // ILVendorCV
      // 
      this.ILVendorCV.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILVendorCV.ImageStream")));
      this.ILVendorCV.TransparentColor = System.Drawing.Color.Transparent;
      this.ILVendorCV.Images.SetKeyName(0, "treenode");
      this.ILVendorCV.Images.SetKeyName(1, "bit");
      this.ILVendorCV.Images.SetKeyName(2, "normal");
      this.ILVendorCV.Images.SetKeyName(3, "adrparent");
      this.ILVendorCV.Images.SetKeyName(4, "intparent");
      this.ILVendorCV.Images.SetKeyName(5, "bitr");
      this.ILVendorCV.Images.SetKeyName(6, "longparent");
      // 
      // TP_CVList
      // 
      resources.ApplyResources(this.TP_CVList, "TP_CVList");
      this.TP_CVList.Controls.Add(this.OLV_CVList);
      this.TP_CVList.Name = "TP_CVList";
      this.TP_CVList.UseVisualStyleBackColor = true;
      this.TP_CVList.Enter += new System.EventHandler(this.TP_CVList_Enter);
      // 
      // OLV_CVList
      // 
      resources.ApplyResources(this.OLV_CVList, "OLV_CVList");
      this.OLV_CVList.AllColumns.Add(this.Description);
      this.OLV_CVList.AllColumns.Add(this.CV);
      this.OLV_CVList.AllColumns.Add(this.Value);
      this.OLV_CVList.AllColumns.Add(this.NewValue);
      this.OLV_CVList.AllColumns.Add(this.ReadWrite);
      this.OLV_CVList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            ((System.Windows.Forms.ColumnHeader)(this.Description)),
            ((System.Windows.Forms.ColumnHeader)(this.CV)),
            ((System.Windows.Forms.ColumnHeader)(this.Value)),
            ((System.Windows.Forms.ColumnHeader)(this.NewValue)),
            ((System.Windows.Forms.ColumnHeader)(this.ReadWrite))});
      this.OLV_CVList.Name = "OLV_CVList";
      this.OLV_CVList.OverlayText.Text = resources.GetString("resource.Text1");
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
      // SCVendorCV_Inner
      // 
      resources.ApplyResources(this.SCVendorCV_Inner, "SCVendorCV_Inner");
      this.SCVendorCV_Inner.Name = "SCVendorCV_Inner";
      // 
      // SCVendorCV_Inner.Panel1
      // 
      resources.ApplyResources(this.SCVendorCV_Inner.Panel1, "SCVendorCV_Inner.Panel1");
      this.SCVendorCV_Inner.Panel1.Controls.Add(this.GBVendorCV_Info);
      // 
      // SCVendorCV_Inner.Panel2
      // 
      resources.ApplyResources(this.SCVendorCV_Inner.Panel2, "SCVendorCV_Inner.Panel2");
      this.SCVendorCV_Inner.Panel2.Controls.Add(this.TC_CVInput);
      // 
      // GBVendorCV_Info
      // 
      resources.ApplyResources(this.GBVendorCV_Info, "GBVendorCV_Info");
      this.GBVendorCV_Info.Controls.Add(this.TBVendorCV_LastUpdate);
      this.GBVendorCV_Info.Controls.Add(this.label4);
      this.GBVendorCV_Info.Controls.Add(this.TBVendorCV_Decribtion);
      this.GBVendorCV_Info.Controls.Add(this.TBVendorCV_Author);
      this.GBVendorCV_Info.Controls.Add(this.TBVendorCV_Version);
      this.GBVendorCV_Info.Controls.Add(this.TBVendorCV_XMLFile);
      this.GBVendorCV_Info.Controls.Add(this.label3);
      this.GBVendorCV_Info.Controls.Add(this.label2);
      this.GBVendorCV_Info.Controls.Add(this.label1);
      this.GBVendorCV_Info.Controls.Add(this.LVendorXMLFileName);
      this.GBVendorCV_Info.Name = "GBVendorCV_Info";
      this.GBVendorCV_Info.TabStop = false;
      // 
      // TBVendorCV_LastUpdate
      // 
      resources.ApplyResources(this.TBVendorCV_LastUpdate, "TBVendorCV_LastUpdate");
      this.TBVendorCV_LastUpdate.Name = "TBVendorCV_LastUpdate";
      this.TBVendorCV_LastUpdate.ReadOnly = true;
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // TBVendorCV_Decribtion
      // 
      resources.ApplyResources(this.TBVendorCV_Decribtion, "TBVendorCV_Decribtion");
      this.TBVendorCV_Decribtion.Name = "TBVendorCV_Decribtion";
      this.TBVendorCV_Decribtion.ReadOnly = true;
      // 
      // TBVendorCV_Author
      // 
      resources.ApplyResources(this.TBVendorCV_Author, "TBVendorCV_Author");
      this.TBVendorCV_Author.Name = "TBVendorCV_Author";
      this.TBVendorCV_Author.ReadOnly = true;
      // 
      // TBVendorCV_Version
      // 
      resources.ApplyResources(this.TBVendorCV_Version, "TBVendorCV_Version");
      this.TBVendorCV_Version.Name = "TBVendorCV_Version";
      this.TBVendorCV_Version.ReadOnly = true;
      // 
      // TBVendorCV_XMLFile
      // 
      resources.ApplyResources(this.TBVendorCV_XMLFile, "TBVendorCV_XMLFile");
      this.TBVendorCV_XMLFile.Name = "TBVendorCV_XMLFile";
      this.TBVendorCV_XMLFile.ReadOnly = true;
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // LVendorXMLFileName
      // 
      resources.ApplyResources(this.LVendorXMLFileName, "LVendorXMLFileName");
      this.LVendorXMLFileName.Name = "LVendorXMLFileName";
      // 
      // TC_CVInput
      // 
      resources.ApplyResources(this.TC_CVInput, "TC_CVInput");
      this.TC_CVInput.Controls.Add(this.TP_CVLowHigh);
      this.TC_CVInput.Controls.Add(this.TP_CVTerminal_Loop);
      this.TC_CVInput.Controls.Add(this.TP_CVBit);
      this.TC_CVInput.Controls.Add(this.TP_CVInhibit);
      this.TC_CVInput.Controls.Add(this.TP_CVByte);
      this.TC_CVInput.Controls.Add(this.TP_CVBitr);
      this.TC_CVInput.Controls.Add(this.TP_CVLong);
      this.TC_CVInput.Name = "TC_CVInput";
      this.TC_CVInput.SelectedIndex = 0;
      this.TC_CVInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
      // 
      // TP_CVLowHigh
      // 
      resources.ApplyResources(this.TP_CVLowHigh, "TP_CVLowHigh");
      this.TP_CVLowHigh.Controls.Add(this.TB_CVIntegerValue);
      this.TP_CVLowHigh.Controls.Add(this.label_CVLowHigh);
      this.TP_CVLowHigh.Controls.Add(this.TB_CVHighValue);
      this.TP_CVLowHigh.Controls.Add(this.TB_CVLowValue);
      this.TP_CVLowHigh.Controls.Add(this.label_CVHighName);
      this.TP_CVLowHigh.Controls.Add(this.label_CVLowName);
      this.TP_CVLowHigh.Name = "TP_CVLowHigh";
      this.TP_CVLowHigh.UseVisualStyleBackColor = true;
      // 
      // TB_CVIntegerValue
      // 
      resources.ApplyResources(this.TB_CVIntegerValue, "TB_CVIntegerValue");
      this.TB_CVIntegerValue.Name = "TB_CVIntegerValue";
      this.TB_CVIntegerValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
      this.TB_CVIntegerValue.TextChanged += new System.EventHandler(this.TB_TextChangedEvent);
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
      resources.ApplyResources(this.TP_CVTerminal_Loop, "TP_CVTerminal_Loop");
      this.TP_CVTerminal_Loop.Controls.Add(this.groupBox1);
      this.TP_CVTerminal_Loop.Name = "TP_CVTerminal_Loop";
      this.TP_CVTerminal_Loop.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.BackgroundImage = global::BiDiBMonitor.Properties.Resources.kehrschleife_CV4;
      this.groupBox1.Controls.Add(this.labelOCCRange);
      this.groupBox1.Controls.Add(this.CB_OCCRange);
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
      // labelOCCRange
      // 
      resources.ApplyResources(this.labelOCCRange, "labelOCCRange");
      this.labelOCCRange.Name = "labelOCCRange";
      // 
      // CB_OCCRange
      // 
      resources.ApplyResources(this.CB_OCCRange, "CB_OCCRange");
      this.CB_OCCRange.FormattingEnabled = true;
      this.CB_OCCRange.Items.AddRange(new object[] {
            resources.GetString("CB_OCCRange.Items"),
            resources.GetString("CB_OCCRange.Items1"),
            resources.GetString("CB_OCCRange.Items2")});
      this.CB_OCCRange.Name = "CB_OCCRange";
      this.CB_OCCRange.SelectedIndexChanged += new System.EventHandler(this.CB_OCCRange_SelectedIndexChanged);
      // 
      // CBReverserMode
      // 
      resources.ApplyResources(this.CBReverserMode, "CBReverserMode");
      this.CBReverserMode.FormattingEnabled = true;
      this.CBReverserMode.Items.AddRange(new object[] {
            resources.GetString("CBReverserMode.Items"),
            resources.GetString("CBReverserMode.Items1"),
            resources.GetString("CBReverserMode.Items2"),
            resources.GetString("CBReverserMode.Items3")});
      this.CBReverserMode.Name = "CBReverserMode";
      this.CBReverserMode.SelectedIndexChanged += new System.EventHandler(this.CBReverserMode_SelectedIndexChanged);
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
      this.CB_ReverserPrio_15.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserOff_15
      // 
      resources.ApplyResources(this.CB_ReverserOff_15, "CB_ReverserOff_15");
      this.CB_ReverserOff_15.Name = "CB_ReverserOff_15";
      this.CB_ReverserOff_15.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_15.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserPrio_7
      // 
      resources.ApplyResources(this.CB_ReverserPrio_7, "CB_ReverserPrio_7");
      this.CB_ReverserPrio_7.Name = "CB_ReverserPrio_7";
      this.CB_ReverserPrio_7.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_7.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_6
      // 
      resources.ApplyResources(this.CB_ReverserPrio_6, "CB_ReverserPrio_6");
      this.CB_ReverserPrio_6.Name = "CB_ReverserPrio_6";
      this.CB_ReverserPrio_6.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_6.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_5
      // 
      resources.ApplyResources(this.CB_ReverserPrio_5, "CB_ReverserPrio_5");
      this.CB_ReverserPrio_5.Name = "CB_ReverserPrio_5";
      this.CB_ReverserPrio_5.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_5.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_4
      // 
      resources.ApplyResources(this.CB_ReverserPrio_4, "CB_ReverserPrio_4");
      this.CB_ReverserPrio_4.Name = "CB_ReverserPrio_4";
      this.CB_ReverserPrio_4.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_4.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_3
      // 
      resources.ApplyResources(this.CB_ReverserPrio_3, "CB_ReverserPrio_3");
      this.CB_ReverserPrio_3.Name = "CB_ReverserPrio_3";
      this.CB_ReverserPrio_3.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_3.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_2
      // 
      resources.ApplyResources(this.CB_ReverserPrio_2, "CB_ReverserPrio_2");
      this.CB_ReverserPrio_2.Name = "CB_ReverserPrio_2";
      this.CB_ReverserPrio_2.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_2.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_1
      // 
      resources.ApplyResources(this.CB_ReverserPrio_1, "CB_ReverserPrio_1");
      this.CB_ReverserPrio_1.Name = "CB_ReverserPrio_1";
      this.CB_ReverserPrio_1.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_1.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_0
      // 
      resources.ApplyResources(this.CB_ReverserPrio_0, "CB_ReverserPrio_0");
      this.CB_ReverserPrio_0.Name = "CB_ReverserPrio_0";
      this.CB_ReverserPrio_0.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_0.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserOff_14
      // 
      resources.ApplyResources(this.CB_ReverserOff_14, "CB_ReverserOff_14");
      this.CB_ReverserOff_14.Name = "CB_ReverserOff_14";
      this.CB_ReverserOff_14.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_14.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_13
      // 
      resources.ApplyResources(this.CB_ReverserOff_13, "CB_ReverserOff_13");
      this.CB_ReverserOff_13.Name = "CB_ReverserOff_13";
      this.CB_ReverserOff_13.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_13.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_12
      // 
      resources.ApplyResources(this.CB_ReverserOff_12, "CB_ReverserOff_12");
      this.CB_ReverserOff_12.Name = "CB_ReverserOff_12";
      this.CB_ReverserOff_12.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_12.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_11
      // 
      resources.ApplyResources(this.CB_ReverserOff_11, "CB_ReverserOff_11");
      this.CB_ReverserOff_11.Name = "CB_ReverserOff_11";
      this.CB_ReverserOff_11.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_11.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_10
      // 
      resources.ApplyResources(this.CB_ReverserOff_10, "CB_ReverserOff_10");
      this.CB_ReverserOff_10.Name = "CB_ReverserOff_10";
      this.CB_ReverserOff_10.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_10.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_9
      // 
      resources.ApplyResources(this.CB_ReverserOff_9, "CB_ReverserOff_9");
      this.CB_ReverserOff_9.Name = "CB_ReverserOff_9";
      this.CB_ReverserOff_9.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_9.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_8
      // 
      resources.ApplyResources(this.CB_ReverserOff_8, "CB_ReverserOff_8");
      this.CB_ReverserOff_8.Name = "CB_ReverserOff_8";
      this.CB_ReverserOff_8.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_8.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserPrio_14
      // 
      resources.ApplyResources(this.CB_ReverserPrio_14, "CB_ReverserPrio_14");
      this.CB_ReverserPrio_14.Name = "CB_ReverserPrio_14";
      this.CB_ReverserPrio_14.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_14.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_13
      // 
      resources.ApplyResources(this.CB_ReverserPrio_13, "CB_ReverserPrio_13");
      this.CB_ReverserPrio_13.Name = "CB_ReverserPrio_13";
      this.CB_ReverserPrio_13.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_13.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_12
      // 
      resources.ApplyResources(this.CB_ReverserPrio_12, "CB_ReverserPrio_12");
      this.CB_ReverserPrio_12.Name = "CB_ReverserPrio_12";
      this.CB_ReverserPrio_12.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_12.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_11
      // 
      resources.ApplyResources(this.CB_ReverserPrio_11, "CB_ReverserPrio_11");
      this.CB_ReverserPrio_11.Name = "CB_ReverserPrio_11";
      this.CB_ReverserPrio_11.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_11.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_10
      // 
      resources.ApplyResources(this.CB_ReverserPrio_10, "CB_ReverserPrio_10");
      this.CB_ReverserPrio_10.Name = "CB_ReverserPrio_10";
      this.CB_ReverserPrio_10.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_10.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_9
      // 
      resources.ApplyResources(this.CB_ReverserPrio_9, "CB_ReverserPrio_9");
      this.CB_ReverserPrio_9.Name = "CB_ReverserPrio_9";
      this.CB_ReverserPrio_9.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_9.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
      // 
      // CB_ReverserPrio_8
      // 
      resources.ApplyResources(this.CB_ReverserPrio_8, "CB_ReverserPrio_8");
      this.CB_ReverserPrio_8.Name = "CB_ReverserPrio_8";
      this.CB_ReverserPrio_8.UseVisualStyleBackColor = true;
      this.CB_ReverserPrio_8.CheckedChanged += new System.EventHandler(this.CheckPrio_Changed);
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
      this.CB_ReverserOn_0.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_1
      // 
      resources.ApplyResources(this.CB_ReverserOn_1, "CB_ReverserOn_1");
      this.CB_ReverserOn_1.Name = "CB_ReverserOn_1";
      this.CB_ReverserOn_1.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_1.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_2
      // 
      resources.ApplyResources(this.CB_ReverserOn_2, "CB_ReverserOn_2");
      this.CB_ReverserOn_2.Name = "CB_ReverserOn_2";
      this.CB_ReverserOn_2.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_2.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_3.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOff_0.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_1
      // 
      resources.ApplyResources(this.CB_ReverserOff_1, "CB_ReverserOff_1");
      this.CB_ReverserOff_1.Name = "CB_ReverserOff_1";
      this.CB_ReverserOff_1.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_1.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_2
      // 
      resources.ApplyResources(this.CB_ReverserOff_2, "CB_ReverserOff_2");
      this.CB_ReverserOff_2.Name = "CB_ReverserOff_2";
      this.CB_ReverserOff_2.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_2.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_3
      // 
      resources.ApplyResources(this.CB_ReverserOff_3, "CB_ReverserOff_3");
      this.CB_ReverserOff_3.Name = "CB_ReverserOff_3";
      this.CB_ReverserOff_3.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_3.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_4
      // 
      resources.ApplyResources(this.CB_ReverserOff_4, "CB_ReverserOff_4");
      this.CB_ReverserOff_4.Name = "CB_ReverserOff_4";
      this.CB_ReverserOff_4.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_4.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_5
      // 
      resources.ApplyResources(this.CB_ReverserOff_5, "CB_ReverserOff_5");
      this.CB_ReverserOff_5.Name = "CB_ReverserOff_5";
      this.CB_ReverserOff_5.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_5.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_6
      // 
      resources.ApplyResources(this.CB_ReverserOff_6, "CB_ReverserOff_6");
      this.CB_ReverserOff_6.Name = "CB_ReverserOff_6";
      this.CB_ReverserOff_6.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_6.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOff_7
      // 
      resources.ApplyResources(this.CB_ReverserOff_7, "CB_ReverserOff_7");
      this.CB_ReverserOff_7.Name = "CB_ReverserOff_7";
      this.CB_ReverserOff_7.UseVisualStyleBackColor = true;
      this.CB_ReverserOff_7.CheckedChanged += new System.EventHandler(this.CheckOut_Changed);
      // 
      // CB_ReverserOn_15
      // 
      resources.ApplyResources(this.CB_ReverserOn_15, "CB_ReverserOn_15");
      this.CB_ReverserOn_15.Name = "CB_ReverserOn_15";
      this.CB_ReverserOn_15.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_15.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_14.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_13.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_12.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_11.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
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
      this.CB_ReverserOn_10.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_4
      // 
      resources.ApplyResources(this.CB_ReverserOn_4, "CB_ReverserOn_4");
      this.CB_ReverserOn_4.Name = "CB_ReverserOn_4";
      this.CB_ReverserOn_4.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_4.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_9
      // 
      resources.ApplyResources(this.CB_ReverserOn_9, "CB_ReverserOn_9");
      this.CB_ReverserOn_9.Name = "CB_ReverserOn_9";
      this.CB_ReverserOn_9.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_9.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_5
      // 
      resources.ApplyResources(this.CB_ReverserOn_5, "CB_ReverserOn_5");
      this.CB_ReverserOn_5.Name = "CB_ReverserOn_5";
      this.CB_ReverserOn_5.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_5.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_8
      // 
      resources.ApplyResources(this.CB_ReverserOn_8, "CB_ReverserOn_8");
      this.CB_ReverserOn_8.Name = "CB_ReverserOn_8";
      this.CB_ReverserOn_8.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_8.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_6
      // 
      resources.ApplyResources(this.CB_ReverserOn_6, "CB_ReverserOn_6");
      this.CB_ReverserOn_6.Name = "CB_ReverserOn_6";
      this.CB_ReverserOn_6.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_6.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // CB_ReverserOn_7
      // 
      resources.ApplyResources(this.CB_ReverserOn_7, "CB_ReverserOn_7");
      this.CB_ReverserOn_7.Name = "CB_ReverserOn_7";
      this.CB_ReverserOn_7.UseVisualStyleBackColor = true;
      this.CB_ReverserOn_7.CheckedChanged += new System.EventHandler(this.CheckIn_Changed);
      // 
      // label21
      // 
      resources.ApplyResources(this.label21, "label21");
      this.label21.Name = "label21";
      // 
      // TP_CVBit
      // 
      resources.ApplyResources(this.TP_CVBit, "TP_CVBit");
      this.TP_CVBit.Controls.Add(this.GB_CVBitarray);
      this.TP_CVBit.Name = "TP_CVBit";
      this.TP_CVBit.UseVisualStyleBackColor = true;
      // 
      // GB_CVBitarray
      // 
      resources.ApplyResources(this.GB_CVBitarray, "GB_CVBitarray");
      this.GB_CVBitarray.Controls.Add(this.label14);
      this.GB_CVBitarray.Controls.Add(this.TB_CVBitInteger);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit7);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit6);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit5);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit4);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit3);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit2);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit1);
      this.GB_CVBitarray.Controls.Add(this.RB_Bit0);
      this.GB_CVBitarray.Controls.Add(this.label37);
      this.GB_CVBitarray.Controls.Add(this.label13);
      this.GB_CVBitarray.Controls.Add(this.label38);
      this.GB_CVBitarray.Controls.Add(this.label12);
      this.GB_CVBitarray.Controls.Add(this.label39);
      this.GB_CVBitarray.Controls.Add(this.label11);
      this.GB_CVBitarray.Controls.Add(this.label40);
      this.GB_CVBitarray.Controls.Add(this.label10);
      this.GB_CVBitarray.Controls.Add(this.label41);
      this.GB_CVBitarray.Controls.Add(this.label9);
      this.GB_CVBitarray.Controls.Add(this.label42);
      this.GB_CVBitarray.Controls.Add(this.label8);
      this.GB_CVBitarray.Controls.Add(this.label43);
      this.GB_CVBitarray.Controls.Add(this.label7);
      this.GB_CVBitarray.Controls.Add(this.label44);
      this.GB_CVBitarray.Controls.Add(this.LabelBit0);
      this.GB_CVBitarray.Controls.Add(this.label54);
      this.GB_CVBitarray.Controls.Add(this.label5);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit7);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit6);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit5);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit4);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit3);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit2);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit1);
      this.GB_CVBitarray.Controls.Add(this.CB_Bit0);
      this.GB_CVBitarray.Name = "GB_CVBitarray";
      this.GB_CVBitarray.TabStop = false;
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.Name = "label14";
      // 
      // TB_CVBitInteger
      // 
      resources.ApplyResources(this.TB_CVBitInteger, "TB_CVBitInteger");
      this.TB_CVBitInteger.Name = "TB_CVBitInteger";
      this.TB_CVBitInteger.ReadOnly = true;
      // 
      // RB_Bit7
      // 
      resources.ApplyResources(this.RB_Bit7, "RB_Bit7");
      this.RB_Bit7.Name = "RB_Bit7";
      this.RB_Bit7.TabStop = true;
      this.RB_Bit7.UseVisualStyleBackColor = true;
      this.RB_Bit7.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit6
      // 
      resources.ApplyResources(this.RB_Bit6, "RB_Bit6");
      this.RB_Bit6.Name = "RB_Bit6";
      this.RB_Bit6.TabStop = true;
      this.RB_Bit6.UseVisualStyleBackColor = true;
      this.RB_Bit6.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit5
      // 
      resources.ApplyResources(this.RB_Bit5, "RB_Bit5");
      this.RB_Bit5.Name = "RB_Bit5";
      this.RB_Bit5.TabStop = true;
      this.RB_Bit5.UseVisualStyleBackColor = true;
      this.RB_Bit5.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit4
      // 
      resources.ApplyResources(this.RB_Bit4, "RB_Bit4");
      this.RB_Bit4.Name = "RB_Bit4";
      this.RB_Bit4.TabStop = true;
      this.RB_Bit4.UseVisualStyleBackColor = true;
      this.RB_Bit4.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit3
      // 
      resources.ApplyResources(this.RB_Bit3, "RB_Bit3");
      this.RB_Bit3.Name = "RB_Bit3";
      this.RB_Bit3.TabStop = true;
      this.RB_Bit3.UseVisualStyleBackColor = true;
      this.RB_Bit3.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit2
      // 
      resources.ApplyResources(this.RB_Bit2, "RB_Bit2");
      this.RB_Bit2.Name = "RB_Bit2";
      this.RB_Bit2.TabStop = true;
      this.RB_Bit2.UseVisualStyleBackColor = true;
      this.RB_Bit2.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit1
      // 
      resources.ApplyResources(this.RB_Bit1, "RB_Bit1");
      this.RB_Bit1.Name = "RB_Bit1";
      this.RB_Bit1.TabStop = true;
      this.RB_Bit1.UseVisualStyleBackColor = true;
      this.RB_Bit1.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // RB_Bit0
      // 
      resources.ApplyResources(this.RB_Bit0, "RB_Bit0");
      this.RB_Bit0.Name = "RB_Bit0";
      this.RB_Bit0.TabStop = true;
      this.RB_Bit0.UseVisualStyleBackColor = true;
      this.RB_Bit0.CheckedChanged += new System.EventHandler(this.RB_Bit_CheckedChanged);
      // 
      // label37
      // 
      resources.ApplyResources(this.label37, "label37");
      this.label37.Name = "label37";
      // 
      // label13
      // 
      resources.ApplyResources(this.label13, "label13");
      this.label13.Name = "label13";
      // 
      // label38
      // 
      resources.ApplyResources(this.label38, "label38");
      this.label38.Name = "label38";
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // label39
      // 
      resources.ApplyResources(this.label39, "label39");
      this.label39.Name = "label39";
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // label40
      // 
      resources.ApplyResources(this.label40, "label40");
      this.label40.Name = "label40";
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // label41
      // 
      resources.ApplyResources(this.label41, "label41");
      this.label41.Name = "label41";
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // label42
      // 
      resources.ApplyResources(this.label42, "label42");
      this.label42.Name = "label42";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // label43
      // 
      resources.ApplyResources(this.label43, "label43");
      this.label43.Name = "label43";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // label44
      // 
      resources.ApplyResources(this.label44, "label44");
      this.label44.Name = "label44";
      // 
      // LabelBit0
      // 
      resources.ApplyResources(this.LabelBit0, "LabelBit0");
      this.LabelBit0.Name = "LabelBit0";
      // 
      // label54
      // 
      resources.ApplyResources(this.label54, "label54");
      this.label54.Name = "label54";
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
      this.CB_Bit5.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
      // 
      // CB_Bit4
      // 
      resources.ApplyResources(this.CB_Bit4, "CB_Bit4");
      this.CB_Bit4.Name = "CB_Bit4";
      this.CB_Bit4.UseVisualStyleBackColor = true;
      this.CB_Bit4.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
      // 
      // CB_Bit3
      // 
      resources.ApplyResources(this.CB_Bit3, "CB_Bit3");
      this.CB_Bit3.Name = "CB_Bit3";
      this.CB_Bit3.UseVisualStyleBackColor = true;
      this.CB_Bit3.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
      // 
      // CB_Bit2
      // 
      resources.ApplyResources(this.CB_Bit2, "CB_Bit2");
      this.CB_Bit2.Name = "CB_Bit2";
      this.CB_Bit2.UseVisualStyleBackColor = true;
      this.CB_Bit2.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
      // 
      // CB_Bit1
      // 
      resources.ApplyResources(this.CB_Bit1, "CB_Bit1");
      this.CB_Bit1.Name = "CB_Bit1";
      this.CB_Bit1.UseVisualStyleBackColor = true;
      this.CB_Bit1.CheckedChanged += new System.EventHandler(this.CB_CheckedChangedEvent);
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
      resources.ApplyResources(this.TP_CVInhibit, "TP_CVInhibit");
      this.TP_CVInhibit.Controls.Add(this.TB_DCC_ADDR_RG_High);
      this.TP_CVInhibit.Controls.Add(this.TB_DCC_ADDR_RG_Low);
      this.TP_CVInhibit.Controls.Add(this.labelDCC_ADDR_RG_High);
      this.TP_CVInhibit.Controls.Add(this.LabelDCC_ADDR_RG_Low);
      this.TP_CVInhibit.Controls.Add(this.LabelDCC_ADR_RG);
      this.TP_CVInhibit.Controls.Add(this.groupBox2);
      this.TP_CVInhibit.Controls.Add(this.TBInhibitON);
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
      // labelDCC_ADDR_RG_High
      // 
      resources.ApplyResources(this.labelDCC_ADDR_RG_High, "labelDCC_ADDR_RG_High");
      this.labelDCC_ADDR_RG_High.Name = "labelDCC_ADDR_RG_High";
      // 
      // LabelDCC_ADDR_RG_Low
      // 
      resources.ApplyResources(this.LabelDCC_ADDR_RG_Low, "LabelDCC_ADDR_RG_Low");
      this.LabelDCC_ADDR_RG_Low.Name = "LabelDCC_ADDR_RG_Low";
      // 
      // LabelDCC_ADR_RG
      // 
      resources.ApplyResources(this.LabelDCC_ADR_RG, "LabelDCC_ADR_RG");
      this.LabelDCC_ADR_RG.Name = "LabelDCC_ADR_RG";
      // 
      // groupBox2
      // 
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Controls.Add(this.RBInhibitON_G);
      this.groupBox2.Controls.Add(this.RBInhibitON_R);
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
      // TBInhibitON
      // 
      resources.ApplyResources(this.TBInhibitON, "TBInhibitON");
      this.TBInhibitON.Name = "TBInhibitON";
      this.TBInhibitON.TextChanged += new System.EventHandler(this.TB_TextInhibitONChangedEvent);
      this.TBInhibitON.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
      // 
      // TP_CVByte
      // 
      resources.ApplyResources(this.TP_CVByte, "TP_CVByte");
      this.TP_CVByte.Controls.Add(this.label_ValidValues);
      this.TP_CVByte.Controls.Add(this.label36);
      this.TP_CVByte.Controls.Add(this.TB_CVByteValue);
      this.TP_CVByte.Controls.Add(this.label35);
      this.TP_CVByte.Controls.Add(this.TB_CVByteValueReal);
      this.TP_CVByte.Controls.Add(this.label_CVName);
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
      this.TB_CVByteValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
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
      // TP_CVBitr
      // 
      resources.ApplyResources(this.TP_CVBitr, "TP_CVBitr");
      this.TP_CVBitr.Controls.Add(this.GB_Bitr);
      this.TP_CVBitr.Name = "TP_CVBitr";
      this.TP_CVBitr.UseVisualStyleBackColor = true;
      // 
      // GB_Bitr
      // 
      resources.ApplyResources(this.GB_Bitr, "GB_Bitr");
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
      this.GB_Bitr.Controls.Add(this.label34);
      this.GB_Bitr.Controls.Add(this.label45);
      this.GB_Bitr.Controls.Add(this.label46);
      this.GB_Bitr.Controls.Add(this.label47);
      this.GB_Bitr.Controls.Add(this.label48);
      this.GB_Bitr.Controls.Add(this.label49);
      this.GB_Bitr.Controls.Add(this.label50);
      this.GB_Bitr.Controls.Add(this.label51);
      this.GB_Bitr.Controls.Add(this.label52);
      this.GB_Bitr.Controls.Add(this.label53);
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
      resources.ApplyResources(this.CB_RadioGroup2, "CB_RadioGroup2");
      this.CB_RadioGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CB_RadioGroup2.FormattingEnabled = true;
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
      this.RB_Bitr3.Click += new System.EventHandler(this.RB_Bitr_CheckedChanged);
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
      // label34
      // 
      resources.ApplyResources(this.label34, "label34");
      this.label34.Name = "label34";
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
      // TP_CVLong
      // 
      resources.ApplyResources(this.TP_CVLong, "TP_CVLong");
      this.TP_CVLong.Controls.Add(this.TB_CVLong2);
      this.TP_CVLong.Controls.Add(this.TB_CVLong3);
      this.TP_CVLong.Controls.Add(this.LB_CVLong2);
      this.TP_CVLong.Controls.Add(this.LB_CVLong3);
      this.TP_CVLong.Controls.Add(this.TB_CVLongValue);
      this.TP_CVLong.Controls.Add(this.label64);
      this.TP_CVLong.Controls.Add(this.TB_CVLong0);
      this.TP_CVLong.Controls.Add(this.TB_CVLong1);
      this.TP_CVLong.Controls.Add(this.LB_CVLong0);
      this.TP_CVLong.Controls.Add(this.LB_CVLong1);
      this.TP_CVLong.Name = "TP_CVLong";
      this.TP_CVLong.UseVisualStyleBackColor = true;
      // 
      // TB_CVLong2
      // 
      resources.ApplyResources(this.TB_CVLong2, "TB_CVLong2");
      this.TB_CVLong2.Name = "TB_CVLong2";
      this.TB_CVLong2.ReadOnly = true;
      // 
      // TB_CVLong3
      // 
      resources.ApplyResources(this.TB_CVLong3, "TB_CVLong3");
      this.TB_CVLong3.Name = "TB_CVLong3";
      this.TB_CVLong3.ReadOnly = true;
      // 
      // LB_CVLong2
      // 
      resources.ApplyResources(this.LB_CVLong2, "LB_CVLong2");
      this.LB_CVLong2.Name = "LB_CVLong2";
      // 
      // LB_CVLong3
      // 
      resources.ApplyResources(this.LB_CVLong3, "LB_CVLong3");
      this.LB_CVLong3.Name = "LB_CVLong3";
      // 
      // TB_CVLongValue
      // 
      resources.ApplyResources(this.TB_CVLongValue, "TB_CVLongValue");
      this.TB_CVLongValue.Name = "TB_CVLongValue";
      this.TB_CVLongValue.TextChanged += new System.EventHandler(this.TB_CVLongValue_TextChanged);
      this.TB_CVLongValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_KeyPressEvent);
      // 
      // label64
      // 
      resources.ApplyResources(this.label64, "label64");
      this.label64.Name = "label64";
      // 
      // TB_CVLong0
      // 
      resources.ApplyResources(this.TB_CVLong0, "TB_CVLong0");
      this.TB_CVLong0.Name = "TB_CVLong0";
      this.TB_CVLong0.ReadOnly = true;
      // 
      // TB_CVLong1
      // 
      resources.ApplyResources(this.TB_CVLong1, "TB_CVLong1");
      this.TB_CVLong1.Name = "TB_CVLong1";
      this.TB_CVLong1.ReadOnly = true;
      // 
      // LB_CVLong0
      // 
      resources.ApplyResources(this.LB_CVLong0, "LB_CVLong0");
      this.LB_CVLong0.Name = "LB_CVLong0";
      // 
      // LB_CVLong1
      // 
      resources.ApplyResources(this.LB_CVLong1, "LB_CVLong1");
      this.LB_CVLong1.Name = "LB_CVLong1";
      // 
      // CMSVenodrCV
      // 
      resources.ApplyResources(this.CMSVenodrCV, "CMSVenodrCV");
      this.CMSVenodrCV.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.CMSVenodrCV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readCVToolStripMenuItem,
            this.writeCVToolStripMenuItem,
            this.readCVsToolStripMenuItem,
            this.writeCVsToolStripMenuItem});
      this.CMSVenodrCV.Name = "CMSVenodrCV";
      // 
      // readCVToolStripMenuItem
      // 
      resources.ApplyResources(this.readCVToolStripMenuItem, "readCVToolStripMenuItem");
      this.readCVToolStripMenuItem.Name = "readCVToolStripMenuItem";
      this.readCVToolStripMenuItem.Click += new System.EventHandler(this.readCVToolStripMenuItem_Click);
      // 
      // writeCVToolStripMenuItem
      // 
      resources.ApplyResources(this.writeCVToolStripMenuItem, "writeCVToolStripMenuItem");
      this.writeCVToolStripMenuItem.Name = "writeCVToolStripMenuItem";
      this.writeCVToolStripMenuItem.Click += new System.EventHandler(this.writeCVToolStripMenuItem_Click);
      // 
      // readCVsToolStripMenuItem
      // 
      resources.ApplyResources(this.readCVsToolStripMenuItem, "readCVsToolStripMenuItem");
      this.readCVsToolStripMenuItem.Name = "readCVsToolStripMenuItem";
      this.readCVsToolStripMenuItem.Click += new System.EventHandler(this.readCVsToolStripMenuItem_Click);
      // 
      // writeCVsToolStripMenuItem
      // 
      resources.ApplyResources(this.writeCVsToolStripMenuItem, "writeCVsToolStripMenuItem");
      this.writeCVsToolStripMenuItem.Name = "writeCVsToolStripMenuItem";
      this.writeCVsToolStripMenuItem.Click += new System.EventHandler(this.writeCVsToolStripMenuItem_Click);
      // 
      // toolStrip1
      // 
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBExitVendorCV,
            this.toolStripSeparator1,
            this.TSBReadAllCV,
            this.TSBWriteAllCV,
            this.toolStripSeparator2,
            this.TSBReadCVFile,
            this.TSBWriteCVFile,
            this.toolStripSeparator3,
            this.TSBStartPermCVRead,
            this.TSBStopPermCVRead,
            this.TSL_SearchCV,
            this.TSTB_SearchCV});
      this.toolStrip1.Name = "toolStrip1";
      // 
      // TSBExitVendorCV
      // 
      resources.ApplyResources(this.TSBExitVendorCV, "TSBExitVendorCV");
      this.TSBExitVendorCV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBExitVendorCV.Image = global::BiDiBMonitor.Properties.Resources.exit1;
      this.TSBExitVendorCV.Name = "TSBExitVendorCV";
      this.TSBExitVendorCV.Click += new System.EventHandler(this.TSBExitVendorCV_Click);
      // 
      // toolStripSeparator1
      // 
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      // 
      // TSBReadAllCV
      // 
      resources.ApplyResources(this.TSBReadAllCV, "TSBReadAllCV");
      this.TSBReadAllCV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBReadAllCV.Image = global::BiDiBMonitor.Properties.Resources.readcv1;
      this.TSBReadAllCV.Name = "TSBReadAllCV";
      this.TSBReadAllCV.Click += new System.EventHandler(this.TSBReadAllCV_Click);
      // 
      // TSBWriteAllCV
      // 
      resources.ApplyResources(this.TSBWriteAllCV, "TSBWriteAllCV");
      this.TSBWriteAllCV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBWriteAllCV.Image = global::BiDiBMonitor.Properties.Resources.WriteCV;
      this.TSBWriteAllCV.Name = "TSBWriteAllCV";
      this.TSBWriteAllCV.Click += new System.EventHandler(this.TSBWriteAllCV_Click);
      // 
      // toolStripSeparator2
      // 
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // TSBReadCVFile
      // 
      resources.ApplyResources(this.TSBReadCVFile, "TSBReadCVFile");
      this.TSBReadCVFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBReadCVFile.Image = global::BiDiBMonitor.Properties.Resources.openfile1;
      this.TSBReadCVFile.Name = "TSBReadCVFile";
      this.TSBReadCVFile.Click += new System.EventHandler(this.TSBReadCVFile_Click);
      // 
      // TSBWriteCVFile
      // 
      resources.ApplyResources(this.TSBWriteCVFile, "TSBWriteCVFile");
      this.TSBWriteCVFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBWriteCVFile.Image = global::BiDiBMonitor.Properties.Resources.save241;
      this.TSBWriteCVFile.Name = "TSBWriteCVFile";
      this.TSBWriteCVFile.Click += new System.EventHandler(this.TSBWriteCVFile_Click);
      // 
      // toolStripSeparator3
      // 
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      // 
      // TSBStartPermCVRead
      // 
      resources.ApplyResources(this.TSBStartPermCVRead, "TSBStartPermCVRead");
      this.TSBStartPermCVRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBStartPermCVRead.Image = global::BiDiBMonitor.Properties.Resources.BoosterON_80;
      this.TSBStartPermCVRead.Name = "TSBStartPermCVRead";
      this.TSBStartPermCVRead.Click += new System.EventHandler(this.TSBStartPermCVRead_Click);
      // 
      // TSBStopPermCVRead
      // 
      resources.ApplyResources(this.TSBStopPermCVRead, "TSBStopPermCVRead");
      this.TSBStopPermCVRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.TSBStopPermCVRead.Image = global::BiDiBMonitor.Properties.Resources.BoosterOFF_00;
      this.TSBStopPermCVRead.Name = "TSBStopPermCVRead";
      this.TSBStopPermCVRead.Click += new System.EventHandler(this.TSBStopPermCVRead_Click);
      // 
      // TSL_SearchCV
      // 
      resources.ApplyResources(this.TSL_SearchCV, "TSL_SearchCV");
      this.TSL_SearchCV.Name = "TSL_SearchCV";
      // 
      // TSTB_SearchCV
      // 
      resources.ApplyResources(this.TSTB_SearchCV, "TSTB_SearchCV");
      this.TSTB_SearchCV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TSTB_SearchCV.Name = "TSTB_SearchCV";
      this.TSTB_SearchCV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TSTB_SearchCV_KeyPress);
      // 
      // FormVendorCV
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.SCVendorCV);
      this.Controls.Add(this.toolStrip1);
      this.Name = "FormVendorCV";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TSBExitVendorCV_Click);
      this.SCVendorCV.Panel1.ResumeLayout(false);
      this.SCVendorCV.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.SCVendorCV)).EndInit();
      this.SCVendorCV.ResumeLayout(false);
      this.TC_KnotenCV.ResumeLayout(false);
      this.TP_CVTree.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.TLVVendorCV)).EndInit();
      this.TP_CVList.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.OLV_CVList)).EndInit();
      this.SCVendorCV_Inner.Panel1.ResumeLayout(false);
      this.SCVendorCV_Inner.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.SCVendorCV_Inner)).EndInit();
      this.SCVendorCV_Inner.ResumeLayout(false);
      this.GBVendorCV_Info.ResumeLayout(false);
      this.GBVendorCV_Info.PerformLayout();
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
      this.TP_CVByte.ResumeLayout(false);
      this.TP_CVByte.PerformLayout();
      this.TP_CVBitr.ResumeLayout(false);
      this.GB_Bitr.ResumeLayout(false);
      this.GB_Bitr.PerformLayout();
      this.TP_CVLong.ResumeLayout(false);
      this.TP_CVLong.PerformLayout();
      this.CMSVenodrCV.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
