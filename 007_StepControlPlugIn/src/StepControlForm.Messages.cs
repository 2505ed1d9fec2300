/*
 * Handles messages the host forwards from the node. Vendor replies and acks drive the CV read,
 * write and position-read sequences started in StepControlForm.cs. Accessory state reports update
 * the active aspect and the drawn bridge, and occupancy messages recolour the four occupancy icons
 * and list the addresses reported for a port. Each vendor reply is written into the shared
 * settings model and then calls ReadAllCV, WriteAllCV or ReadCurrentPositionFromCV again, so
 * requests and replies alternate until a sequence ends. The branch that runs is chosen by the
 * shared WaitAction field together with the ReadAllIsActiv and WriteAllIsActiv flags of the model.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using BiDiBLib;


namespace StepControlPlugIn
{
    public partial class StepControlForm : Form
    {
        /// <summary>
        /// Entry point for a node message; msgpos is the index of the first payload byte in nm, and
        /// every handler reads from there. The name lookup and its log line run for every message,
        /// whatever DebugLevel is. The message number constants are distinct, so at most one
        /// handler below runs.
        /// </summary>
        public void ForwardMessageToPlugIn(byte[] nm, byte msgnum, int msgpos)
        {
            string MsgName;
            _BiDiBmh.GetMsgString(msgnum, out MsgName);
            OnRemoteTxtMessage("%%INFO: Messagehandling at PlugIn '" + MsgName + "', MSGPOS = " + msgpos + "\n", _NodeAdr, true, true);

            if (msgnum == MSG_VENDOR)
            {
                Handle_MSG_VENDOR(nm, msgpos);
            }
            if (msgnum == MSG_VENDOR_ACK)
            {
                Handle_MSG_VENDOR_ACK(nm, msgpos);
            }
            if (msgnum == MSG_ACCESSORY_STATE)
            {
                Handle_MSG_ACCESSORY_STATE(nm, msgpos);
            }
            if (msgnum == MSG_ACCESSORY_PARA)
            {
                Handle_MSG_ACCESSORY_PARA(nm, msgpos);
            }
            if (msgnum == MSG_BM_OCC)
            {
                Handle_MSG_BM_OCC(nm, msgpos);
            }
            if (msgnum == MSG_BM_FREE)
            {
                Handle_MSG_BM_FREE(nm, msgpos);
            }
            if (msgnum == MSG_BM_ADDRESS)
            {
                Handle_MSG_BM_ADDRESS(nm, msgpos);
            }
        }

        private void Handle_MSG_BM_ADDRESS(byte[] msgbyte, int pos)
        {
            Byte OCCPort;
            Int32 AdrCount = 0;
            Int32 NumberOfAdr = 0;
            Int32 i;

            Int32 tmpadr;
            Byte Cover, Adr;

            string adrstring = "";

            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - Handle_BM_ADDRESS: pos3 = " + msgbyte[pos + 3] + "\n", _NodeAdr, true, true);
            }

            OCCPort = msgbyte[pos];
            AdrCount = (msgbyte.Length - pos) / 2;
            NumberOfAdr = AdrCount;
            // NumberOfAdr only feeds the debug line; the loop below still runs AdrCount times.
            if ((AdrCount == 1) && (msgbyte[pos] == 0) && (msgbyte[pos + 1] == 0))
                NumberOfAdr = 0;
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - Handle_BM_ADDRESS: There are " + NumberOfAdr + " Address(es) on Line " + OCCPort + "\n", _NodeAdr, true, true);
            }
            // Skips the port byte, so pos now points at the low byte of the first address.
            pos++;

            NodeFeature tmpnf;

            for (i = 0; i < AdrCount; i++)
            {
                Byte Red = msgbyte[pos++];
                Byte Green = msgbyte[pos++];

                // The top two bits of the high byte carry a direction code and are stripped before
                // the address is formed. Example: low 0x05 and high 0x41 give code 1 and address
                // 0x01*256+0x05 = 261.
                Cover = Convert.ToByte(Green & 0xC0);
                Green = Convert.ToByte(Green & 0x3F);
                adrstring = adrstring + "(";
                // Direction text is added only for a nonzero address, and only when the feature
                // list holds FEATURE_BM_ADDR_AND_DIR with a value above 0. With it the entry reads
                // '( AA, 261), ', without it '(261), '.
                if ((Red > 0) || (Green > 0))
                {
                    tmpnf = new NodeFeature();
                    tmpnf = _NodeFeatureList.Find(item => item.FetID == FEATURE_BM_ADDR_AND_DIR);
                    if ((object)tmpnf != null)
                    {
                        if (tmpnf.value > 0)
                        {
                            Byte t1 = Convert.ToByte(Cover >> 6);
                            switch (t1)
                            {
                                case 0:
                                    adrstring += " >>, ";
                                    break;
                                case 1:
                                    adrstring += " AA, ";
                                    break;
                                case 2:
                                    adrstring += " <<, ";
                                    break;
                                case 3:
                                    adrstring += " EA, ";
                                    break;
                            }
                        }
                    }
                }
                tmpadr = Green * 256 + Red;
                adrstring = adrstring + Convert.ToString(tmpadr) + "), ";
            }
            // Ports 0 to 3 replace the text of the matching address label with the whole string
            // built above; any other port is ignored.
            switch (OCCPort)
            {
                case 0:
                    label_Occupancy_1_adr.Text = adrstring;
                    break;
                case 1:
                    label_Occupancy_2_adr.Text = adrstring;
                    break;
                case 2:
                    label_Occupancy_3_adr.Text = adrstring;
                    break;
                case 3:
                    label_Occupancy_4_adr.Text = adrstring;
                    break;
            }
        }

        /// <summary>
        /// Acts on a report only when byte pos+3 is 0 and byte pos is 0, the same accessory 0 that
        /// the GO column addresses. The aspect byte at pos+1 must also be below 48. The aspect
        /// indexes TargetsList directly, and only a slot marked valid becomes active.
        /// </summary>
        private void Handle_MSG_ACCESSORY_STATE(byte[] msgbyte, int pos)//Handle_MSG_ACCESSORY_STATE
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - Handle_MSG_ACCESSORY_STATE: pos3 = " + msgbyte[pos + 3] + "\n", _NodeAdr, true, true);
            }

            if (msgbyte[pos + 3] == 0)
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_ACCESSORY_STATE: pos0 = " + msgbyte[pos] + "\n", _NodeAdr, true, true);
                }
                if (msgbyte[pos] == 0)
                {
                    if (DebugLevel == 80)
                    {
                        OnRemoteTxtMessage("%%INFO - Handle_MSG_ACCESSORY_STATE: pos1 = " + msgbyte[pos + 1] + "\n", _NodeAdr, true, true);
                    }

                    if (msgbyte[pos + 1] < 48)
                    {
                        int i = msgbyte[pos + 1];

                        if (DebugLevel == 80)
                        {
                            OnRemoteTxtMessage("%%INFO - Handle_MSG_ACCESSORY_STATE: Valid = " + scSettingsHandler.Turntable.turntable_target.TargetsList[i].valid + "\n", _NodeAdr, true, true);
                        }

                        if (scSettingsHandler.Turntable.turntable_target.TargetsList[i].valid)
                        {
                            // ConfigList[0] holds the active aspect. Its value, its text and the
                            // Actual Aspect label are updated together, then the settings mark the
                            // new active target and the stop list is rebuilt.
                            scSettingsHandler.Turntable.turntable_config.ConfigList[0].Value = i;
                            scSettingsHandler.Turntable.turntable_config.ConfigList[0].TextValue = Convert.ToString(i);
                            LBL_ActualAspect.Text = scSettingsHandler.Turntable.turntable_config.ConfigList[0].TextValue;

                            scSettingsHandler.ChangeActiveTarget(i);
                            OLV_Stups.BuildList();

                            if (DebugLevel == 80)
                            {
                                OnRemoteTxtMessage("%%INFO - Handle_MSG_ACCESSORY_STATE: Move to Aspect = " + i + "\n", _NodeAdr, true, true);
                            }
                            // ConfigList[1] value 1 is the round table drawn by DrawTable_Config;
                            // only then is there a bridge to turn.
                            if (scSettingsHandler.Turntable.turntable_config.ConfigList[1].Value == 1)
                            {
                                MoveTurnTableBridge(i);
                            }
                        }
                    }
                }
            }
        }

        private void Handle_MSG_ACCESSORY_PARA(byte[] msgbyte, int pos)//Handle_MSG_ACCESSORY_PARA
        {
        }

        /// <summary>
        /// Advances whichever vendor-mode sequence is waiting, keyed by WaitAction and by the ack
        /// byte at pos. Every branch also checks the ack byte, so a state set by an enable branch
        /// cannot be picked up by a disable branch later in the same call. Each matched branch
        /// stops the reply timeout first.
        /// </summary>
        private void Handle_MSG_VENDOR_ACK(byte[] msgbyte, int pos)
        {
            if ((WaitAction == (byte)CVAction.Read_Enable_Ack) 
                && (msgbyte[pos] == VENDOR_ENABLED))
            {
                _TimeOut.Stop();
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Read ENABLE\n",_NodeAdr, true, true);
                }
                // Read_CV_Response lets ReadAllCV pass its gate and send the first CV read.
                WaitAction = (byte)CVAction.Read_CV_Response;
                ReadAllCV();
            }
            if ((WaitAction == (byte)CVAction.Write_Enable_Ack) 
                && (msgbyte[pos] == VENDOR_ENABLED))
            {
                _TimeOut.Stop();
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Write ENABLE\n",_NodeAdr, true, true);
                }
                // Write_CV_Ack lets WriteAllCV start sending changed config values.
                WaitAction = (byte)CVAction.Write_CV_Ack;
                WriteAllCV();
            }
            if ((WaitAction == (byte)CVAction.Read_Disable_Ack) 
                 && (msgbyte[pos] == VENDOR_DISABLED))
            {
                _TimeOut.Stop();
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Read DISABLE\n", _NodeAdr, true, true);
                }
                // Back to idle. The read sequence, and only the read sequence, ends by refreshing
                // the table type, the drawing and the stop list from the values just read.
                WaitAction = 0;
                SetGUIElements();
                Cursor.Current = Cursors.Default;
            }
            if ((WaitAction == (byte)CVAction.Write_Disable_Ack)
                 && (msgbyte[pos] == VENDOR_DISABLED))
            {
                _TimeOut.Stop();
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Write DISABLE\n", _NodeAdr, true, true);
                }
                // The write sequence ends idle without a GUI refresh.
                WaitAction = 0;
                Cursor.Current = Cursors.Default;
            }
            if ((WaitAction == (byte)CVAction.Read_Pos_Enable_Ack)
             && (msgbyte[pos] == VENDOR_ENABLED))
            {
                _TimeOut.Stop();
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Read Position ENABLE\n", _NodeAdr, true, true);
                }
                // ReadPositionCVActive is still true here, so ReadCurrentPositionFromCV skips its
                // enable step and sends the first position CV read.
                WaitAction = (byte)CVAction.Read_Pos_CV_Response;
                ReadCurrentPositionFromCV(ReadPositionCVActive);
            }
            if ((WaitAction == (byte)CVAction.Read_Pos_Disable_Ack)
                 && (msgbyte[pos] == VENDOR_DISABLED))
            {
                _TimeOut.Stop();
                // Clearing the flag lets the next position button press open a new session.
                ReadPositionCVActive = false;

                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR_ACK: Read Position DISABLE\n", _NodeAdr, true, true);
                }
                // Set by button_SetCurrentPosition_Click: the step just read into ConfigList[4]
                // becomes a new stop. The flag is reset either way, so a later plain read adds
                // nothing.
                if (AddStupOnPosition)
                {
                    AddStup(scSettingsHandler.Turntable.turntable_config.ConfigList[4].Value);
                }
                AddStupOnPosition = false;

                label_CurrentStep.Text = Convert.ToString(scSettingsHandler.Turntable.turntable_config.ConfigList[4].Value);

                WaitAction = 0;
            }
        }

        /// <summary>
        /// Handles one vendor CV reply. Byte pos is the length of the ASCII CV number, followed by
        /// its characters, then the length and characters of the value. Example: 2,'1','2',1,'5'
        /// gives CV '12' and value '5'. The reply is stored by whichever sequence is active and
        /// then triggers that sequence's next request.
        /// </summary>
        private void Handle_MSG_VENDOR(byte[] msgbyte, int pos)
        {
            bool cv_is_okay = true;
            _TimeOut.Stop();
            string CV = "";
            string Value = "";

            int msglen = msgbyte[pos++];
            for (int i = 0; i < msglen; i++)
            {
                CV += Convert.ToChar(msgbyte[pos++]);
            }
            msglen = msgbyte[pos++];
            for (int i = 0; i < msglen; i++)
            {
                Value += Convert.ToChar(msgbyte[pos++]);
            }
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR: CV = " + CV + ", Value = " + Value + "\n", _NodeAdr, true, true);
            }

            // During a config read or write the reply is stored and becomes the item's ValueOld.
            // This includes the node's answer to a set request, so the item no longer counts as
            // changed.
            if ((scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv) || (scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv))
            {
                SetConfigCVValue(CV, Value);
            }
            // ReadCurrentPositionFromCV increments ReadPositionCVIndex when it sends, so the index
            // is 2 after the reply to the second position CV. Read_Pos_DCV_Response then makes the
            // next call send the disable request instead of another read.
            if ((WaitAction == (byte)CVAction.Read_Pos_CV_Response) && (ReadPositionCVActive))
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - Handle_MSG_VENDOR: CVAction.WaitForNextPositionCV\n",_NodeAdr, true, true);
                }
                SetConfigCVValue(CV, Value);
                if (ReadPositionCVIndex >= 2)
                {
                    WaitAction = (byte)CVAction.Read_Pos_DCV_Response;
                }
                ReadCurrentPositionFromCV(ReadPositionCVActive);
            }
            if ((scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv) || (scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv))
            {
                cv_is_okay = SetTargetCVValue(CV, Value);

            }
            // Any active read continues with its next request. WaitAction must be set back to
            // Read_CV_Response because each send leaves it at Wait_CV_Answer.
            if ((scSettingsHandler.Turntable.turntable_config.ReadAllIsActiv)
                || (scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv)
                || (scSettingsHandler.Turntable.turntable_accessory.ReadAllIsActiv))
            {
                if (!cv_is_okay)
                {
                    scSettingsHandler.Turntable.turntable_target.ReadAllIsActiv = false;
                    scSettingsHandler.Turntable.turntable_target.ReadAllOK = true;
                }
                WaitAction = (byte)CVAction.Read_CV_Response;
                ReadAllCV();
            }
            // Likewise for writes: Write_CV_Ack reopens the gates in WriteAllCV.
            if ((scSettingsHandler.Turntable.turntable_config.WriteAllIsActiv)
                || (scSettingsHandler.Turntable.turntable_target.WriteAllIsActiv)
                || (scSettingsHandler.Turntable.turntable_accessory.WriteAllIsActiv))
            {
                WaitAction = (byte)CVAction.Write_CV_Ack;
                WriteAllCV();
            }
        }
        /// <summary>
        /// Finds the target whose CV list holds this CV number, trying slots 0 to 4 in order. Slot
        /// 0 is the polarity and slots 1 to 4 are the position bytes from bit 0 upward. Example: a
        /// match in slot 2 with value 18 sets bits 8 to 15 of the position to 18 and keeps the
        /// other bits. The old copy is set to the same value so the target counts as unchanged. A
        /// CV found in no slot changes nothing.
        /// </summary>
        private bool SetTargetCVValue(string CVNumber, string CVValue)
        {
            bool CVInList = true;
            int CVNum = Convert.ToInt32(CVNumber);
            int CV_Value = Convert.ToInt32(CVValue);
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - SetTargetCVValue: CV = " + CVNum + ", Value = " + CV_Value + "\n", _NodeAdr, true, true);
            }

            t_turntable_target_item TargetItem;

            TargetItem = scSettingsHandler.Turntable.turntable_target.TargetsList.Find(Item => Item.target_CVs[0] == CVNum);
            if (TargetItem != null)
            {
                TargetItem.polarity = (Byte)CV_Value;
                TargetItem.polarityOld = TargetItem.polarity;
            }
            else
            {
                TargetItem = scSettingsHandler.Turntable.turntable_target.TargetsList.Find(Item => Item.target_CVs[1] == CVNum);
                if (TargetItem != null)
                {
                    TargetItem.position = TargetItem.position & 0xFFFFFF00;
                    TargetItem.position = TargetItem.position | (UInt32)CV_Value;
                    TargetItem.positionOld = TargetItem.position;
                }
                else
                {
                    TargetItem = scSettingsHandler.Turntable.turntable_target.TargetsList.Find(Item => Item.target_CVs[2] == CVNum);
                    if (TargetItem != null)
                    {
                        TargetItem.position = TargetItem.position & 0xFFFF00FF;
                        TargetItem.position = TargetItem.position | (UInt32)(CV_Value << 8);
                        TargetItem.positionOld = TargetItem.position;
                    }
                    else
                    {
                        TargetItem = scSettingsHandler.Turntable.turntable_target.TargetsList.Find(Item => Item.target_CVs[3] == CVNum);
                        if (TargetItem != null)
                        {
                            TargetItem.position = TargetItem.position & 0xFF00FFFF;
                            TargetItem.position = TargetItem.position | (UInt32)(CV_Value << 16);
                            TargetItem.positionOld = TargetItem.position;
                        }
                        else
                        {
                            TargetItem = scSettingsHandler.Turntable.turntable_target.TargetsList.Find(Item => Item.target_CVs[4] == CVNum);
                            if (TargetItem != null)
                            {
                                TargetItem.position = TargetItem.position & 0x00FFFFFF;
                                TargetItem.position = TargetItem.position | (UInt32)(CV_Value << 24);
                                TargetItem.positionOld = TargetItem.position;
                            }
                        
                        }
                    
                    }
                }
            }
            if (TargetItem != null)
            {
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - SetConfigCVValue: TargetItem.Item = " + TargetItem.Item + ", TargetItem.polarity = " + TargetItem.polarity + ", TargetItem.position = " + TargetItem.position + ",\n", _NodeAdr, true, true);
                }
            }
            return CVInList;
        }
        /// <summary>
        /// Stores a config CV into the item that owns it. A match on CVs[0] sets the whole value,
        /// or only bits 0 to 7 for an IsInt item. CVs[1] sets bits 8 to 15, and CVs[2] and CVs[3]
        /// of an IsLong item set bits 16 to 23 and 24 to 31. A CV number that no item owns is
        /// ignored.
        /// </summary>
        private void SetConfigCVValue(string CVNumber, string CVValue)
        {
            int CV_Value;
            t_turntable_config_item ConfigItem;
            int CVNum = Convert.ToInt32(CVNumber);
            CV_Value = Convert.ToInt32(CVValue);
            ConfigItem = scSettingsHandler.Turntable.turntable_config.ConfigList.Find(Item => Item.CVs[0] == CVNum);

            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO - SetConfigCVValue: CV = " + CVNum + ", Value = " + CV_Value + "\n", _NodeAdr, true, true);
            }

            if (ConfigItem != null)
            {
                if (!ConfigItem.IsInt)
                {
                    ConfigItem.Value = CV_Value;
                }
                else
                {
                    // The 0xFF00 mask keeps bits 8 to 15 and clears the low byte and everything
                    // above bit 15.
                    ConfigItem.Value = ConfigItem.Value & 0xFF00;
                    ConfigItem.Value = ConfigItem.Value + CV_Value;
                }
            }
            else
            {
                ConfigItem = scSettingsHandler.Turntable.turntable_config.ConfigList.Find(Item => Item.CVs[1] == CVNum);
                if (ConfigItem != null)
                {
                    // The 0x00FF mask also clears bits 16 to 31, so the upper bytes of a Long item
                    // must arrive after this one. ReadAllCV reads CVs[0] to CVs[3] in that order.
                    ConfigItem.Value = ConfigItem.Value & 0x00FF;
                    ConfigItem.Value = ConfigItem.Value + (CV_Value << 8);
                }
                else
                {
                    // bits 16-23 and 24-31 of a Long item
                    ConfigItem = scSettingsHandler.Turntable.turntable_config.ConfigList.Find(Item => Item.IsLong && (Item.CVs[2] == CVNum || Item.CVs[3] == CVNum));
                    if (ConfigItem != null)
                    {
                        // Example: Value 0x1234 and a reply of 5 for CVs[2] give 0x51234.
                        int shift = ConfigItem.CVs[2] == CVNum ? 16 : 24;
                        ConfigItem.Value = (ConfigItem.Value & ~(0xFF << shift)) | (CV_Value << shift);
                    }
                }
            }
            if(ConfigItem != null)
            {
                // ValueOld follows the node's value, so WriteAllCV treats the item as unchanged
                // until it is edited.
                ConfigItem.ValueOld = ConfigItem.Value;
                ConfigItem.TextValue = Convert.ToString(ConfigItem.Value);
                if (DebugLevel == 80)
                {
                    OnRemoteTxtMessage("%%INFO - SetConfigCVValue: ConfigItem.Value = " + ConfigItem.Value + ", ConfigItem.Item = " + ConfigItem.Item + "\n", _NodeAdr, true, true);
                }
            }
        }


        /// <summary>
        /// Occupancy on ports 0 to 3 turns the matching icon red; other ports are ignored.
        /// </summary>
        private void Handle_MSG_BM_OCC(byte[] msgbyte, int pos)
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO: Handle_MSG_BM_OCC, OCC-Port = " + msgbyte[pos] + "\n", _NodeAdr, true, true);
            }
            switch (msgbyte[pos])
            {
                case 0:
                    PB_OCC1.Image = Properties.Resources.OCC_red_16;
                    break;
                case 1:
                    PB_OCC2.Image = Properties.Resources.OCC_red_16;
                    break;
                case 2:
                    PB_OCC3.Image = Properties.Resources.OCC_red_16;
                    break;
                case 3:
                    PB_OCC4.Image = Properties.Resources.OCC_red_16;
                    break;
            }
        }

        /// <summary>
        /// Counterpart of Handle_MSG_BM_OCC: ports 0 to 3 go back to the green icon the designer
        /// sets at start.
        /// </summary>
        private void Handle_MSG_BM_FREE(byte[] msgbyte, int pos)//Handle_MSG_BM_FREE
        {
            if (DebugLevel == 80)
            {
                OnRemoteTxtMessage("%%INFO: Handle_MSG_BM_FREE, OCC-Port = " + msgbyte[pos] + "\n", _NodeAdr, true, true);
            }
            switch (msgbyte[pos])
            {
                case 0:
                    PB_OCC1.Image = Properties.Resources.OCC_green_16;
                    break;
                case 1:
                    PB_OCC2.Image = Properties.Resources.OCC_green_16;
                    break;
                case 2:
                    PB_OCC3.Image = Properties.Resources.OCC_green_16;
                    break;
                case 3:
                    PB_OCC4.Image = Properties.Resources.OCC_green_16;
                    break;
            }
        }
    }
}
