/*
 * Builds, edits, loads and saves a firmware description XML and packs it with its hex and CV files
 * into a ZIP. The form keeps two trees of the same shape. One is the TreeView TV_NewFirmware that
 * the user clicks. The other is NewTreeNodeList, made of NewTreeNode entries that each hold their
 * TreeNode in tn, while the version data lives apart in NV. Clicking a node sets SelNode and opens
 * one of four tab pages through TabHandler; that page's Save button either creates a child under
 * SelNode or, when the matching _Edit flag is set, overwrites _EditNTN (or NV). Save XML rebuilds
 * a fresh XmlDocument from NV and NewTreeNodeList, Load XML rebuilds both trees from a file, and
 * Create ZIP only runs after one of those two has set SaveDone and XMLFirmwareFile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Ionic;
using Ionic.Zip;
using DecoderCVHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// Summary description for FirmWareZip.
    /// </summary>
    public partial class FirmWareZip : Form
    {
        /// <summary>
        /// Raised through OnUpdateText with log lines such as "FirmWareZip: Edit Version". Many are
        /// sent only when GlobalConfig.DebugLevel is above 5, and the hex path traces only when it
        /// lies between 2 and 29.
        /// </summary>
        public event EventHandler<TextEventArgs> UpdateText;
        /// <summary>
        /// The tree node last clicked with either mouse button. The add, edit and delete handlers
        /// all act on it, so a menu entry works on the node that was right-clicked before the menu
        /// opened.
        /// </summary>
        public TreeNode SelNode;
        /// <summary>
        /// Root shown when the form opens. FillTreeNodeExpert puts a new local root with the same
        /// Name in its place, which is why the context menu compares names rather than this
        /// reference.
        /// </summary>
        public TreeNode rootNode = new TreeNode();
        /// <summary>
        /// Top-level entries of the data tree, which are device nodes when the tree is built
        /// through the menu. Simple and firmware entries hang in their parents' ChildNode lists.
        /// Save XML and Create ZIP walk this list, not the TreeView.
        /// </summary>
        public List<NewTreeNode> NewTreeNodeList = new List<NewTreeNode>();
        /// <summary>
        /// Version data for the Version element of the XML. While its Description is null, the
        /// root's menu offers Add Version.
        /// </summary>
        public NewVersion NV = new NewVersion();
        /// <summary>
        /// Entry opened by the last left-click on a device, firmware or simple node. The Save
        /// handlers overwrite it when the matching edit flag is set.
        /// </summary>
        public NewTreeNode _EditNTN;
        /// <summary>
        /// Edit flags, one per page. True makes that page's Save update the opened entry (or NV),
        /// false makes it create a new node under SelNode. Every context menu entry clears all
        /// four.
        /// </summary>
        public bool _EditVersion;
        public bool _EditFirmware;
        public bool _EditDevice;
        public bool _EditSimple;
        public bool delang; // false = EN, true = DE
        /// <summary>
        /// Becomes true when Save XML writes a file or Load XML reads one. Every save on an editor
        /// page and every delete sets it false, and Create ZIP refuses to run while it is false.
        /// </summary>
        public bool SaveDone;
        /// <summary>
        /// Built by InitXMLDoc with the prefix "firmware". The XPath lookups in AddVersionToXML and
        /// AddNodeToXML need it, so InitXMLDoc must run first on each new document.
        /// </summary>
        public XmlNamespaceManager nsmgr;
        public string XmlNS = "http://www.bidib.org/schema/firmware";
        public string XmlNSI = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// Name proposed by the save dialog. After a save it holds the chosen full path, so the
        /// next save proposes the same file.
        /// </summary>
        public string XMLFile;
        /// <summary>
        /// The XML file that goes into the ZIP, set by the save dialog or by Load XML. After a
        /// load, its folder is also where the hex and CV files named in it are looked for.
        /// </summary>
        public string XMLFirmwareFile;

        /// <summary>
        /// Each vendor combo box has its own handler, and each handler loads its own copy of the
        /// vendor list from DCCManufacturer.xml.
        /// </summary>
        public DecoderHandler _DecoderHandlerVersion = new DecoderHandler();
        public DecoderHandler _DecoderHandlerDevice = new DecoderHandler();

        /// <summary>
        /// Builds the start state: the designer controls, a single root node selected in the tree,
        /// filled vendor and destination combo boxes, and all edit flags and SaveDone false.
        /// </summary>
        public FirmWareZip()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Only a file name is proposed by the first save dialog, without a folder.
            XMLFile = "firmware.xml";

            _EditVersion = false;
            _EditFirmware = false;
            _EditDevice = false;
            _EditSimple = false;
            SaveDone = false;

            // The root has no NewTreeNode entry, so FindSubNode never finds it. Device nodes added
            // under it go straight into NewTreeNodeList.
            rootNode.Checked = false;
            rootNode.Name = "Firmware";
            rootNode.Text = "Firmware";
            TV_NewFirmware.Nodes.Add(rootNode);
            TV_NewFirmware.SelectedNode = rootNode;

            // Zugriff auf die Liste der Decoderhersteller
            InitVendorListsAndCB();
            // Fuellt die Liste der Destinations. 
            InitFirmwareTab();

            // Starts with no editor page visible. A page only appears once a node is clicked or a
            // context menu entry is chosen. The combo boxes are bound before their pages leave
            // the form: a box bound while off the form shows no items under Mono.
            TabHandler(100, false);
            return;
        }

        #region EventHandler public void DecoderWin_UpdateText(object sender, TextEventArgs e)
        /// <summary>
        /// Copying the delegate to a local before the null test means a handler removed between the
        /// test and the call cannot lead to a call on null.
        /// </summary>
        protected virtual void OnUpdateText(TextEventArgs e)
        {
            // diese Hilfsmethode löst das Ereignis aus, und zwar für alle angemeldeten Ziele
            // dasselbe Muster gilt für alle Ereignisse, weil sie dann von der Ableitung überschrieben
            // werden könnte.
            EventHandler<TextEventArgs> handler = UpdateText;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Carries one log line in Meldung to UpdateText subscribers. The lines end in "\n"
        /// themselves.
        /// </summary>
        public class TextEventArgs : EventArgs
        {
            public TextEventArgs(string meldetext)
            {
                Meldung = meldetext;
            }

            public string Meldung { get; set; }
        }
        #endregion

        /// <summary>
        /// Shows and hides the editor pages. Index 0 is Version, 1 DeviceNode, 2 Firmware, 3 Simple
        /// and 100 all four. With setTabs false only the named page is removed, or all four for
        /// 100. With setTabs true the named page is added and the other three are removed, so one
        /// page stays visible; 100 adds all four. Contains is tested before each change, so
        /// repeated calls change nothing.
        /// </summary>
        private void TabHandler(int index, bool setTabs)
        {
            if (setTabs == false)
            {
                switch (index)
                {
                    // Used at start-up, before any node is clicked.
                    case 100:
                        if (TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Remove(TP_DeviceNode);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Firmware);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Version);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Simple);
                        }
                        break;
                    case 0:
                        if (TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Version);
                        }
                        break;
                    case 1:
                        if (TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Remove(TP_DeviceNode);
                        }
                        break;
                    case 2:
                        if (TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Firmware);
                        }
                        break;
                    case 3:
                        if (TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Simple);
                        }
                        break;
                }
            }
            else
            {
                switch (index)
                {
                    // Pages are appended at the end of the tab control, so their order after this
                    // call depends on which ones were already present.
                    case 100:
                        if (!TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Add(TP_DeviceNode);
                        }

                        if (!TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Add(TP_Firmware);
                        }

                        if (!TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Add(TP_Version);
                        }

                        if (!TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Add(TP_Simple);
                        }
                        break;
                    case 0:
                        if (!TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Add(TP_Version);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Remove(TP_DeviceNode);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Firmware);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Simple);
                        }
                        break;
                    case 1:
                        if (!TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Add(TP_DeviceNode);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Version);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Firmware);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Simple);
                        }
                        break;
                    case 2:
                        if (!TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Add(TP_Firmware);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Version);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Remove(TP_DeviceNode);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Simple);
                        }
                        break;
                    // Hides the other pages before adding the simple page, the reverse of cases 0
                    // to 2. The result is the same single visible page.
                    case 3:
                        if (TC_XMLInput.TabPages.Contains(TP_Firmware))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Firmware);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_Version))
                        {
                            TC_XMLInput.TabPages.Remove(TP_Version);
                        }

                        if (TC_XMLInput.TabPages.Contains(TP_DeviceNode))
                        {
                            TC_XMLInput.TabPages.Remove(TP_DeviceNode);
                        }

                        if (!TC_XMLInput.TabPages.Contains(TP_Simple))
                        {
                            TC_XMLInput.TabPages.Add(TP_Simple);
                        }

                        break;
                }
            }
        }

        #region InitVendorListsAndCB() - Init der Decoder Hersteller CBs 
        /// <summary>
        /// Wires each vendor combo box to its DecoderHandler, then binds it to that handler's
        /// DCCVendorList with Name shown and id as value. If FillDCCVendorList reports failure, the
        /// box stays unbound and its SelectedValue is null. Convert.ToInt32 turns that null into 0,
        /// so the save handlers then store vendor id 0.
        /// </summary>
        private void InitVendorListsAndCB()
        {
            // _CB_Vendor is read back in CB_VersionVendor_SelectedIndexChanged.
            _DecoderHandlerDevice._CB_Vendor = CB_DeviceVendor;
            _DecoderHandlerVersion._CB_Vendor = CB_VersionVendor;

            bool VendorListOk = _DecoderHandlerDevice.FillDCCVendorList(GlobalConfig.BaseDataDir, "DCCManufacturer.xml");
            if (VendorListOk)
            {
                CB_DeviceVendor.DataSource = new BindingSource(_DecoderHandlerDevice.DCCVendorList, null);
                CB_DeviceVendor.DisplayMember = "Name";
                CB_DeviceVendor.ValueMember = "id";
            }

            VendorListOk = _DecoderHandlerVersion.FillDCCVendorList(GlobalConfig.BaseDataDir, "DCCManufacturer.xml");
            if (VendorListOk)
            {
                CB_VersionVendor.DataSource = new BindingSource(_DecoderHandlerVersion.DCCVendorList, null);
                CB_VersionVendor.DisplayMember = "Name";
                CB_VersionVendor.ValueMember = "id";
            }
        }
        #endregion

        #region FillDestinationList
        /// <summary>
        /// Fills the destination combo box with the numbers 0 to 254 as strings. A Dictionary bound
        /// through a BindingSource yields KeyValuePair items, so Key is the value and Value is the
        /// shown text. Both hold the same string, and DestinationNumber is stored and compared as
        /// that string.
        /// </summary>
        private void InitFirmwareTab()
        {
            Dictionary<String, String> DestinationList = new Dictionary<String, String>();

            // A byte is enough because the loop stops below 255. It runs 255 times, with i from 0
            // to 254.
            byte i;		  // laufende Zeilennummer

            // Baut die Anzeigelisten mit textuellen Beschreibungen für DestinationNumber
            for (i = 0; i < 255; i++)
            {
                // Key and value are both the decimal text, for example "12" and "12".
                DestinationList.Add(Convert.ToString(i), Convert.ToString(i));
            }
            BindingSource DestSource = new BindingSource();
            DestSource.DataSource = DestinationList;
            CB_FirmwareDestination.DataSource = DestSource;
            CB_FirmwareDestination.DisplayMember = "Value";
            CB_FirmwareDestination.ValueMember = "Key";
            return;
        }
        #endregion

        #region XMLDoc
        /// <summary>
        /// Fills an empty document in this order: XML declaration, xml-stylesheet instruction, then
        /// the Firmware root in the schema namespace. The root declares the xsi prefix, which
        /// AddNodeToXML relies on for its type attribute. The method also rebuilds nsmgr over this
        /// document's name table, so the prefix "firmware" in later XPath queries maps to the
        /// schema namespace.
        /// </summary>
        private void InitXMLDoc(XmlDocument XMLDoc)
        {
            //Xml Namespace/schema-instance angeben...
            XmlNS = "http://www.bidib.org/schema/firmware";
            XmlNSI = "http://www.w3.org/2001/XMLSchema-instance";

            //XSL-style-sheet in xml-dok-instance aufnehmen
            XMLDoc.PrependChild(XMLDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            // The stylesheet reference names the German stylesheet file whatever delang is.
            XMLDoc.AppendChild(XMLDoc.CreateProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"firmware_de.xsl\""));

            //Root-Element erzeugen und schema-info angeben...	
            XmlElement xmlFW = (XmlElement)XMLDoc.CreateElement("Firmware", XmlNS);
            // Namespace declarations are set as ordinary attributes. The xsi one brings that
            // prefix into scope for every element below the root.
            xmlFW.SetAttribute("xmlns:xsi", XmlNSI);
            xmlFW.SetAttribute("xmlns:xsd", XmlNS);
            XMLDoc.AppendChild(xmlFW);

            //XMLNameSpaceManager für XPath
            nsmgr = new XmlNamespaceManager(XMLDoc.NameTable);
            // The prefix is lower case here, while FillTreeNodeExpert uses "Firmware". Both only
            // alias the same URI.
            nsmgr.AddNamespace("firmware", XmlNS);
            nsmgr.AddNamespace("xsi", XmlNSI);
        }
        #endregion

        #region button2_Click(object sender, EventArgs e) - close
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region button1_Click(object sender, EventArgs e) - all XML output is initiated here
        /// <summary>
        /// Save XML. Every press builds a new document from scratch, so nothing from an earlier
        /// save or load remains in it. The order matters: InitXMLDoc creates the root and nsmgr,
        /// AddVersionToXML appends Version, and then each top-level entry is written. The first
        /// entry creates FirmwareDefinition after Version.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            XmlDocument XMLDoc = new XmlDocument();
            InitXMLDoc(XMLDoc);
            if (NV != null)
            {
                AddVersionToXML(XMLDoc);
                // Only top-level entries are passed, and AddNodeToXML recurses into each entry's
                // ChildNode. An empty list leaves the file without a FirmwareDefinition element.
                foreach (NewTreeNode ntn in NewTreeNodeList)
                {
                    AddNodeToXML(ntn, XMLDoc, null);
                }
                // The document is written only if the user confirms the dialog.
                SaveXML(XMLDoc);
            }
            else
            {
                MessageBox.Show(@"ERROR: Version not defined");
            }
        }
        #endregion

        #region SaveXML(XmlDocument XMLDoc)
        /// <summary>
        /// Asks for a file name and writes the document. On OK, both XMLFile and XMLFirmwareFile
        /// take the chosen path and SaveDone becomes true, which allows Create ZIP for this file.
        /// On cancel nothing changes and SaveDone keeps its old value.
        /// </summary>
        private void SaveXML(XmlDocument XMLDoc)
        {
            SaveFileDialog myFileDialog = new SaveFileDialog();
            myFileDialog.FileName = XMLFile;
            if (myFileDialog.ShowDialog() == DialogResult.OK)
            {
                XMLFirmwareFile = myFileDialog.FileName;
                XMLFile = myFileDialog.FileName;
                XMLDoc.Save(XMLFile);
                SaveDone = true;
            }
        }
        #endregion

        #region TreeView Manipulation Funcs
        /// <summary>
        /// The right button selects the node under the cursor and opens the context menu there. The
        /// left button opens the node's editor page through EditNode. A click on empty space does
        /// nothing.
        /// </summary>
        private void TV_NewFirmware_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // SelNode is set before Show, because CMS_Firmware_Opening reads it to pick the menu
            // entries.
            if (e.Button == MouseButtons.Right)
            {
                // Point where the mouse is clicked.
                Point p = new Point(e.X, e.Y);

                // Get the node that the user has clicked.
                TreeNode node = TV_NewFirmware.GetNodeAt(p);
                if (node != null)
                {
                    // Select the node the user has clicked.
                    // The node appears selected until the menu is displayed on the screen.
                    SelNode = node;
                    TV_NewFirmware.SelectedNode = node;
                    TV_NewFirmware.Focus();

                    // Find the appropriate ContextMenu depending on the selected node.
                    CMS_Firmware.Show(TV_NewFirmware, e.Location);
                }
            }
            // The left-click path changes no data; it only fills a page for editing.
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X, e.Y);
                TreeNode node = TV_NewFirmware.GetNodeAt(p);
                if (node != null)
                {
                    SelNode = TV_NewFirmware.SelectedNode;
                    TV_NewFirmware.SelectedNode = node;
                    TV_NewFirmware.Focus();

                    // SelNode ends up as the clicked node, which EditNode reads.
                    SelNode = node;
                    EditNode();
                }
            }

        }
        #endregion

        #region CMS_Firmware_Opening(object sender, CancelEventArgs e)
        /// <summary>
        /// Picks the visible menu entries from the kind of node in SelNode. Item indices follow the
        /// designer order: 0 Add XML-DeviceNode, 1 Add XML-SimpleNode, 2 Add XML-FirmwareNode, 3
        /// Add Version, 4 Delete. As a result, devices go under the root, simple nodes under
        /// devices, and firmware under devices and simple nodes. Only non-root nodes can be
        /// deleted.
        /// </summary>
        private void CMS_Firmware_Opening(object sender, CancelEventArgs e)
        {
            // SelNode is set by the TreeView's MouseDown event.
            if (SelNode != null)
            {
                // Compared by Name, so the root built by FillTreeNodeExpert also matches even
                // though it is a different TreeNode named "Firmware".
                if (SelNode.Name == rootNode.Name)
                {
                    CMS_Firmware.Items[0].Visible = true;
                    CMS_Firmware.Items[1].Visible = false;
                    CMS_Firmware.Items[2].Visible = false;
                    CMS_Firmware.Items[3].Visible = false;
                    CMS_Firmware.Items[4].Visible = false;
                    // Add Version is offered only while NV.Description is null. It starts null and
                    // RemoveVersion sets it back to null. Saving the version page stores the box
                    // text, which is not null even when empty, so the entry then disappears.
                    if (NV.Description == null)
                    {
                        CMS_Firmware.Items[3].Visible = true;
                    }
                }
                // A device node may receive a simple or a firmware child.
                if (SelNode.Name == "DeviceNode")
                {
                    CMS_Firmware.Items[0].Visible = false;
                    CMS_Firmware.Items[1].Visible = true;
                    CMS_Firmware.Items[2].Visible = true;
                    CMS_Firmware.Items[3].Visible = false;
                    CMS_Firmware.Items[4].Visible = true;
                }
                // A simple node may receive only firmware children, so Add XML-SimpleNode stays
                // hidden here.
                if (SelNode.Name == "SimpleNode")
                {
                    CMS_Firmware.Items[0].Visible = false;
                    CMS_Firmware.Items[1].Visible = false;
                    CMS_Firmware.Items[2].Visible = true;
                    CMS_Firmware.Items[3].Visible = false;
                    CMS_Firmware.Items[4].Visible = true;
                }
                // Firmware and Version nodes are leaves, so only Delete is offered.
                if (SelNode.Name == "FirmwareNode")
                {
                    CMS_Firmware.Items[0].Visible = false;
                    CMS_Firmware.Items[1].Visible = false;
                    CMS_Firmware.Items[2].Visible = false;
                    CMS_Firmware.Items[3].Visible = false;
                    CMS_Firmware.Items[4].Visible = true;
                }
                if (SelNode.Name == "Version")
                {
                    CMS_Firmware.Items[0].Visible = false;
                    CMS_Firmware.Items[1].Visible = false;
                    CMS_Firmware.Items[2].Visible = false;
                    CMS_Firmware.Items[3].Visible = false;
                    CMS_Firmware.Items[4].Visible = true;
                }
            }
        } //CMS_Firmware_Opening
        #endregion

        #region EditNode
        /// <summary>
        /// Dispatches a left-click by the node's Name: Version, FirmwareNode, DeviceNode or
        /// SimpleNode. The root ("Firmware") matches none of them and opens no page. Names are the
        /// fixed strings set when nodes are created, not the displayed description.
        /// </summary>
        private void EditNode()
        {
            OnUpdateText(new TextEventArgs("FirmWareZip: ? '" + SelNode.Name + "'\n"));

            if (SelNode.Name == "Version")
            {
                OnUpdateText(new TextEventArgs("FirmWareZip: Edit Version\n"));
                EditVersion();
            }
            if (SelNode.Name == "FirmwareNode")
            {
                OnUpdateText(new TextEventArgs("FirmWareZip: Edit FirmwareNode\n"));
                EditFirmwareNode();
            }
            if (SelNode.Name == "DeviceNode")
            {
                OnUpdateText(new TextEventArgs("FirmWareZip: Edit DeviceNode\n"));
                EditDeviceNode();
            }
            if (SelNode.Name == "SimpleNode")
            {
                OnUpdateText(new TextEventArgs("FirmWareZip: Edit SimpleNode\n"));
                EditSimpleNode();
            }
        }
        #endregion

        #region EditSimpleNode
        /// <summary>
        /// Finds the clicked node's entry by TreeNode reference, copies its two descriptions into
        /// the simple page and shows only that page. With _EditSimple true, button_SaveSimple_Click
        /// then updates this entry instead of adding a new one under it.
        /// </summary>
        private void EditSimpleNode()
        {
            _EditNTN = null;
            // Sucht rekursiv den aktuellen Node in der NewTreeNodeList
            _EditNTN = FindSubNode(NewTreeNodeList, SelNode);
            // If no entry is found, _EditSimple stays false and no page is shown.
            if (_EditNTN != null)
            {
                _EditSimple = true;
                textBox_SimpleDescDE.Text = _EditNTN.TextDE;
                textBox_SimpleDescEN.Text = _EditNTN.TextEN;
                TabHandler(3, true);
            }
            else
            {
                _EditSimple = false;
            }
        } //EditSimpleNode
        #endregion

        #region EditVersion
        /// <summary>
        /// Fills the version page from NV rather than from the tree, since the Version tree node
        /// carries no data of its own. Setting _EditVersion true keeps button_VersionSave_Click
        /// from adding a second Version node.
        /// </summary>
        private void EditVersion()
        {
            _EditVersion = true;
            // NV.LastUpdate is eight digits in yyyyMMdd form, for example "20140315". A missing
            // or other value leaves the date picker as it is.
            DateTime lastUpdate;
            if (DateTime.TryParseExact(NV.LastUpdate, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out lastUpdate))
                DTP_Datum.Value = lastUpdate;
            textBox_Autor.Text = NV.Author;
            TextBox_Version.Text = NV.Version;
            RTB_Description.Text = NV.Description;
            textBox_PID.Text = NV.PID;
            // Checks that NV.id exists in this combo's list before selecting it. Otherwise the box
            // keeps whatever it showed before.
            DCCVendorInfo VI = _DecoderHandlerVersion.DCCVendorList.Find(
                delegate(DCCVendorInfo Item)
                {
                    return Item.id == NV.id;
                }
                );
            // The page is shown before the vendor is selected.
            TabHandler(0, true);

            if (VI != null)
            {
                CB_VersionVendor.SelectedValue = NV.id;
            }
        }
        #endregion

        #region EditFirmwareNode
        /// <summary>
        /// Does the same lookup as EditSimpleNode. It fills the firmware page with the comment, the
        /// descriptions, the hex file name and folder, and the destination. With _EditFirmware
        /// true, the next Save updates this entry in place.
        /// </summary>
        private void EditFirmwareNode()
        {
            _EditNTN = null;
            // Sucht rekursiv den aktuellen Node in der NewTreeNodeList
            _EditNTN = FindSubNode(NewTreeNodeList, SelNode);
            if (_EditNTN != null)
            {
                _EditFirmware = true;
                textBox_FirmwareComment.Text = _EditNTN.Comment;
                textBox_FirmwareDescDE.Text = _EditNTN.TextDE;
                textBox_FirmwareDescEN.Text = _EditNTN.TextEN;
                label_HexFile.Text = _EditNTN.HexFile;
                label_HexPath.Text = _EditNTN.HexFilePath;
                TabHandler(2, true);
                // DestinationNumber is a string such as "3", matched against the string keys from
                // InitFirmwareTab.
                CB_FirmwareDestination.SelectedValue = _EditNTN.DestinationNumber;
            }
            else
            {
                _EditFirmware = false;
            }
        }
        #endregion

        #region FindSubNode
        /// <summary>
        /// Depth-first search through the node list and all its children for the entry whose
        /// TreeNode is findNode, so a node that shares its text with another is told apart. It
        /// returns the hit, or null when nothing matches or the list is empty.
        /// </summary>
        private NewTreeNode FindSubNode(List<NewTreeNode> ntl, TreeNode findNode)
        {
            NewTreeNode nTN;
            foreach (NewTreeNode singleNode in ntl)
            {
                // Compares references, so two entries with the same description are still told
                // apart.
                if (singleNode.tn == findNode)
                {
                    OnUpdateText(new TextEventArgs("FirmWareZip: Found = " + singleNode.NodeType + ", Name: " + singleNode.Comment + "\n"));
                    return singleNode;
                }
                else
                {
                    if ((singleNode.ChildNode != null) && (singleNode.ChildNode.Count > 0))
                    {
                        // Recurses into each child list in order, so the first hit in depth-first
                        // order wins. Each level logs the hit again on the way out, so a hit two
                        // levels down is logged three times.
                        nTN = FindSubNode(singleNode.ChildNode, findNode);
                        if (nTN != null)
                        {
                            OnUpdateText(new TextEventArgs("FirmWareZip: Found = " + nTN.NodeType + ", Name: " + nTN.Comment + "\n"));
                            return nTN;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region EditDeviceNode()
        /// <summary>
        /// Works like the other edit methods and also fills the PID, comment, CV file name and
        /// folder, and vendor.
        /// </summary>
        private void EditDeviceNode()
        {
            _EditNTN = null;
            // Searched at every level, as a device node may sit under a simple node.
            _EditNTN = FindSubNode(NewTreeNodeList, SelNode);

            if (_EditNTN != null)
            {
                _EditDevice = true;
                textBox_DevicePID.Text = _EditNTN.PID;
                textBox_DeviceComment.Text = _EditNTN.Comment;
                textBox_DeviceDesDE.Text = _EditNTN.TextDE;
                textBox_DeviceDesEN.Text = _EditNTN.TextEN;
                label_CVFile.Text = _EditNTN.CVFile;
                label_CVFilePath.Text = _EditNTN.CVFilePath;
                TabHandler(1, true);

                // The vendor is looked up in the device combo's own list. An id not in that list,
                // such as 0, leaves the box as it was.
                DCCVendorInfo VI = _DecoderHandlerDevice.DCCVendorList.Find(
                    delegate(DCCVendorInfo Item)
                    {
                        return Item.id == _EditNTN.id;
                    }
                );
                if (VI != null)
                {
                    CB_DeviceVendor.SelectedValue = VI.id;
                }
            }
            else
            {
                _EditDevice = false;
            }
        }
        #endregion

        #region Add XML-FirmwareNode
        /// <summary>
        /// Opens the firmware page for a new node. All edit flags are cleared, so its Save adds a
        /// new firmware node under SelNode, the node that was right-clicked. The page keeps
        /// whatever text its last use left in it.
        /// </summary>
        private void addXMLFirmwareNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _EditDevice = false;
            _EditFirmware = false;
            _EditVersion = false;
            _EditSimple = false;

            // These four calls leave only the firmware page visible.
            TabHandler(0, false);
            TabHandler(1, false);
            TabHandler(2, true);
            TabHandler(3, false);

            return;
        } //addXMLFirmwareNodeToolStripMenuItem_Click
        #endregion

        #region Add Version
        /// <summary>
        /// Prepares a new version. With _EditVersion false, button_VersionSave_Click adds a Version
        /// node under SelNode, which is the root.
        /// </summary>
        private void addVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _EditDevice = false;
            _EditFirmware = false;
            _EditVersion = false;
            _EditSimple = false;

            TabHandler(0, true);
            TabHandler(1, false);
            TabHandler(2, false);
            TabHandler(3, false);

            return;
        } //addVersionToolStripMenuItem_Click
        #endregion

        #region Delete
        /// <summary>
        /// Delete from the context menu. SaveDone goes false first, so Create ZIP needs a new Save
        /// XML. The node is handled by its Name; the root has no Delete entry and matches none of
        /// the four names.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _EditDevice = false;
            _EditFirmware = false;
            _EditVersion = false;
            _EditSimple = false;
            SaveDone = false;

            if (SelNode.Name == "Version")
            {
                RemoveVersion();
            }
            if (SelNode.Name == "DeviceNode")
            {
                RemoveDeviceNode();
            }
            if (SelNode.Name == "FirmwareNode")
            {
                RemoveFirmwareNode();
            }
            if (SelNode.Name == "SimpleNode")
            {
                RemoveSimpleNode();
            }
        }
        #endregion

        #region Add XML-SimpleNode
        /// <summary>
        /// Opens the simple page for a new simple node under SelNode, which is a device node when
        /// reached through the menu.
        /// </summary>
        private void addXMLSimpleNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _EditDevice = false;
            _EditFirmware = false;
            _EditSimple = false;
            _EditVersion = false;

            TabHandler(0, false);
            TabHandler(1, false);
            TabHandler(2, false);
            TabHandler(3, true);

            return;
        } //addXMLSimpleNodeToolStripMenuItem_Click
        #endregion

        #region Add XML-DeviceNode
        /// <summary>
        /// Opens the device page for a new device node. The menu offers this only on the root.
        /// </summary>
        private void addXMLDeviceNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _EditDevice = false;
            _EditFirmware = false;
            _EditVersion = false;
            _EditSimple = false;

            TabHandler(0, false);
            TabHandler(1, true);
            TabHandler(2, false);
            TabHandler(3, false);

            return;
        }
        #endregion

        #region Version Data Input
        /// <summary>
        /// Copies the version page into NV and, for a new version, adds the Version node under
        /// SelNode. The vendor combo's value is checked against the list; a value not in it, or no
        /// value at all, becomes 0.
        /// </summary>
        private void button_VersionSave_Click(object sender, EventArgs e)
        {
            NV.Author = textBox_Autor.Text;
            NV.Description = RTB_Description.Text;
            NV.Version = TextBox_Version.Text;
            NV.PID = textBox_PID.Text;
            SaveDone = false;

            // Convert.ToInt32 turns a null SelectedValue into 0.
            int VendorID = Convert.ToInt32(CB_VersionVendor.SelectedValue);
            DCCVendorInfo VI = _DecoderHandlerVersion.DCCVendorList.Find(
                delegate(DCCVendorInfo Item)
                {
                    return Item.id == VendorID;
                }
                );
            if (VI != null)
            {
                NV.id = VI.id;
            }
            else
            {
                NV.id = 0;
            }

            // Turns the picker date into eight digits, so 15 March 2014 becomes "20140315".
            // EditVersion parses the same form back.
            NV.LastUpdate = String.Format("{0:yyyyMMdd}", DTP_Datum.Value);

            // In edit mode only NV changes; the existing Version node stays in the tree as it is.
            if (_EditVersion == false)
            {
                TreeNode newNode = new TreeNode();
                newNode.Checked = false;
                newNode.Name = "Version";

                newNode.Text = "Version";
                newNode.ToolTipText = "V " + NV.Version + ", Author: " + NV.Author + ", Desciption: " + NV.Description;
                TV_NewFirmware.SelectedNode = SelNode;
                // SelNode is selected again first, so the node goes under the node that was
                // right-clicked even if the tree's selection has moved since.
                TV_NewFirmware.SelectedNode.Nodes.Add(newNode);
                TV_NewFirmware.ExpandAll();
            }

            _EditVersion = false;
            return;
        } //button_VersionSave_Click
        #endregion

        #region AddVersionToXML
        /// <summary>
        /// Writes NV as a Version element under the root, with Version, Lastupdate, Author, Pid,
        /// Vendor and Description as plain attributes. The values come from NV, not from the tree.
        /// The root is found through nsmgr, so InitXMLDoc must have run on this document.
        /// </summary>
        private void AddVersionToXML(XmlDocument XMLDoc)
        {
            XmlNode xmlFW = XMLDoc.SelectSingleNode("/firmware:Firmware", nsmgr);

            //Node erzeugen und Attribute zuordnen...	
            XmlElement xmlFWVersion = (XmlElement)XMLDoc.CreateElement("Version", XmlNS);
            // Attributes are created without a namespace, so FillTreeNodeExpert reads them back by
            // their plain names.
            XmlAttribute xmlFWVersionAttr = XMLDoc.CreateAttribute("Version");
            xmlFWVersionAttr.Value = NV.Version;
            xmlFWVersion.Attributes.Append(xmlFWVersionAttr);

            XmlAttribute xmlFWVersionLast = XMLDoc.CreateAttribute("Lastupdate");
            xmlFWVersionLast.Value = NV.LastUpdate;
            xmlFWVersion.Attributes.Append(xmlFWVersionLast);

            XmlAttribute xmlFWVersionAuthor = XMLDoc.CreateAttribute("Author");
            xmlFWVersionAuthor.Value = NV.Author;
            xmlFWVersion.Attributes.Append(xmlFWVersionAuthor);

            XmlAttribute xmlFWVersionPID = XMLDoc.CreateAttribute("Pid");
            xmlFWVersionPID.Value = NV.PID;
            xmlFWVersion.Attributes.Append(xmlFWVersionPID);

            XmlAttribute xmlFWVersionVendor = XMLDoc.CreateAttribute("Vendor");
            // The vendor id is written as decimal text, and FillTreeNodeExpert reads it back with
            // Convert.ToInt16.
            xmlFWVersionVendor.Value = Convert.ToString(NV.id);
            xmlFWVersion.Attributes.Append(xmlFWVersionVendor);

            XmlAttribute xmlFWVersionDesc = XMLDoc.CreateAttribute("Description");
            xmlFWVersionDesc.Value = NV.Description;
            xmlFWVersion.Attributes.Append(xmlFWVersionDesc);

            // This runs right after the root is created, so Version comes before
            // FirmwareDefinition in the file.
            xmlFW.AppendChild(xmlFWVersion);

        }
        #endregion

        #region Cancel Version
        /// <summary>
        /// Hides the page without touching NV or the tree.
        /// </summary>
        private void button_CancelVersion_Click(object sender, EventArgs e)
        {
            TabHandler(0, false);
        }
        #endregion

        #region button_SaveDeviceNode - Check/Save XML Node Data for Device and output to XML Tree
        /// <summary>
        /// Saves the device page. A new device entry always goes into the top-level
        /// NewTreeNodeList, and its TreeNode goes under SelNode, which is the root in the menu
        /// flow. In edit mode the same fields of _EditNTN are overwritten and its tree text is
        /// refreshed. Its children and TreeNode stay, so FindSubNode still finds it.
        /// </summary>
        private void button_SaveDeviceNode_Click(object sender, EventArgs e)
        {
            if (_EditDevice == false)
            {
                NewTreeNode newntn = new NewTreeNode();
                SaveDone = false;

                newntn.NodeType = "DeviceNode";
                // An empty child list lets simple and firmware nodes be added under the device
                // later.
                newntn.ChildNode = new List<NewTreeNode>();
                newntn.ChildNode.Clear();
                newntn.Comment = textBox_DeviceComment.Text;
                newntn.PID = textBox_DevicePID.Text;

                // A vendor not in the list, or no selection, stores 0, which is written as
                // VID="0".
                int VendorID = Convert.ToInt32(CB_DeviceVendor.SelectedValue);
                DCCVendorInfo VI = _DecoderHandlerDevice.DCCVendorList.Find(
                    delegate(DCCVendorInfo Item)
                    {
                        return Item.id == VendorID;
                    }
                   );
                if (VI != null)
                {
                    newntn.id = VI.id;
                }
                else
                {
                    newntn.id = 0;
                }

                newntn.TextDE = textBox_DeviceDesDE.Text;
                newntn.TextEN = textBox_DeviceDesEN.Text;
                // HexFile is cleared for devices, since only firmware entries have one.
                newntn.HexFile = null;
                newntn.CVFile = null;
                newntn.CVFilePath = null;

                // The labels start with the designer text "-", and a text of four characters or
                // less counts as no file. For example, "-" leaves CVFile null, so AddNodeToXML
                // writes no CvFilename and MakeZIPFile skips the CV file. A name such as "cv.xml"
                // (6 characters) is kept.
                if ((label_CVFile.Text.Length > 4))
                {
                    newntn.CVFile = label_CVFile.Text;
                }
                if ((label_CVFilePath.Text.Length > 4))
                {
                    newntn.CVFilePath = label_CVFilePath.Text;
                }

                TreeNode newNode = new TreeNode();
                newNode.Checked = false;
                newNode.Name = "DeviceNode";
                // The tree shows the description in the language that delang selects. delang stays
                // false unless a file was loaded under a German UI culture.
                if (delang)
                {
                    newNode.Text = newntn.TextDE;
                }
                else
                {
                    newNode.Text = newntn.TextEN;
                }
                newNode.ToolTipText = null;

                // Links the entry to its TreeNode. FindSubNode relies on this reference to find
                // the entry when the node is clicked.
                newntn.tn = newNode;
                NewTreeNodeList.Add(newntn);

                // Selecting SelNode again puts the new node under the right-clicked node.
                TV_NewFirmware.SelectedNode = SelNode;
                TV_NewFirmware.SelectedNode.Nodes.Add(newNode);
                TV_NewFirmware.ExpandAll();
            }
            else
            {
                SaveDone = false;
                _EditNTN.NodeType = "DeviceNode";
                _EditNTN.Comment = textBox_DeviceComment.Text;
                _EditNTN.PID = textBox_DevicePID.Text;

                int VendorID = Convert.ToInt32(CB_DeviceVendor.SelectedValue);
                DCCVendorInfo VI = _DecoderHandlerDevice.DCCVendorList.Find(
                    delegate(DCCVendorInfo Item)
                    {
                        return Item.id == VendorID;
                    }
                    );
                if (VI != null)
                {
                    _EditNTN.id = VI.id;
                }
                else
                {
                    _EditNTN.id = 0;
                }

                _EditNTN.TextDE = textBox_DeviceDesDE.Text;
                _EditNTN.TextEN = textBox_DeviceDesEN.Text;
                // The file fields are reset and taken again from the labels, with the same length
                // test as for a new device.
                _EditNTN.HexFile = null;
                _EditNTN.CVFile = null;
                _EditNTN.CVFilePath = null;
                if ((label_CVFile.Text.Length > 4))
                {
                    _EditNTN.CVFile = label_CVFile.Text;
                }
                if ((label_CVFilePath.Text.Length > 4))
                {
                    _EditNTN.CVFilePath = label_CVFilePath.Text;
                }
                // Only the text is refreshed; Name stays "DeviceNode".
                if (delang)
                {
                    _EditNTN.tn.Text = _EditNTN.TextDE;
                }
                else
                {
                    _EditNTN.tn.Text = _EditNTN.TextEN;
                }
            }

            // Closes the page in both branches; _EditDevice is left as it is.
            TabHandler(1, false);

            return;
        } //button_SaveDeviceNode_Click
        #endregion

        #region button_CancelDeviceNode - Exit w/o doing anything
        private void button_CancelDeviceNode_Click(object sender, EventArgs e)
        {
            TabHandler(1, false);
        }  //button_CancelDeviceNode_Click
        #endregion

        #region button_SaveFirmewareNode - Check/Save XML Node Data for Firmware and output to XML Tree
        /// <summary>
        /// Saves the firmware page. A new firmware entry goes into the ChildNode list of the entry
        /// whose TreeNode is SelNode, a device or simple node. If SelNode has no entry, as with the
        /// root, nothing is added and the page just closes. In edit mode _EditNTN is overwritten
        /// field by field, and its tree node's Name, text and tooltip are refreshed.
        /// </summary>
        private void button_SaveFirmewareNode_Click(object sender, EventArgs e)
        {
            if (_EditFirmware == false)
            {
                NewTreeNode FWParentNTN = new NewTreeNode();
                TreeNode newFWNode = new TreeNode();


                NewTreeNode newntn = new NewTreeNode();
                SaveDone = false;
                // Looks up by TreeNode reference at any depth, so a simple node nested in a device
                // works as a parent.
                FWParentNTN = FindSubNode(NewTreeNodeList, SelNode);
                if (FWParentNTN != null)
                {
                    newntn.NodeType = "FirmwareNode";
                    // Firmware entries are leaves. A null ChildNode makes AddNodeToXML and
                    // CreateFirmwareNodeList skip the child step.
                    newntn.ChildNode = null;
                    newntn.PID = null;
                    newntn.id = 0;
                    // The label text is taken as shown, so the designer text "-" is kept if no
                    // file was chosen. AddNodeToXML writes it into Filename unchanged.
                    newntn.HexFile = label_HexFile.Text;
                    newntn.Comment = textBox_FirmwareComment.Text;
                    newntn.TextDE = textBox_FirmwareDescDE.Text;
                    newntn.TextEN = textBox_FirmwareDescEN.Text;
                    newntn.HexFilePath = label_HexPath.Text;
                    // SelectedValue is the Key string, for example "12". With no selection,
                    // Convert.ToString gives an empty string.
                    newntn.DestinationNumber = Convert.ToString(CB_FirmwareDestination.SelectedValue);

                    newFWNode.Name = "FirmwareNode";
                    if (delang)
                    {
                        newFWNode.Text = newntn.TextDE;
                    }
                    else
                    {
                        newFWNode.Text = newntn.TextEN;
                    }
                    newFWNode.ToolTipText = "Firmware: " + newntn.Comment + ", File : " + newntn.HexFile;

                    // The TreeNode goes under SelNode and the entry under SelNode's entry, keeping
                    // both trees in the same shape.
                    SelNode.Nodes.Add(newFWNode);
                    newntn.tn = newFWNode;
                    FWParentNTN.ChildNode.Add(newntn);
                    TV_NewFirmware.ExpandAll();
                }
            }
            else
            {
                SaveDone = false;
                _EditNTN.NodeType = "FirmwareNode";
                _EditNTN.PID = null;
                _EditNTN.id = 0;
                _EditNTN.HexFile = label_HexFile.Text;
                _EditNTN.Comment = textBox_FirmwareComment.Text;
                _EditNTN.TextDE = textBox_FirmwareDescDE.Text;
                _EditNTN.TextEN = textBox_FirmwareDescEN.Text;
                _EditNTN.HexFilePath = label_HexPath.Text;
                _EditNTN.DestinationNumber = Convert.ToString(CB_FirmwareDestination.SelectedValue);
                // Name is set again so EditNode and the menu still treat the node as firmware.
                _EditNTN.tn.Name = "FirmwareNode";
                if (delang)
                {
                    _EditNTN.tn.Text = _EditNTN.TextDE;
                }
                else
                {
                    _EditNTN.tn.Text = _EditNTN.TextEN;
                }
                _EditNTN.tn.ToolTipText = "Firmware: " + _EditNTN.Comment + ", File : " + _EditNTN.HexFile;
                TV_NewFirmware.ExpandAll();
            }
            // Closes the page in both branches.
            TabHandler(2, false);
            return;
        } //button_SaveFirmewareNode_Click
        #endregion

        #region button_CancelFirmewareNode - Exit w/o doing anything
        private void button_CancelFirmewareNode_Click(object sender, EventArgs e)
        {
            TabHandler(2, false);
            return;
        } //button_CancelFirmewareNode_Click
        #endregion

        #region button_SaveSimple - Check/Save XML Node Data for SimpleNode and output to XML Tree
        /// <summary>
        /// Saves the simple page. A new simple node goes under the entry of SelNode, which is a
        /// device in the menu flow. Its file, comment, vendor and destination fields are nulled,
        /// leaving only the two descriptions. In edit mode the same fields of _EditNTN are reset,
        /// and the tree text and tooltip are refreshed.
        /// </summary>
        private void button_SaveSimple_Click(object sender, EventArgs e)
        {
            if (_EditSimple == false)
            {
                NewTreeNode FWParentNTN = new NewTreeNode();
                TreeNode newFWNode = new TreeNode();
                NewTreeNode newntn = new NewTreeNode();
                SaveDone = false;

                // Finds the parent entry by TreeNode reference. No entry means nothing is added.
                FWParentNTN = FindSubNode(NewTreeNodeList, SelNode);
                if (FWParentNTN != null)
                {
                    newntn.NodeType = "SimpleNode";
                    // An empty child list lets firmware nodes be added under this simple node.
                    newntn.ChildNode = new List<NewTreeNode>();
                    newntn.ChildNode.Clear();
                    newntn.PID = null;
                    newntn.id = 0;
                    newntn.HexFile = null;
                    // A null Comment is fine here, because AddNodeToXML writes no Comment for
                    // simple nodes.
                    newntn.Comment = null;
                    newntn.TextDE = textBox_SimpleDescDE.Text;
                    newntn.TextEN = textBox_SimpleDescEN.Text;
                    newntn.HexFilePath = null;
                    newntn.DestinationNumber = null;

                    newFWNode.Name = "SimpleNode";
                    if (delang)
                    {
                        newFWNode.Text = newntn.TextDE;
                    }
                    else
                    {
                        newFWNode.Text = newntn.TextEN;
                    }
                    // The tooltip is built from the tree text already chosen, for example
                    // "SimpleNode: Booster".
                    newFWNode.ToolTipText = "SimpleNode: " + newFWNode.Text;

                    SelNode.Nodes.Add(newFWNode);
                    newntn.tn = newFWNode;
                    FWParentNTN.ChildNode.Add(newntn);
                    TV_NewFirmware.ExpandAll();
                }
            }
            else
            {
                SaveDone = false;
                _EditNTN.NodeType = "SimpleNode";
                _EditNTN.PID = null;
                _EditNTN.id = 0;
                _EditNTN.HexFile = null;
                _EditNTN.Comment = null;
                _EditNTN.TextDE = textBox_SimpleDescDE.Text;
                _EditNTN.TextEN = textBox_SimpleDescEN.Text;
                _EditNTN.HexFilePath = null;
                _EditNTN.DestinationNumber = null;
                _EditNTN.tn.Name = "SimpleNode";
                if (delang)
                {
                    _EditNTN.tn.Text = _EditNTN.TextDE;
                }
                else
                {
                    _EditNTN.tn.Text = _EditNTN.TextEN;
                }
                _EditNTN.tn.ToolTipText = "SimpleNode: " + _EditNTN.tn.Text;
                TV_NewFirmware.ExpandAll();
            }
            TabHandler(3, false);
            return;
        } //button_SaveSimple_Click
        #endregion

        #region button_CancelSimple - Exit w/o doing anything
        /// <summary>
        /// Hides the page; the entry and the edit flag are left as they were.
        /// </summary>
        private void button_CancelSimple_Click(object sender, EventArgs e)
        {
            TabHandler(3, false);
            return;
        } //button_CancelSimple_Click
        #endregion

        #region buttonCVXMLFile Click
        /// <summary>
        /// Lets the user pick a CV XML file for the device page. The folder and name go into two
        /// labels, which button_SaveDeviceNode_Click reads. Cancelling the dialog leaves the labels
        /// as they were.
        /// </summary>
        private void buttonCVXMLFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog OFD = new OpenFileDialog();

            OFD.Filter = "CV-XML files (*.xml)|*.xml|All files (*.*)|*.*";
            OFD.RestoreDirectory = true;
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                // Only the directory and the file name are kept, split into two labels. The save
                // handler and MakeZIPFile join them again with a slash.
                label_CVFilePath.Text = Path.GetDirectoryName(OFD.FileName);
                label_CVFile.Text = Path.GetFileName(OFD.FileName);
            }
        }
        #endregion

        #region button_GetHexFile.Click
        /// <summary>
        /// Works like the CV picker, for the firmware page's hex file. label_HexPath is hidden by
        /// the designer but still carries the folder into HexFilePath.
        /// </summary>
        private void button_GetHexFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog OFD = new OpenFileDialog();

            OFD.Filter = "HEX files (*.hex)|*.hex|All files (*.*)|*.*";
            OFD.RestoreDirectory = true;
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                // For example, "/home/u/fw/node.hex" becomes the folder "/home/u/fw" and the name
                // "node.hex". MakeZIPFile joins them back as "/home/u/fw/node.hex".
                label_HexPath.Text = Path.GetDirectoryName(OFD.FileName);
                label_HexFile.Text = Path.GetFileName(OFD.FileName);
            }
        }
        #endregion

        #region button_LoadXML.Click
        /// <summary>
        /// Load XML. XMLFirmwareFile is set before FillTreeNodeExpert because the loader takes the
        /// hex and CV folders from it. SaveDone becomes true, so the loaded file can be zipped at
        /// once.
        /// </summary>
        private void button_LoadXML_Click(object sender, EventArgs e)
        {
            OpenFileDialog OFD = new OpenFileDialog();
            OFD.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            OFD.RestoreDirectory = true;
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                XMLFirmwareFile = OFD.FileName;
                FillTreeNodeExpert(XMLFirmwareFile);
                SaveDone = true;
            }
        }
        #endregion

        #region FillTreeNodeExpert
        /// <summary>
        /// Replaces both NewTreeNodeList and the tree with the content of filepath. It reads the
        /// first Version element into NV and hands every child element of FirmwareDefinition to
        /// AnalyseXMLNodeList with no parent entry, so those land in the top-level list. The UI
        /// culture decides delang, which picks the language for node texts from here on.
        /// </summary>
        private void FillTreeNodeExpert(string filepath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external resources named in the file.
            doc.XmlResolver = null;
            // Both trees are emptied before anything is read, so a missing file leaves an empty
            // tree without even a root node.
            NewTreeNodeList.Clear();
            TV_NewFirmware.BeginUpdate();
            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("TV_NewFirmware.Nodes (vorher) = " + TV_NewFirmware.Nodes.Count + "\n"));
            }
            TV_NewFirmware.Nodes.Clear();
            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("TV_NewFirmware.Nodes (nachher) = " + TV_NewFirmware.Nodes.Count + "\n"));
            }
            TV_NewFirmware.EndUpdate();
            TV_NewFirmware.Refresh();
            if (File.Exists(filepath))
            {
                doc.Load(filepath);
                XmlNode xn;

                XmlNamespaceManager _nsmgr = new XmlNamespaceManager(doc.NameTable);
                // This uses the prefix "Firmware". The queries below match element names by
                // namespace URI, not by prefix.
                _nsmgr.AddNamespace("Firmware", "http://www.bidib.org/schema/firmware");

                // For example, a UI culture of "de-DE" or "de-AT" gives true and "en-US" gives
                // false.
                delang = false;
                if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
                    delang = true;
                // A new root replaces the one from the constructor. The field rootNode is no
                // longer in the tree, but its Name matches this one.
                TreeNode rootNode = new TreeNode();
                rootNode.Name = "Firmware";
                rootNode.Text = "Firmware";
                TV_NewFirmware.Nodes.Add(rootNode);
                TV_NewFirmware.SelectedNode = rootNode;

                // Only the first Version element is read. Missing attributes leave NV's earlier
                // values in place, so values from a previous load or edit carry over.
                xn = doc.SelectSingleNode(@"/Firmware:Firmware/Firmware:Version", _nsmgr);
                if (xn != null)
                {
                    TreeNode VTNRoot = new TreeNode();
                    VTNRoot.Name = "Version";
                    VTNRoot.Text = "Version";
                    if (GlobalConfig.DebugLevel > 5)
                    {
                        OnUpdateText(new TextEventArgs("/Firmware:Version = " + VTNRoot.Name + "\n"));
                    }
                    if (xn.Attributes["Author"] != null)
                    {
                        NV.Author = xn.Attributes["Author"].Value;
                    }
                    if (xn.Attributes["Version"] != null)
                    {
                        NV.Version = xn.Attributes["Version"].Value;
                    }
                    if (xn.Attributes["Lastupdate"] != null)
                    {
                        NV.LastUpdate = xn.Attributes["Lastupdate"].Value;
                    }
                    if (xn.Attributes["Pid"] != null)
                    {
                        NV.PID = xn.Attributes["Pid"].Value;
                    }
                    if (xn.Attributes["Vendor"] != null)
                    {
                        // Vendor must be decimal text within Int16 range for Convert.ToInt16.
                        NV.id = Convert.ToInt16(xn.Attributes["Vendor"].Value);
                    }
                    if (xn.Attributes["Description"] != null)
                    {
                        NV.Description = xn.Attributes["Description"].Value;
                    }
                    // The Version node sits under the root as a marker; its data stays in NV.
                    TV_NewFirmware.SelectedNode.Nodes.Add(VTNRoot);
                }

                // A file without FirmwareDefinition gets only the root and possibly the Version
                // node.
                xn = doc.SelectSingleNode(@"/Firmware:Firmware/Firmware:FirmwareDefinition", _nsmgr);
                if (xn != null)
                {
                    //xn.Name ist "FirmwareDefinition"
                    XmlNodeList FDNodeList = doc.SelectNodes(@"/Firmware:Firmware/Firmware:FirmwareDefinition/*", _nsmgr);
                    if (FDNodeList != null)
                    {
                        // A null parent entry makes every Node directly under FirmwareDefinition a
                        // top-level entry, which matches how AddNodeToXML writes them.
                        // SelectedNode is still the new root here.
                        AnalyseXMLNodeList(FDNodeList, TV_NewFirmware.SelectedNode, null, delang, _nsmgr);
                    }
                }
            }
        }
        #endregion

        #region AnalyseXMLNodeList()
        /// <summary>
        /// Turns one level of XML elements into tree and list nodes, recursing into device and
        /// simple nodes. A new entry goes into NewTreeNodeList when CurrentNewTreeNode is null,
        /// otherwise into that entry's ChildNode. Its TreeNode goes under CurrentTreeNode.
        /// </summary>
        private void AnalyseXMLNodeList(XmlNodeList xnl, TreeNode CurrentTreeNode, NewTreeNode CurrentNewTreeNode, bool delang, XmlNamespaceManager _nsmgr)
        {
            foreach (XmlNode xn in xnl)
            {
                // Name includes any prefix, so only elements named exactly "Node" count. Other
                // children such as Nodetext, Filename, CvFilename or text nodes are skipped.
                if (xn.Name.CompareTo("Node") == 0)
                {
                    // The attribute is looked up by its qualified name, so it must use the prefix
                    // "xsi" as AddNodeToXML writes it. Nodes of an unknown type are skipped along
                    // with their children.
                    if (xn.Attributes["xsi:type"] != null)
                    {
                        if (xn.Attributes["xsi:type"].Value == "DeviceNode")
                        {

                            if (GlobalConfig.DebugLevel > 5)
                            {
                                OnUpdateText(new TextEventArgs("xsi:type = DeviceNode\n"));
                            }
                            TreeNode VTN = new TreeNode();
                            NewTreeNode NTN = new NewTreeNode();
                            NTN.ChildNode = new List<NewTreeNode>();
                            NTN.tn = new TreeNode();
                            VTN.Name = "DeviceNode";

                            // The tree text starts as the comment. GetNotetext replaces it when a
                            // Nodetext in the active language exists.
                            if (xn.Attributes["Comment"] != null)
                            {
                                NTN.Comment = xn.Attributes["Comment"].Value;
                                VTN.Text = NTN.Comment;
                            }

                            if (xn.Attributes["xsi:type"] != null)
                            {
                                NTN.NodeType = xn.Attributes["xsi:type"].Value;
                            }
                            // VID is parsed with Convert.ToInt16, so it must be decimal text
                            // within Int16 range.
                            if (xn.Attributes["VID"] != null)
                            {
                                NTN.id = Convert.ToInt16(xn.Attributes["VID"].Value);
                            }
                            if (xn.Attributes["PID"] != null)
                            {
                                NTN.PID = xn.Attributes["PID"].Value;
                            }
                            GetNotetext(NTN, VTN, xn, _nsmgr);
                            // The CV file, like a hex file, is expected in the folder of the
                            // loaded XML file.
                            XmlNode cvxn = xn.SelectSingleNode("Firmware:CvFilename", _nsmgr);
                            if (cvxn != null)
                            {
                                NTN.CVFile = cvxn.InnerText;
                                NTN.CVFilePath = Path.GetDirectoryName(XMLFirmwareFile);
                            }
                            NTN.tn = VTN;
                            CurrentTreeNode.Nodes.Add(VTN);
                            // A null parent means a direct child of FirmwareDefinition.
                            if (CurrentNewTreeNode == null)
                            {
                                NewTreeNodeList.Add(NTN);
                            }
                            else
                            {
                                CurrentNewTreeNode.ChildNode.Add(NTN);
                            }

                            // All ChildNodes are passed down, not only Node elements; the Name
                            // test at the next level filters them.
                            XmlNodeList nl = xn.ChildNodes;
                            AnalyseXMLNodeList(nl, VTN, NTN, delang, _nsmgr);

                        }
                        // The three type tests compare the same attribute value against different
                        // strings, so at most one branch runs per element.
                        if (xn.Attributes["xsi:type"].Value == "SimpleNode")
                        {
                            if (GlobalConfig.DebugLevel > 5)
                            {
                                OnUpdateText(new TextEventArgs("xsi:type = SimpleNode\n"));
                            }
                            TreeNode VTN = new TreeNode();
                            NewTreeNode NTN = new NewTreeNode();
                            NTN.ChildNode = new List<NewTreeNode>();
                            NTN.tn = new TreeNode();
                            // Simple nodes carry only their two descriptions. The tree shows
                            // "SimpleNode" until GetNotetext finds a text in the active language.
                            NTN.NodeType = "SimpleNode";
                            VTN.Name = "SimpleNode";
                            VTN.Text = "SimpleNode";
                            GetNotetext(NTN, VTN, xn, _nsmgr);
                            NTN.tn = VTN;
                            CurrentTreeNode.Nodes.Add(VTN);
                            if (CurrentNewTreeNode == null)
                            {
                                NewTreeNodeList.Add(NTN);
                            }
                            else
                            {
                                CurrentNewTreeNode.ChildNode.Add(NTN);

                            }

                            XmlNodeList nl = xn.ChildNodes;
                            AnalyseXMLNodeList(nl, VTN, NTN, delang, _nsmgr);
                        }
                        // Firmware nodes are leaves: ChildNode stays null and no recursion
                        // follows.
                        if (xn.Attributes["xsi:type"].Value == "FirmwareNode")
                        {
                            if (GlobalConfig.DebugLevel > 5)
                            {
                                OnUpdateText(new TextEventArgs("xsi:type = FirmwareNode\n"));
                            }
                            TreeNode VTN = new TreeNode();
                            NewTreeNode _newftn = new NewTreeNode();
                            _newftn.tn = new TreeNode();
                            _newftn.NodeType = xn.Attributes["xsi:type"].Value;
                            if (xn.Attributes["Comment"] != null)
                            {
                                _newftn.Comment = xn.Attributes["Comment"].Value;
                            }
                            VTN.Name = "FirmwareNode";
                            VTN.Text = "FirmwareNode";
                            GetNotetext(_newftn, VTN, xn, _nsmgr);
                            _newftn.tn = VTN;
                            // A missing DestinationNumber becomes "0", which is one of the
                            // destination combo's keys.
                            if (xn.Attributes["DestinationNumber"] != null)
                            {
                                _newftn.DestinationNumber = xn.Attributes["DestinationNumber"].Value;
                            }
                            else
                            {
                                _newftn.DestinationNumber = "0";
                            }
                            // The XML stores only the file name; the folder is taken from the
                            // loaded file's location.
                            XmlNode fwxn = xn.SelectSingleNode("Firmware:Filename", _nsmgr);
                            if (fwxn != null)
                            {
                                _newftn.HexFile = fwxn.InnerText;
                                if ((GlobalConfig.DebugLevel > 1) && (GlobalConfig.DebugLevel < 30))
                                {
                                    OnUpdateText(new TextEventArgs("%%INFO FirmwareNode, fwxn.InnerText = " + fwxn.InnerText + ", _newftn.HexFile = " + _newftn.HexFile + " \n"));
                                }
                                if ((GlobalConfig.DebugLevel > 1) && (GlobalConfig.DebugLevel < 30))
                                {
                                    OnUpdateText(new TextEventArgs("%%INFO FirmwareNode, XMLFirmwareFile = " + XMLFirmwareFile + " \n"));
                                }
                                // For example, XMLFirmwareFile "/data/fw/firmware.xml" gives
                                // HexFilePath "/data/fw".
                                _newftn.HexFilePath = Path.GetDirectoryName(XMLFirmwareFile);
                                if ((GlobalConfig.DebugLevel > 1) && (GlobalConfig.DebugLevel < 30))
                                {
                                    OnUpdateText(new TextEventArgs("%%INFO FirmwareNode, _newftn.HexFilePath = " + _newftn.HexFilePath + " \n"));
                                }
                            }
                            _newftn.tn = VTN;

                            CurrentTreeNode.Nodes.Add(VTN);
                            if (CurrentNewTreeNode == null)
                            {
                                NewTreeNodeList.Add(_newftn);
                            }
                            else
                            {
                                CurrentNewTreeNode.ChildNode.Add(_newftn);

                            }

                        }
                    }
                    // Runs once per Node element at every level, so the tree stays fully expanded
                    // while loading.
                    TV_NewFirmware.ExpandAll();
                }
            }
        }
        #endregion

        #region AnalyseXMLNode()
        private void AnalyseXMLNode(XmlNode AnaNode, TreeNode CurrentTreeNode, NewTreeNode CurrentListNode, XmlNamespaceManager _nsmgr)
        {
            if ((AnaNode.Name.CompareTo("Node") == 0) && (AnaNode.Attributes["xsi:Type"].Value == "DeviceNode"))
            {
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
            }
            if ((AnaNode.Name.CompareTo("Node") == 0) && (AnaNode.Attributes["xsi:Type"].Value == "SimpleNode"))
            {
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
            }
            if ((AnaNode.Name.CompareTo("Node") == 0) && (AnaNode.Attributes["xsi:Type"].Value == "FirmwareNode"))
            {
                GetNotetext(CurrentListNode, CurrentTreeNode, AnaNode, _nsmgr);
            }
        } // AnalyseXMLNode
        #endregion

        #region GetNotetext
        /// <summary>
        /// Reads the Nodetext children with Lang "de-DE" and "en-EN" into TextDE and TextEN, and
        /// sets the tree text from the one that matches delang. A missing language becomes "-". If
        /// the active language is missing, _tn keeps its earlier text: with delang false and only a
        /// de-DE Nodetext, a device keeps its comment and a simple node keeps "SimpleNode". A
        /// Nodetext that is found must carry a Text attribute.
        /// </summary>
        private void GetNotetext(NewTreeNode _ntn, TreeNode _tn, XmlNode _xn, XmlNamespaceManager _nsmgr)
        {
            string xpath = @"Firmware:Nodetext[@Lang='de-DE']";
            XmlNode xn = _xn.SelectSingleNode(xpath, _nsmgr);
            // The English tag is "en-EN", the form AddNodeToXML writes. A file using another
            // English tag gets "-".
            xpath = @"Firmware:Nodetext[@Lang='en-EN']";
            XmlNode xnen = _xn.SelectSingleNode(xpath, _nsmgr);
            if (xn != null)
            {
                _ntn.TextDE = xn.Attributes["Text"].Value;
                if (delang == true)
                {
                    _tn.Text = _ntn.TextDE;
                }
            }
            else
            {
                _ntn.TextDE = "-";
            }

            if (xnen != null)
            {
                _ntn.TextEN = xnen.Attributes["Text"].Value;
                if (delang == false)
                {
                    _tn.Text = _ntn.TextEN;
                }
            }
            else
            {
                _ntn.TextEN = "-";
            }
        }
        #endregion

        #region RemoveVersion()
        /// <summary>
        /// Clears NV and removes the Version node. With Description null, the root's menu offers
        /// Add Version again. The other fields become empty strings or 0, and the next Save XML
        /// still writes a Version element from them.
        /// </summary>
        private void RemoveVersion()
        {
            NV.Author = "";
            NV.Description = null;
            NV.LastUpdate = "";
            NV.PID = "";
            NV.id = 0;
            NV.Version = "";

            TV_NewFirmware.Nodes.Remove(SelNode);
        }
        #endregion

        #region RemoveDeviceNode()
        /// <summary>
        /// Removes the right-clicked device node from the tree, and removes its entry, with
        /// everything below it, from the data tree. FindTreeNode locates the entry by the node's
        /// displayed text and also returns its parent entry. Null means the entry sits in
        /// NewTreeNodeList; otherwise it is removed from that parent's ChildNode.
        /// </summary>
        private void RemoveDeviceNode()
        {
            TreeNode ParentNode = new TreeNode();
            NewTreeNode singlttn = new NewTreeNode();
            NewTreeNode Parenttn = new NewTreeNode();

            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("RemoveDeviceNode: SelNode.Text = " + SelNode.Text + "\n"));
            }

            // A device node added through the menu always has the root as its parent.
            ParentNode = SelNode.Parent;

            // SelNode.Text is the description in the active language, so the search compares the
            // same text the user sees.
            singlttn = FindTreeNode(NewTreeNodeList, SelNode.Text, out Parenttn);

            if (singlttn != null)
            {
                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("RemoveDeviceNode: singlttn.tn.Text = " + singlttn.tn.Text + "\n"));
                }

                // The tree node is removed only when an entry was found; with no match, both trees
                // stay unchanged.
                ParentNode.Nodes.Remove(SelNode);
                if (Parenttn == null)
                {
                    NewTreeNodeList.Remove(singlttn);
                }
                else
                {
                    Parenttn.ChildNode.Remove(singlttn);
                }
            }
        }
        #endregion

        #region RemoveSimpleNode()
        /// <summary>
        /// Works like RemoveDeviceNode, for a simple node. A simple node sits in a device's
        /// ChildNode, so Parenttn comes back as that device.
        /// </summary>
        private void RemoveSimpleNode()
        {
            TreeNode ParentNode = new TreeNode();
            NewTreeNode singlttn = new NewTreeNode();
            NewTreeNode Parenttn = new NewTreeNode();

            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("RemoveSimpleNode: SelNode.Text = " + SelNode.Text + "\n"));
            }

            ParentNode = SelNode.Parent;

            singlttn = FindTreeNode(NewTreeNodeList, SelNode.Text, out Parenttn);

            if (singlttn != null)
            {
                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("RemoveSimpleNode: singlttn.tn.Text = " + singlttn.tn.Text + "\n"));
                }

                ParentNode.Nodes.Remove(SelNode);
                if (Parenttn == null)
                {
                    NewTreeNodeList.Remove(singlttn);
                }
                else
                {
                    Parenttn.ChildNode.Remove(singlttn);
                }
            }
        } //RemoveSimpleNode
        #endregion

        #region RemoveFirmwareNode()
        /// <summary>
        /// Removes a firmware node. The parent entry is found from the parent TreeNode by
        /// reference. Among that entry's children, the first one with the same displayed text is
        /// taken, and it is removed from both trees only if its TreeNode is SelNode itself.
        /// </summary>
        private void RemoveFirmwareNode()
        {
            TreeNode ParentNode = new TreeNode();
            NewTreeNode Parenttn = new NewTreeNode();
            NewTreeNode fwtn = new NewTreeNode();

            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("RemoveFirmwareNode: SelNode.Text = " + SelNode.Text + "\n"));
            }

            ParentNode = SelNode.Parent;

            // The parent entry is searched at every level, as a firmware node may sit under a
            // nested simple or device node.
            Parenttn = FindSubNode(NewTreeNodeList, ParentNode);
            if (Parenttn != null)
            {
                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("RemoveFirmwareNode: ParentNode.Text = |" + ParentNode.Text + "|\n"));
                }

                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("RemoveFirmwareNode: Parenttn.ChildNode.Count = " + Parenttn.ChildNode.Count + "\n"));
                }

                // Only the direct children of the parent entry are searched.
                fwtn = Parenttn.ChildNode.Find(
                delegate(NewTreeNode Item)
                {
                    return Item.tn.Text == SelNode.Text;
                });
                if (fwtn != null)
                {
                    if (GlobalConfig.DebugLevel > 5)
                    {
                        OnUpdateText(new TextEventArgs("RemoveFirmwareNode: FWtn.Comment = |" + fwtn.Comment + "|\n"));
                    }

                    // The reference check keeps a sibling with the same text from being removed in
                    // place of the clicked node.
                    if (fwtn.tn == SelNode)
                    {
                        Parenttn.ChildNode.Remove(fwtn);
                        ParentNode.Nodes.Remove(SelNode);
                    }
                }
            }
        }
        #endregion

        #region FindTreeNode - von oberster ebene aus rel. rekursive Suche des Wunsch-Names im gespeicherten Baum
        /// <summary>
        /// Searches by displayed text: first the whole current list, then each entry's children in
        /// order, so a hit on a higher level wins over a deeper one. Parenttn gets the entry whose
        /// ChildNode holds the hit, or null when the hit is in ntnl itself or nothing matched. For
        /// example, in D1 → S1 → F1, searching F1's text: the call on S1's children finds it and
        /// returns Parenttn null. The call on D1's children then sets Parenttn to S1, and the top
        /// call keeps S1.
        /// </summary>
        private NewTreeNode FindTreeNode(List<NewTreeNode> ntnl, string searchtext, out NewTreeNode Parenttn)
        {
            NewTreeNode sntn = new NewTreeNode();
            sntn = null;
            Parenttn = null;
            if (GlobalConfig.DebugLevel > 5)
            {
                OnUpdateText(new TextEventArgs("FindTreeNode: searchtext = |" + searchtext + "|\n"));
            }

            // Erstmal in der aktuellen Ebene suchen (obere oder untere).
            sntn = ntnl.Find(
                delegate(NewTreeNode Item)
                {
                    // Compares text, so two nodes with the same description are not told apart and
                    // the first one in search order is returned.
                    return Item.tn.Text == searchtext;
                });
            if (sntn == null)
            {
                foreach (NewTreeNode singletn in ntnl)
                {
                    if (GlobalConfig.DebugLevel > 5)
                    {
                        OnUpdateText(new TextEventArgs("FindTreeNode: singletn.tn.Text  = |" + singletn.tn.Text + "|\n"));
                    }
                    if ((singletn.ChildNode != null) && (singletn.ChildNode.Count > 0))
                    {
                        // The inner call sets Parenttn to the hit's direct parent, or to null
                        // when the hit is in singletn's own children; singletn is the parent then.
                        sntn = FindTreeNode(singletn.ChildNode, searchtext, out Parenttn);
                    }
                    if (sntn != null)
                    {
                        if (Parenttn == null)
                        {
                            Parenttn = singletn;
                        }
                        return sntn;

                    }
                }
            }
            else
            {
                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("FindTreeNode: Found searchtext = |" + searchtext + "|\n"));
                }
            }
            // Reached on a hit in this list or on no hit. Either way the caller learns that the
            // hit, if any, is a direct member of ntnl.
            Parenttn = null;
            return sntn;
        }
        #endregion

        #region AddNodeToXML() - Ausgabe
        /// <summary>
        /// Writes one entry and, recursively, its children as Node elements. Called with CurrentXN
        /// null for a top-level entry, it finds or creates FirmwareDefinition under the root and
        /// calls itself with that element; otherwise it appends to CurrentXN. A device comes out as
        /// a Node with xsi:type, Comment, VID and PID attributes, followed by the German and
        /// English Nodetext, an optional CvFilename and its child Nodes, in that order.
        /// </summary>
        private void AddNodeToXML(NewTreeNode ntn, XmlDocument XMLDoc, XmlNode CurrentXN)
        {

            if (CurrentXN == null)
            {
                XmlNode xnF = XMLDoc.SelectSingleNode(@"/firmware:Firmware", nsmgr); // "Firmware" 
                if (xnF != null)
                {
                    XmlNode xn0;
                    // FirmwareDefinition is created only for the first top-level entry. Later
                    // entries find it and are appended after their siblings.
                    xn0 = XMLDoc.SelectSingleNode(@"/firmware:Firmware/firmware:FirmwareDefinition", nsmgr);
                    if (xn0 == null)
                    {
                        XmlElement xmlFDef = (XmlElement)XMLDoc.CreateElement("FirmwareDefinition", XmlNS);
                        xnF.AppendChild(xmlFDef);
                    }
                    // The element is queried again after a possible creation, so CurrentXN is the
                    // element in the document whether it already existed or was just made.
                    CurrentXN = XMLDoc.SelectSingleNode(@"/firmware:Firmware/firmware:FirmwareDefinition", nsmgr); // "FirmwareDefinition"
                    AddNodeToXML(ntn, XMLDoc, CurrentXN);
                }
                else
                {
                    MessageBox.Show("Node 'Firmware' not found in XML");
                    return;
                }
            }
            else
            {
                if (CurrentXN != null)
                {
                    // Elements take the root's namespace URI, which is XmlNS from InitXMLDoc.
                    XmlElement xmlNode = XMLDoc.CreateElement("Node", XMLDoc.DocumentElement.NamespaceURI);
                    // Created in the xsi namespace without a prefix. The xmlns:xsi declaration on
                    // the root puts that prefix in scope, so the attribute reaches
                    // AnalyseXMLNodeList as xsi:type.
                    XmlAttribute xmlAtt1 = XMLDoc.CreateAttribute("type", XmlNSI);
                    xmlAtt1.Value = ntn.NodeType;
                    xmlNode.Attributes.Append(xmlAtt1);

                    // Both Nodetext elements are built for every type but appended only in the
                    // branches below. A NodeType other than the three known kinds gets a Node with
                    // just its type attribute and children.
                    XmlElement xmlNT = XMLDoc.CreateElement("Nodetext", XMLDoc.DocumentElement.NamespaceURI);
                    XmlAttribute xmlNTLangDE = XMLDoc.CreateAttribute("Lang");
                    xmlNTLangDE.Value = "de-DE";
                    xmlNT.Attributes.Append(xmlNTLangDE);
                    XmlAttribute xmlNTTextDE = XMLDoc.CreateAttribute("Text");
                    xmlNTTextDE.Value = ntn.TextDE;
                    xmlNT.Attributes.Append(xmlNTTextDE);

                    XmlElement xmlNTEN = XMLDoc.CreateElement("Nodetext", XMLDoc.DocumentElement.NamespaceURI);
                    XmlAttribute xmlNTLangEN = XMLDoc.CreateAttribute("Lang");
                    xmlNTLangEN.Value = "en-EN";
                    xmlNTEN.Attributes.Append(xmlNTLangEN);
                    XmlAttribute xmlNTTextEN = XMLDoc.CreateAttribute("Text");
                    xmlNTTextEN.Value = ntn.TextEN;
                    xmlNTEN.Attributes.Append(xmlNTTextEN);

                    if (xmlAtt1.Value == "DeviceNode")
                    {
                        XmlAttribute xmlAtt2 = XMLDoc.CreateAttribute("Comment");
                        xmlAtt2.Value = ntn.Comment;
                        xmlNode.Attributes.Append(xmlAtt2);
                        XmlAttribute xmlAtt3 = XMLDoc.CreateAttribute("VID");
                        xmlAtt3.Value = Convert.ToString(ntn.id);
                        xmlNode.Attributes.Append(xmlAtt3);
                        XmlAttribute xmlAtt4 = XMLDoc.CreateAttribute("PID");
                        xmlAtt4.Value = ntn.PID;
                        xmlNode.Attributes.Append(xmlAtt4);

                        xmlNode.AppendChild(xmlNT);
                        xmlNode.AppendChild(xmlNTEN);
                        // CVFile is null only when the device page label held four characters or
                        // fewer.
                        if (ntn.CVFile != null)
                        {
                            XmlElement xmlCVFile = XMLDoc.CreateElement("CvFilename", XMLDoc.DocumentElement.NamespaceURI);
                            xmlCVFile.InnerText = ntn.CVFile;
                            xmlNode.AppendChild(xmlCVFile);
                        }
                    }
                    // Firmware nodes always get a Filename, even when HexFile holds the designer
                    // text "-".
                    if (xmlAtt1.Value == "FirmwareNode")
                    {
                        XmlAttribute xmlFWComment = XMLDoc.CreateAttribute("Comment");
                        xmlFWComment.Value = ntn.Comment;
                        xmlNode.Attributes.Append(xmlFWComment);
                        XmlAttribute xmlFWDestination = XMLDoc.CreateAttribute("DestinationNumber");
                        xmlFWDestination.Value = ntn.DestinationNumber;
                        xmlNode.Attributes.Append(xmlFWDestination);

                        xmlNode.AppendChild(xmlNT);
                        xmlNode.AppendChild(xmlNTEN);

                        XmlElement xmlFWFile = XMLDoc.CreateElement("Filename", XMLDoc.DocumentElement.NamespaceURI);
                        xmlFWFile.InnerText = ntn.HexFile;
                        xmlNode.AppendChild(xmlFWFile);
                    }
                    if (xmlAtt1.Value == "SimpleNode")
                    {
                        xmlNode.AppendChild(xmlNT);
                        xmlNode.AppendChild(xmlNTEN);
                    }

                    // Firmware entries have a null ChildNode, so the recursion ends there.
                    if (ntn.ChildNode != null)
                    {
                        foreach (NewTreeNode nTNSub in ntn.ChildNode)
                        {
                            AddNodeToXML(nTNSub, XMLDoc, xmlNode);
                        }
                    }
                    // The node is appended after its children were added to it, so the whole
                    // subtree enters the document at once.
                    CurrentXN.AppendChild(xmlNode);
                }
                else
                {
                    MessageBox.Show("Node 'FirmwareDefinition' not found in XML");
                    return;
                }
            }
        } //AddNodeToXML
        #endregion

        #region AddFirmwareNodeToXML() - ungenutzt
        private void AddFirmwareNodeToXML(NewTreeNode newFWNode, XmlNode DescNodeXml, XmlDocument XMLDoc)
        {
            if ((DescNodeXml != null) && (newFWNode != null))
            {
                XmlElement xmlNode = (XmlElement)XMLDoc.CreateElement("Node", XmlNS);
                XmlAttribute xmlAtt1 = XMLDoc.CreateAttribute("xsi:type", XmlNS);
                xmlAtt1.Value = newFWNode.NodeType;
                xmlNode.Attributes.Append(xmlAtt1);
                XmlAttribute xmlAtt2 = XMLDoc.CreateAttribute("Comment");
                xmlAtt2.Value = newFWNode.Comment;
                xmlNode.Attributes.Append(xmlAtt2);
                XmlAttribute xmlAtt3 = XMLDoc.CreateAttribute("DestinationNumber");
                xmlAtt3.Value = newFWNode.DestinationNumber;
                xmlNode.Attributes.Append(xmlAtt3);

                XmlElement xmlNT = XMLDoc.CreateElement("Nodetext", XmlNS);
                XmlAttribute xmlNTLangDE = XMLDoc.CreateAttribute("Lang");
                xmlNTLangDE.Value = "de-DE";
                xmlNT.Attributes.Append(xmlNTLangDE);
                XmlAttribute xmlNTTextDE = XMLDoc.CreateAttribute("Text");
                xmlNTTextDE.Value = newFWNode.TextDE;
                xmlNT.Attributes.Append(xmlNTTextDE);

                XmlElement xmlNTEN = XMLDoc.CreateElement("Nodetext", XmlNS);
                XmlAttribute xmlNTLangEN = XMLDoc.CreateAttribute("Lang");
                xmlNTLangEN.Value = "en-EN";
                xmlNTEN.Attributes.Append(xmlNTLangEN);
                XmlAttribute xmlNTTextEN = XMLDoc.CreateAttribute("Text");
                xmlNTTextEN.Value = newFWNode.TextEN;
                xmlNTEN.Attributes.Append(xmlNTTextEN);

                XmlElement xmlFWFile = XMLDoc.CreateElement("Filename", XmlNS);
                xmlFWFile.InnerText = newFWNode.HexFile;

                xmlNode.AppendChild(xmlNT);
                xmlNode.AppendChild(xmlNTEN);
                xmlNode.AppendChild(xmlFWFile);

                DescNodeXml.AppendChild(xmlNode);
            }
        } //AddFirmwareNode
        #endregion

        #region CB_VersionVendor_SelectedIndexChanged

        /// <summary>
        /// Only logs the chosen vendor when DebugLevel is above 5. The value is taken over only
        /// when the version page is saved.
        /// </summary>
        private void CB_VersionVendor_SelectedIndexChanged(object sender, EventArgs e)
        {
            int dt = Convert.ToInt32(_DecoderHandlerVersion._CB_Vendor.SelectedValue);

            DCCVendorInfo vi = _DecoderHandlerVersion.DCCVendorList.Find(
               delegate(DCCVendorInfo item)
               {
                   return item.id == dt;
               });
            if (vi != null)
                if (GlobalConfig.DebugLevel > 5)
                {
                    OnUpdateText(new TextEventArgs("CB_VersionVendor_SelectedIndexChanged: vi.Name = " + vi.Name + ", vi.id = " + vi.id
                        + "\n_DecoderHandlerVersion._CB_Vendor.SelectedValue = " + _DecoderHandlerVersion._CB_Vendor.SelectedValue + "\n"));
                }
        }
        #endregion

        #region button_SaveAndZip
        private void button_SaveAndZip_Click(object sender, EventArgs e)
        {
            CreateZIPFile();
        }
        #endregion

        #region CreateZIPFile
        /// <summary>
        /// Builds the ZIP from the last saved or loaded XML. SaveDone must be true, which also
        /// means XMLFirmwareFile is set, since only SaveXML and button_LoadXML_Click set SaveDone
        /// true and both set the path first. The files to add are the firmware and device entries
        /// gathered from the whole data tree.
        /// </summary>
        private void CreateZIPFile()
        {
            List<NewTreeNode> SaveFilesList = new List<NewTreeNode>();

            if (SaveDone == false)
            {
                MessageBox.Show("Last changes in firmware.xml are not saved!\nSave them an try it again.");
                return;
            }

            SaveFilesList.Clear();
            // The gathered list holds the entries themselves, so file choices made in MakeZIPFile
            // change the entries in the data tree.
            CreateFirmwareNodeList(SaveFilesList, NewTreeNodeList);
            // A data tree with no device and no firmware entry stops here. A device without
            // firmware still counts, so a ZIP may hold no hex file.
            if (SaveFilesList.Count > 0)
            {
                MakeZIPFile(SaveFilesList);
            }
            else
            {
                MessageBox.Show("No Firmware-Files (*.hex) found.");
            }
        }
        #endregion

        #region MakeZIPFile
        /// <summary>
        /// Asks for the ZIP name, adds the XML file and then each entry's CV or hex file, all at
        /// the top level of the archive. A file not found under its stored folder and name gets a
        /// second chance through an open dialog, and the choice is written back to the entry. A
        /// file that is still missing is reported and left out, and the archive is saved with the
        /// rest.
        /// </summary>
        private void MakeZIPFile(List<NewTreeNode> SaveList)
        {
            string ss;
            SaveFileDialog myFileDialog = new SaveFileDialog();
            myFileDialog.Filter = "ZIP files (*.zip)|*.zip|All files (*.*)|*.*";
            if (myFileDialog.ShowDialog() == DialogResult.OK)
            {
                ss = myFileDialog.FileName;

                using (ZipFile zip = new ZipFile())
                {
                    // The empty directory name puts the file at the archive root, next to the hex
                    // and CV files that the XML names.
                    zip.AddFile(XMLFirmwareFile, "");
                    foreach (NewTreeNode zntn in SaveList)
                    {
                        if ((GlobalConfig.DebugLevel > 1) && (GlobalConfig.DebugLevel < 30))
                        {
                            OnUpdateText(new TextEventArgs("%%INFO MakeZIPFile zntn.HexFilePath + File = " + zntn.HexFilePath + "\\" + zntn.HexFile + "\n"));
                        }
                        // Only devices that name a CV file add one; CVFile is null when none was
                        // chosen.
                        if ((zntn.NodeType == "DeviceNode") && (zntn.CVFile != null))
                        {
                            // The path is joined with a slash. When the file is missing, the
                            // user may pick it, and the choice is stored back on the entry.
                            if (!File.Exists(zntn.CVFilePath + "/" + zntn.CVFile))
                            {
                                OpenFileDialog OFD = new OpenFileDialog();
                                OFD.InitialDirectory = zntn.CVFilePath;
                                OFD.FileName = zntn.CVFile;
                                OFD.Title = zntn.CVFile + " not found. Please select the right folder/file";
                                if (OFD.ShowDialog() == DialogResult.OK)
                                {
                                    zntn.CVFilePath = Path.GetDirectoryName(OFD.FileName);
                                    zntn.CVFile = Path.GetFileName(OFD.FileName);
                                }
                            }
                            // Checked again, so a cancelled dialog or a pick that does not exist
                            // ends in the message below.
                            if (File.Exists(zntn.CVFilePath + "/" + zntn.CVFile))
                            {
                                zip.AddFile(zntn.CVFilePath + "/" + zntn.CVFile, "");
                            }
                            else
                            {
                                MessageBox.Show("%%INFO MakeZIPFile zntn.CVFilePath = " + zntn.CVFilePath + " not found and not added to " + ss + "\n");
                            }
                        }
                        // Firmware entries always have a HexFile, possibly the designer text "-",
                        // which is then not found.
                        if (zntn.NodeType == "FirmwareNode")
                        {
                            if (!File.Exists(zntn.HexFilePath + "/" + zntn.HexFile))
                            {
                                OpenFileDialog OFD = new OpenFileDialog();
                                OFD.InitialDirectory = zntn.HexFilePath;
                                OFD.FileName = zntn.HexFile;
                                OFD.Title = zntn.HexFile + " not found. Please select the right folder/file";
                                if (OFD.ShowDialog() == DialogResult.OK)
                                {
                                    zntn.HexFilePath = Path.GetDirectoryName(OFD.FileName);
                                    zntn.HexFile = Path.GetFileName(OFD.FileName);
                                }
                            }
                            if (File.Exists(zntn.HexFilePath + "/" + zntn.HexFile))
                            {
                                zip.AddFile(zntn.HexFilePath + "/" + zntn.HexFile, "");
                            }
                            else
                            {
                                MessageBox.Show("%%INFO MakeZIPFile zntn.HexFilePath = " + zntn.HexFilePath + " not found and not added to " + ss + "\n");
                            }
                        }
                    }
                    // Written only after all entries are processed; the using block releases the
                    // archive object afterwards.
                    zip.Save(ss);
                    MessageBox.Show("ZIP-File was craeted:\n " + ss);
                }
            }
        }
        #endregion

        #region CreateFirmwareNodeList(List<NewTreeNode> SaveList, List<NewTreeNode> SourceList)
        /// <summary>
        /// Collects firmware and device entries from SourceList and all levels below, depth first
        /// with each parent before its children. Simple nodes are not added but are walked. For
        /// example, D1 → [S1 → [F1], F2] gives D1, F1, F2.
        /// </summary>
        private void CreateFirmwareNodeList(List<NewTreeNode> SaveList, List<NewTreeNode> SourceList)
        {
            foreach (NewTreeNode singleNode in SourceList)
            {
                if (singleNode.NodeType == "FirmwareNode")
                {
                    SaveList.Add(singleNode);
                }
                if (singleNode.NodeType == "DeviceNode")
                {
                    SaveList.Add(singleNode);
                }
                if ((singleNode.ChildNode != null) && (singleNode.ChildNode.Count > 0))
                {
                    CreateFirmwareNodeList(SaveList, singleNode.ChildNode);
                }
            }
        }
        #endregion
    }
    #region NewTreeNode
    /// <summary>
    /// One node of the data tree behind the TreeView, with NodeType "DeviceNode", "SimpleNode" or
    /// "FirmwareNode" in the shown code. tn links to the displayed TreeNode and is what FindSubNode
    /// compares by reference. The folder fields only locate files for the ZIP; the XML gets the
    /// file names alone.
    /// </summary>
    [Serializable]
    public class NewTreeNode
    {
        public TreeNode tn;
        public string NodeType;
        public string TextDE;
        public string TextEN;
        /// <summary>
        /// Vendor id from the vendor list, or 0 when none was chosen; written as VID.
        /// </summary>
        public Int32 id;
        public string PID;
        public string SID;
        /// <summary>
        /// A list for device and simple entries, null for firmware entries.
        /// </summary>
        public List<NewTreeNode> ChildNode;
        public string CVFile;
        public string CVFilePath;
        public string HexFile;
        public string HexFilePath;
        /// <summary>
        /// String key "0" to "254" from the destination combo, or the text read from a loaded file.
        /// </summary>
        public string DestinationNumber;
        public string Comment;
        public string Filter;
    }
    #endregion

    #region NewVersion
    /// <summary>
    /// The Version element of firmware.xml. LastUpdate is the date as yyyyMMdd, id the vendor id.
    /// </summary>
    [Serializable]
    public class NewVersion
    {
        public string Version;
        public string LastUpdate;
        public string Author;
        public string PID;
        public Int32 id;
        /// <summary>
        /// Null means no version is defined; CMS_Firmware_Opening offers Add Version only then.
        /// </summary>
        public string Description;
    }
    #endregion

}
