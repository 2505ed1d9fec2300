using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BiDiBLib;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;

namespace DecoderCVHandler
{
    /// <summary>
    /// State of the form and the members the other parts call: loading a decoder, the user's
    /// device, the answers from the bus and the handlers that InitializeComponent names.
    /// </summary>
    public partial class DecoderCVHandlerForm
    {
        // set by the host (the properties in DecoderCVHandlerForm.TreeAndPlugIn.cs)
        private BiDiBMsgHandler _BiDiBmh;
        private byte[] _NodeAdr = new byte[4];
        private byte[] _UID = new byte[7];
        private string _HexUID;
        private bool _Running;
        private byte _DCCStatus;
        private byte _BoosterStatus;
        private List<NodeFeature> _NodeFeatureList = new List<NodeFeature>();
        private List<BiDiBSimpleNode> _BiDiBSimpleNodeList;

        // from decoder_cv_pom.bidibc (ReadConfig)
        private byte DebugLevel;
        private byte ShowProgModeWarning;
        private byte POM0Allowed;
        private int SusiCVBeginOf;
        private int SusiCVNextReadTimer;
        private bool AutoSave;
        private bool AutoSaveChanged;

        private string UserDataDir;
        private string UserImageDir;
        private string DefaultImageFileName;
        private string DccDeviceFile;
        private string UserDeviceFile;

        // read and write sequences: WaitAction 1/2 one CV, 49 (0x31) read list, 65 (0x41) write list
        private int WaitAction;
        private bool WaitForMSGVendor;
        private int CVListIndex;
        private int CVListTempIndex;
        private int BiDiBMsgCount;
        private int CountOfNoAnswer;
        private int LastCountOfNoAnswers;
        private int NrOfEquelNoAnswers;
        private int AnswerCount;
        private bool ReadInfoFromDecoder;
        private bool CVReadWriteDirect;
        private byte ManufacturerID;
        private DecoderInfo decinfo;

        // the input pages
        private CVTreeNode _TN_Low;
        private CVTreeNode _TN_High;
        private CVTreeNode CV_DCC_ADDR_RGLow;
        private CVTreeNode CV_DCC_ADDR_RGHigh;
        private int CVOffset;
        private int CV_DCC_ADDR_RG_min;
        private int CV_DCC_ADDR_RG_max;
        private string LastGoodValue = "";
        private string LastGoodInhibitOnValue = "";
        private string POM_LastGoodValue = "";
        private bool TextChangedEventEnabled;
        private bool InhibitEventEnabled;
        private bool PrioCheckEventEnabled;
        private bool ReverserCVActiv;
        private bool CB_Vendor_Event_Active;
        private bool ConverterActiv;
        private bool DIDInputCheck;
        private bool UserDeviceChanged;
        private bool VendorChanged;

        private void DecoderCVHandlerForm_Load(object sender, EventArgs e)
        {
            // The reverser page has 16 outputs, each with an in, an out and a priority box.
            for (int i = 0; i < 16; i++)
            {
                CheckIn[i] = (CheckBox)groupBox1.Controls["CB_ReverserOn_" + i];
                CheckOut[i] = (CheckBox)groupBox1.Controls["CB_ReverserOff_" + i];
                CheckPrio[i] = (CheckBox)groupBox1.Controls["CB_ReverserPrio_" + i];
                CheckIn[i].CheckedChanged += CheckIn_Changed;
                CheckOut[i].CheckedChanged += CheckOut_Changed;
                CheckPrio[i].CheckedChanged += CheckPrio_Changed;
            }
            CBReverserMode.SelectedIndexChanged += CBReverserMode_SelectedIndexChanged;
            TLVDecoderCV.CellEditStarting += TLVDecoderCV_CellEditStarting;
            TLVDecoderCV.CellEditFinishing += TLVDecoderCV_CellEditFinishing;
            TB_POMAdress.TextChanged += TB_POMAdress_TextChanged;
            TSMI_AutoSave.CheckedChanged += delegate
            {
                if (AutoSaveChanged)
                {
                    AutoSave = TSMI_AutoSave.Checked;
                    cfh.SetConfigBoolParameter("AutoSave", AutoSave);
                }
            };
        }

        private void DecoderCVHandlerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _TimeOut.Stop();
            _TimeNextSendMsg.Stop();
            _TimeNextSendMsg_Susi.Stop();
            _TimeNextWriteMsg.Stop();
            _WaitOfBoosterStatus.Stop();
            // As when another system is chosen: leaving the programming track restores the state
            // the command station had before (once the query was answered).
            if (_Interfaces.DSystem.id == 1 && !_Interfaces.DCCQuery)
                OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", new byte[] { _Interfaces.DCCStatus });
            cfh.SetConfigIntParameter("SelectedDigitalSystem", _Interfaces.DSystem.id);
            Running = false;
        }

        private void TSB_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the decoders of the vendor selected in CB_Vendor and loads the first of them.
        /// </summary>
        private void ChangeDecoderList()
        {
            int nValue = Convert.ToInt32(CB_Vendor.SelectedValue);
            VendorInfo va = _DecoderHandler.VendorList_local.Find(item => item.id == nValue);
            if (va != null)
            {
                _DecoderHandler.FillDecoderList(va.DecoderList);
                CB_Decoder_SelectedIndexChanged(CB_Decoder, EventArgs.Empty);
            }
        }

        private void CB_Vendor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CB_Vendor_Event_Active marks a selection made by code, which loads its decoder itself.
            if (!CB_Vendor_Event_Active && CB_Vendor.SelectedItem != null)
            {
                VendorChanged = true;
                ChangeDecoderList();
            }
        }

        /// <summary>
        /// Loads the definition of the selected decoder into the tree and the CV list.
        /// </summary>
        private void CB_Decoder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_DecoderHandler.ChangeDecoderListActive)
                return;
            int nValue = Convert.ToInt32(CB_Vendor.SelectedValue);
            VendorInfo vi = _DecoderHandler.VendorList_local.Find(item => item.id == nValue);
            if (vi == null)
                return;
            SetDecoderInfos(vi);
            if (decinfo == null)
                return;
            TC_CVInput_RemovePages();
            TLVDecoderCV.ClearObjects();
            OLV_CVList.ClearObjects();
            // InitTreeData appends to PlainNodeList, so the list of the last decoder goes first.
            CVXHandler.PlainNodeList.Clear();
            CVXHandler.InitTreeData(decinfo.Filename, decinfo.Name);
            TLVDecoderCV.Roots = CVXHandler.TreeData;
            TLVDecoderCV.Expand(CVXHandler.TreeData[0]);
            OLV_CVList.SetObjects(CVXHandler.CVList);
        }

        /// <summary>
        /// Shows the user's device with this id (0 is the "_New" entry) and loads its decoder.
        /// found is false when no stored device is meant.
        /// </summary>
        private void TSCB_USerDevice_Changed(bool found, int id)
        {
            UserDeviceInfo udi = _UserDeviceHandler.UserDeviceList.Find(item => item.id == id);
            if (udi == null)
                return;
            _udi = udi;
            if (!found)
                TSCB_UserDevice.ComboBox.SelectedValue = _udi.id;
            DIDInputCheck = false;
            TB_UserDeviceName.Text = _udi.Name;
            TB_POMAdress.Text = _udi.POMAdr ?? "";
            TB_DID.Text = _udi.DIDstr ?? "00 00000000";
            DIDInputCheck = true;
            CB_SpeedSteps.SelectedItem = Convert.ToString(_udi.SpeedSteps);
            RB_Loco.Checked = _udi.LocoDecoder;
            RB_Function.Checked = !_udi.LocoDecoder;
            TB_LocoManufacturer.Text = _udi.LocoManufacturer;
            TB_LocoArtNo.Text = _udi.LocoArtNr;
            TB_Loco_Price.Text = _udi.LocoPrice;
            TB_Loco_Owner.Text = _udi.LocoOwner;
            TB_Loco_Epoch.Text = _udi.LocoEpoch;
            TB_Loco_Comment.Text = _udi.LocoComment;
            if (_udi.LocoBoughtDate > DTP_Loco_bought.MinDate)
                DTP_Loco_bought.Value = _udi.LocoBoughtDate;
            TB_DecoderInfo.Text = _udi.DecoderModel;
            TB_FWVersionInfo.Text = _udi.FWVersion;
            // The loco image lives in UserImageDir; "-" shows the default picture if there is one.
            string img = Path.Combine(UserImageDir, (_udi.LocoImage == null || _udi.LocoImage == "-") ? "DefaultLoco.png" : _udi.LocoImage);
            PB_LocoImage.Image = File.Exists(img) ? Image.FromFile(img) : null;

            int vid;
            int.TryParse(_udi.VendorID, out vid);
            VendorInfo vi = _DecoderHandler.VendorList_local.Find(item => item.id == vid);
            if (vi != null)
            {
                CB_Vendor_Event_Active = true;
                CB_Vendor.SelectedValue = vi.id;
                CB_Vendor_Event_Active = false;
                _DecoderHandler.FillDecoderList(vi.DecoderList);
                // Saved devices keep the index name, older lists the name from the definition file.
                DecoderInfo di = vi.DecoderList.Find(item => item.Name == _udi.DecoderName) ?? vi.DecoderList.Find(item => item.DecoderName == _udi.DecoderName);
                SetEvent_For_CB_Decoder(false);
                if (di != null)
                    CB_Decoder.SelectedValue = di.id;
                SetEvent_For_CB_Decoder(true);
            }
            CB_Decoder_SelectedIndexChanged(CB_Decoder, EventArgs.Empty);
            cfh.SetConfigStringParameter("SelectedDecoder", found ? _udi.Name : "_NEW");
        }

        private void TSCB_UserDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(TSCB_UserDevice.ComboBox.SelectedValue);
            UserDeviceChanged = true;
            TSCB_USerDevice_Changed(id != 0, id);
        }

        /// <summary>
        /// Stores a value read from the decoder in every tree node of that CV and marks it
        /// answered; the father of an Int or DccLongAddr pair gets its combined value again.
        /// Returns false when the tree has no such CV.
        /// </summary>
        private bool SetCV(string cv, string cvval, List<CVTreeNode> TreeNodeList, bool OnlyNewValue)
        {
            bool found = false;
            void Walk(List<CVTreeNode> nodes)
            {
                foreach (CVTreeNode node in nodes)
                {
                    if (node.NodeName == "CV" && node.CV == cv)
                    {
                        if (!OnlyNewValue)
                            node.Value = cvval;
                        node.NewValue = cvval;
                        node.answered = true;
                        found = true;
                        if (node.Parent != null && (node.vtype == "Int" || node.vtype == "DccLongAddr"))
                            CVXHandler.SetParentValues(node, OnlyNewValue);
                    }
                    Walk(node.Children);
                }
            }
            Walk(TreeNodeList);
            if (found)
                AnswerCount++;
            return found;
        }

        /// <summary>
        /// Sets every entry of a flat list with this CV number; false when there is none.
        /// </summary>
        private bool SetCVPlain(string cv, string cvval, List<CVTreeNode> TreeNodeList, bool OnlyNewValue)
        {
            List<CVTreeNode> tnl = TreeNodeList.FindAll(Item => Item.CV == cv);
            foreach (CVTreeNode trnode in tnl)
            {
                if (!OnlyNewValue)
                    trnode.Value = cvval;
                trnode.NewValue = cvval;
            }
            return tnl.Count > 0;
        }

        /// <summary>
        /// MSG_BM_CV: ADDRL, ADDRH, CVL, CVH (0-based), DAT. A POM read answered by the decoder
        /// (RailCom); handled as Handle_MSG_CS_PROG_STATE handles an answer of the programming track.
        /// </summary>
        private void Handle_MSG_BM_CV(byte[] nm, int msgpos)
        {
            int dccadr = (nm[msgpos + 1] & 0x3F) * 256 + nm[msgpos];
            int cvnum = nm[msgpos + 3] * 256 + nm[msgpos + 2] + 1;
            byte val = nm[msgpos + 4];
            if (DebugLevel > 2)
                OnRemoteTxtMessage("%%INFO: MSG_BM_CV address " + dccadr + ", CV " + cvnum + " = " + val + "\n", _NodeAdr, true, true);
            int pom;
            if (_Interfaces.DSystem.id != 0 || !int.TryParse(TB_POMAdress.Text, out pom) || pom != dccadr)
                return;
            _TimeOut.Stop();
            if (CVReadWriteDirect)
                TB_CVValue.Text = Convert.ToString(val);
            string cv = Convert.ToString(cvnum);
            // Entries read outside the tree (decoder info, direct access) are marked here.
            foreach (CVTreeNode node in CVListTemp.FindAll(item => item.CV == cv))
            {
                node.Value = node.NewValue = Convert.ToString(val);
                node.answered = true;
            }
            bool Found = SetCV(cv, Convert.ToString(val), CVXHandler.TreeData, false);
            if (!Found && !ReadInfoFromDecoder)
                OnRemoteTxtMessage("%%INFO: CV " + cv + " ( Value = " + val + " ) not found in Decoder-XML (Handle_MSG_BM_CV)\n", _NodeAdr, true, false);
            else if (WaitAction == 49 || WaitAction == 65)
                SetCVProgressBar();
            TLVDecoderCV.RebuildAll(true);
            OLV_CVList.BuildList();
            if (ReadInfoFromDecoder)
            {
                switch (cvnum)
                {
                    case 8: SearchVendor(val); break;
                    case 7: SearchVersion(val); break;
                    default: ProceedRestOfInfo(val, cvnum); break;
                }
            }
        }

        /// <summary>
        /// MSG_CS_POM_ACK: ADDRL, ADDRH, ADDRXL, ADDRXH, MID, ACK; ACK 0 means the command station
        /// did not send the POM command to the track.
        /// </summary>
        private void Handle_MSG_CS_POM_ACK(byte[] nm, int msgpos)
        {
            int dccadr = (nm[msgpos + 1] & 0x3F) * 256 + nm[msgpos];
            byte ack = nm[msgpos + 5];
            if (ack == 0)
                OnRemoteTxtMessage("%%ERROR: POM command for address " + dccadr + " was not sent to the track (MSG_CS_POM_ACK)\n", _NodeAdr, true, true);
            else if (DebugLevel > 2)
                OnRemoteTxtMessage("%%INFO: MSG_CS_POM_ACK address " + dccadr + ", ACK = " + ack + "\n", _NodeAdr, true, true);
        }

        /// <summary>
        /// MSG_CS_STATE: STATE. The first answer after a query is the state to restore later.
        /// </summary>
        private void Handle_MSG_CS_STATE(byte[] nm, int msgpos)
        {
            byte state = nm[msgpos];
            if (DebugLevel > 2)
                OnRemoteTxtMessage("%%INFO: MSG_CS_STATE = 0x" + string.Format("{0:X2}", state) + "\n", _NodeAdr, true, true);
            if (_Interfaces.DCCQuery)
            {
                _Interfaces.DCCStatus = state;
                _Interfaces.DCCQuery = false;
            }
            _DCCStatus = state;
        }

        private void ReadDCCManufacturerXML()
        {
            // A missing or unreadable file leaves the table empty; the vendor then shows as a number.
            try
            {
                DCCManufacturer.Clear();
                DCCManufacturer.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/DCCManufacturer.xml"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After CV 8 and CV 7: the manufacturer name goes to the info box, then the decoder's
        /// unique ID (CV 250-253) is read for the DID; ProceedRestOfInfo takes the answers.
        /// </summary>
        private void ReadRestOfInfo(int CVValue)
        {
            DataTable dt = DCCManufacturer.Tables["Manufacturer"];
            DataRow[] rows = (dt == null) ? new DataRow[0] : dt.Select("Id = '" + ManufacturerID + "'");
            TB_DecoderInfo.Text = (rows.Length > 0) ? Convert.ToString(rows[0]["Name"]) : "Manufacturer " + ManufacturerID;
            CVListTemp.Clear();
            for (int cv = 250; cv <= 253; cv++)
            {
                CVTreeNode xnode = new CVTreeNode();
                xnode.CV = Convert.ToString(cv);
                xnode.NodeName = "CV";
                xnode.ReadWrite = "ro";
                xnode.Value = "-";
                xnode.NewValue = "-";
                CVListTemp.Add(xnode);
            }
            CVListTempIndex = 0;
            StartReadingCVListTemp();
        }

        private void ProceedRestOfInfo(byte val, int cvnum)
        {
            CVTreeNode node = CVListTemp.Find(item => item.CV == Convert.ToString(cvnum));
            if (node == null)
                return;
            node.Value = node.NewValue = Convert.ToString(val);
            node.answered = true;
            if (CVListTemp.Count == 4 && CVListTemp.TrueForAll(item => item.answered))
            {
                // DID: bytes 0-3 from CV 250-253, byte 4 the manufacturer (CV 8).
                byte[] did = new byte[5];
                for (int i = 0; i < 4; i++)
                    did[i] = Convert.ToByte(CVListTemp[i].Value);
                did[4] = ManufacturerID;
                _udi.SetDID(did);
                TB_DID.Text = _udi.DIDstr;
                ReadInfoFromDecoder = false;
            }
        }

        private void button_CVReadDirect_Click(object sender, EventArgs e)
        {
            if (!WaitForMSGVendor && button_CVReadDirect.Enabled && (_Interfaces.DSystem.id == 1 || TB_POMAdress.Text.Length > 0))
            {
                ReadInfoFromDecoder = false;
                CVReadWriteDirect = true;
                _TNModel = DirectCVNode();
                SendReadCV(_TNModel);
            }
        }

        private void button_CVWriteDirect_Click(object sender, EventArgs e)
        {
            byte value;
            if (!WaitForMSGVendor && button_CVWriteDirect.Enabled && byte.TryParse(TB_CVValue.Text, out value) && (_Interfaces.DSystem.id == 1 || TB_POMAdress.Text.Length > 0))
            {
                ReadInfoFromDecoder = false;
                CVReadWriteDirect = true;
                WaitAction = 2;
                _TNModel = DirectCVNode();
                _TNModel.NewValue = Convert.ToString(value);
                SendWriteCV(_TNModel);
            }
        }

        private CVTreeNode DirectCVNode()
        {
            CVTreeNode xnode = new CVTreeNode();
            xnode.CV = TB_CVNumber.Text;
            xnode.NodeName = "CV";
            xnode.ReadWrite = "rw";
            xnode.Value = "-";
            xnode.NewValue = "-";
            return xnode;
        }

        // TB_CVNumber: only CV 1 to 1024 can be read or written directly.
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            int cv;
            bool ok = int.TryParse(TB_CVNumber.Text, out cv) && cv >= 1 && cv <= 1024;
            button_CVReadDirect.Enabled = ok;
            button_CVWriteDirect.Enabled = ok;
        }

        private void TB_DID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ("0123456789abcdefABCDEF \b".IndexOf(e.KeyChar) < 0)
                e.Handled = true;
        }

        /// <summary>
        /// A DID is written "VV XXXXXXXX": manufacturer, then the four ID bytes, all hex.
        /// </summary>
        private void TB_DID_TextChanged(object sender, EventArgs e)
        {
            if (!DIDInputCheck)
                return;
            string t = TB_DID.Text.Trim();
            byte[] did = new byte[5];
            bool ok = t.Length == 11 && t[2] == ' ' && byte.TryParse(t.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out did[4]);
            for (int i = 0; ok && i < 4; i++)
                ok = byte.TryParse(t.Substring(3 + 2 * i, 2), System.Globalization.NumberStyles.HexNumber, null, out did[i]);
            TB_DID.BackColor = ok ? SystemColors.Window : Color.LightSalmon;
            if (ok)
                _udi.SetDID(did);
        }

        private void TSTB_SearchCV_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Return)
            {
                TB_KeyPressEvent(sender, e);
                return;
            }
            e.Handled = true;
            CVTreeNode node = SearchCV(TSTB_SearchCV.Text.Trim());
            if (node == null)
            {
                TSSL_HelpText.Text = "CV " + TSTB_SearchCV.Text + (delang ? " nicht gefunden" : " not found");
                return;
            }
            TC_Decoder.SelectedTab = TP_CVTree;
            TLVDecoderCV.ExpandAll();
            TLVDecoderCV.EnsureModelVisible(node);
            TSSL_HelpText.Text = "CV" + node.CV + ": " + node.Description;
        }

        private void TP_CVTree_Enter(object sender, EventArgs e)
        {
            TLVDecoderCV.RebuildAll(true);
        }

        private void TP_CVList_Enter(object sender, EventArgs e)
        {
            OLV_CVList.SetObjects(CVXHandler.CVList);
        }

        /// <summary>
        /// Picks a picture of the loco; it is copied to UserImageDir and kept by name (saved with
        /// the device).
        /// </summary>
        private void PB_LocoImage_DoubleClick(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files (*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            string target = Path.Combine(UserImageDir, Path.GetFileName(dlg.FileName));
            if (Path.GetFullPath(dlg.FileName) != Path.GetFullPath(target))
                File.Copy(dlg.FileName, target, true);
            _udi.LocoImage = Path.GetFileName(target);
            PB_LocoImage.Image = Image.FromFile(target);
        }

        /// <summary>
        /// Writes the CVs of the decoder as CSV: CV;Keyword;Description;Value, each CV once.
        /// </summary>
        private void TSB_ExportDecoderAsCSV_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            dlg.InitialDirectory = UserDataDir;
            dlg.FileName = _udi.Name + ".csv";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            List<string> lines = new List<string> { "CV;Keyword;Description;Value" };
            foreach (CVTreeNode tn in CVXHandler.CVList.Where(item => item.NodeName == "CV").GroupBy(item => item.CV).Select(g => g.First()))
                lines.Add(tn.CV + ";" + tn.CVKeyword + ";" + tn.Description.Replace(";", ",") + ";" + tn.Value);
            File.WriteAllLines(dlg.FileName, lines);
            OnRemoteTxtMessage("%%INFO: CV's for Decoder '" + _udi.Name + "' are written into '" + dlg.FileName + "'\n", _NodeAdr, true, false);
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {
            // The settings menu (Auto save) opens by itself.
        }
    }
}
