/*
 * Writes decoder CVs over BiDiB, paces the messages with WinForms timers, saves and loads CV
 * values as XML, imports decoders from a UserDevice.bidib file, and starts reading the decoder's
 * identity. SendWriteNextCV walks CVXHandler.CVList from CVListIndex and sends one changed,
 * writable entry at a time. SendWriteCV writes a single node either by POM or on the programming
 * track, depending on _Interfaces.DSystem.id. Each send sets WaitForMSGVendor and starts _TimeOut;
 * if no answer arrives, TimeOutEvent either reports an error or continues through VendorMsg. The
 * timer Init methods attach the tick handlers and set the intervals, so they must run before
 * anything starts those timers; every tick handler stops its own timer, which makes each one fire
 * once per Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BrightIdeasSoftware;
using BiDiBLib;
using ConfigHandler;

namespace DecoderCVHandler
{
    public partial class DecoderCVHandlerForm : Form
    {
        #region *** Methods ***
        /// <summary>
        /// SendWriteNextCV
        /// </summary>
        // write result to treeview
        private void SendWriteNextCV()
        {
            // Finds the next entry to write, starting at CVListIndex. It stops at the first
            // writable entry whose NewValue differs from Value and leaves CVListIndex pointing at
            // it. If every remaining entry is skipped, it goes on to the end-of-list case.
            string stemp;
            int index1,index2,x;
            bool WriteAllowed;
            string sValue;
            string sNewValue;
            byte[] MsgContent;

            x = 0;
            if (CVXHandler.CVList.Count > CVListIndex)
            {
                // Only the starting entry is checked for NodeName "CV". If that entry is not a CV,
                // x stays 0, so no loop runs and no timer starts.
                if (CVXHandler.CVList[CVListIndex].NodeName.CompareTo("CV") == 0)
                {
                    // The loop ends with x = 1 once a write has been prepared, or with x = 2 when
                    // the list runs out.
                    while (x == 0)
                    {
                        WriteAllowed = false;
                        _TNModel = CVXHandler.CVList[CVListIndex];
                        // Only the access codes "rw", "h" and "wo" count as writable; any other
                        // code, such as "ro", is skipped.
                        if (_TNModel.ReadWrite.CompareTo("rw") == 0 ||
                            _TNModel.ReadWrite.CompareTo("h") == 0 ||
                            _TNModel.ReadWrite.CompareTo("wo") == 0
                            )
                        {
                            // Unchanged entries are skipped. For example, Value "3" with NewValue
                            // "3" moves straight on to the next index.
                            if (_TNModel.Value.CompareTo(_TNModel.NewValue) != 0)
                            {
                                sValue = _TNModel.CV;
                                sNewValue = _TNModel.NewValue; 
                                MsgContent = new byte[sValue.Length + sNewValue.Length + 2];
                                MsgContent[0] = Convert.ToByte(sValue.Length);

                                x = 1;
                                for (index1 = 0; index1 < sValue.Length; index1++)
                                    MsgContent[x++] = Convert.ToByte(sValue[index1]);

                                MsgContent[x++] = Convert.ToByte(sNewValue.Length);
                                for (index1 = 0; index1 < sNewValue.Length; index1++)
                                    MsgContent[x++] = Convert.ToByte(sNewValue[index1]);

                                // Find returns the first entry with the same CV text. If CVList
                                // holds that CV more than once, saved is set on that first entry,
                                // which is not necessarily _TNModel.
                                var item = CVXHandler.CVList.Find(Item => Item.CV == _TNModel.CV);
                                if (item != null)
                                    item.saved = true;

                                // CVListIndex is not advanced here, so the entry just written
                                // stays current while the answer or the timeout is awaited.
                                WaitForMSGVendor = true;
                                _TimeOut.Start();

                                x = 1;
                            }
                            else
                                WriteAllowed = true;
                        }
                        else
                            WriteAllowed = true;

                        // Here WriteAllowed being true means the entry is passed over, either
                        // because it is not writable or because there is nothing to write.
                        if (WriteAllowed)
                        {
                            if (DebugLevel > 1)
                            {
                                stemp = "%%DBINFO: CV" + _TNModel.CV + " is read only or nothing to write.\n";
                                OnRemoteTxtMessage(stemp, _NodeAdr, true, true);
                            }

                            // Example: with 5 entries and CVListIndex at 4, a skip raises the
                            // index to 5, and 5 <= 5 gives x = 2.
                            CVListIndex++;
                            if (CVXHandler.CVList.Count <= CVListIndex)
                            {
                                x = 2;
                            }
                        }
                    }
                }
            }
            else
                x = 2;

            // Reaching the end sends nothing, but it still sets WaitForMSGVendor and arms
            // _TimeOut. Completion therefore goes through the same wait-and-timeout path as a
            // write.
            if (x == 2)
            {
                WaitForMSGVendor = true;
                _TimeOut.Start();
            }
        }

        /// <summary>
        /// SendWriteCV
        /// !! Nur für POM !!
        /// 
        /// </summary>
        private void SendWriteCV(t_CV_XMLFile_Handler.CVTreeNode _CVModel)
        {
            // Writes one node. CVListTemp is reset to hold just this node, so the timer-driven
            // follow-up steps work on it alone. The answer counters are cleared first, as a read
            // does.
            string stemp = _CVModel.CV;

            CVListTemp.Clear();
            CVListTemp.Add(_CVModel);
            // the answer counters start anew, as a read starts them
            CountOfNoAnswer = 0;
            LastCountOfNoAnswers = 0;
            NrOfEquelNoAnswers = 0;
            AnswerCount = 0;

            // An id of 0 writes by POM with MSG_CS_POM and 1 writes on the programming track with
            // MSG_CS_PROG. Any other id sends nothing and starts no timer.
            switch (_Interfaces.DSystem.id)
            {
                case 0:
                    // The POM address is read straight from TB_POMAdress, which
                    // TB_POMAdress_TextChanged keeps either empty or within 1..10239.
                    byte[] cvPOMmsg = _BiDiBPOM.MakeWriteOneCVParameter(TB_POMAdress.Text, stemp, _CVModel.NewValue);
                    byte[] temp = _BiDiBPOM.MakeReadOneCVParameter(TB_POMAdress.Text, stemp, "0");
                    OnNewMessage(_Interfaces.DSystem.adr, 
                        (byte)MSG.CS_POM, "MSG_CS_POM", cvPOMmsg);
                    
                    // answered is cleared after the write is sent and before the read-back is
                    // requested.
                    _CVModel.answered = false;

                    // The number tested comes from _TNModel.CV, not from _CVModel. Convert.ToInt32
                    // throws FormatException on non-numeric text. CVs below SusiCVBeginOf get a
                    // plain POM read; CVs at or above it take the SUSI path.
                    if (Convert.ToInt32(_TNModel.CV) >= SusiCVBeginOf)
                    {
                        // TimeNextWriteMsgEvent keeps calling SendPOMReadMsg_SUSI while
                        // _TNModel.ReadCountSUSI is nonzero, so this count keeps the SUSI
                        // read-back going.
                        _CVModel.ReadCountSUSI = 2;
                        SendPOMReadMsg_SUSI();
                    }
                    else
                    {
                        SendPOMReadMsg(_CVModel);
                    }
                    // _TimeOut is armed only after the write and the read request have both been
                    // sent.
                    _TimeOut.Start();
                    break;
                case 1:
                    byte[] cvPROGmsg = _BiDiBTRACK.MakeWriteOneCVParameter(4, stemp, _CVModel.NewValue);

                    // On the programming track only the write is sent. No read-back is requested
                    // here, only the timeout is armed.
                    OnNewMessage(_Interfaces.DSystem.adr, 
                        (byte)MSG.CS_PROG, "MSG_CS_PROG", cvPROGmsg);
                    _TimeOut.Start();
                    return;
                default:
                    return;
            }
        }

        // Timer for between messages
        private void TimeNextWriteMsgInit()
        {
            // The handler is added without being removed first, so every call adds one more
            // subscription.
            _TimeNextWriteMsg.Tick += new EventHandler(TimeNextWriteMsgEvent);

            // A configured NextMsgTimer of 0 or below gives a 150 ms gap between messages.
            if (_Interfaces.DSystem.NextMsgTimer > 0)
                _TimeNextWriteMsg.Interval = _Interfaces.DSystem.NextMsgTimer;
            else
                _TimeNextWriteMsg.Interval = 150;

            // The timer stays stopped until another method starts it, and its handler stops it
            // again on the first tick.
            _TimeNextWriteMsg.Stop();
        }

        /// <summary>
        /// TimeNextWriteMsgEvent used by _TimeNextWriteMsg
        /// after timeout the writing continues with the next CV
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="e"></param>
        private void TimeNextWriteMsgEvent(object myObject, EventArgs e)
        {
            string DBsTemp;

            // Stopping at once makes this a one-shot delay, giving one tick per Start.
            _TimeNextWriteMsg.Stop();

            if (DebugLevel > 6)
            {
                DBsTemp = "%%INFO: TimeNextWriteMsgEvent(Object myObject, EventArgs e)\n";
                OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
            }
            // A pending SUSI read-back takes priority over the sub-CV batch; nothing else runs on
            // this tick.
            if (_TNModel.ReadCountSUSI != 0)
            {
                SendPOMReadMsg_SUSI();
                return;
            }
            // The next batch of writes; once all are sent, the read-backs are checked as a read.
            if (CVListTempIndex < CVListTemp.Count)
                SendWriteNextSubCV();
            else
                SendReadNextSubCV();
        }

        // Timer for between messages for susi CV's
        private void TimeNextSendMsg_SUSIInit()
        {
            // Unlike the other Init methods, the interval has no default. Forms.Timer.Interval
            // throws ArgumentOutOfRangeException for values below 1, so SusiCVNextReadTimer must
            // be at least 1.
            string DBStemp;
            if (DebugLevel > 1)
            {
                DBStemp = "%%INFO: TimeNextSendMsg_SUSIInit(), Timeout at " + SusiCVNextReadTimer + "\n";
                OnRemoteTxtMessage(DBStemp, _NodeAdr, true, true);
            }
            _TimeNextSendMsg_Susi.Tick += new EventHandler(TimeNextSendMsg_SusiEvent);

            _TimeNextSendMsg_Susi.Interval = SusiCVNextReadTimer;
            _TimeNextSendMsg_Susi.Stop();
        }

        private void TimeNextSendMsg_SusiEvent(object myObject, EventArgs e)
        {
            string DBsTemp;
            // One-shot again: each Start yields a single SendReadNextSubCV.
            _TimeNextSendMsg_Susi.Stop();

            if (DebugLevel > 1)
            {
                DBsTemp = "%%INFO: TimeNextSendMsg_SUSIEvent(Object myObject, EventArgs e)\n";
                OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
            }
            SendReadNextSubCV();
        }


        // Timer for between messages
        private void TimeNextSendMsgInit()
        {
            // Same setup as TimeNextWriteMsgInit, including the 150 ms default. This timer paces
            // reads instead.
            _TimeNextSendMsg.Tick += new EventHandler(TimeNextSendMsgEvent);

            if (_Interfaces.DSystem.NextMsgTimer > 0)
                _TimeNextSendMsg.Interval = _Interfaces.DSystem.NextMsgTimer;
            else
                _TimeNextSendMsg.Interval = 150;

            _TimeNextSendMsg.Stop();
        }
        private void TimeNextSendMsgEvent(object myObject, EventArgs e)
        {
            string DBsTemp;
            // Stopped at once so each Start produces exactly one SendReadNextSubCV.
            _TimeNextSendMsg.Stop();

            if (DebugLevel > 1)
            {
                DBsTemp = "%%INFO: TimeNextSendMsgEvent(Object myObject, EventArgs e)\n";
                OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
            }
            SendReadNextSubCV();
        }


        // Timer for Timeout of message
        private void TimeOutInit()
        {
            // Called again when the digital system changes: the handler is added once only. A
            // configured TimeOut of 0 or below falls back to 350 ms.
            _TimeOut.Tick -= new EventHandler(TimeOutEvent);
            _TimeOut.Tick += new EventHandler(TimeOutEvent);

            if (_Interfaces.DSystem.TimeOut > 0)
                _TimeOut.Interval = _Interfaces.DSystem.TimeOut;
            else
                _TimeOut.Interval = 350;

            // Stopped after setup; the send methods arm it with Start for each message.
            _TimeOut.Stop();
        }
        // TimeOutEvent used by _TimeOut
        private void TimeOutEvent(object myObject, EventArgs e)
        {
            // The timer is stopped before the modal MessageBox below. Otherwise its message loop
            // would let further ticks raise the same error again.
            _TimeOut.Stop();

            // The text carries the numeric WaitAction and the interval used. For example, the
            // default gives "in the last 350 ms".
            string DBsTemp = "%%ERROR: Timeout during CV-Decoder-Activity '" + Convert.ToString(WaitAction) +
                             "'. No answer from Decoder in the last " + _TimeOut.Interval + " ms!!\n";
            OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
            
            bool WithError = true;
            if (WaitAction == 3 || WaitAction == 49 ||      // Write and Read with subCV
                WaitAction == 4 || WaitAction == 65 ||      // Write and Read
                WaitAction == 32)                           // Complete
            {
                // For the listed actions the value is marked "---" as unknown, and the timeout is
                // not treated as an error.
                _TNModel.Value = "---";
                _TNModel.NewValue = "---";
                WithError = false;
            }

            if (WithError)
            {
                // For any other action the wait is ended, WaitAction is cleared to 0 and the error
                // is shown in a modal box.
                WaitForMSGVendor = false;
                WaitAction = 0;
                MessageBox.Show(DBsTemp);
            }
            else
            {
                // A three-byte zero buffer goes to VendorMsg with 0 and true, so the running
                // sequence continues there instead of stopping on this timeout.
                byte[] Data = new byte[3];
                Data[0] = 0;
                VendorMsg(Data, 0, true);
            }
        }

        #region Event Methods
        private void TB_POMAdress_TextChanged(object sender, EventArgs e)
        {
            // Empty text is accepted unchecked, so the field can be cleared while typing.
            if (TB_POMAdress.Text.Length > 0)
            {
                int value;
                // Non-digits, 0 and 10240 all fail. For example, "10240" makes the box show the
                // last good value again.
                if (!int.TryParse(TB_POMAdress.Text, out value) || (value > 10239) || (value < 1))
                {
                    // Setting Text inside this handler raises TextChanged again with the restored
                    // value. That value passes the check and is stored again.
                    TB_POMAdress.Text = POM_LastGoodValue;
                    if (delang)
                        MessageBox.Show("Wert ist nicht im Bereich von 1 bis 10239 !!");
                    else
                        MessageBox.Show("Value is out of range 1 - 10239 !!");
                }
                else
                    POM_LastGoodValue = TB_POMAdress.Text;
            }
        }

        private void SetEvent_For_TSCB_UserDevice(bool set)
        {
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal. While the handler is detached, changing the selection runs
            // no handler. Calling with true twice adds it twice. The two methods below follow the
            // same pattern.
            if (set == false)
                TSCB_UserDevice.SelectedIndexChanged -= new System.EventHandler(this.TSCB_UserDevice_SelectedIndexChanged);
            else
                TSCB_UserDevice.SelectedIndexChanged += new System.EventHandler(this.TSCB_UserDevice_SelectedIndexChanged);
        }
        private void SetEvent_For_CB_Vendor(bool set)
        {
            if (set == false)
                CB_Vendor.SelectedIndexChanged -= new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
            else
                CB_Vendor.SelectedIndexChanged += new System.EventHandler(this.CB_Vendor_SelectedIndexChanged);
        }
        private void SetEvent_For_CB_Decoder(bool set)
        {
            if (set == false)
                CB_Decoder.SelectedIndexChanged -= new System.EventHandler(this.CB_Decoder_SelectedIndexChanged);
            else
                CB_Decoder.SelectedIndexChanged += new System.EventHandler(this.CB_Decoder_SelectedIndexChanged);
        }

	    // LinkLabel webseite ct
	    private void LL_Url_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
		    // The link target is whatever LinkData holds; it is handed to Process.Start as a
		    // single file name.
		    ProcessStartInfo sInfo = new ProcessStartInfo(e.Link.LinkData.ToString());        
		    Process.Start(sInfo);
	    }
        #region ToolStripButtons
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // An empty XmlDocument is passed on; WriteCVsToFile loads its own skeleton into it.
            XmlDocument sxmd = new XmlDocument();
            string sFile = String.Empty;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CV files (*.cv)|*.cv|All files (*.*)|*.*";
            dlg.InitialDirectory = UserDataDir;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sFile = dlg.FileName;
                // Cancel does nothing. An OK with an empty name only shows a message.
                if (sFile != "")
                    WriteCVsToFile(sxmd, sFile);
                else
                    MessageBox.Show("Filename is empty!");
            }
        }

        private void WriteCVsToFile(XmlDocument sxmd, string xfile)
        {
            // LoadXml replaces any content the document already had with the <DecoderCVs> root.
            sxmd.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><DecoderCVs></DecoderCVs>");
            List<t_CV_XMLFile_Handler.CVTreeNode> FoundItems = new List<t_CV_XMLFile_Handler.CVTreeNode>();
            List<t_CV_XMLFile_Handler.CVTreeNode> SortedItems = new List<t_CV_XMLFile_Handler.CVTreeNode>();


            XmlNode sxn = sxmd.SelectSingleNode("/DecoderCVs");
            XmlElement xe1 = sxmd.CreateElement("Information");
            xe1.InnerText = _udi.DecoderName;

            // The local time is stored as day.month.year plus time in the Date attribute of
            // <Information>.
            DateTime dTime = DateTime.Now;
            XmlAttribute dateitem = sxmd.CreateAttribute("Date");
            dateitem.Value = dTime.ToString("dd.MM.yyyy HH:mm:ss");
            xe1.Attributes.Append(dateitem);
            sxn.AppendChild(xe1);

            XmlElement xe2 = sxmd.CreateElement("CVs");
            sxn.AppendChild(xe2);

            sxn = sxmd.SelectSingleNode("/DecoderCVs/CVs");
            if (sxn != null)
            {
                // The order is by CV text, not by number. For example, "1", "10", "2", "29", "3"
                // come out in that order.
                SortedItems = CVXHandler.CVList.OrderBy(item => item.CV).ToList();
                foreach (t_CV_XMLFile_Handler.CVTreeNode tn in SortedItems)
                {
                    // Only entries whose NodeName is "CV" are written; other tree nodes are left
                    // out.
                    if (tn.NodeName.CompareTo("CV") == 0)
                    {
                        // Each CV number is written once. OrderBy keeps equal keys in their list
                        // order, so the first list entry for a CV supplies the Value.
                        var item = FoundItems.Find(Item => Item.CV == tn.CV);
                        if (item == null)
                        {
                            XmlElement xe = sxmd.CreateElement("CV");
                            xe.InnerText = tn.CV;
                            XmlAttribute att = sxmd.CreateAttribute("Value");
                            att.Value = tn.Value;
                            xe.Attributes.Append(att);

                            sxn.AppendChild(xe);
                            FoundItems.Add(tn);
                        }
                    }
                }
                // Save creates the file or overwrites an existing one.
                sxmd.Save(xfile);
            }
        }

        private void TSB_ReadCVXml_Click(object sender, EventArgs e)
        {
            XmlDocument sxmd = new XmlDocument();
            string sFile = String.Empty;
            OpenFileDialog dlg = new OpenFileDialog();
            // This dialog expects the <DecoderCV> format that TSB_WriteCVXml_Click writes.
            dlg.Filter = "BiDiB files (*.bidib)|*.bidib|All files (*.*)|*.*";
            dlg.InitialDirectory = UserDataDir;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sFile = dlg.FileName;
                if (sFile != "")
                    ReadCVsToFile(sxmd, sFile);
                else 
                    MessageBox.Show("Filename is empty!");
            }
        }
        private void ReadCVsToFile(XmlDocument oxmd, string xfile)
        {
            // A file that does not exist is ignored without a message.
            if (File.Exists(xfile))
            {
                // With no resolver, external DTDs and entities are not fetched while loading.
                oxmd.XmlResolver = null;
                oxmd.Load(xfile);
                if (oxmd != null)
                {
                    string DBsTemp;
                    if (DebugLevel > 1)
                    {
                        DBsTemp = "%%DB1INFO: ReadCVsToFile: File = " + xfile + "\n";
                        OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
                    }

                    bool found;

                    // A file with a different root, such as the <DecoderCVs> file from
                    // WriteCVsToFile, has no /DecoderCV/Decoder, so nothing is imported.
                    XmlNode sxn = oxmd.SelectSingleNode("/DecoderCV/Decoder");
                    if (sxn != null)
                    {
                        if (DebugLevel > 1)
                        {
                            DBsTemp = "%%DB1INFO: ReadCVsToFile: /DecoderCV/Decoder found\n";
                            OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
                        }

                        // The default is Yes, so a matching decoder name imports without asking.
                        DialogResult result = DialogResult.Yes;
                        if (sxn.InnerText != _udi.DecoderName)
                        {
                            string DBsShow = "Decoder from File (" + sxn.InnerText + ") is not the same, as you have selected.\nImport CV's anyway?";
                            if (delang)
                                DBsShow = "Der Decoder aus der Datei (" + sxn.InnerText + ") entspricht nicht dem, der zur Zeit ausgewählt ist.\nSollen die CV's trotzdem importiert werden?";

                            result = MessageBox.Show(DBsShow, null, MessageBoxButtons.YesNo);
                        }
                        if (result == DialogResult.Yes)
                        {
                            // Every child of CVList is taken, whatever its element name.
                            XmlNodeList nodes = oxmd.SelectNodes("/DecoderCV/CVList/*");
                            foreach (XmlNode xn in nodes)
                            {
                                if (DebugLevel > 1)
                                {
                                    DBsTemp = "%%DB1INFO: ReadCVsToFile: xn.InnerText  = " + xn.InnerText + "\n";
                                    OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
                                }

                                // Entries without a Value attribute are skipped silently.
                                if (xn.Attributes["Value"] != null)
                                {
                                    if (DebugLevel > 1)
                                    {
                                        DBsTemp = "%%DB1INFO: ReadCVsToFile: Attributes[\"Value\"] = " + xn.Attributes["Value"].Value + "\n";
                                        OnRemoteTxtMessage(DBsTemp, _NodeAdr, true, true);
                                    }
                                    found = false;
                                    // SetCVPlain searches PlainNodeList for the CV. A miss is only
                                    // logged, and the import goes on with the next entry.
                                    found = SetCVPlain(xn.InnerText, xn.Attributes["Value"].Value, CVXHandler.PlainNodeList, true);
                                    if (found == false)
                                        OnRemoteTxtMessage("%%INFO: CV " + xn.InnerText + 
                                                           " ( Value = " + xn.Attributes["Value"].Value + 
                                                           " ) not found in Decoder-XML (TreeData)\n", _NodeAdr, true, false);
                                }
                            }
                            // The tree view is rebuilt once, after all values have been set.
                            TLVDecoderCV.RebuildAll(true);
                        }
                    }
                }
            }
        }
        
	    private void TSB_HandleDecoderXML_Click(object sender, EventArgs e)
	    {
		    CVXmlHandler dlg = new CVXmlHandler();
		    dlg.ShowDialog();
            // ListsAreChanged is read after the modal dialog has closed.
            if (dlg.ListsAreChanged == true)
            {
                bool completefilled;
                // The system index is read first. If the user index exists, its result overwrites
                // completefilled; for example, system true and user false gives false, and the
                // decoder list is not refreshed.
                completefilled = _DecoderHandler.FillVendorList(_DecoderHandler.DecoderBaseDir, "DecoderIndex.bidib", "System");
                if (File.Exists(_DecoderHandler.DecoderUserBaseDir + "DecoderIndexUser.bidib"))
                    completefilled = _DecoderHandler.FillVendorList(_DecoderHandler.DecoderUserBaseDir, "DecoderIndexUser.bidib", "User");

                if (completefilled)
                {
                    // CB_Vendor_Event_Active is true only while ChangeDecoderList runs.
                    CB_Vendor_Event_Active = true;
                    ChangeDecoderList();
                    CB_Vendor_Event_Active = false;
                }
                // User devices are reread whether or not the vendor lists were filled.
                ReReadUserDevices(true, null);
            }
        }
        
        private void TSB_WriteCVXml_Click(object sender, EventArgs e)
        {
            XmlDocument sxmd = new XmlDocument();
            // The whole document is built before the dialog opens; Cancel discards it.
            sxmd.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><DecoderCV></DecoderCV>");

            XmlNode sxn;
            XmlElement xe1 = sxmd.CreateElement("Decoder");
            xe1.InnerText = _udi.DecoderName;

            sxn = sxmd.SelectSingleNode("/DecoderCV");
            if (sxn != null)
            {
                // Resulting layout: <DecoderCV><Decoder VendorID="..">name</Decoder><CVList><CV
                // Value="3">29</CV>…</CVList></DecoderCV>.
                XmlAttribute attitem = sxmd.CreateAttribute("VendorID");
                attitem.Value = _udi.VendorID;
                xe1.Attributes.Append(attitem);

                sxn.AppendChild(xe1);
            }

            XmlElement xe2 = sxmd.CreateElement("CVList");
            sxn.AppendChild(xe2);

            sxn = sxmd.SelectSingleNode("/DecoderCV/CVList");
            if (sxn != null)
            {
                foreach (t_CV_XMLFile_Handler.CVTreeNode item in CVXHandler.CVList)
                {
                    // Unlike WriteCVsToFile, every entry with a non-empty CV is written, in list
                    // order, with no NodeName filter and no removal of duplicates.
                    if (item.CV != "")
                    {
                        XmlElement xe = sxmd.CreateElement("CV");
                        xe.InnerText = item.CV;
                        XmlAttribute att = sxmd.CreateAttribute("Value");
                        att.Value = item.Value;
                        xe.Attributes.Append(att);

                        sxn.AppendChild(xe);
                    }
                }
            }

		    string sFile = String.Empty;
		    SaveFileDialog dlg = new SaveFileDialog();
		    dlg.Filter = "bidib files (*.bidib)|*.bidib|All files (*.*)|*.*";
            dlg.InitialDirectory = UserDataDir;
            dlg.RestoreDirectory = true;

		    if (dlg.ShowDialog() == DialogResult.OK)
		    {
			    sFile = dlg.FileName;
                if (sFile != "")
                {
                    sxmd.Save(sFile);
                    // The log names the device by _udi.Name, while the file stores
                    // _udi.DecoderName.
                    OnRemoteTxtMessage("%%INFO: CV's for Decoder '" + _udi.Name + "' are written into '" + sFile + "'\n", _NodeAdr, true, false);
                }
		    }
	    }


        private void TSB_DecoderConverter_Click(object sender, EventArgs e)
        {
            // While the converter tab is open, further clicks do nothing; button_Start_Click
            // clears the flag again.
            if (ConverterActiv == false)
            {
                ConverterActiv = true;
                TC_CVInput.TabPages.Add(this.TP_Converter);
                this.button_Start.Enabled = false;

                // No separator is inserted between UserDataDir and the file name.
                UserDeviceFile = UserDataDir + "UserDevice.bidib";
                if (File.Exists(UserDeviceFile))
                {
                    this.TB_InputFile.Text = UserDeviceFile;
                    this.button_Start.Enabled = true;
                }
                else
                    this.TB_InputFile.Text = "---";

                // The path is logged even when the file was not found and the box shows "---".
                OnRemoteTxtMessage("%%DecoderCVHandler: Found UserDeviceFile = '" + UserDeviceFile + "'\n", _NodeAdr, true, true);
            }
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            this.button_Start.Enabled = false;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "UserDevice.bidib";
            // The filter matches only files named exactly UserDevice.bidib.
            dlg.Filter = "UserDevice.bidib (*.bidib)|UserDevice.bidib";
            dlg.InitialDirectory = UserDataDir;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                UserDeviceFile = dlg.FileName;
                this.button_Start.Enabled = true;
            }
            else
            {
                // On Cancel, "---" marks that no file is chosen, and Start stays disabled.
                this.UserDeviceFile = "---";
                this.TB_InputFile.Text = "---";
            }

            OnRemoteTxtMessage("%%DecoderCVHandler: Selected UserDeviceFile = '" + UserDeviceFile + "'\n", _NodeAdr, true, true);
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            XmlDocument sxmd = new XmlDocument();
            sxmd.XmlResolver = null;
            // With no resolver, external DTDs and entities are not fetched; the file is the one
            // chosen or found above.
            sxmd.Load(UserDeviceFile);
            // Each <Decoder> under <NewDataSet> supplies its fields through the child elements
            // Name, Address, SpeedSteps, VendorID and DecoderName.
            XmlNodeList nodes = sxmd.SelectNodes("/NewDataSet/Decoder");

            foreach (XmlNode xn in nodes)
            {
                string Name = xn["Name"].InnerText;
                string POMAddress = xn["Address"].InnerText;
                string SpeedSteps = xn["SpeedSteps"].InnerText;
                string VendorID = xn["VendorID"].InnerText;
                string DecoderName = xn["DecoderName"].InnerText;

                // Upper-casing first rejects every spelling, such as "_new", "_New" and "_NEW".
                if (String.Compare(Name.ToUpper(), "_NEW") == 0)
                    MessageBox.Show("Name of device '_new', '_NEW', '_New' and so on, are not allowed.\nDevice has not been saved !!");
                else
                {
                    // Duplicates are matched by exact, case-sensitive Name, so "Loco1" and "loco1"
                    // are both imported.
                    var item1 = _UserDeviceHandler.UserDeviceList.Find(Item => Item.Name == Name);
                    if (item1 == null)
                    {
                        UserDeviceInfo newudi = new UserDeviceInfo();
                        newudi.Name = Name;
                        newudi.POMAdr = POMAddress;
                        newudi.SpeedSteps = Convert.ToInt32(SpeedSteps);
                        newudi.LocoDecoder = false;
                        // For example, 28 speed steps give a loco decoder, and 0 gives a function
                        // decoder.
                        if (Convert.ToInt32(SpeedSteps) > 0)
                            newudi.LocoDecoder = true;

                        // VendorID is parsed as an integer for each comparison. If no vendor
                        // matches, VendorID and DecoderName keep whatever UserDeviceInfo starts
                        // with.
                        var myitem = _DecoderHandler.VendorList_local.Find(Item => Item.id == Convert.ToInt32(VendorID));
                        if (myitem != null)
                        {
                            newudi.VendorID = VendorID;
                            var item2 = myitem.DecoderList.Find(Item => Item.DecoderName == DecoderName);
                            if (item2 != null)
                                newudi.DecoderName = DecoderName;
                            else
                            {
                                // A known vendor with an unknown decoder name falls back to vendor
                                // "0" and "NMRA Standard".
                                newudi.VendorID = "0";
                                newudi.DecoderName = "NMRA Standard";
                            }
                        }
                        // The device joins the in-memory list before MakeNewDecoderEntry writes it
                        // to the XML file.
                        _UserDeviceHandler.UserDeviceList.Add(newudi);

                        MakeNewDecoderEntry(newudi);

                        string DBsTemp = "Decoder with name '" + Name + "' added into new Decoderlist!";
                        string DBsTitle = "Info";
                        if (_UserDeviceHandler.delang)
                        {
                            DBsTemp = "Der Decoder '" + Name + "' wurde in die neue Dekoderliste übernommen!";
                            DBsTitle = "Info";
                        }
                        MessageBox.Show(DBsTemp, DBsTitle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        string DBsTemp = "Decoder with name '" + Name + "' is already defined in new Decoderlist!\n" +
                                         "Decoder not saved in new List!";
                        string DBsTitle = "Warning";
                        if (_UserDeviceHandler.delang)
                        {
                            DBsTemp = "Der Decoder '" + Name + "' ist bereits in der neuen Dekoderliste vorhanden\nund wird NICHT übernommen!";
                            DBsTitle = "Achtung";
                        }
                        MessageBox.Show(DBsTemp, DBsTitle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                }
            }
            // The tab is closed and the flag reset only after every decoder in the file has been
            // handled.
            TC_CVInput.TabPages.Remove(TP_Converter);
            ConverterActiv = false;
        }

        private void MakeNewDecoderEntry(UserDeviceInfo newudi)
        {
            // Without a /UserDevice root nothing is appended or saved, although the caller has
            // already added the device to UserDeviceList.
            XmlNode xn = _UserDeviceHandler.xd.SelectSingleNode("/UserDevice");
            if (xn != null)
            {
                XmlElement xe1 = _UserDeviceHandler.xd.CreateElement("Decoder");
                xe1.InnerText = newudi.Name;

                XmlAttribute attitem = _UserDeviceHandler.xd.CreateAttribute("PomAddress");
                attitem.Value = newudi.POMAdr;
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("Filename");
                // Filename is left empty, and DID always gets the fixed text "00 00000000".
                attitem.Value = "";
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("Speedsteps");
                attitem.Value = Convert.ToString(newudi.SpeedSteps);
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("DecoderType");
                // LocoDecoder chooses between "Loco" and "Function" for DecoderType.
                if (newudi.LocoDecoder == true)
                    attitem.Value = "Loco";
                else
                    attitem.Value = "Function";
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("VendorID");
                attitem.Value = newudi.VendorID;
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("DID");
                attitem.Value = "00 00000000";
                xe1.Attributes.Append(attitem);

                attitem = _UserDeviceHandler.xd.CreateAttribute("DecoderName");
                attitem.Value = newudi.DecoderName;
                xe1.Attributes.Append(attitem);

                xn.AppendChild(xe1);
                // The whole document is saved after each single decoder is appended, so each
                // import is on disk before the next one.
                _UserDeviceHandler.xd.Save(_UserDeviceHandler._UserDeviceFile);

                // ReReadUserDevices is called with the new name right after saving.
                ReReadUserDevices(true, newudi.Name);
            }
        }
        #endregion
        #endregion
        #endregion
        #region *** ReadInfoFromDecoder ***
        /// <summary>
        /// ReadInfoFromDecoder
        /// The reading starts with CV8 = ManufacturerID
        /// </summary>
        private void button_ReadDecoderInfo_Click(object sender, EventArgs e)
        {
            // ReadInfoFromDecoder is set before the first read, so the answers are treated as part
            // of the info read-out and not as a plain CV read.
            ReadInfoFromDecoder = true;
            CVReadWriteDirect = false;

            ManufacturerID = 0;
            
            // A temporary read-only node with "-" placeholders is built for CV 8; it is not added
            // to CVList.
            t_CV_XMLFile_Handler.CVTreeNode xnode = new t_CV_XMLFile_Handler.CVTreeNode();
            xnode.CV = "8";
            xnode.NodeName = "CV";
            xnode.ReadWrite = "ro";
            xnode.Value = "-";
            xnode.NewValue = "-";

            // PrepareInterface(true) is called first, and only for system id 1, the
            // programming-track case.
            if (_Interfaces.DSystem.id == 1)
                PrepareInterface(true);

            if (xnode != null)
                SendReadCV(xnode);
            else
                ReadInfoFromDecoder = false;
        }

        private void SearchVendor(int CVValue)
        {
            CVReadWriteDirect = false;
            ReadDCCManufacturerXML();
            // Convert.ToByte throws OverflowException outside 0..255. For example, 151 gives
            // ManufacturerID 151 and selects vendor value 151 in CB_Vendor.
            ManufacturerID = Convert.ToByte(CVValue);
            // ReadDCCManufacturerXML runs before the combo's SelectedValue is set to the read
            // value.
            CB_Vendor.SelectedValue = CVValue;

            t_CV_XMLFile_Handler.CVTreeNode xnode = new t_CV_XMLFile_Handler.CVTreeNode();
            // Next, CV 7 is requested, using the same kind of temporary read-only node as for CV
            // 8.
            xnode.CV = "7";
            xnode.NodeName = "CV";
            xnode.ReadWrite = "ro";
            xnode.Value = "-";
            xnode.NewValue = "-";
            if (xnode != null)
                SendReadCV(xnode);
            else
                ReadInfoFromDecoder = false;
        }

        private void SearchVersion(int CVValue)
        {
            // For example, CVValue 42 shows "CV 7 = 42", and the same value is passed on to
            // ReadRestOfInfo.
            TB_FWVersionInfo.Text = "CV 7 = " + Convert.ToString(CVValue);
            ReadRestOfInfo(CVValue);
        }
        #endregion
	}
}
