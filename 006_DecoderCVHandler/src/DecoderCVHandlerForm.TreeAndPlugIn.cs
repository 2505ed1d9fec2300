/*
 * Connects the decoder CV tree view to user editing and to the plug-in host, and turns
 * programming-track replies into CV values. Cell formatting colours each row by comparing its read
 * Value with its edited NewValue, and records that difference in the CVList entry's changed flag.
 * Cell editing offers a combo box whose choices come from the row's min/max or value list, and
 * writes each selection straight into NewValue. Host traffic uses three events: message lists,
 * binary messages and text messages. Incoming messages are routed by number, and a successful
 * programming reply stores the value in the tree and then advances whichever read, write or info
 * sequence WaitAction or ReadInfoFromDecoder marks as active.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BiDiBLib;
using System.Runtime;
using System.Resources;
using System.Linq;
using System.Xml.Linq;
using static BiDiBLib.t_CV_XMLFile_Handler;
using ConfigHandler;
using BrightIdeasSoftware;

namespace DecoderCVHandler
{
		public partial class DecoderCVHandlerForm : Form
		{
            /// <summary>
            /// Spreads the bits of val across the bit positions allowed by two byte masks, then
            /// splits the result into low and high bytes. A mask string of "-" allows all eight
            /// bits; any other string must parse as a decimal byte. If either mask fails to parse,
            /// the method returns false and both outputs stay 0. Example: masklow "12" (00001100),
            /// maskhigh "-", val 3 gives newval16 0x000C, so low is 12 and high is 0.
            /// </summary>
            private bool SplitValToValidBits(int val, string bitmasklow, string bitmaskhigh, out int high, out int low)
            {
                high = 0;
                low = 0;
                bool valid = true;
                byte masklow;
                if (bitmasklow == "-")
                {
                    masklow = 255;
                }
                else if (!byte.TryParse(bitmasklow, out masklow))
                {
                    valid = false;
                }
                byte maskhigh;
                if (bitmaskhigh == "-")
                {
                    maskhigh = 255;
                }
                else if (!byte.TryParse(bitmaskhigh, out maskhigh))
                {
                    valid = false;
                }
                if (valid)
                {
                    if (DebugLevel > 1)
                    {
                        OnRemoteTxtMessage("%%OnTextChanged: INT (valid bist) s_masklow: '" + System.Convert.ToString(masklow, 2).PadLeft(8, '0') + ", s_maskhigh: '" + System.Convert.ToString(maskhigh, 2).PadLeft(8, '0') + ", s_valbits: '" + System.Convert.ToString(val, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
                    }
                    int valbits = val;
                    // The high mask occupies bits 8 to 15 and the low mask bits 0 to 7, so
                    // together the two masks form one 16-bit pattern of allowed positions.
                    int validbits = maskhigh << 8 | masklow;
                    int newval16 = 0;
                    if (DebugLevel > 1)
                    {
                        OnRemoteTxtMessage("%%OnTextChanged: INT (valid bist) b_valbits: '" + System.Convert.ToString(valbits, 2).PadLeft(16, '0') + ", b_validbits: '" + System.Convert.ToString(validbits, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
                    }
                    // spread the bits of the value over the valid bits of the mask
                    int pos = 0;
                    for (int bit = 0; bit < 16; bit++)
                    {
                        int isset = valbits & (1 << bit);
                        do
                        {
                            pos++;
                        } while ((validbits & (1 << (pos - 1))) == 0);
                        if (isset > 0)
                        {
                            newval16 |= 1 << (pos - 1);
                        }
                    }
                    if (DebugLevel > 1)
                    {
                        OnRemoteTxtMessage("%%OnTextChanged: INT (valid bist) b_newval16: '" + System.Convert.ToString(newval16, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
                    }
                    // Only the lower 16 bits of the spread value reach the outputs; low and high
                    // each end up in the range 0 to 255.
                    low = newval16 & 0xFF;
                    high = (newval16 & 0xFF00) >> 8;
                    if (DebugLevel > 1)
                    {
                        OnRemoteTxtMessage("%%OnTextChanged: INT (valid bist) low: '" + System.Convert.ToString(low, 2).PadLeft(16, '0') + "'. high: '" + System.Convert.ToString(high, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
                    }
                }
                return valid;
            }

            /// <summary>
            /// Returns the first entry in CVXHandler.CVList whose CV string is exactly equal to CV,
            /// or null if there is none. The match is plain string equality, so "08" does not find
            /// "8".
            /// </summary>
            private CVTreeNode SearchCV(string CV)
            {
                CVTreeNode node = null;
                node = CVXHandler.CVList.Find(Item => Item.CV == CV);
                return node;
            }

            /// <summary>
            /// The same CV number can appear in several entries of CVList. This copies Value and
            /// NewValue from tn1, and from tn2 when it is given, onto every entry with the same CV
            /// string, so all of them stay in step. tn1 is dereferenced and must not be null.
            /// </summary>
            private void UpdateAllOtherCVInTree(CVTreeNode tn1, CVTreeNode tn2)
            {
                foreach (CVTreeNode node in CVXHandler.CVList)
                {
                    if (node.CV == tn1.CV)
                    {
                        node.NewValue = tn1.NewValue;
                        node.Value = tn1.Value;
                    }
                    if (tn2 != null && node.CV == tn2.CV)
                    {
                        node.NewValue = tn2.NewValue;
                        node.Value = tn2.Value;
                    }
                }
            }

            /// <summary>
            /// Colours the row and also refreshes the changed flag on the first CVList entry with
            /// this row's CV, so formatting doubles as change tracking. The flag is cleared first
            /// and set again only when Value and NewValue differ.
            /// </summary>
            private void TLVDecoderCV_FormatCell(object sender, FormatCellEventArgs e)
            {
                if (e.Model != null && e.ListView != null)
                {
                    CVTreeNode tn = (CVTreeNode)e.Model;
                    if (tn.NodeName.CompareTo("CV") == 0)
                    {
                        CVTreeNode node = CVXHandler.CVList.Find(item => item.CV == tn.CV);
                        if (node != null)
                        {
                            node.changed = false;
                            // "---" marks a CV that has no read value yet; such rows are light
                            // blue whatever their access mode.
                            if (tn.Value.CompareTo("---") == 0)
                            {
                                e.SubItem.BackColor = Color.LightBlue;
                            }
                            else if (tn.Value.CompareTo(tn.NewValue) == 0)
                            {
                                e.SubItem.BackColor = Color.White;
                                if (tn.ReadWrite.CompareTo("ro") == 0)
                                {
                                    e.SubItem.BackColor = Color.Gainsboro;
                                }
                                if (tn.ReadWrite.CompareTo("wo") == 0)
                                {
                                    e.SubItem.BackColor = Color.LightYellow;
                                }
                            }
                            else
                            {
                                e.SubItem.BackColor = Color.NavajoWhite;
                                node.changed = true;
                            }
                        }
                    }
                    // A "gt" row overrides every earlier colour. This check also applies to rows
                    // that are not CV nodes.
                    if (tn.ReadWrite.CompareTo("gt") == 0)
                    {
                        e.SubItem.BackColor = Color.LemonChiffon;
                    }
                }
            }

            /// <summary>
            /// Allows editing only in the new-value column, whose header text depends on delang,
            /// and only on rows that are not "ro" and whose low field is "-". Every other case is
            /// cancelled. The editor is a drop-down-only combo box, so the user can pick only the
            /// values offered.
            /// </summary>
            private void TLVDecoderCV_CellEditStarting(object sender, CellEditEventArgs e)
            {
                int x;
                CVTreeNode node = (CVTreeNode)e.RowObject;
                if (node.ReadWrite.CompareTo("ro") == 0)
                {
                    e.Cancel = true;
                    return;
                }
                string colname = "New value";
                if (delang)
                {
                    colname = "neuer Wert";
                }
                if (e.Column.Text != colname)
                {
                    e.Cancel = true;
                    return;
                }
                if (node.low.CompareTo("-") == 0)
                {
                    ComboBox cb = new ComboBox();
                    cb.Bounds = e.CellBounds;
                    cb.Font = ((ObjectListView)sender).Font;
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    // With no value list, the choices come from min and max. If both are "-", or
                    // both parse as 0, the full bytesource is used. Otherwise a missing bound
                    // defaults to 0 or 255. Example: min "-", max "10" gives the 11 choices 0 to
                    // 10. Convert.ToByte throws on text that is not a number from 0 to 255.
                    if (node.values.CompareTo("-") == 0)
                    {
                        byte bmin, bmax;
                        string min = node.min;
                        string max = node.max;
                        if (min.CompareTo("-") == 0 && max.CompareTo("-") == 0)
                        {
                            cb.DataSource = bytesource;
                        }
                        else
                        {
                            if (min.CompareTo("-") == 0)
                            {
                                min = "0";
                            }
                            if (max.CompareTo("-") == 0)
                            {
                                max = "255";
                            }
                            bmin = System.Convert.ToByte(min);
                            bmax = System.Convert.ToByte(max);
                            if (bmin == 0 && bmax == 0)
                            {
                                cb.DataSource = bytesource;
                            }
                            else
                            {
                                byte idx = 0;
                                byte[] range = new byte[bmax - bmin + 1];
                                for (x = bmin; x <= bmax; x++)
                                {
                                    range[idx++] = System.Convert.ToByte(x);
                                }
                                cb.DataSource = range;
                            }
                        }
                    }
                    else
                    {
                        // values are given as a list separated by ';'
                        string values = node.values;
                        // Collects at most 255 entries, skips empty pieces between separators, and
                        // keeps the last piece after the final ';'. Example: "1;5;;9" yields [1,
                        // 5, 9]. The result is copied into an array of exactly x items so the
                        // combo box shows no trailing zeros.
                        byte[] list = new byte[255];
                        int pos = values.IndexOf(";", 0);
                        x = 0;
                        string item;
                        while (pos > -1)
                        {
                            item = values.Substring(0, pos);
                            if (item.Length > 0)
                            {
                                list[x++] = System.Convert.ToByte(item);
                            }
                            values = values.Substring(pos + 1);
                            pos = values.IndexOf(";", 0);
                        }
                        if (values.Length > 0)
                        {
                            list[x++] = System.Convert.ToByte(values);
                        }
                        byte[] items = new byte[x];
                        for (int i = 0; i < x; i++)
                        {
                            items[i] = list[i];
                        }
                        cb.DataSource = items;
                    }
                    // Preselects the current value. A value that is not a byte, such as "---",
                    // leaves the selection unset.
                    byte current;
                    // The preselection happens before the handler is attached, so it does not
                    // overwrite NewValue. Only the user's own choices reach
                    // cb_SelectedIndexChanged.
                    if (byte.TryParse(System.Convert.ToString(e.Value), out current))
                    {
                        cb.SelectedItem = current;
                    }
                    cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                    // Tag carries the edited row to cb_SelectedIndexChanged, which has only the
                    // combo box as sender. _TNModel also records the row for the rest of the form.
                    cb.Tag = e.RowObject;
                    _TNModel = (CVTreeNode)e.RowObject;
                    e.Control = cb;
                    return;
                }
                e.Cancel = true;
            }

            /// <summary>
            /// Commits each selection immediately, writing the chosen byte as a decimal string into
            /// the tagged row's NewValue. The value is stored before the edit finishes.
            /// </summary>
            private void cb_SelectedIndexChanged(object sender, EventArgs e)
            {
                ComboBox cb = (ComboBox)sender;
                ((CVTreeNode)cb.Tag).NewValue = System.Convert.ToString(cb.SelectedItem);
            }

            /// <summary>
            /// Repeats the read-only and column checks from the start handler, so cells that never
            /// received a combo box never reach the cast below.
            /// </summary>
            private void TLVDecoderCV_CellEditFinishing(object sender, CellEditEventArgs e)
            {
                CVTreeNode node = (CVTreeNode)e.RowObject;
                if (node.ReadWrite.CompareTo("ro") == 0)
                {
                    e.Cancel = true;
                    return;
                }
                string colname = "New value";
                if (delang)
                {
                    colname = "neuer Wert";
                }
                if (e.Column.Text != colname)
                {
                    e.Cancel = true;
                    return;
                }
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(cb_SelectedIndexChanged);
                ((ObjectListView)sender).RefreshItem(e.ListViewItem);
                // Cancelling stops ObjectListView from writing the editor's value into the model
                // itself. NewValue is already set, and RefreshItem has just recoloured the row
                // through FormatCell.
                e.Cancel = true;
            }

            /// <summary>
            /// Shows the context menu only while no vendor reply is awaited and no read/write
            /// sequence is active (WaitAction 0). Otherwise e.MenuStrip is left unset and no menu
            /// appears. All four items are hidden first, so visibility always reflects the clicked
            /// row.
            /// </summary>
            private void TLVDecoderCV_RightClickEvent(object sender, CellRightClickEventArgs e)
            {
                if (!decinfo.WaitForMSGVendor && WaitAction == 0 && e.Model != null && e.ListView != null)
                {
                    CMSDecoderCV.Items[0].Visible = false;
                    CMSDecoderCV.Items[1].Visible = false;
                    CMSDecoderCV.Items[2].Visible = false;
                    CMSDecoderCV.Items[3].Visible = false;
                    _TNModel = (CVTreeNode)e.Model;
                    // On a CV row, item 0 is offered unless the CV is "wo", and item 1 only for
                    // "rw", "h" or "wo". Rows that are not CV nodes get items 2 and 3 instead.
                    if (_TNModel.NodeName.CompareTo("CV") == 0)
                    {
                        CMSDecoderCV.Items[0].Visible = true;
                        if (_TNModel.ReadWrite.CompareTo("wo") == 0)
                        {
                            CMSDecoderCV.Items[0].Visible = false;
                        }
                        CMSDecoderCV.Items[1].Visible = false;
                        if (_TNModel.ReadWrite.CompareTo("rw") == 0 || _TNModel.ReadWrite.CompareTo("h") == 0 || _TNModel.ReadWrite.CompareTo("wo") == 0)
                        {
                            CMSDecoderCV.Items[1].Visible = true;
                        }
                        e.MenuStrip = CMSDecoderCV;
                        return;
                    }
                    CMSDecoderCV.Items[2].Visible = true;
                    CMSDecoderCV.Items[3].Visible = true;
                    e.MenuStrip = CMSDecoderCV;
                }
            }

            /// <summary>
            /// Every click first clears the CV input tab pages. A CV row then becomes _SelModel,
            /// its tooltip goes to the status bar, and unless it is "ro" the page matching its
            /// vtype is built. Clicking any other row clears _SelModel.
            /// </summary>
            private void TLVDecoderCV_CellClick(object sender, CellClickEventArgs e)
            {
                if (e.Model != null && e.ListView != null)
                {
                    TC_CVInput_RemovePages();
                    if (((CVTreeNode)e.Model).NodeName.CompareTo("CV") == 0)
                    {
                        ReverserCVActiv = false;
                        _SelModel = (CVTreeNode)e.Model;
                        TSSL_HelpText.Text = _SelModel.ToolTip;
                        if (_SelModel.ReadWrite.CompareTo("ro") != 0 && _SelModel != null)
                        {
                            if (_SelModel.vtype.CompareTo("Byte") == 0)
                            {
                                HandleByte(_SelModel, false);
                            }
                            if (_SelModel.vtype.CompareTo("Int") == 0)
                            {
                                HandleInt(_SelModel, false);
                            }
                            if (_SelModel.vtype.CompareTo("DccLongAddr") == 0)
                            {
                                HandleDccLongAddr(_SelModel, false);
                            }
                            if (_SelModel.vtype.CompareTo("Bit") == 0)
                            {
                                HandleBit(_SelModel, false);
                            }
                            if (_SelModel.vtype.CompareTo("Radio") == 0)
                            {
                                HandleBitRadiobutton(_SelModel, false);
                            }
                            if (_SelModel.vtype.CompareTo("GBM16TReverser") == 0)
                            {
                                HandleGBM16TReverser(_SelModel, false);
                            }
                            // This test matches by prefix, so every vtype beginning with
                            // "DCC_ADDR_RG" shares one handler. The other types need an exact
                            // match.
                            if (_SelModel.vtype.StartsWith("DCC_ADDR_RG"))
                            {
                                HandleDCC_ADDR_RG(_SelModel, false);
                            }
                        }
                    }
                    else
                    {
                        _SelModel = null;
                    }
                }
            }

            /// <summary>
            /// CV rows with a tooltip of "-" or "" get empty text. Rows that are not CV nodes leave
            /// e.Text as ObjectListView supplied it.
            /// </summary>
            private void TLVDecoderCV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
            {
                if (e.Model != null)
                {
                    CVTreeNode node = (CVTreeNode)e.Model;
                    if (node.NodeName.CompareTo("CV") == 0)
                    {
                        if (node.ToolTip.CompareTo("-") != 0 && node.ToolTip.Length > 0)
                        {
                            e.Text = node.ToolTip;
                            return;
                        }
                        e.Text = "";
                    }
                }
            }

            /// <summary>
            /// The properties below simply store and return the values the host sets. MenuImage and
            /// MenuName always return null.
            /// </summary>
            public BiDiBMsgHandler BiDiBmh
            {
                get
                {
                    return _BiDiBmh;
                }
                set
                {
                    _BiDiBmh = value;
                }
            }
            public Image MenuImage
            {
                get
                {
                    return null;
                }
            }
            public bool Running
            {
                // Running is true, if the plugIn is running and false, when it is deactivated.
                get
                {
                    return _Running;
                }
                set
                {
                    _Running = value;
                }
            }
            public byte DCCStatus
            {
                get
                {
                    return _DCCStatus;
                }
                set
                {
                    _DCCStatus = value;
                }
            }
            public byte BoosterStatus
            {
                get
                {
                    return _BoosterStatus;
                }
                set
                {
                    _BoosterStatus = value;
                }
            }
            public byte[] NodeAdr
            {
                get
                {
                    return _NodeAdr;
                }
                set
                {
                    _NodeAdr = value;
                }
            }
            public byte[] UID
            {
                get
                {
                    return _UID;
                }
                set
                {
                    _UID = value;
                }
            }
            public string HexUID
            {
                get
                {
                    return _HexUID;
                }
                set
                {
                    _HexUID = value;
                }
            }
            public string MenuName
            {
                get
                {
                    return null;  // must be implemented, but can be nothing
                }
            }
            public List<NodeFeature> NodeFeatureList
            {
                get
                {
                    return _NodeFeatureList;
                }
                set
                {
                    _NodeFeatureList = value;
                }
            }


            // Message list from testclient to plugIn or vice versa
            public event EventHandler<MsgListEventArgs> NewMessageList
            {
                add
                {
                    NewMsgListEvent = (EventHandler<MsgListEventArgs>)System.Delegate.Combine(NewMsgListEvent, value);
                }
                remove
                {
                    NewMsgListEvent = (EventHandler<MsgListEventArgs>)System.Delegate.Remove(NewMsgListEvent, value);
                }
            }
            public event EventHandler<MsgListEventArgs> NewMsgListEvent;

            /// <summary>
            /// With no subscribers the list is dropped silently; the null check prevents a
            /// NullReferenceException.
            /// </summary>
            protected virtual void OnNewMessageList(List<MessageParam> ml)
            {
                MsgListEventArgs e = new MsgListEventArgs();
                e.MessageList = ml;
                if (NewMsgListEvent != null)
                {
                    NewMsgListEvent(this, e);
                }
            }

            public void SendMessageList(List<MessageParam> ml)
            {
                OnNewMessageList(ml);
            }
            // End of message list


            // New Message from testclient to plugIn or vice versa
            public event EventHandler<MsgEventArgs> NewMessage
            {
                add
                {
                    NewMsgEvent = (EventHandler<MsgEventArgs>)System.Delegate.Combine(NewMsgEvent, value);
                }
                remove
                {
                    NewMsgEvent = (EventHandler<MsgEventArgs>)System.Delegate.Remove(NewMsgEvent, value);
                }
            }
            public event EventHandler<MsgEventArgs> NewMsgEvent;
            /// <summary>
            /// Packs address, message number, message name and parameter bytes into MsgEventArgs.
            /// Without subscribers nothing is sent.
            /// </summary>
            protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
            {
                MsgEventArgs e = new MsgEventArgs();
                e._newmessagestring = mname;
                e._newmessageparam = nm;  // nm = new message parameters
                e._MsgNum = MsgNum;
                e._adr = adr;
                if (NewMsgEvent != null)
                {
                    NewMsgEvent(this, e);
                }
            }

            public void OnRemoteNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
            {
                OnNewMessage(adr, MsgNum, mname, nm);

            }
            // End of Message
            

            // New Text-Message from testclient to plugIn or vice versa
            // Same as msg but a string
            public event EventHandler<TxtEventArgs> TxtMessage
            {
                add
                {
                    TxtMsgEvent = (EventHandler<TxtEventArgs>)System.Delegate.Combine(TxtMsgEvent, value);
                }
                remove
                {
                    TxtMsgEvent = (EventHandler<TxtEventArgs>)System.Delegate.Remove(TxtMsgEvent, value);
                }
            }
            public event EventHandler<TxtEventArgs> TxtMsgEvent;

            /// <summary>
            /// timestamp and bothlogs are passed through unchanged for the receiver to act on.
            /// </summary>
            protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
            {
                TxtEventArgs e = new TxtEventArgs();
                e._newmessage = nm;
                e._adr = adr;
                e._TimeStamp = timestamp;
                e._LogToFileAndTextbox = bothlogs;
                if (TxtMsgEvent != null)
                {
                    TxtMsgEvent(this, e);
                }
            }
            #region same -> should not been changed
            public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
            {
                OnTxtMessage(nm, adr, timestamp, bothlogs);
            }
            #endregion




           

            /// <summary>
            /// The order is: mark running, set up the list view, ask the DCC system for its current
            /// state with MSG_CS_SET_STATE carrying the query value, restore the last selected user
            /// device, apply interface properties, and only then show the form. The state reply
            /// arrives later through ForwardMessageToPlugIn.
            /// </summary>
            public void StartAddOn()
            {
                Running = true;

                InitListView();

                _Interfaces.DCCQuery = true;
                byte[] stat = new byte[1];
                stat[0] = System.Convert.ToByte(DCCState.BIDIB_CS_STATE_QUERY);
                OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", stat);
                ReReadUserDevices(true, null);

                SetInterfaceProperties(false);

                this.Show();

            }

            /// <summary>
            /// Reloads configuration and the user-device list, then selects a device. With
            /// LastDevice true, the name comes from the "SelectedDecoder" config value; otherwise
            /// it comes from newDevice. The outcome is passed to TSCB_USerDevice_Changed:
            /// measurment true with the device id when the name is found, or false with id 0 for
            /// "_NEW", a null newDevice or an unknown name.
            /// </summary>
            private void ReReadUserDevices(bool LastDevice, String newDevice)
            {
                bool measurment = false;
                int id = 0;
                ReadConfig();

                // The combo's events stay detached while the list is filled and SelectedValue is
                // set in code, so these changes do not trigger the selection handler. They are
                // reattached at the end.
                SetEvent_For_TSCB_UserDevice(false);
				 _UserDeviceHandler._CB_UserDevice = TSCB_UserDevice.ComboBox;
                _UserDeviceHandler.FillUserDeviceList(UserDataDir, DccDeviceFile, true);
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: ReReadUserDevices UserDataDir = '" + UserDataDir + "'\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%DecoderCVHandler: ReReadUserDevices LastDevice = '" + LastDevice + "'\n", _NodeAdr, true, true);
                };
                if (LastDevice)  // if only an new Item has been created
                {
                    // Get data from Device
                    string SelectedDecoder = cfh.GetConfigStringValue("SelectedDecoder", "_NEW");
                    if (SelectedDecoder != "_NEW")
                    {
                        _udi = _UserDeviceHandler.UserDeviceList.Find(Item => Item.Name == SelectedDecoder);    // identify User Device per Name
                        if (_udi != null)
                        {
                            TB_UserDeviceName.Text = _udi.Name;
                            TSCB_UserDevice.ComboBox.SelectedValue = _udi.id;
                            measurment = true;
                            id = _udi.id;
                        }
                    }
                    else
                    {
                        id = 0;
                        measurment = false;
                    }
                    TSCB_USerDevice_Changed(measurment, id);

                }
                else    // if CV-Settings have been updated 
                {
                    if (newDevice != null)
                    {
           
                        if (DebugLevel > 5)
                        {
                            OnRemoteTxtMessage("%%DecoderCVHandler: ReReadUserDevices newDevice \n", _NodeAdr, true, true);
                        };
                        _udi = _UserDeviceHandler.UserDeviceList.Find(Item => Item.Name == newDevice);    // identify User Device per Name
                  
							if (_udi != null)
							{
									TB_UserDeviceName.Text = _udi.Name;
									TSCB_UserDevice.ComboBox.SelectedValue = _udi.id;
									measurment = true;
									id = _udi.id;

							}
                    }
                    else
                    {
                        id = 0;
                        measurment = false;
                    }
                    TSCB_USerDevice_Changed(measurment, id);

                }
                SetEvent_For_TSCB_UserDevice(true);
            }

            /// <summary>
            /// When the host reports the node as lost, the form closes.
            /// </summary>
            public void NodeLost()
            {
 
                Close();

            }
            /// <summary>
            /// Compares msgnum with four message numbers looked up by name. Each one that matches
            /// receives nm and msgpos, and the handler reads its parameters starting at msgpos.
            /// Other message numbers are ignored apart from debug logging.
            /// </summary>
            public void ForwardMessageToPlugIn(byte[] nm, byte msgnum, int msgpos)
            {
                if (DebugLevel > 5)
                {
                    string s;
                    _BiDiBmh.GetMsgString(msgnum, out  s);
                    OnRemoteTxtMessage("%%INFO: Messagehandling at PlugIn '" + s + "'\n", _NodeAdr, true, true);
                };

                int num;

                num = _BiDiBmh.GetMessageNum("MSG_CS_POM_ACK");
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%ForwardMessageToPlugIn: Compare MSGNUM (" + System.Convert.ToString(msgnum) + ") to " + System.Convert.ToString(_BiDiBmh.GetMessageNum("MSG_CS_POM_ACK")) + ", pos: " + System.Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
                }
                if (msgnum == _BiDiBmh.GetMessageNum("MSG_CS_POM_ACK"))
                {
                    Handle_MSG_CS_POM_ACK(nm, msgpos);
                }

                num = _BiDiBmh.GetMessageNum("MSG_BM_CV");
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%ForwardMessageToPlugIn: Compare MSGNUM (" + System.Convert.ToString(msgnum) + ") to " + System.Convert.ToString(_BiDiBmh.GetMessageNum("MSG_BM_CV")) + ", pos: " + System.Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
                }
                if (msgnum == _BiDiBmh.GetMessageNum("MSG_BM_CV"))
                {
                    Handle_MSG_BM_CV(nm, msgpos);
                }

                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%ForwardMessageToPlugIn: Compare MSGNUM (" + System.Convert.ToString(msgnum) + ") to " + System.Convert.ToString(_BiDiBmh.GetMessageNum("MSG_CS_STATE")) + ", pos: " + System.Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
                }
                if (msgnum == _BiDiBmh.GetMessageNum("MSG_CS_STATE"))
                {
                    Handle_MSG_CS_STATE(nm, msgpos);
                }

                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%ForwardMessageToPlugIn: Compare MSGNUM (" + System.Convert.ToString(msgnum) + ") to " + System.Convert.ToString(_BiDiBmh.GetMessageNum("MSG_CS_PROG_STATE")) + ", pos: " + System.Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
                }
                if (msgnum == _BiDiBmh.GetMessageNum("MSG_CS_PROG_STATE"))
                {
                    Handle_MSG_CS_PROG_STATE(nm, msgpos);
                }

            }
         
            /// <summary>
            /// Only a command station (DSystem.id 1) handles this reply. Only state 128 is acted
            /// on, as the successful-read case; any other state changes nothing, and _TimeOut keeps
            /// running.
            /// </summary>
            private void Handle_MSG_CS_PROG_STATE(byte[] nm, int msgpos)
            {
                if (DebugLevel > 2)
                {
                    OnRemoteTxtMessage("%%INFO: Messagehandling in PlugIn 'MSG_CS_PROG_STATE', Value = 0x" + string.Format("{0:X2}", nm[msgpos]) + "\n", _NodeAdr, true, true);
                }
                if (_Interfaces.DSystem.id == 1)    // Cs
                {

                    CVTreeNode TN = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-", null, false);

                    byte state, sendid, cvnumlow, cvnumhigh, val;
                    int cvnum;

                    // Reply layout from msgpos: state, time, CV low, CV high, value (five bytes).
                    state = nm[msgpos++];
                    sendid = nm[msgpos++];
                    cvnumlow = nm[msgpos++];
                    cvnumhigh = nm[msgpos++];
                    val = nm[msgpos++];
                    // The wire CV number is zero-based and the tree uses one-based numbers.
                    // Example: low 7 and high 0 give CV 8; low 0 and high 1 give CV 257.
                    cvnum = cvnumhigh * 256 + cvnumlow + 1;
                    if (state == 128)
                    {
                        // successful reading of CVs from decoder
                        _TimeOut.Stop();
                        if (DebugLevel > 1)
                        {
                            OnRemoteTxtMessage("%%INFO: TreeData.Count: '" + CVXHandler.CVList.Count + "', searching for CV :" + System.Convert.ToString(cvnum) + "\n", _NodeAdr, true, true);
                        }
                        if (CVReadWriteDirect)
                        {
                            TB_CVValue.Text = System.Convert.ToString(val);
                        }

                        if (TN != null)
                        {
                            bool Found = false;

                            // SetCV stores the value in the tree. The "not found" note is logged
                            // only outside decoder-info gathering, because that sequence may read
                            // CVs that the decoder XML does not list.
                            Found = SetCV(System.Convert.ToString(cvnum), System.Convert.ToString(val), CVXHandler.TreeData, false);
                            if (!Found && !ReadInfoFromDecoder)
                            {
                                OnRemoteTxtMessage("%%INFO: CV " + System.Convert.ToString(cvnum) + " ( Value = " + System.Convert.ToString(val) + " ) not found in Decoder-XML (Handle_MSG_CS_PROG_STATE)\n", _NodeAdr, true, false);
                            }
                            else
                            {
                                if (DebugLevel > 1)
                                {
                                    OnRemoteTxtMessage("%%INFO: TreeData.Count: '" + CVXHandler.CVList.Count + "', Found CV :" + System.Convert.ToString(cvnum) + "\n", _NodeAdr, true, true);
                                }
                                if (WaitAction == 49 || WaitAction == 65)
                                {
                                    SetCVProgressBar();
                                }
                            }

                        }
                        // shows the answer as Handle_MSG_BM_CV does
                        TLVDecoderCV.RebuildAll(true);
                        OLV_CVList.BuildList();
                        WaitForMSGVendor = false;

                        // While decoder info is being gathered, CV 8 and CV 7 go to their own
                        // handlers, which start the next read themselves, and every other CV to
                        // ProceedRestOfInfo.
                        if (ReadInfoFromDecoder)
                        {
                            // Example: while info is gathered, a reply for CV 8 goes only to
                            // SearchVendor and returns. A reply for CV 20 goes to
                            // ProceedRestOfInfo and then still reaches the WaitAction checks
                            // below.
                            switch (cvnum)
                            {
                                case 8: SearchVendor(val);
                                    return;
                                case 7: SearchVersion(val);
                                    return;
                                default:
                                    ProceedRestOfInfo(val, cvnum);
                                    break;

                            }
                        }
                        // An active read (49) or write (65) sequence continues with its next
                        // sub-CV and keeps WaitAction set.
                        if (WaitAction == 49)   // ReadCV
                        {
                            SendReadNextSubCV();
                            return;
                        }
                        if (WaitAction == 65) // WriteCV
                        {
                            SendWriteNextSubCV();
                            return;
                        }
                        // With no sequence pending, WaitAction returns to 0, which lets the
                        // right-click menu appear again.
                        WaitAction = 0;
                    }

                }

            }

		}

}
