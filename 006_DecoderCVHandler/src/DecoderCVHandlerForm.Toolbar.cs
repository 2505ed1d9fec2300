/*
 * Handles the form's toolbar, menu and settings-tab events. It keeps user devices as Decoder
 * elements in the XML document _UserDeviceHandler.xd: save and delete edit that document, write it
 * to _UserDeviceFile, then call ReReadUserDevices to refresh the selection. Picking a digital
 * system goes through SetInterfaceProperties. For system id 1 this loads the stored node settings,
 * checks the node's firmware and sends state messages to the node. The settings tab lets the user
 * pick and store a programming-track node when none fits. The CV read and write commands clear
 * ReadInfoFromDecoder and CVReadWriteDirect, then start a single transfer or a list-driven one.
 * Whole-tree reads first ask to switch on a booster that is off.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ConfigHandler;

using BiDiBLib;

namespace DecoderCVHandler
{
    public partial class DecoderCVHandlerForm : Form
    {
        /// <summary>
        /// Copies the decoder picked in CB_Decoder, from vendor vi's DecoderList, into the current
        /// user device (_udi), into decinfo and into the info fields. If the selected id is not in
        /// that vendor's list, nothing changes, so the fields keep the previous decoder's data.
        /// </summary>
        private void SetDecoderInfos(VendorInfo vi)
        {
            int DValue = Convert.ToInt32(CB_Decoder.SelectedValue);
            DecoderInfo di = vi.DecoderList.Find(Item => Item.id == DValue);
            if (di != null)
            {
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: SetDecoderInfos _udi.DecoderName = '" + _udi.DecoderName + "'\n", _NodeAdr, true, true);
                    OnRemoteTxtMessage("%%DecoderCVHandler: SetDecoderInfos di.Name = '" + di.Name + "', DValue = " + DValue + "\n", _NodeAdr, true, true);
                }
                _udi.DecoderName = di.Name;
                decinfo = di;

                // Writes the id back into the combo, so the list shows the decoder that was just
                // applied.
                CB_Decoder.SelectedValue = di.id;

                TB_Version.Text = di.FileVersion;
                TB_Autor.Text = di.Author;
                TB_LastUpdate.Text = di.Lastchange;
                // The link list is cleared before the new link is added, so clicking the label
                // opens only this decoder's URL.
                LinkLabel.Link link = new LinkLabel.Link();
                link.LinkData = di.URL;
                LL_Url.Links.Clear();
                LL_Url.Links.Add(link);
                LL_Url.Text = di.URL;
                // A DecoderImage of "-" means the decoder has no picture; any other value is read
                // as a file path.
                if (di.DecoderImage == "-")
                {
                    PB_DecoderImage.Image = null;
                }
                else
                    PB_DecoderImage.Image = Image.FromFile(di.DecoderImage);
            }
        }

        /// <summary>
        /// Builds an XPath string literal for a device name, so names with quotes still work in the
        /// text() lookups used by save and delete. Without an apostrophe the name is put in single
        /// quotes. With an apostrophe but no double quote, it goes in double quotes: O'Brien
        /// becomes "O'Brien". With both, it is split at each apostrophe and joined by concat: a'b"c
        /// becomes concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Saves the user device picked in TSCB_UserDevice. The entry named exactly "_New" creates
        /// a new Decoder element; any other entry updates the element whose text equals that
        /// device's name. Vendor and decoder must both resolve from their combos, or nothing is
        /// saved. Either path ends by saving the XML file and rereading the device list.
        /// </summary>
        private void TSB_Save_Click(object sender, EventArgs e)
        {
            UserDeviceInfo udintemp;

            // The name is upper-cased before the compare, so every spelling of "_new" is rejected,
            // and the reserved entry can't be saved as a real device.
            if (String.Compare(TB_UserDeviceName.Text.ToUpper(), "_NEW") == 0)
            {
                System.Windows.Forms.MessageBox.Show("Name of device '_new', '_NEW', '_New' and so on, are not allowed.\nDevice has not been saved !!");
                return;
            }

            int nValue = Convert.ToInt32(TSCB_UserDevice.ComboBox.SelectedValue);
            if (DebugLevel > 5)
            {
                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click nValue = '" + nValue + "'\n", _NodeAdr, true, true);
            }

            // _udi is replaced here by the selected entry, so the fields below read Filename and
            // LocoImage from the device picked in the toolbar.
            _udi = _UserDeviceHandler.UserDeviceList.Find(item => item.id == nValue);

            if (_udi != null)
            {
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click udi.name = '" + _udi.Name + "'\n", _NodeAdr, true, true);
                }
                nValue = Convert.ToInt32(CB_Vendor.SelectedValue);
                VendorInfo vi = _DecoderHandler.VendorList_local.Find(item => item.id == nValue);
                if (vi != null)
                {
                    if (DebugLevel > 5)
                    {
                        OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click vi.name = '" + vi.Name + "'\n", _NodeAdr, true, true);
                    }

                    nValue = Convert.ToInt32(CB_Decoder.SelectedValue);
                    DecoderInfo di = vi.DecoderList.Find(Item => Item.id == nValue);
                    if (di != null)
                    {
                        if (DebugLevel > 5)
                        {
                            OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click di.name = '" + di.Name + "'\n", _NodeAdr, true, true);
                        }
                        XmlNode xn;
                        // Only the exact spelling "_New" picks the create path. The check at the
                        // top stops the typed name from being any spelling of "_new", so the new
                        // device always gets a name different from this entry.
                        if (_udi.Name == "_New")
                        {
                            if (DebugLevel > 5)
                            {
                                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (new) udi_name = '" + _udi.Name + "'\n", _NodeAdr, true, true);
                            }
                            // udintemp collects the new device's values. Only its Name is used
                            // afterwards, to reselect the device after the reread.
                            udintemp = new UserDeviceInfo();
                            XmlElement xe = _UserDeviceHandler.xd.CreateElement("Decoder");
                            xe.InnerText = TB_UserDeviceName.Text;
                            udintemp.Name = TB_UserDeviceName.Text;
                            // The new element is attached under the root /UserDevice element,
                            // after any devices already there.
                            xn = _UserDeviceHandler.xd.SelectSingleNode("/UserDevice");

                            XmlAttribute xa1 = _UserDeviceHandler.xd.CreateAttribute("PomAddress");
                            // An empty address field stores "0" as the PomAddress.
                            if (TB_POMAdress.Text.Length > 0)
                                xa1.Value = TB_POMAdress.Text;
                            else
                                xa1.Value = "0";
                            xe.Attributes.Append(xa1);

                            udintemp.POMAdr = xa1.Value;

                            XmlAttribute xa7 = _UserDeviceHandler.xd.CreateAttribute("DID");
                            if (TB_POMAdress.Text.Length > 0)
                                xa7.Value = TB_DID.Text;
                            else
                                xa7.Value = "00 00000000";
                            xe.Attributes.Append(xa7);

                            udintemp.DIDstr = xa7.Value;

                            XmlAttribute xa2 = _UserDeviceHandler.xd.CreateAttribute("Filename");
                            xa2.Value = _udi.Filename;
                            xe.Attributes.Append(xa2);

                            udintemp.Filename = _udi.Filename;

                            XmlAttribute xa3 = _UserDeviceHandler.xd.CreateAttribute("Speedsteps");
                            xa3.Value = Convert.ToString(CB_SpeedSteps.SelectedItem);


                            if (DebugLevel > 5)
                            {
                                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (new) CB_SpeedSteps.SelectedText = '" + CB_SpeedSteps.SelectedItem + "'\n", _NodeAdr, true, true);
                            }

                            // The speed step count is also written into _udi, so the "_New" entry
                            // takes the chosen value until the list is reread.
                            _udi.SpeedSteps = Convert.ToInt32(CB_SpeedSteps.SelectedItem);
                            xe.Attributes.Append(xa3);
                            udintemp.SpeedSteps = _udi.SpeedSteps;

                            XmlAttribute xa5 = _UserDeviceHandler.xd.CreateAttribute("DecoderType");
                            if (RB_Loco.Checked)
                            {
                                xa5.Value = "Loco";
                            }
                            else
                            {
                                xa5.Value = "Function";
                            }
                            xe.Attributes.Append(xa5);
                            // The decoder type is written only to the XML. udintemp has no field
                            // for it here.
                            udintemp.VendorID = vi.id.ToString();

                            XmlAttribute xa11 = _UserDeviceHandler.xd.CreateAttribute("VendorID");
                            xa11.Value = vi.id.ToString();
                            xe.Attributes.Append(xa11);
                            udintemp.VendorID = vi.id.ToString();

                            XmlAttribute xa6 = _UserDeviceHandler.xd.CreateAttribute("DecoderName");
                            xa6.Value = di.Name;
                            xe.Attributes.Append(xa6);
                            udintemp.DecoderName = di.Name;

                            xn.AppendChild(xe);
                            // The new element is found again by its text, which is the device
                            // name, so Info and Data go under the first Decoder with that name.
                            xn = _UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[text()=" + XPathLiteral(TB_UserDeviceName.Text) + "]");

                            if (xn != null)
                            {

                                // Info holds the model and firmware version shown in the
                                // decoder-info fields. Data holds the vehicle's own details and
                                // its image path.
                                XmlNode xa = _UserDeviceHandler.xd.CreateNode(XmlNodeType.Element, "Info", null);

                                XmlAttribute xa12 = _UserDeviceHandler.xd.CreateAttribute("Model");
                                xa12.Value = TB_DecoderInfo.Text;
                                xa.Attributes.Append(xa12);

                                XmlAttribute xa13 = _UserDeviceHandler.xd.CreateAttribute("Version");
                                xa13.Value = TB_FWVersionInfo.Text;
                                xa.Attributes.Append(xa13);

                                xn.AppendChild(xa);

                                xa = _UserDeviceHandler.xd.CreateNode(XmlNodeType.Element, "Data", null);

                                XmlAttribute xa21 = _UserDeviceHandler.xd.CreateAttribute("Image");
                                xa21.Value = _udi.LocoImage;
                                xa.Attributes.Append(xa21);

                                XmlAttribute xa8 = _UserDeviceHandler.xd.CreateAttribute("Manufacturer");
                                xa8.Value = TB_LocoManufacturer.Text;
                                _udi.LocoManufacturer = TB_LocoManufacturer.Text;
                                xa.Attributes.Append(xa8);

                                XmlAttribute xa9 = _UserDeviceHandler.xd.CreateAttribute("ArtNo");
                                xa9.Value = TB_LocoArtNo.Text;
                                _udi.LocoArtNr = TB_LocoArtNo.Text;
                                xa.Attributes.Append(xa9);

                                XmlAttribute xa10 = _UserDeviceHandler.xd.CreateAttribute("Comment");
                                xa10.Value = TB_Loco_Comment.Text;
                                _udi.LocoComment = TB_Loco_Comment.Text;
                                xa.Attributes.Append(xa10);

                                XmlAttribute xa16 = _UserDeviceHandler.xd.CreateAttribute("Price");
                                xa16.Value = TB_Loco_Price.Text;
                                _udi.LocoPrice = TB_Loco_Price.Text;
                                xa.Attributes.Append(xa16);

                                XmlAttribute xa17 = _UserDeviceHandler.xd.CreateAttribute("Owner");
                                xa17.Value = TB_Loco_Owner.Text;
                                _udi.LocoOwner = TB_Loco_Owner.Text;
                                xa.Attributes.Append(xa17);

                                XmlAttribute xa18 = _UserDeviceHandler.xd.CreateAttribute("Epoch");
                                xa18.Value = TB_Loco_Epoch.Text;
                                _udi.LocoEpoch = TB_Loco_Epoch.Text;
                                xa.Attributes.Append(xa18);

                                XmlAttribute xa19 = _UserDeviceHandler.xd.CreateAttribute("BoughtDate");
                                // The purchase date is stored as yyyy-MM-dd text in the XML and as
                                // a DateTime in _udi.
                                xa19.Value = DTP_Loco_bought.Value.ToString("yyyy-MM-dd");
                                _udi.LocoBoughtDate = DTP_Loco_bought.Value;
                                xa.Attributes.Append(xa19);

                                xn.AppendChild(xa);
                            }

                            // The create path saves and rereads at once and returns without a
                            // confirmation message, unlike the update path below.
                            _UserDeviceHandler.xd.Save(_UserDeviceHandler._UserDeviceFile);
                            ReReadUserDevices(false, udintemp.Name);
                            return;
                        }

                        if (DebugLevel > 5)
                        {
                            OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) ----------------------------------------------\n", _NodeAdr, true, true);
                            OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) udi_name = '" + _udi.Name + "'\n", _NodeAdr, true, true);
                            OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) udi_name = /UserDevice/Decoder[text()='" + _udi.Name + "']\n", _NodeAdr, true, true);
                        }

                        //  Update
                        xn = _UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[text()=" + XPathLiteral(_udi.Name) + "]");

                        if (xn != null)
                        {
                            if (DebugLevel > 5)
                            {
                                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) xn.name = '" + xn.Name + "'\n", _NodeAdr, true, true);
                            }
                            // The element's text is the device's name and its lookup key, so a
                            // rename happens just by replacing the text.
                            xn.InnerText = TB_UserDeviceName.Text;
                            // These attributes must already exist on the element, because the
                            // indexer gives null for a missing attribute. Only DID is added below
                            // when it is missing.
                            xn.Attributes["Filename"].Value = _udi.Filename;
                            xn.Attributes["VendorID"].Value = vi.id.ToString();
                            xn.Attributes["DecoderName"].Value = di.Name;
                            xn.Attributes["Speedsteps"].Value = Convert.ToString(CB_SpeedSteps.SelectedItem); ;

                            if (DebugLevel > 5)
                            {
                                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) CB_SpeedSteps.SelectedText= '" + CB_SpeedSteps.SelectedItem + "'\n", _NodeAdr, true, true);
                            }
                            if (RB_Loco.Checked)
                            {
                                xn.Attributes["DecoderType"].Value = "Loco";
                            }
                            else
                            {
                                xn.Attributes["DecoderType"].Value = "Function";
                            }
                            if (TB_POMAdress.Text.Length > 0)
                                xn.Attributes["PomAddress"].Value = TB_POMAdress.Text;
                            else
                                xn.Attributes["PomAddress"].Value = "3";

                            // Elements saved without a DID attribute get one here before it is
                            // written.
                            if (xn.Attributes["DID"] == null)
                            {
                                XmlAttribute xa7 = _UserDeviceHandler.xd.CreateAttribute("DID");
                                xn.Attributes.Append(xa7);
                            }
                            if (TB_POMAdress.Text.Length > 0)
                                xn.Attributes["DID"].Value = TB_DID.Text;
                            else
                                xn.Attributes["DID"].Value = "00 00000000";


                            // If Data is missing, it is built in full from the fields. If it
                            // exists, only its Image attribute is refreshed here.
                            XmlNode xndata = xn.SelectSingleNode("Data");

                            if (xndata == null)
                            {
                                XmlElement xa = _UserDeviceHandler.xd.CreateElement("Data");

                                XmlAttribute xa4 = _UserDeviceHandler.xd.CreateAttribute("Image");
                                xa4.Value = _udi.LocoImage;
                                xa.Attributes.Append(xa4);

                                XmlAttribute xa8 = _UserDeviceHandler.xd.CreateAttribute("Manufacturer");
                                xa8.Value = TB_LocoManufacturer.Text;
                                _udi.LocoManufacturer = TB_LocoManufacturer.Text;
                                xa.Attributes.Append(xa8);

                                XmlAttribute xa9 = _UserDeviceHandler.xd.CreateAttribute("ArtNo");
                                xa9.Value = TB_LocoArtNo.Text;
                                _udi.LocoArtNr = TB_LocoArtNo.Text;
                                xa.Attributes.Append(xa9);

                                XmlAttribute xa10 = _UserDeviceHandler.xd.CreateAttribute("Comment");
                                xa10.Value = TB_Loco_Comment.Text;
                                _udi.LocoComment = TB_Loco_Comment.Text;
                                xa.Attributes.Append(xa10);

                                XmlAttribute xa16 = _UserDeviceHandler.xd.CreateAttribute("Price");
                                xa16.Value = TB_Loco_Price.Text;
                                _udi.LocoPrice = TB_Loco_Price.Text;
                                xa.Attributes.Append(xa16);

                                XmlAttribute xa17 = _UserDeviceHandler.xd.CreateAttribute("Owner");
                                xa17.Value = TB_Loco_Owner.Text;
                                _udi.LocoOwner = TB_Loco_Owner.Text;
                                xa.Attributes.Append(xa17);

                                XmlAttribute xa18 = _UserDeviceHandler.xd.CreateAttribute("Epoch");
                                xa18.Value = TB_Loco_Epoch.Text;
                                _udi.LocoEpoch = TB_Loco_Epoch.Text;
                                xa.Attributes.Append(xa18);

                                XmlAttribute xa19 = _UserDeviceHandler.xd.CreateAttribute("BoughtDate");
                                xa19.Value = DTP_Loco_bought.Value.ToString("yyyy-MM-dd");
                                _udi.LocoBoughtDate = DTP_Loco_bought.Value;
                                xa.Attributes.Append(xa19);

                                xn.AppendChild(xa);
                            }
                            else
                            {
                                xndata.Attributes["Image"].Value = _udi.LocoImage;
                            }

                            // Info is handled the same way. It is created when missing; otherwise
                            // its Model and Version are overwritten from the fields.
                            xndata = xn.SelectSingleNode("Info");

                            if (xndata == null)
                            {
                                XmlElement xa = _UserDeviceHandler.xd.CreateElement("Info");

                                XmlAttribute xa12 = _UserDeviceHandler.xd.CreateAttribute("Model");
                                xa12.Value = TB_DecoderInfo.Text;
                                xa.Attributes.Append(xa12);

                                XmlAttribute xa13 = _UserDeviceHandler.xd.CreateAttribute("Version");
                                xa13.Value = TB_FWVersionInfo.Text;
                                xa.Attributes.Append(xa13);

                                xn.AppendChild(xa);
                            }
                            else
                            {
                                xndata.Attributes["Model"].Value = TB_DecoderInfo.Text;
                                xndata.Attributes["Version"].Value = TB_FWVersionInfo.Text; ;
                            }
                            _UserDeviceHandler.xd.Save(_UserDeviceHandler._UserDeviceFile);
                            // Rereads with the name just typed, so a renamed device stays
                            // selected.
                            ReReadUserDevices(false, TB_UserDeviceName.Text);
                            string msg = "All data are saved.";
                            if (delang)
                                msg = "Daten wurden gespeichert.";
                            System.Windows.Forms.MessageBox.Show(msg);
                            // Also sends the text "ReReadUserDevices" through the remote text
                            // channel.
                            OnRemoteTxtMessage("ReReadUserDevices", _NodeAdr, true, true);
                        }
                    }
                }
            }
        }

        private void TSB_Read_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the device picked in TSCB_UserDevice after a Yes/No prompt. The Decoder element
        /// is found by its text, which is the device name. An entry without a matching element, or
        /// a No answer, leaves the file unchanged.
        /// </summary>
        private void TSB_DeleteUserDevice_Click(object sender, EventArgs e)
        {

            int nValue = Convert.ToInt32(TSCB_UserDevice.ComboBox.SelectedValue);
            if (DebugLevel > 5)
            {
                OnRemoteTxtMessage("%%DecoderCVHandler: TSB_DeleteUserDevice_Click nValue = '" + nValue + "'\n", _NodeAdr, true, true);
            }

            UserDeviceInfo udi = _UserDeviceHandler.UserDeviceList.Find(item => item.id == nValue);

            if (udi != null)
            {
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: TSB_DeleteUserDevice_Click udi_name = '" + udi.Name + "'\n", _NodeAdr, true, true);
                }

                //  Delete
                if (DebugLevel > 5)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: TSB_DeleteUserDevice_Click udi_name = /UserDevice/Decoder[Text()='" + udi.Name + "']\n", _NodeAdr, true, true);
                }
                XmlNode xn = _UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[text()=" + XPathLiteral(udi.Name) + "]");

                if (xn != null)
                {
                    if (DebugLevel > 5)
                    {
                        OnRemoteTxtMessage("%%DecoderCVHandler: TSB_Save_Click (update) xn.name = '" + xn.Name + "'\n", _NodeAdr, true, true);
                    }
                    string msg = "Do you realy want delete this Devices: '" + udi.Name + "' ?";
                    string title = "Question";
                    if (delang)
                    {
                        msg = "Wollen Sie '" + udi.Name + "' wirklich löschen?";
                        title = "Frage";
                    }
                    DialogResult dr = System.Windows.Forms.MessageBox.Show(msg, title, MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The element is removed from its parent and the whole document is saved.
                        // ReReadUserDevices gets null because the deleted name can't be
                        // reselected.
                        xn.ParentNode.RemoveChild(xn);
                        _UserDeviceHandler.xd.Save(_UserDeviceHandler._UserDeviceFile);
                        ReReadUserDevices(false, null);
                    }
                }
            }
        }

        private void BUT_SaveBiDiBTrack_Settings_Click(object sender, EventArgs e)
        {
            // The settings tab is shown only while a node is being chosen, so it is removed on
            // both save and cancel. Another page is selected first: Mono fails on removing the
            // selected page while its button has the focus.
            TC_CVInput.SelectedIndex = 0;
            TC_CVInput.TabPages.Remove(TP_BiDiBTrack_Settings);
            // The combo's value is the id that InitCB_BiDiBTrack_Node gave each node, not its
            // place in the sorted list. The id leads to a BiDiBPTNode, and its HexUID leads to the
            // live node.
            int nValue = Convert.ToInt32(CB_BiDiBTrack_Node.SelectedValue);
            BiDiBPTNode bpt = ProgTrackNodeList.Find(item => item.id == nValue);
            if (bpt != null)
            {
                _Interfaces.DSystem.BNode = _BiDiBSimpleNodeList.Find(Item => Item.HexUID == bpt.HexUID);
                if (_Interfaces.DSystem.BNode != null)
                {
                    // The chosen node goes into the InterfaceXML document first; that document is
                    // then written to _InterfaceXMLFile. If no live node has the HexUID, neither
                    // the settings nor the label change.
                    _Interfaces.SaveInterfaceSettings(_Interfaces.InterfaceXML,_Interfaces.DSystem);
                    TSL_DSSettings.Text = _Interfaces.DSystem.BNode.VPID + " ( " + _Interfaces.DSystem.BNode.FreeName + " ) ";
                    _Interfaces.InterfaceXML.Save(_Interfaces._InterfaceXMLFile);
                }
            }
        }

        /// <summary>
        /// Closes the settings tab without storing anything. As on save, index 0 is selected before
        /// the page is removed.
        /// </summary>
        private void BUT_CancelBiDiBTrack_Settings_Click(object sender, EventArgs e)
        {
            TC_CVInput.SelectedIndex = 0;
            TC_CVInput.TabPages.Remove(TP_BiDiBTrack_Settings);
        }

        /// <summary>
        /// Opens the node settings tab, filled with fresh node choices, when the current system
        /// after SetCurrentDSystem has id 1. For any other id the button does nothing.
        /// </summary>
        private void TSB_ChangeDigitalSystem_Click(object sender, EventArgs e)
        {

            _Interfaces.SetCurrentDSystem(9999);
            switch (_Interfaces.DSystem.id)
            {
                case 1:
                    TC_CVInput.TabPages.Add(TP_BiDiBTrack_Settings);
                    TC_CVInput.SelectedTab = TP_BiDiBTrack_Settings;
                    InitCB_BiDiBTrack_Node();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds ProgTrackNodeList from the known BiDiB nodes, keeping only those whose ClassID1
        /// has bit 0x08 set. Ids are given in list order before sorting, so after the sort by
        /// ShowString they no longer match combo positions. The combo's ValueMember is id, and
        /// BUT_SaveBiDiBTrack_Settings_Click looks nodes up by that id. If _BiDiBSimpleNodeList is
        /// null, the list stays empty and only a message is shown.
        /// </summary>
        private void InitCB_BiDiBTrack_Node()
        {
            List<BiDiBPTNode> ProgTrackNodeList1 = new List<BiDiBPTNode>();
            ProgTrackNodeList1.Clear();

            ProgTrackNodeList.Clear();
            int nr = 0;
            if (_BiDiBSimpleNodeList != null)
            {
                foreach (BiDiBSimpleNode bsn in _BiDiBSimpleNodeList)
                {
                    if ((bsn.ClassID1 & 0x08) == 0x08)
                    {
                        BiDiBPTNode bpt = new BiDiBPTNode();
                        bpt.id = nr++;
                        bpt.Name = bsn.VPID;
                        bpt.HexUID = bsn.HexUID;
                        // ShowString joins the node's VPID and FreeName, so two nodes of the same
                        // type can be told apart.
                        bpt.ShowString = bsn.VPID + " (" + bsn.FreeName + ")";
                        ProgTrackNodeList1.Add(bpt);
                    }
                }

                ProgTrackNodeList = ProgTrackNodeList1.OrderBy(item => item.ShowString).ToList();

                CB_BiDiBTrack_Node.DataSource = new BindingSource(ProgTrackNodeList, null);
                CB_BiDiBTrack_Node.DisplayMember = "ShowString";
                CB_BiDiBTrack_Node.ValueMember = "id";
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Info: No list of BiDiB-Nodes found.");
            }
        }

        /// <summary>
        /// Switches to the system picked in the toolbar combo. When leaving system id 1 for another
        /// system, the stored DCCStatus byte is sent to the old system's address with
        /// MSG_CS_SET_STATE. The address field and the change-system button are disabled first;
        /// SetInterfaceProperties then enables them again as the new system needs. TimeOutInit runs
        /// last.
        /// </summary>
        private void TSBC_DigitalSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            DigitalSystem OldDS = _Interfaces.DSystem;
            string DS = _Interfaces.SetCurrentDSystem(9999);
            if ((OldDS.id != _Interfaces.DSystem.id) && (OldDS.id == 1))
            {
                byte[] dta = new byte[1];
                dta[0] = _Interfaces.DCCStatus;
                OnNewMessage(OldDS.adr, 98, "MSG_CS_SET_STATE", dta);
            }

            if (DebugLevel > 5)
            {
                OnRemoteTxtMessage("%%DecoderCVHandler: TSBC_DigitalSystem_SelectedIndexChanged DigitalSystem = '" + DS + "'\n", _NodeAdr, true, true);
            }
            TB_POMAdress.Enabled = false;
            TSB_ChangeDigitalSystem.Enabled = false;
            SetInterfaceProperties(false);
            TimeOutInit();

        }

        /// <summary>
        /// Sets up the form for the current digital system. A call with fromStart true does
        /// nothing. Id 0 frees the address field and clears the status label. Id 1 runs the
        /// programming-track setup, and if any step fails it falls back to id 0. Other ids leave
        /// the controls as the caller set them.
        /// </summary>
        private void SetInterfaceProperties(bool fromStart)
        {
            bool Hit = true;
            if (!fromStart)
            {
                switch (_Interfaces.DSystem.id)
                {
                    case 0:     //no interface
                        TB_POMAdress.Enabled = true;
                        TSL_DSSettings.Text = "";
                        TSB_ChangeDigitalSystem.Enabled = false;
                        break;
                    case 1:     //Programming-Track
                        // The warning dialog is shown only while ShowProgModeWarning is 0. A
                        // ResultOK of 0 cancels the switch. ReadConfig runs after the dialog,
                        // whatever the answer.
                        if (ShowProgModeWarning == 0)
                        {
                            ProgTrackWarning ptw = new ProgTrackWarning();
                            ptw.ShowDialog();
                            if (ptw.ResultOK == 0)
                                Hit = false;
                            //Update Config !!
                            ReadConfig();
                        }
                        if (Hit)
                        {
                            //Read Config from file !!
                            string str =_Interfaces.ReadInterfaceSettings(_Interfaces.InterfaceXML, _Interfaces.DSystem.id, _BiDiBSimpleNodeList);
                            // "OK" means the stored settings named a node. On any other result the
                            // system stays at id 1 with status StatusNull and the label asks for a
                            // node, which the change-system button enabled below can then set.
                            if (str == "OK")
                            {
                                // Only nodes whose VPID contains this text must have firmware
                                // 2.1.4 or newer. All other nodes pass.
                                if (_Interfaces.DSystem.BNode.VPID.IndexOf("V 0D P 6800") >= 0)
                                {
                                    Hit = CheckForFWVersion(_Interfaces.DSystem.BNode, 2, 1, 4);
                                }

                                if (Hit)
                                {
                                    TSL_DSSettings.Text = _Interfaces.DSystem.BNode.VPID + " ( " + _Interfaces.DSystem.BNode.FreeName + " ) ";
                                    _Interfaces.DSystem.Status = Convert.ToByte(DSStatus.BiDiBTrackProgOff);

                                    // DCCQuery is set before the query is sent. A state query goes
                                    // out first, then the request for the programming state, both
                                    // to the system's address.
                                    _Interfaces.DCCQuery = true;

                                    byte[] dta = new byte[1];
                                    dta[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_QUERY);
                                    OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", dta);
                                    dta[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_PROG);
                                    OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", dta);
                                }
                                else
                                    ShowFWWarning();
                            }
                            else
                            {
                                TSL_DSSettings.Text = "BiDiBNode not defined";
                                _Interfaces.DSystem.Status = Convert.ToByte(DSStatus.StatusNull);
                            }
                            TSB_ChangeDigitalSystem.Enabled = true;
                            // reading and writing ask for the address on this track too
                            TB_POMAdress.Enabled = true;
                        }
                        // Reached when the dialog was declined or the firmware was too old; in the
                        // second case the warning has already been shown. The switch is undone by
                        // selecting system 0 again.
                        if (!Hit)
                        {
                            _Interfaces.SetCurrentDSystem(0);
                            TB_POMAdress.Enabled = true;
                            TSL_DSSettings.Text = "";
                            TSB_ChangeDigitalSystem.Enabled = false;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Compares the node's firmware sw1.sw2.sw3 with a minimum, part by part, from most to
        /// least significant; the first part that differs decides. Against 2.1.4: 2.0.9 fails at
        /// sw2 (0 &lt; 1), 2.1.4 passes, and 3.0.0 passes at sw1.
        /// </summary>
        private bool CheckForFWVersion(BiDiBSimpleNode bsn, byte min_sw1, byte min_sw2, byte min_sw3)
        {
            if (bsn.sw1 < min_sw1)
                return false;
            if (bsn.sw1 > min_sw1)
                return true;
            if (bsn.sw2 < min_sw2)
                return false;
            if (bsn.sw2 > min_sw2)
                return true;
            if (bsn.sw3 < min_sw3)
                return false;
            if (bsn.sw3 >= min_sw3)
                return true;
            return false;
        }
        private void ShowFWWarning()
        {
            string msg = "The Firmware version on this GBMBoost Master does not support 'Programming on Track'\n" +
                         "Please update to the current version.";
            if (delang)
                msg = "Die Firmware-Version des GBMBoost Master unterstüzt kein 'Programming on Track'\n" +
                         "Bitte spielen Sie die aktuelle Firmware ein.";
            MessageBox.Show(msg, "Firmware", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Reads the CV of the current model node. It only runs when no vendor message is awaited
        /// and a POM address has been entered. WaitAction 1 marks a single read.
        /// </summary>
        private void readCVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadInfoFromDecoder = false;
            CVReadWriteDirect = false;

            if ((!WaitForMSGVendor) && (TB_POMAdress.Text.Length > 0))
            {
                WaitAction = 1;
                SendReadCV(_TNModel);
            }
        }

        /// <summary>
        /// Reads every child of the current model node. If _BoosterStatus is below 128, the user is
        /// asked to switch the booster on. A Yes sends MSG_BOOST_ON and the GO state and starts
        /// _WaitOfBoosterStatus instead of reading here. A No reads nothing.
        /// </summary>
        private void readCVsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadInfoFromDecoder = false;
            CVReadWriteDirect = false;
            ReadTree = _TNModel.Children;
            if (_BoosterStatus < 128)
            {
                string msg = "Booster is off. Do you want to switch it on?";
                if (delang)
                    msg = "Der Booster is abgeschaltet. Soll er eingeschaltet werden?";
                DialogResult dr = System.Windows.Forms.MessageBox.Show(msg, "Booster status = " + Convert.ToString(_BoosterStatus), MessageBoxButtons.YesNo);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    byte[] dta = new byte[1];
                    dta[0] = 0x01;
                    OnNewMessage(_Interfaces.DSystem.adr, 49, "MSG_BOOST_ON", dta);
                    dta[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_GO);
                    OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", dta);
                    _WaitOfBoosterStatus.Start();
                }
            }
            else
            {
                StartReading();
            }
        }

        /// <summary>
        /// Writes the current model node's CV, on the same conditions as the single read.
        /// WaitAction 2 marks a single write.
        /// </summary>
        private void writeCVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadInfoFromDecoder = false;
            CVReadWriteDirect = false;
            if ((!WaitForMSGVendor) && (TB_POMAdress.Text.Length > 0))
            {
                WaitAction = 2;
                SendWriteCV(_TNModel);
            }
        }

        /// <summary>
        /// Writes all CVs below the current model node as a chain. WaitAction 65 marks the chained
        /// write.
        /// </summary>
        private void writeCVsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadInfoFromDecoder = false;
            CVReadWriteDirect = false;
            if ((!WaitForMSGVendor) && (TB_POMAdress.Text.Length > 0))
            {
                WaitAction = 65;

                // The message lists, the counter and the list index are reset, so entries from an
                // earlier run are not sent again.
                BiDiBMsgList.Clear();
                BiDiBMsgPOMReadList.Clear();
                BiDiBMsgCount = 0;
                CVListTempIndex = 0;
                CVListTemp.Clear();

                // InitListSubCV fills CVListTemp with the CV entries to write and returns an
                // overall node count. That count is logged next to the list length at debug level
                // 2 and above.
                int nr = InitListSubCV(_TNModel.Children, CVListTemp, true, 0);
                if (DebugLevel > 1)
                {
                    OnRemoteTxtMessage("%%DecoderCVHandler: InitListSubCV - final Count of nodes in NewList: '" + CVListTemp.Count + "', Overall = " + nr + "\n", _NodeAdr, true, true);
                }
                InitCVProgressBar();

                // Sends the first entry of CVListTemp, starting at CVListTempIndex 0, after the
                // progress bar has been set up for the list.
                SendWriteNextSubCV();
            }

        }
        private void TSB_ReadAllCV_Click(object sender, EventArgs e)
        {
            ReadInfoFromDecoder = false;
            CVReadWriteDirect = false;
            // This reads the whole CV tree, unlike readCVs above, which reads only the children
            // of the current model node; also after the booster is switched on below.
            ReadTree = CVXHandler.TreeData;
            if (_BoosterStatus < 128)
            {
                string msg = "Booster is off. Do you want to switch it on?";
                if (delang)
                    msg = "Der Booster is abgeschaltet. Soll er eingeschaltet werden?";
                DialogResult dr = System.Windows.Forms.MessageBox.Show(msg, "Booster status = " + Convert.ToString(_BoosterStatus), MessageBoxButtons.YesNo);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    byte[] dta = new byte[1];
                    dta[0] = 0x01;
                    OnNewMessage(_Interfaces.DSystem.adr, 49, "MSG_BOOST_ON", dta);
                    dta[0] = Convert.ToByte(DCCState.BIDIB_CS_STATE_GO);
                    OnNewMessage(_Interfaces.DSystem.adr, 98, "MSG_CS_SET_STATE", dta);
                    _WaitOfBoosterStatus.Start();
                }
            }
            else
            {
                StartReading();
            }
        }

        /// <summary>
        /// Wires the booster-status timer used by the read commands. It ticks every 300 ms and
        /// stays stopped until a read switches the booster on. Each call adds another Tick handler,
        /// so this must run only once.
        /// </summary>
        private void TimeWaitOfBoosterStatusInit()
        {
            this._WaitOfBoosterStatus.Tick += new System.EventHandler(WaitOfBoosterStatusEvent);
            this._WaitOfBoosterStatus.Interval = 300;
            this._WaitOfBoosterStatus.Stop();
        }

    }
}
