/*
 * Reads and writes the node's vendor CVs one at a time through a queue. StartVendorAction fills
 * CVQueue and sets curnode.WaitForMSGVendor. If vendor mode is already on, it sends the first
 * request at once; otherwise it asks for vendor mode, and VendorAck sends the first request once
 * the node confirms. Each VendorAnswer stores the value, drops that CV from the queue and either
 * sends the next one or finishes. On finishing it turns vendor mode off unless the permanent read
 * timer is running. The toolbar also saves CV values to an XML file, loads new values from one,
 * and searches the CV list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BiDiBLib;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;

namespace BiDiBMonitor
{
    /// <summary>
    /// Vendor CVs of one node (curnode): constructor, state and the toolbar and menu handlers.
    /// CVs are read with MSG_VENDOR_GET and written with MSG_VENDOR_SET after MSG_VENDOR_ENABLE
    /// with the node's unique id; the owner sends what NewMessage raises and hands the node's
    /// MSG_VENDOR_ACK and MSG_VENDOR answers to VendorAck and VendorAnswer.
    /// </summary>
    public partial class FormVendorCV : Form
    {
        /// <summary>
        /// Kept as a byte in WaitAction. Only WriteOneCV, WriteAllCVs and WriteAllSubCVs make
        /// SendNextCV send MSG_VENDOR_SET; every other value, ReadPerm and ReadAllSubCVs included,
        /// sends MSG_VENDOR_GET.
        /// </summary>
        private enum WAction : byte
        {
            Nothing = 0,
            ReadOneCV = 1,
            WriteOneCV = 2,
            ReadAllCVs = 3,
            WriteAllCVs = 4,
            ReadPerm = 0x20,
            ReadAllSubCVs = 0x31,   // passive subs
            WriteAllSubCVs = 0x41,  // not needed at the moment
        }

        private System.ComponentModel.IContainer components = null;
        private BiDiBnode curnode;
        /// <summary>
        /// Copied from GlobalConfig.delang in the constructor and passed on to CVXHandler.
        /// </summary>
        private bool delang;
        /// <summary>
        /// Its CVList is the full set of CVs used by read all, write all, the permanent read, the
        /// file save and the search.
        /// </summary>
        private t_CV_XMLFile_Handler CVXHandler = new t_CV_XMLFile_Handler();
        /// <summary>
        /// The constructor fills this with 0..255, so every index holds its own value.
        /// </summary>
        private byte[] bytesource = new byte[0x100];
        /// <summary>
        /// _TNModel is the CV the context menu reads or writes; _SelModel is the CV that
        /// CB_OCCRange moves between ranges.
        /// </summary>
        private CVTreeNode _TNModel = new CVTreeNode();
        private CVTreeNode _SelModel = new CVTreeNode();
        private CVTreeNode _TN_LongNode, _TN_Low, _TN_High, CV_DCC_ADDR_RGLow, CV_DCC_ADDR_RGHigh;
        private CVTreeNode CV46_ReverserMode, CV47_ReverserOnLow, CV48_ReverserOnHigh, CV49_ReverserOffLow,
                           CV50_ReverserOffHigh, CV65_ReverserPrioLow, CV66_ReverserPrioHigh;
        private int CVOffset, OCCMin, OCCMax, CV_DCC_ADDR_RG_min, CV_DCC_ADDR_RG_max;
        private byte[] ReverserInOut = new byte[0x10];
        private byte[] ReverserPrio = new byte[0x10];
        private CheckBox[] CheckIn = new CheckBox[0x10];
        private CheckBox[] CheckOut = new CheckBox[0x10];
        private CheckBox[] CheckPrio = new CheckBox[0x10];
        private bool RB_CHECK_IS_NEEDED = true, CheckEventEnabled = true, PrioCheckEventEnabled = true,
                     ComboCheckEventEnabled = true, InhibitEventEnabled = true, ReverserCVActiv, LongAnswer;
        private string ValidKeys = "0123456789\x08", LastGoodValue = "0", LastGoodInhibitOnValue = "0";
        /// <summary>
        /// Decides GET or SET in SendNextCV and goes back to Nothing when the queue runs empty in
        /// VendorAnswer.
        /// </summary>
        private byte WaitAction = (byte)WAction.Nothing;
        // CVs still waiting for their MSG_VENDOR answer, in sending order
        private List<CVTreeNode> CVQueue = new List<CVTreeNode>();
        /// <summary>
        /// Each tick asks for a ReadPerm of the whole CVList. A tick that comes while answers are
        /// still pending is dropped by StartVendorAction.
        /// </summary>
        private Timer PermReadTimer = new Timer();

        private System.Windows.Forms.SplitContainer SCVendorCV, SCVendorCV_Inner;
        private System.Windows.Forms.TabControl TC_KnotenCV, TC_CVInput;
        private System.Windows.Forms.TabPage TP_CVTree, TP_CVList, TP_CVLowHigh, TP_CVTerminal_Loop, TP_CVBit,
                                             TP_CVInhibit, TP_CVByte, TP_CVBitr, TP_CVLong;
        private BrightIdeasSoftware.TreeListView TLVVendorCV;
        private System.Windows.Forms.ImageList ILVendorCV;
        private BrightIdeasSoftware.ObjectListView OLV_CVList;
        private BrightIdeasSoftware.OLVColumn Description, CV, Value, NewValue, ReadWrite;
        private System.Windows.Forms.GroupBox GBVendorCV_Info, groupBox1, GB_CVBitarray, groupBox2, GB_Bitr;
        private System.Windows.Forms.TextBox TBVendorCV_LastUpdate, TBVendorCV_Decribtion, TBVendorCV_Author,
                                             TBVendorCV_Version, TBVendorCV_XMLFile, TB_CVIntegerValue,
                                             TB_CVHighValue, TB_CVLowValue, TB_CVBitInteger, TB_DCC_ADDR_RG_High,
                                             TB_DCC_ADDR_RG_Low, TBInhibitON, TB_CVByteValue, TB_CVByteValueReal,
                                             TB_CVBitr, TB_CVLong2, TB_CVLong3, TB_CVLongValue, TB_CVLong0,
                                             TB_CVLong1;
        private System.Windows.Forms.Label label4, label3, label2, label1, LVendorXMLFileName, label_CVLowHigh,
                                           label_CVHighName, label_CVLowName, labelOCCRange, label33, label32,
                                           label31, label30, label6, label27, label22, label23, label24, label25,
                                           label26, label28, label29, label15, label16, label17, label18, label19,
                                           label20, label21, label14, label37, label13, label38, label12, label39,
                                           label11, label40, label10, label41, label9, label42, label8, label43,
                                           label7, label44, LabelBit0, label54, label5, labelDCC_ADDR_RG_High,
                                           LabelDCC_ADDR_RG_Low, LabelDCC_ADR_RG, label_ValidValues, label36,
                                           label35, label_CVName, label_RadioGroup2, label55, label56, label57,
                                           label58, label59, label60, label61, label62, label63, label34, label45,
                                           label46, label47, label48, label49, label50, label51, label52, label53,
                                           LB_CVLong2, LB_CVLong3, label64, LB_CVLong0, LB_CVLong1;
        private System.Windows.Forms.ComboBox CB_OCCRange, CBReverserMode, CB_RadioGroup2;
        private System.Windows.Forms.CheckBox CB_ReverserPrio_15, CB_ReverserOff_15, CB_ReverserPrio_7,
                                              CB_ReverserPrio_6, CB_ReverserPrio_5, CB_ReverserPrio_4,
                                              CB_ReverserPrio_3, CB_ReverserPrio_2, CB_ReverserPrio_1,
                                              CB_ReverserPrio_0, CB_ReverserOff_14, CB_ReverserOff_13,
                                              CB_ReverserOff_12, CB_ReverserOff_11, CB_ReverserOff_10,
                                              CB_ReverserOff_9, CB_ReverserOff_8, CB_ReverserPrio_14,
                                              CB_ReverserPrio_13, CB_ReverserPrio_12, CB_ReverserPrio_11,
                                              CB_ReverserPrio_10, CB_ReverserPrio_9, CB_ReverserPrio_8,
                                              CB_ReverserOn_0, CB_ReverserOn_1, CB_ReverserOn_2, CB_ReverserOn_3,
                                              CB_ReverserOff_0, CB_ReverserOff_1, CB_ReverserOff_2, CB_ReverserOff_3,
                                              CB_ReverserOff_4, CB_ReverserOff_5, CB_ReverserOff_6, CB_ReverserOff_7,
                                              CB_ReverserOn_15, CB_ReverserOn_14, CB_ReverserOn_13, CB_ReverserOn_12,
                                              CB_ReverserOn_11, CB_ReverserOn_10, CB_ReverserOn_4, CB_ReverserOn_9,
                                              CB_ReverserOn_5, CB_ReverserOn_8, CB_ReverserOn_6, CB_ReverserOn_7,
                                              CB_Bit7, CB_Bit6, CB_Bit5, CB_Bit4, CB_Bit3, CB_Bit2, CB_Bit1, CB_Bit0;
        private System.Windows.Forms.RadioButton RB_Bit7, RB_Bit6, RB_Bit5, RB_Bit4, RB_Bit3, RB_Bit2, RB_Bit1,
                                                 RB_Bit0, RBInhibitON_G, RBInhibitON_R, RB_Bitr15, RB_Bitr14,
                                                 RB_Bitr13, RB_Bitr12, RB_Bitr11, RB_Bitr10, RB_Bitr9, RB_Bitr8,
                                                 RB_Bitr7, RB_Bitr6, RB_Bitr5, RB_Bitr4, RB_Bitr3, RB_Bitr2,
                                                 RB_Bitr1, RB_Bitr0;
        private System.Windows.Forms.ContextMenuStrip CMSVenodrCV;
        private System.Windows.Forms.ToolStripMenuItem readCVToolStripMenuItem, writeCVToolStripMenuItem,
                                                       readCVsToolStripMenuItem, writeCVsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton TSBExitVendorCV, TSBReadAllCV, TSBWriteAllCV, TSBReadCVFile,
                                                     TSBWriteCVFile, TSBStartPermCVRead, TSBStopPermCVRead;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1, toolStripSeparator2,
                                                        toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel TSL_SearchCV;
        private System.Windows.Forms.ToolStripTextBox TSTB_SearchCV;
        private BrightIdeasSoftware.DescribedTaskRenderer describedTaskRenderer1;

        public FormVendorCV(BiDiBnode node)
        {
            // Must run first, because every control used below is created here.
            InitializeComponent();
            // Mono applies the resx's splitter distances before the docked sizes, which scales them away
            SCVendorCV.SplitterDistance = 520;
            SCVendorCV_Inner.SplitterDistance = 170;
            curnode = node;
            delang = GlobalConfig.delang;
            CVXHandler.delang = delang;
            // 256 entries fill the 0x100-byte array exactly.
            for (int i = 0; i < 256; i++)
            {
                bytesource[i] = (byte)i;
            }
            TBVendorCV_XMLFile.Text = curnode.CVXmlFile;
            TBVendorCV_Decribtion.Text = curnode.PName;
            // The per-kind input pages start out hidden; seven pages are taken out of TC_CVInput.
            TC_CVInput_RemovePages();
            BuildTreeView();
            BuildObjectView();
            // 2000 ms between rounds of the permanent read. The first round also comes only after
            // this interval.
            PermReadTimer.Interval = 2000;
            PermReadTimer.Tick += delegate { StartVendorAction(WAction.ReadPerm, CVXHandler.CVList); };
            // Set only after the form is fully built; the exit handler clears it again.
            curnode.CVVendorFormIsOpen = true;
        }

        /// <summary>
        /// PermReadTimer is not in the components container, so it is disposed here on its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            PermReadTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills CheckIn, CheckOut and CheckPrio so that index i is the checkbox for bit i, with 16
        /// each. It also enables or disables all 48 boxes together.
        /// </summary>
        private void InitCheckBoxArrays(bool enable)
        {
            CheckBox[] on = { CB_ReverserOn_0, CB_ReverserOn_1, CB_ReverserOn_2, CB_ReverserOn_3, CB_ReverserOn_4, CB_ReverserOn_5, CB_ReverserOn_6, CB_ReverserOn_7,
                              CB_ReverserOn_8, CB_ReverserOn_9, CB_ReverserOn_10, CB_ReverserOn_11, CB_ReverserOn_12, CB_ReverserOn_13, CB_ReverserOn_14, CB_ReverserOn_15 };
            CheckBox[] off = { CB_ReverserOff_0, CB_ReverserOff_1, CB_ReverserOff_2, CB_ReverserOff_3, CB_ReverserOff_4, CB_ReverserOff_5, CB_ReverserOff_6, CB_ReverserOff_7,
                               CB_ReverserOff_8, CB_ReverserOff_9, CB_ReverserOff_10, CB_ReverserOff_11, CB_ReverserOff_12, CB_ReverserOff_13, CB_ReverserOff_14, CB_ReverserOff_15 };
            CheckBox[] prio = { CB_ReverserPrio_0, CB_ReverserPrio_1, CB_ReverserPrio_2, CB_ReverserPrio_3, CB_ReverserPrio_4, CB_ReverserPrio_5, CB_ReverserPrio_6, CB_ReverserPrio_7,
                                CB_ReverserPrio_8, CB_ReverserPrio_9, CB_ReverserPrio_10, CB_ReverserPrio_11, CB_ReverserPrio_12, CB_ReverserPrio_13, CB_ReverserPrio_14, CB_ReverserPrio_15 };
            for (int i = 0; i < 16; i++)
            {
                CheckIn[i] = on[i];
                CheckOut[i] = off[i];
                CheckPrio[i] = prio[i];
                on[i].Enabled = off[i].Enabled = prio[i].Enabled = enable;
            }
        }

        private void TC_CVInput_RemovePages()
        {
            // Remove on each page leaves TC_CVInput with only the pages not named here.
            foreach (TabPage tp in new TabPage[] { TP_CVLowHigh, TP_CVTerminal_Loop, TP_CVBit, TP_CVInhibit, TP_CVByte, TP_CVBitr, TP_CVLong })
            {
                TC_CVInput.TabPages.Remove(tp);
            }
        }

        // The GBM16T carries three occupancy ranges, each with its reverser CVs 10000 further on.
        private void CB_OCCRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ReverserCVActiv)
            {
                // Moves the same reverser CV into the chosen range. For example, index 1, a CV of
                // "10046" and a CVOffset of 10000 give 2 * 10000 + 10046 - 10000 = 20046. If no CV
                // has that number, the selection stays as it was.
                CVTreeNode tn = SearchCV(Convert.ToString((CB_OCCRange.SelectedIndex + 1) * 10000 + Convert.ToInt32(_SelModel.CV) - CVOffset));
                if (tn != null)
                {
                    _SelModel = tn;
                    HandleGBM16TReverser(_SelModel, true);
                }
            }
        }

        private void TP_CVTree_Enter(object sender, EventArgs e)
        {
            // Rebuilt on entry so values that answers changed while another tab was shown appear
            // here.
            TLVVendorCV.RebuildAll(true);
        }

        private void TP_CVList_Enter(object sender, EventArgs e)
        {
            OLV_CVList.BuildList();
        }

        // The exit button closes the window; closing it ends the vendor mode.
        private void TSBExitVendorCV_Click(object sender, EventArgs e)
        {
            // A call with FormClosingEventArgs runs the teardown below; any other call only closes
            // the window and returns.
            if (!(e is FormClosingEventArgs))
            {
                Close();
                return;
            }
            // The timer is stopped and the queue emptied before the disable, so no further GET or
            // SET follows it.
            PermReadTimer.Stop();
            CVQueue.Clear();
            if (curnode.VendorMode)
            {
                OnNewMessage(NodeAdr(), GlobalMsg.BiDiBmh.GetMessageNum("MSG_VENDOR_DISABLE"), "MSG_VENDOR_DISABLE", new byte[0]);
            }
            // Cleared without waiting for any answer, together with the open flag.
            curnode.WaitForMSGVendor = false;
            curnode.CVVendorFormIsOpen = false;
        }

        private void TSBReadAllCV_Click(object sender, EventArgs e)
        {
            // Reads every CV of the node, whatever its access.
            StartVendorAction(WAction.ReadAllCVs, CVXHandler.CVList);
        }

        private void TSBWriteAllCV_Click(object sender, EventArgs e)
        {
            // Only CVs not marked "ro" whose NewValue differs from Value are sent. If none differ,
            // StartVendorAction returns without sending anything.
            StartVendorAction(WAction.WriteAllCVs, CVXHandler.CVList.FindAll(tn => tn.ReadWrite != "ro" && tn.NewValue != tn.Value));
        }

        private void readCVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartVendorAction(WAction.ReadOneCV, new List<CVTreeNode> { _TNModel });
        }

        private void writeCVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartVendorAction(WAction.WriteOneCV, new List<CVTreeNode> { _TNModel });
        }

        private void readCVsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every CV below the clicked node, depth first, with each parent before its children.
            StartVendorAction(WAction.ReadAllSubCVs, SubCVs(_TNModel, new List<CVTreeNode>()));
        }

        private void writeCVsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends every writable sub CV, whether or not its value was changed.
            StartVendorAction(WAction.WriteAllSubCVs, SubCVs(_TNModel, new List<CVTreeNode>()).FindAll(tn => tn.ReadWrite != "ro"));
        }

        private void TSBStartPermCVRead_Click(object sender, EventArgs e)
        {
            PermReadTimer.Start();
        }

        // A read under way ends the vendor mode with its last answer; else it ends here.
        private void TSBStopPermCVRead_Click(object sender, EventArgs e)
        {
            PermReadTimer.Stop();
            // While answers are pending, VendorAnswer sends the disable once the queue empties,
            // because the timer is stopped by then.
            if (curnode.VendorMode && !curnode.WaitForMSGVendor)
            {
                OnNewMessage(NodeAdr(), GlobalMsg.BiDiBmh.GetMessageNum("MSG_VENDOR_DISABLE"), "MSG_VENDOR_DISABLE", new byte[0]);
            }
        }

        // The file holds the CVs with their values: <VendorCV Node="HexUID"><CV Value="..">number</CV>...
        private void TSBWriteCVFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "BiDiB files (*.bidib)|*.bidib|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveCVFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Writes one CV element per entry of CVList, in list order, with Value as it is held. A
        /// Value of "---" is therefore saved as is and skipped again on load.
        /// </summary>
        private void SaveCVFile(string file)
        {
            XmlDocument xd = new XmlDocument();
            XmlElement root = xd.CreateElement("VendorCV");
            root.SetAttribute("Node", curnode.HexUID);
            xd.AppendChild(root);
            foreach (CVTreeNode tn in CVXHandler.CVList)
            {
                XmlElement xe = xd.CreateElement("CV");
                xe.InnerText = tn.CV;
                xe.SetAttribute("Value", tn.Value);
                root.AppendChild(xe);
            }
            // An existing file of that name is overwritten.
            xd.Save(file);
        }

        // Values read from a file become the new values, to be written with "write all".
        private void TSBReadCVFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "BiDiB files (*.bidib)|*.bidib|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                LoadCVFile(dlg.FileName);
            }
        }

        private void LoadCVFile(string file)
        {
            XmlDocument xd = new XmlDocument();
            // No external DTD or entity is fetched while loading.
            xd.XmlResolver = null;
            xd.Load(file);
            // Only CV elements that have a Value attribute, directly under a VendorCV root, are
            // read; the Node attribute is not looked at here.
            foreach (XmlNode xn in xd.SelectNodes("/VendorCV/CV[@Value]"))
            {
                CVTreeNode tn = SearchCV(xn.InnerText);
                // CV numbers this node does not know are skipped, and "---" leaves NewValue
                // untouched. Value itself never changes here, so write all then sees the
                // difference.
                if (tn != null && xn.Attributes["Value"].Value != "---")
                {
                    tn.NewValue = xn.Attributes["Value"].Value;
                }
            }
            // Both views are rebuilt so the loaded new values show at once.
            TLVVendorCV.RebuildAll(true);
            OLV_CVList.BuildList();
        }

        // Enter searches the CV list for a CV number or a part of a description.
        private void TSTB_SearchCV_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                string s = TSTB_SearchCV.Text.Trim();
                // The first match wins: an exact CV number, or else a description containing the
                // text, ignoring case. The length check matters, because IndexOf of "" returns 0,
                // so an empty search would otherwise match the first CV.
                CVTreeNode tn = CVXHandler.CVList.Find(item => item.CV == s || (s.Length > 0 && item.Description.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0));
                if (tn != null)
                {
                    TC_KnotenCV.SelectedTab = TP_CVList;
                    OLV_CVList.EnsureModelVisible(tn);
                }
                // Marks Return as handled whether or not anything was found.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Appends into the list it is given and returns that same list, so the recursion collects
        /// into one list.
        /// </summary>
        private List<CVTreeNode> SubCVs(CVTreeNode tn, List<CVTreeNode> list)
        {
            foreach (CVTreeNode c in tn.Children)
            {
                // Nodes not named "CV" are left out, but their children are still searched.
                if (c.NodeName == "CV")
                {
                    list.Add(c);
                }
                SubCVs(c, list);
            }
            return list;
        }

        private byte[] NodeAdr()
        {
            return new byte[] { curnode.adr1, curnode.adr2, curnode.adr3, curnode.adr4 };
        }

        private void StartVendorAction(WAction action, List<CVTreeNode> cvs)
        {
            // A new action while answers are pending is dropped, not queued. An empty list also
            // returns here, so WaitForMSGVendor is never set without a request being sent.
            if (curnode.WaitForMSGVendor || cvs.Count == 0)
            {
                return;
            }
            WaitAction = (byte)action;
            // A copy, so removing answered CVs never touches the caller's list, such as
            // CVXHandler.CVList.
            CVQueue = new List<CVTreeNode>(cvs);
            curnode.WaitForMSGVendor = true;
            if (curnode.VendorMode)
            {
                SendNextCV();
            }
            else
            {
                // The node's seven unique id bytes, in this order, make up the MSG_VENDOR_ENABLE
                // parameters.
                byte[] uid = { curnode.ClassID1, curnode.ClassID2, curnode.VendorID, curnode.ProducerID1, curnode.ProducerID2, curnode.ProducerID3, curnode.ProducerID4 };
                // Nothing else is sent here; the first CV goes out from VendorAck once the node
                // answers with mode 1.
                OnNewMessage(NodeAdr(), GlobalMsg.BiDiBmh.GetMessageNum("MSG_VENDOR_ENABLE"), "MSG_VENDOR_ENABLE", uid);
            }
        }

        private void SendNextCV()
        {
            // Always the head of the queue. Every caller checks or has just filled a non-empty
            // queue.
            CVTreeNode tn = CVQueue[0];
            bool write = WaitAction == (byte)WAction.WriteOneCV || WaitAction == (byte)WAction.WriteAllCVs || WaitAction == (byte)WAction.WriteAllSubCVs;
            string name = write ? "MSG_VENDOR_SET" : "MSG_VENDOR_GET";
            List<byte> p = new List<byte>();
            // Each string goes as a length byte and its ASCII bytes. For example, CV "46" with new
            // value "3" gives 0x02 0x34 0x36 0x01 0x33; a GET carries only the first three bytes.
            p.Add((byte)tn.CV.Length);
            p.AddRange(Encoding.ASCII.GetBytes(tn.CV));
            if (write)
            {
                p.Add((byte)tn.NewValue.Length);
                p.AddRange(Encoding.ASCII.GetBytes(tn.NewValue));
            }
            OnNewMessage(NodeAdr(), GlobalMsg.BiDiBmh.GetMessageNum(name), name, p.ToArray());
        }

        /// <summary>
        /// MSG_VENDOR_ACK of the node: 1 = vendor mode on, 0 = off.
        /// </summary>
        public void VendorAck(byte mode)
        {
            // Any mode other than 1 counts as off.
            curnode.VendorMode = mode == 1;
            // If the mode is off, or nothing is queued, only the wait flag is cleared. Queued CVs
            // then stay until the next StartVendorAction replaces them.
            if (curnode.VendorMode && CVQueue.Count > 0)
            {
                SendNextCV();
            }
            else
            {
                curnode.WaitForMSGVendor = false;
            }
        }

        /// <summary>
        /// MSG_VENDOR of the node: V_NAME and V_VALUE, each a length byte and its characters, from pos.
        /// </summary>
        public void VendorAnswer(byte[] msg, int pos)
        {
            // The name starts at pos: its length byte, then its characters. For example, 0x02 '4'
            // '6' 0x01 '3' gives the name "46", pos moves on by 3 to the value's length byte, and
            // the value is "3".
            string name = Encoding.ASCII.GetString(msg, pos + 1, msg[pos]);
            pos += msg[pos] + 1;
            string value = Encoding.ASCII.GetString(msg, pos + 1, msg[pos]);
            CVTreeNode tn = SearchCV(name);
            if (tn != null)
            {
                // A read overwrites NewValue as well, so an edit not yet written is lost once its
                // CV is read back.
                tn.Value = tn.NewValue = value;
                tn.answered = true;
            }
            // Drops every queued entry with this number, not just the head. If the answer names a
            // CV not in the queue, the head is sent again below.
            CVQueue.RemoveAll(c => c.CV == name);
            if (CVQueue.Count > 0)
            {
                SendNextCV();
            }
            else
            {
                // The round is over: the action is reset and new actions may start.
                WaitAction = (byte)WAction.Nothing;
                curnode.WaitForMSGVendor = false;
                // While the permanent read runs, vendor mode stays on, so the next tick goes
                // straight to SendNextCV without a new enable.
                if (!PermReadTimer.Enabled)
                {
                    OnNewMessage(NodeAdr(), GlobalMsg.BiDiBmh.GetMessageNum("MSG_VENDOR_DISABLE"), "MSG_VENDOR_DISABLE", new byte[0]);
                }
            }
            // The views are rebuilt after every single answer, not only at the end of a round.
            TLVVendorCV.RebuildAll(true);
            OLV_CVList.BuildList();
        }

        /// <summary>
        /// The only way this form sends anything; the subscriber does the actual sending.
        /// </summary>
        public event EventHandler<MsgEventArgs> NewMessage;

        /// <summary>
        /// Packs the address, message number, name and parameters into MsgEventArgs. With no
        /// subscriber nothing is sent.
        /// </summary>
        protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            MsgEventArgs Args = new MsgEventArgs();
            Args._newmessagestring = mname;
            Args._newmessageparam = nm;
            Args._MsgNum = MsgNum;
            Args._adr = adr;
            if (NewMessage != null)
                NewMessage(this, Args);
        }
    }
}
