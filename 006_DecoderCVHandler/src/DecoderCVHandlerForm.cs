/*
 * Lets a user browse and edit a decoder's CVs in two views: a tree list and a flat object list.
 * Dedicated editors handle two cases: an inhibit address split across two CVs, and reverser
 * bitmasks spread over several CVs. The constructor reads the user config, fills the
 * digital-system, vendor and decoder lists, and starts the timers. InitListView then loads the
 * selected decoder's XML and builds both views. When a special CV is picked, its handler finds the
 * related CVs with SearchCV and copies their values into an editor tab. Edits there are written
 * back as NewValue on those nodes, and both views are rebuilt. Enable flags are cleared while code
 * sets control values, so the change handlers do not run on those updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BiDiBLib;
using ConfigHandler;
using BrightIdeasSoftware;

namespace DecoderCVHandler
{
    public partial class DecoderCVHandlerForm : Form
    {
        private UserDeviceHandler _UserDeviceHandler = new UserDeviceHandler();
        private UserDeviceInfo _udi = new UserDeviceInfo();
        private DecoderHandler _DecoderHandler = new DecoderHandler();
        private Interfaces _Interfaces = new Interfaces();
        private BiDiBPOM _BiDiBPOM = new BiDiBPOM();
        private BiDiBTRACK _BiDiBTRACK = new BiDiBTRACK();
        private CVReadWriteStatus _CVReadWriteStatus = new CVReadWriteStatus();
        private bool RB_CHECK_IS_NEEDED = true;
        private List<MessageParam> BiDiBMsgList = new List<MessageParam>();
        private List<MessageParam> BiDiBMsgPOMReadList = new List<MessageParam>();
        /// <summary>
        /// Holds the CV tree (TreeData) and the flat CV list (CVList). Both are cleared whenever
        /// the views are rebuilt or the form is set up.
        /// </summary>
        private t_CV_XMLFile_Handler CVXHandler = new t_CV_XMLFile_Handler();
        public List<t_CV_XMLFile_Handler.CVTreeNode> CVListTemp = new List<t_CV_XMLFile_Handler.CVTreeNode>();
        private List<t_CV_XMLFile_Handler.CVTreeNode> ReadTree = new List<t_CV_XMLFile_Handler.CVTreeNode>();
        /// <summary>
        /// Filled by InitListView with 0..255, so entry n holds the byte value n.
        /// </summary>
        private byte[] bytesource = new byte[0x100];
        /// <summary>
        /// Template nodes built with empty text fields. The reverser and inhibit handlers read
        /// _SelModel.CV as the number of the CV the user picked.
        /// </summary>
        private t_CV_XMLFile_Handler.CVTreeNode _TNModel = new t_CV_XMLFile_Handler.CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-", null, false);
        private t_CV_XMLFile_Handler.CVTreeNode _SelModel = new t_CV_XMLFile_Handler.CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-", null, false);
        /// <summary>
        /// One entry per reverser index 0..15, compared against Interfaces.ReverserState IN, OUT
        /// and BOTH. Entry i maps to bit i of the low CV for i &lt; 8 and to bit i-8 of the high CV
        /// otherwise.
        /// </summary>
        private byte[] ReverserInOut = new byte[0x10];
        /// <summary>
        /// One flag per reverser index 0..15. A value of 1 means the priority is set;
        /// SetPrioCheckBoxes packs these flags into the two priority CVs.
        /// </summary>
        private byte[] ReverserPrio = new byte[0x10];
        /// <summary>
        /// These checkbox arrays use the same 0..15 indexing as ReverserInOut and ReverserPrio.
        /// </summary>
        private CheckBox[] CheckIn = new CheckBox[0x10];
        private CheckBox[] CheckOut = new CheckBox[0x10];
        private CheckBox[] CheckPrio = new CheckBox[0x10];
        public List<BiDiBPTNode> ProgTrackNodeList = new List<BiDiBPTNode>();
        private ConfigFileHandler cfh = new ConfigFileHandler();
        private DecoderIndex decIndex = new DecoderIndex();
        /// <summary>
        /// Each of these timers is configured by its matching *Init call at the end of the
        /// constructor.
        /// </summary>
        public System.Windows.Forms.Timer _WaitOfBoosterStatus = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer _TimeNextWriteMsg = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer _TimeNextSendMsg_Susi = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer _TimeNextSendMsg = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer _TimeOut = new System.Windows.Forms.Timer();
        private DataSet DCCManufacturer = new DataSet();

        /// <summary>
        /// UDD is used as a path prefix with file names appended directly, so it must end with a
        /// directory separator; for example "images" and "decoder/" are concatenated onto it. _bsnl
        /// is the node list passed to the interface list.
        /// </summary>
        public DecoderCVHandlerForm(string UDD, List<BiDiBSimpleNode> _bsnl)
        {
            // Must run first, because every later step reads or wires controls created here.
            this.InitializeComponent();
            UserDataDir = UDD;
            _BiDiBSimpleNodeList = _bsnl;
            _BoosterStatus = 0;
            _DCCStatus = 0;
            AutoSave = false;
            AutoSaveChanged = true;
            base.Text = base.Text + " - V " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
            { delang = true; }
            else
            { delang = false; }
            // The language flag is copied into each helper so their messages match the form's
            // language.
            _DecoderHandler.delang = delang;
            this._UserDeviceHandler.delang = delang;
            this._Interfaces.delang = delang;
            // Loads cfh before it is queried for SelectedDigitalSystem below.
            this.ReadConfig();
            this._Interfaces._TSCB_DigitalSystem = this.TSCB_DigitalSystem;
            // The selection handler is detached while InitInterfaceList fills the combo, so that
            // filling does not trigger a digital-system change. The handler is attached again once
            // the interface properties are set.
            this.TSCB_DigitalSystem.SelectedIndexChanged -= new System.EventHandler(this.TSBC_DigitalSystem_SelectedIndexChanged);
            this.DccDeviceFile = "DccDevices.bidib";
            this.OnRemoteTxtMessage("%%DecoderCVHandler: UserDataDir = '" + this.UserDataDir + "'\n", this._NodeAdr, true, true);
            this.OnRemoteTxtMessage("%%DecoderCVHandler: DebugLevel = '" + this.DebugLevel + "'\n", this._NodeAdr, true, true);
            int selectedIndex = this.cfh.GetConfigIntValue("SelectedDigitalSystem", 0);

            // Plain concatenation, so this file is looked up directly inside UserDataDir.
            this._Interfaces._InterfaceXMLFile = this.UserDataDir + @"Interfaces.bidib";
            this._Interfaces.InitInterfaceList(selectedIndex, this._BiDiBSimpleNodeList);
            this.SetInterfaceProperties(true);
 
            this.TSCB_DigitalSystem.SelectedIndexChanged += new System.EventHandler(this.TSBC_DigitalSystem_SelectedIndexChanged);
            this.TSB_NewDigitalSystem.Enabled = false;
            this.ReadInfoFromDecoder = false;
            this.CVReadWriteDirect = false;
            // Detached for the same reason as the digital-system handler. It is re-attached only
            // if the vendor lists load.
            this.CB_Vendor.SelectedIndexChanged -= new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
            this._DecoderHandler._CB_Decoder = this.CB_Decoder;
            this._DecoderHandler._CB_Vendor = this.CB_Vendor;
            this._DecoderHandler.DecoderBaseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/decoder/");
            this._DecoderHandler.DecoderUserBaseDir = this.UserDataDir + "decoder/";
            this.TLVDecoderCV.ClearObjects();
            this.OLV_CVList.ClearObjects();
            this.CVXHandler.TreeData.Clear();
            this.CVXHandler.CVList.Clear();
            this.CVXHandler.delang = delang;
            UserImageDir = UserDataDir + "images";
            // Creates the user image folder on first start so the default image can be copied into
            // it.
            if (!Directory.Exists(UserImageDir))
            {
                DirectoryInfo diruserimg = Directory.CreateDirectory(UserImageDir);
            }
            DefaultImageFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/images/DefaultLoco.png");
            // Copies the default loco image only when the user folder lacks it and the installed
            // file exists. File.Copy without overwrite would throw if the target were present.
            if (!System.IO.File.Exists(UserImageDir + "/DefaultLoco.png") && System.IO.File.Exists(DefaultImageFileName))
            {
                System.IO.File.Copy(DefaultImageFileName, UserImageDir+"/DefaultLoco.png");
            }
            // The system index always loads first. If a user index exists, its result replaces
            // this one, so the check below reflects the last list loaded.
            bool _allreadyloaded = this._DecoderHandler.FillVendorList(this._DecoderHandler.DecoderBaseDir, "DecoderIndex.bidib", "System");
            if(System.IO.File.Exists(this._DecoderHandler.DecoderUserBaseDir + @"DecoderIndexUser.bidib"))
            {
                _allreadyloaded = this._DecoderHandler.FillVendorList(this._DecoderHandler.DecoderUserBaseDir, "DecoderIndexUser.bidib", "User");
            }
            // Only on a successful load is the decoder list built and the vendor handler attached.
            // CB_Vendor_Event_Active stays true only while ChangeDecoderList runs.
            if (_allreadyloaded)
            {
                this.CB_Vendor_Event_Active = true;
                this.ChangeDecoderList();
                this.CB_Vendor.SelectedIndexChanged += new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
                this.CB_Vendor_Event_Active = false;
            }
            this.TimeOutInit();
            this.TimeNextSendMsg_SUSIInit();
            this.TimeNextSendMsgInit();
            this.TimeNextWriteMsgInit();
            this.TextChangedEventEnabled = true;
            this.DIDInputCheck = true;
            this.UserDeviceChanged = false;
            this.VendorChanged = false;
            this.ConverterActiv = false;
            this.WaitForMSGVendor = false;
            this.TimeWaitOfBoosterStatusInit();
            // The host calls StartAddOn once it has set BiDiBmh, NodeAdr and the track states and
            // subscribed the events, so the state query reaches the bus.
        }

        /// <summary>
        /// Reads decoder_cv_pom.bidibc from the UserConfig folder under the application directory.
        /// Any missing key falls back to the default given in each call.
        /// </summary>
        private void ReadConfig()
        {
            cfh.OpenXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig/"), "decoder_cv_pom.bidibc");
            // DebugLevel
            DebugLevel = System.Convert.ToByte(cfh.GetConfigIntValue("DebugLevel", 0));
            // Convert.ToByte throws OverflowException for config values outside 0..255, so these
            // byte settings must stay in that range.
            ShowProgModeWarning = System.Convert.ToByte(cfh.GetConfigIntValue("ShowProgModeWarning", 1));
            SusiCVBeginOf = cfh.GetConfigIntValue("SusiCVStartRepeat", 897);
            SusiCVNextReadTimer = cfh.GetConfigIntValue("SusiCVRepeatTime", 300);
            POM0Allowed = System.Convert.ToByte(cfh.GetConfigIntValue("POM0Allowed", 0));
            AutoSave = cfh.GetConfigBoolValue("AutoSave", false);
            // AutoSaveChanged is false only while the menu check mirrors the loaded setting. Both
            // this method and the constructor leave it true afterwards.
            AutoSaveChanged = false;
            this.TSMI_AutoSave.Checked = AutoSave;
            AutoSaveChanged = true;
        }

        /// <summary>
        /// Resets the input tabs, reloads the decoder XML into decinfo.xdoc, and rebuilds both
        /// views, which also empties the CV data in CVXHandler.
        /// </summary>
        public void InitListView()
        {
            this.TC_CVInput_RemovePages();
            // Only switches German on; a non-German culture leaves delang as the constructor set
            // it.
            if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
            { delang = true; }
            for (int i = 0; i < 256; i++)
            {
                this.bytesource[i] = System.Convert.ToByte(i);
            }
            // With no decinfo nothing is loaded. With a missing file, the message is shown and
            // xdoc keeps whatever it held before.
            if (decinfo != null)
            {
                if (File.Exists(decinfo.Filename))
                {
                    decinfo.xdoc = new XmlDocument();
                    decinfo.xdoc.Load(decinfo.Filename);
                }
                else
                {
                    MessageBox.Show("XML-File \n'" + decinfo.Filename + "' \n does not exist");
                }
            }
            this.BuildTreeView();
            this.BuildObjectView();
        }
        /// <summary>
        /// Strips every editor tab so that only the one opened by a handler is shown. The converter
        /// tab is kept while ConverterActiv is true.
        /// </summary>
        private void TC_CVInput_RemovePages()
        {
            this.TC_CVInput.TabPages.Remove(this.TP_CVLowHigh);
            this.TC_CVInput.TabPages.Remove(this.TP_CVTerminal_Loop);
            this.TC_CVInput.TabPages.Remove(this.TP_CVInhibit);
            this.TC_CVInput.TabPages.Remove(this.TP_CVBit);
            this.TC_CVInput.TabPages.Remove(this.TP_CVByte);
            this.TC_CVInput.TabPages.Remove(this.TP_CVBitr);
            this.TC_CVInput.TabPages.Remove(this.TP_BiDiBTrack_Settings);            
            if (!ConverterActiv)
                this.TC_CVInput.TabPages.Remove(this.TP_Converter);
        }
        /// <summary>
        /// The flat list reuses the tree view's click, format, right-click and tooltip handlers, so
        /// both views react the same way.
        /// </summary>
        private void BuildObjectView()
        {
            this.OLV_CVList.UseCellFormatEvents = true;
            this.OLV_CVList.FullRowSelect = true;
            this.OLV_CVList.HotItemStyle = new HotItemStyle(); 

            this.OLV_CVList.CellClick += new EventHandler<CellClickEventArgs>(this.TLVDecoderCV_CellClick);
            this.OLV_CVList.FormatCell += new EventHandler<FormatCellEventArgs>(this.TLVDecoderCV_FormatCell);
            this.OLV_CVList.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.TLVDecoderCV_RightClickEvent);
            this.OLV_CVList.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(this.TLVDecoderCV_CellToolTipShowing);

        }

        /// <summary>
        /// Sets up the tree list: the child delegates, the line and hover styling, the shared event
        /// handlers, and five columns. It finishes by emptying both views and the CV data.
        /// </summary>
        private void BuildTreeView()
        {
            this.TLVDecoderCV.Clear();

            // A node shows an expander only if it has at least one child; an empty Children list
            // makes it a leaf.
            this.TLVDecoderCV.CanExpandGetter = delegate(object x)
            {
                return ((x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).Children.Count > 0);
            };
            
            this.TLVDecoderCV.ChildrenGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).Children;
            };


            this.TLVDecoderCV.HideSelection = true;

            BrightIdeasSoftware.TreeListView.TreeRenderer renderer = this.TLVDecoderCV.TreeColumnRenderer;
            renderer.LinePen = new Pen(Color.Firebrick, 0.5f);
            renderer.LinePen.DashStyle = DashStyle.Dot;

            RowBorderDecoration rbd = new RowBorderDecoration();
            rbd.BorderPen = new Pen(Color.FromArgb(128, Color.LightSeaGreen), 2);
            rbd.BoundsPadding = new Size(1, 1);
            rbd.CornerRounding = 4.0f;

            this.TLVDecoderCV.UseCellFormatEvents = true;
            this.TLVDecoderCV.FullRowSelect = true;
            this.TLVDecoderCV.HotItemStyle = new HotItemStyle();
            this.TLVDecoderCV.HotItemStyle.Decoration = rbd;

            // Editing starts on double-click and is allowed only in the "New value" column, the
            // one column marked editable.
            this.TLVDecoderCV.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.TLVDecoderCV.FormatCell += new EventHandler<FormatCellEventArgs>(this.TLVDecoderCV_FormatCell);
            this.TLVDecoderCV.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.TLVDecoderCV_RightClickEvent);
            this.TLVDecoderCV.CellClick += new EventHandler<CellClickEventArgs>(this.TLVDecoderCV_CellClick);
            this.TLVDecoderCV.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(this.TLVDecoderCV_CellToolTipShowing);

            BrightIdeasSoftware.OLVColumn _CVColumn;
            _CVColumn = new BrightIdeasSoftware.OLVColumn("CV", "CV");
            _CVColumn.AspectGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).CV;
            };
            _CVColumn.Sortable = false;
            _CVColumn.Width = 50;
            _CVColumn.IsEditable = false;

            String _ColumnDescription = "Description";
            String _ColumnValue = "Value";
            String _ColumnNewValue = "New value";
            String _ColumnSaveRead = "read / write";
            // Only the headers change with the language; the read/write header text is the same in
            // both.
            if (delang)
            {
                _ColumnDescription = "Beschreibung";
                _ColumnValue = "Wert";
                _ColumnNewValue = "neuer Wert";
                _ColumnSaveRead = "read / write";
            }
            BrightIdeasSoftware.OLVColumn _DescriptionColumn;
            _DescriptionColumn = new BrightIdeasSoftware.OLVColumn(_ColumnDescription, _ColumnDescription);

            // Returns an image key from the upper-cased vtype. The checks run in order, so the
            // first match wins. For example, "BitRadio" becomes "BITRADIO", which contains "BIT"
            // and yields "bit", not "bitr".
            _DescriptionColumn.ImageGetter = delegate(object row)
            {            
                String t = ((t_CV_XMLFile_Handler.CVTreeNode)row).vtype.ToUpperInvariant();
                if (t.Contains("TREENODE"))
                    return "treenode";
                if (t.Contains("BIT"))
                    return "bit";
                if (t.Contains("RADIO"))
                    return "bitr";
                if (t.Contains("INTPARENT"))
                    return "intparent";
                if (t.Contains("ADRPARENT"))
                    return "adrparent";

                return "normal";                
            };
            
            _DescriptionColumn.Sortable = false;
            _DescriptionColumn.IsEditable = false;
            _DescriptionColumn.Width = 230;
            _DescriptionColumn.AspectGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).Description;
            };


            BrightIdeasSoftware.OLVColumn _ValueColumn;
            _ValueColumn = new BrightIdeasSoftware.OLVColumn(_ColumnValue, _ColumnValue);

            _DescriptionColumn.Sortable = false;
            _ValueColumn.IsEditable = false;
            _ValueColumn.Width = 50;
            _ValueColumn.AspectGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).Value;
            };
            BrightIdeasSoftware.OLVColumn _NewValueColumn;
            _NewValueColumn = new BrightIdeasSoftware.OLVColumn(_ColumnNewValue, _ColumnNewValue);

            _DescriptionColumn.Sortable = false;
            _NewValueColumn.IsEditable = true;
            _NewValueColumn.Width = 50;
            _NewValueColumn.AspectGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).NewValue;
            };
            BrightIdeasSoftware.OLVColumn _ReadWriteColumn;
            _ReadWriteColumn = new BrightIdeasSoftware.OLVColumn(_ColumnSaveRead, _ColumnSaveRead);

            _DescriptionColumn.Sortable = false;
            _ReadWriteColumn.Width = 50;
            _ReadWriteColumn.IsEditable = false;
            _ReadWriteColumn.AspectGetter = delegate(object x)
            {
                return (x as BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode).ReadWrite;
            };            

            // The description column is added first because the tree list draws its expanders and
            // lines in the first column.
            this.TLVDecoderCV.Columns.Add(_DescriptionColumn);
            this.TLVDecoderCV.Columns.Add(_CVColumn);
            this.TLVDecoderCV.Columns.Add(_ValueColumn);
            this.TLVDecoderCV.Columns.Add(_NewValueColumn);
            this.TLVDecoderCV.Columns.Add(_ReadWriteColumn);

            this.TLVDecoderCV.ClearObjects();
            this.OLV_CVList.ClearObjects();
            this.CVXHandler.TreeData.Clear();
            this.CVXHandler.CVList.Clear();
        }
        /// <summary>
        /// The node's CV must equal offset+low or offset+high. For example, offset 0, low 13 and
        /// high 14 accept only "13" or "14"; the match is an exact string compare, so "013" fails.
        /// Both CVs must be found and have a value other than "---". When both are missing, only
        /// the message for the high CV is shown, because the second check overwrites the first.
        /// </summary>
        private void HandleDCC_ADDR_RG(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            int CInhibitVal;
            string errorstring = "-";

            this.CVOffset = System.Convert.ToInt32(thisnode.offset);
            System.Convert.ToInt16(this._SelModel.CV);


            CInhibitVal = System.Convert.ToInt32(thisnode.offset) + System.Convert.ToInt32(thisnode.low);
            String tCInhibitVal = System.Convert.ToString(CInhibitVal);

            int tUp_CInhibitVal = System.Convert.ToInt32(thisnode.offset) + System.Convert.ToInt32(thisnode.high);
            String tDown_CInhibitVal = System.Convert.ToString(tUp_CInhibitVal);

            if ((thisnode.CV.CompareTo(tCInhibitVal) == 0) || (thisnode.CV.CompareTo(tDown_CInhibitVal) == 0))
            {
                this.CV_DCC_ADDR_RGLow = this.SearchCV(System.Convert.ToString(CInhibitVal));
                if (this.CV_DCC_ADDR_RGLow == null || this.CV_DCC_ADDR_RGLow.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + tCInhibitVal + " not found or value not set.";
                }
                this.CV_DCC_ADDR_RGHigh = this.SearchCV(System.Convert.ToString(tUp_CInhibitVal));
                if (this.CV_DCC_ADDR_RGHigh == null || this.CV_DCC_ADDR_RGHigh.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + tDown_CInhibitVal + " not found or value not set.";
                }
                if (errorstring.CompareTo("-") == 0)
                {
                    this.SetInhibit();
                    // When the tab is already open, only its values are refreshed; adding the page
                    // again is skipped.
                    if (!AlreadyOpen)
                    {
                        this.TC_CVInput.TabPages.Add(this.TP_CVInhibit);
                        this.TC_CVInput.SelectedTab = this.TP_CVInhibit;
                    }
                }
                else
                {
                    MessageBox.Show(errorstring);
                }
            }
            else
            {
                String ts = "%%ERROR: CV" + this._SelModel.CV + " is not part of the Inhibit CV's. XML has the wrong definition.";
                if (delang)
                {
                    ts = "%%ERROR: CV" + this._SelModel.CV + " ist nicht Teil der CV's, die für die Inhibit-Einstellungen der Kehrschleife des GBM16T verwendet werden. Bitte XML-Filer prüfen.";
                }
                MessageBox.Show(ts);
            }
        }
        /// <summary>
        /// Fills the inhibit editor from the two CVs. The 16-bit value high*256+low is halved to
        /// give the address, and bit 0 of the low byte selects R (0) or G (1). Example: high 1, low
        /// 45 gives 301/2 = 150 with G. InhibitEventEnabled is off meanwhile, so writing
        /// TBInhibitON does not run the change handler.
        /// </summary>
        private void SetInhibit()
        {
            InhibitEventEnabled = false;
            this.LabelDCC_ADDR_RG_Low.Text = CV_DCC_ADDR_RGLow.Description + " (" + CV_DCC_ADDR_RGLow.CV + ")";
            this.labelDCC_ADDR_RG_High.Text = CV_DCC_ADDR_RGHigh.Description + " (" + CV_DCC_ADDR_RGHigh.CV + ")";
            this.TB_DCC_ADDR_RG_High.Text = CV_DCC_ADDR_RGHigh.Value;
            this.TB_DCC_ADDR_RG_Low.Text = this.CV_DCC_ADDR_RGLow.Value;
            int inhibitbyte = (System.Convert.ToByte(this.CV_DCC_ADDR_RGHigh.Value) * 256 + System.Convert.ToByte(this.CV_DCC_ADDR_RGLow.Value) )/2;
            this.TBInhibitON.Text = System.Convert.ToString(inhibitbyte);
            // Both limits come from the low CV's min and max. They bound what
            // TB_TextInhibitONChangedEvent accepts.
            this.CV_DCC_ADDR_RG_min = System.Convert.ToInt32(CV_DCC_ADDR_RGLow.min);
            CV_DCC_ADDR_RG_max = Convert.ToInt32(this.CV_DCC_ADDR_RGLow.max);
            int i =  System.Convert.ToByte(this.CV_DCC_ADDR_RGLow.Value) & 1;

            if (i == 0)
            {
                RBInhibitON_R.Checked = true;
            }
            else
            {
                RBInhibitON_G.Checked = true;
            }
            InhibitEventEnabled = true;
        }
        /// <summary>
        /// Turns the typed address back into the two CVs, the reverse of SetInhibit. Example: 150
        /// doubles to 300, giving high 1 and low 44; with G checked, bit 0 is set, so low becomes
        /// 45.
        /// </summary>
        private void TB_TextInhibitONChangedEvent(object sender, EventArgs e)
        {
            int i;
            byte onlowreverser;
            byte onhighreverser;
            bool InhibitChanged = false;

            onlowreverser = 0; onhighreverser = 0;

            if (InhibitEventEnabled)
            {
                if (this.TBInhibitON.Text.Length > 0)
                {
                    bool parsed = int.TryParse(this.TBInhibitON.Text, out i);
                    // Out-of-range input restores the last value that was accepted.
                    // Text that is not a number is handled the same way.
                    if (!parsed || i > CV_DCC_ADDR_RG_max || i < CV_DCC_ADDR_RG_min)
                    {
                        // Setting Text raises this handler again with the restored text, which
                        // then passes the range check and recomputes the CVs.
                        this.TBInhibitON.Text = LastGoodInhibitOnValue;
                        MessageBox.Show("Value is out of range " + System.Convert.ToString(CV_DCC_ADDR_RG_min) + " - " + System.Convert.ToString(CV_DCC_ADDR_RG_max) + " !!");
                    }
                    else
                    {
                        LastGoodInhibitOnValue = this.TBInhibitON.Text;
                        i = i * 2;
                        // Convert.ToByte throws for i above 32767, where i*2/256 exceeds 255, so
                        // the configured maximum has to stay below that.
                        onhighreverser = System.Convert.ToByte(((int)(i / 256)));
                        onlowreverser = System.Convert.ToByte(((int)(i - (onhighreverser * 256))));
                        if (RBInhibitON_G.Checked)
                        {
                            onlowreverser = System.Convert.ToByte((int)onlowreverser | 1);
                        }
                        else
                        {
                            onlowreverser = System.Convert.ToByte((int)onlowreverser & 254);
                        }
                        InhibitChanged = true;
                    }
                }
                else
                {
                    // Empty text still writes the CVs, so both get NewValue "0".
                    InhibitChanged = true;
                }
                if (InhibitChanged)
                {
                    this.TB_DCC_ADDR_RG_High.Text = System.Convert.ToString(onhighreverser);
                    this.TB_DCC_ADDR_RG_Low.Text = System.Convert.ToString(onlowreverser);
                    CV_DCC_ADDR_RGHigh.NewValue = this.TB_DCC_ADDR_RG_High.Text;
                    this.CV_DCC_ADDR_RGLow.NewValue = this.TB_DCC_ADDR_RG_Low.Text;
                    // Both nodes are passed on to UpdateAllOtherCVInTree; then both views are
                    // rebuilt so the new values appear.
                    this.UpdateAllOtherCVInTree(this.CV_DCC_ADDR_RGHigh, this.CV_DCC_ADDR_RGLow);
                    this.TLVDecoderCV.RebuildAll(true);
                    this.OLV_CVList.BuildList();                    
                }
            }
        }
        /// <summary>
        /// Accepts only CVs at offset 46-50, 65 or 66. For example, offset 100 with CV 147 gives
        /// 47, which is accepted. All seven CVs are looked up. Any that is missing or holds "---"
        /// blocks the editor, and only the last such CV is named in the message. ReverserCVActiv is
        /// set only when all seven CVs are present.
        /// </summary>
        private void HandleGBM16TReverser(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            int i;
            string errorstring = "-";

            this.CVOffset = System.Convert.ToInt32(thisnode.offset);
            i = System.Convert.ToInt16(this._SelModel.CV) - CVOffset;
            if ((i == 46) || (i == 47) || (i == 48) || (i == 49) || (i == 50) || (i == 65) || (i == 66))
            {
                this.CV46_ReverserMode = this.SearchCV(System.Convert.ToString(CVOffset + 46));
                if (this.CV46_ReverserMode == null || this.CV46_ReverserMode.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 46) + " not found or value not set.";
                }
                this.CV47_ReverserOnLow = this.SearchCV(System.Convert.ToString(CVOffset + 47));
                if (this.CV47_ReverserOnLow == null || this.CV47_ReverserOnLow.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 47) + " not found or value not set.";
                }
                this.CV48_ReverserOnHigh = this.SearchCV(System.Convert.ToString(CVOffset + 48));
                if (this.CV48_ReverserOnHigh == null || this.CV48_ReverserOnHigh.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 48) + " not found or value not set.";
                }
                this.CV49_ReverserOffLow = this.SearchCV(System.Convert.ToString(CVOffset + 49));
                if (this.CV49_ReverserOffLow == null || this.CV49_ReverserOffLow.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 49) + " not found or value not set.";
                }
                this.CV50_ReverserOffHigh = this.SearchCV(System.Convert.ToString(CVOffset + 50));
                if (this.CV50_ReverserOffHigh == null || this.CV50_ReverserOffHigh.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 50) + " not found or value not set.";
                }
                this.CV65_ReverserPrioLow = this.SearchCV(System.Convert.ToString(CVOffset + 65));
                if (this.CV65_ReverserPrioLow == null || this.CV65_ReverserPrioLow.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 65) + " not found or value not set.";
                }
                this.CV66_ReverserPrioHigh = this.SearchCV(System.Convert.ToString(CVOffset + 66));
                if (this.CV66_ReverserPrioHigh == null || this.CV66_ReverserPrioHigh.Value.CompareTo("---") == 0)
                {
                    errorstring = "%%ERROR: CV" + System.Convert.ToString(CVOffset + 66) + " not found or value not set.";
                }
                if (errorstring.CompareTo("-") == 0)
                {
                    this.ReverserCVActiv = true;
                    this.SetReverserCheckBoxes();
                    if (!AlreadyOpen)
                    {
                        this.TC_CVInput.TabPages.Add(this.TP_CVTerminal_Loop);
                        this.TC_CVInput.SelectedTab = this.TP_CVTerminal_Loop;
                    }
                }
                else
                {
                    MessageBox.Show(errorstring);
                }
            }
            else
            {
                String ts = "%%ERROR: CV" + this._SelModel.CV + " is not part of the Reverser CV's. XML has the wrong definition.";
                if (delang)
                {
                    ts = "%%ERROR: CV" + this._SelModel.CV + " ist nicht Teil der CV's, die für die Konfiguration der Kehrschleifen des GBM16T verwendet werden. Bitte XML-Filer prüfen.";
                }
                MessageBox.Show(ts);
            }
        }
        /// <summary>
        /// Does nothing while the mode CV is unread. The Get… calls run before the checkbox setters
        /// because those setters read ReverserInOut and ReverserPrio. Each enable flag is cleared
        /// around its setter so that ticking boxes in code does not run the change handlers.
        /// </summary>
        private void SetReverserCheckBoxes()
        {
            if (this.CV46_ReverserMode.Value.CompareTo("---") != 0)
            {
                this.ComboCheckEventEnabled = false;
                int Rev46Val = System.Convert.ToInt32(this.CV46_ReverserMode.Value);
                // Modes above 3 fall back to index 0. For example, a value of 2 selects index 2
                // and a value of 7 selects index 0.
                if (Rev46Val > 3)
                    this.CBReverserMode.SelectedIndex = 0;
                else
                    this.CBReverserMode.SelectedIndex = Rev46Val;
                this.ComboCheckEventEnabled = true;
                this.GetReverserOnFromCVs();
                this.GetReverserOffFromCVs();
                this.GetReverserPrioFromCVs();
                this.CheckEventEnabled = false;
                this.SetCheckBoxes();
                this.CheckEventEnabled = true;
                this.PrioCheckEventEnabled = false;
                this.SetPrioCheckBoxes();
                this.PrioCheckEventEnabled = true;
            }
        }
        /// <summary>
        /// Packs ReverserPrio into two bytes. Example: flags at 0, 3 and 9 give low 1|8 = 9 and
        /// high 2. Unset entries are unchecked but keep their Enabled state. Both priority CVs
        /// always get a NewValue, even when that value is 0.
        /// </summary>
        private void SetPrioCheckBoxes()
        {
            int i;
            byte prio, priohighreverser;
            prio = 0; priohighreverser = 0;

            for (i = 0; i < 16; i++)
            {
                if ((this.ReverserPrio[i] == 1))
                {
                    this.CheckPrio[i].Checked = true;
                    this.CheckPrio[i].Enabled = true;
                    if (i < 8)
                        prio = System.Convert.ToByte((1 << i) | (int)prio);
                    else
                        priohighreverser = System.Convert.ToByte((1 << (i - 8)) | (int)priohighreverser);
                }
                else
                {
                    this.CheckPrio[i].Checked = false;
                }
            }
            this.CV65_ReverserPrioLow.NewValue = System.Convert.ToString(prio);
            this.CV66_ReverserPrioHigh.NewValue = System.Convert.ToString(priohighreverser);
            this.TLVDecoderCV.RebuildAll(true);
            this.OLV_CVList.BuildList();
        }
        /// <summary>
        /// For each index, IN sets a bit in the ON CVs 47/48, checks the In box and disables Out.
        /// OUT does the mirror for CVs 49/50. BOTH enables both boxes, leaves them unchecked and
        /// sets no bit. Other values leave the boxes as they were. Example: index 10 set to IN puts
        /// bit 2 (value 4) in the ON high CV.
        /// </summary>
        private void SetCheckBoxes()
        {
            int i;
            byte onlowreverser, offlowreverser, onhighreverser, offhighreverser;
            onlowreverser = 0; onhighreverser = 0; offlowreverser = 0; offhighreverser = 0;
 
            for (i = 0; i < 16; i++)
            {
                if ((int)this.ReverserInOut[i] == (int)(byte)Interfaces.ReverserState.IN)
                {
                    this.CheckIn[i].Checked = true;
                    this.CheckIn[i].Enabled = true;
                    this.CheckOut[i].Checked = false;
                    this.CheckOut[i].Enabled = false;
                    if (i < 8)
                        onlowreverser = System.Convert.ToByte((1 << i) | (int)onlowreverser);
                    else
                        onhighreverser = System.Convert.ToByte((1 << (i - 8)) | (int)onhighreverser);

                }
                if ((int)this.ReverserInOut[i] == (int)(byte)Interfaces.ReverserState.OUT)
                {
                    this.CheckOut[i].Checked = true;
                    this.CheckOut[i].Enabled = true;
                    this.CheckIn[i].Checked = false;
                    this.CheckIn[i].Enabled = false;
                    if (i < 8)
                        offlowreverser = System.Convert.ToByte((1 << i) | (int)offlowreverser);
                    else
                        offhighreverser = System.Convert.ToByte((1 << (i - 8)) | (int)offhighreverser);
                }
                if ((int)this.ReverserInOut[i] == (int)(byte)Interfaces.ReverserState.BOTH)
                {
                    this.CheckIn[i].Checked = false;
                    this.CheckIn[i].Enabled = true;
                    this.CheckOut[i].Checked = false;
                    this.CheckOut[i].Enabled = true;
                }
            }
            this.CV47_ReverserOnLow.NewValue = System.Convert.ToString(onlowreverser);
            this.CV48_ReverserOnHigh.NewValue = System.Convert.ToString(onhighreverser);
            this.CV49_ReverserOffLow.NewValue = System.Convert.ToString(offlowreverser);
            this.CV50_ReverserOffHigh.NewValue = System.Convert.ToString(offhighreverser);
            this.TLVDecoderCV.RebuildAll(true);
            this.OLV_CVList.BuildList();
        }
        /// <summary>
        /// Scans all 16 boxes, so one click brings the whole ReverserPrio array in line with the
        /// boxes. The flag is cleared while SetPrioCheckBoxes sets Checked, so this handler is not
        /// re-entered; that call then rewrites the priority CVs.
        /// </summary>
        private void CheckPrio_Changed(object sender, EventArgs e)
        {
            if (PrioCheckEventEnabled)
            {
                int i;
                for (i = 0; i < 16; i++)
                {
                    if (this.CheckPrio[i].Checked)
                    {
                        if (this.ReverserPrio[i] == 0)
                            this.ReverserPrio[i] = 1;
                    }
                    else
                    {
                        if (this.ReverserPrio[i] == 1)
                        {
                            this.ReverserPrio[i] = 0;
                        }
                    }
                }
                PrioCheckEventEnabled = false;
                this.SetPrioCheckBoxes();
                PrioCheckEventEnabled = true;
            }
        }
    }
}
