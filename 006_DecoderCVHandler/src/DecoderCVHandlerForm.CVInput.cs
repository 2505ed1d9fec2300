/*
 * Fills the form's CV input tabs for a selected CV-tree node and writes user edits back into the
 * tree. There are three layouts: eight bit controls, a single byte text box, and a low/high CV
 * pair edited as one integer. HandleBit, HandleByte, HandleInt and HandleDccLongAddr load values
 * into the controls and add their tab page unless it is already open. The event handlers then turn
 * edits into NewValue strings, call UpdateAllOtherCVInTree and rebuild the tree view and list. The
 * handlers rely on _SelModel, _TN_Low, _TN_High and LastGoodValue, which the loaders set, and the
 * string "-" marks an absent XML attribute throughout.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BrightIdeasSoftware;
using BiDiBLib;
using ConfigHandler;

namespace DecoderCVHandler
{
    public partial class DecoderCVHandlerForm : Form
    {
        #region TCInput CODE
        /// <summary>
        /// Shows _SelModel as eight bit controls; thisnode is not read. For each bit, a clear bit
        /// in rbits gives a checkbox that mirrors that bit, and a set bit gives a radio button that
        /// is checked when the masked value equals its valueN. The parsed values attribute acts as
        /// a mask of which bit controls are enabled. AlreadyOpen decides whether TP_CVBit still has
        /// to be added and selected.
        /// </summary>
        private void HandleBit(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            byte bitmask = 0;
            // While this flag is false, CB_CheckedChangedEvent does nothing, so the many Checked
            // changes made during loading cannot rebuild NewValue from a half-filled set of
            // checkboxes.
            RB_CHECK_IS_NEEDED = false;
            GB_CVBitarray.Text = _SelModel.Description + " (CV" + _SelModel.CV + ")";
            // disable all gobj
            CB_Bit0.Enabled = false;
            CB_Bit1.Enabled = false;
            CB_Bit2.Enabled = false;
            CB_Bit3.Enabled = false;
            CB_Bit4.Enabled = false;
            CB_Bit5.Enabled = false;
            CB_Bit6.Enabled = false;
            CB_Bit7.Enabled = false;
            RB_Bit0.Enabled = false;
            RB_Bit1.Enabled = false;
            RB_Bit2.Enabled = false;
            RB_Bit3.Enabled = false;
            RB_Bit4.Enabled = false;
            RB_Bit5.Enabled = false;
            RB_Bit6.Enabled = false;
            RB_Bit7.Enabled = false;

            // Clears every check so that bits from the previously shown CV do not stay set when
            // the new CV leaves a control unused.
            CB_Bit0.Checked = false;
            CB_Bit1.Checked = false;
            CB_Bit2.Checked = false;
            CB_Bit3.Checked = false;
            CB_Bit4.Checked = false;
            CB_Bit5.Checked = false;
            CB_Bit6.Checked = false;
            CB_Bit7.Checked = false;
            RB_Bit0.Checked = false;
            RB_Bit1.Checked = false;
            RB_Bit2.Checked = false;
            RB_Bit3.Checked = false;
            RB_Bit4.Checked = false;
            RB_Bit5.Checked = false;
            RB_Bit6.Checked = false;
            RB_Bit7.Checked = false;

			// check that the value from the decoder is a number
            if (_SelModel.Value.CompareTo("-") != 0)
            {
                // Convert.ToInt32 throws a FormatException for non-numeric text, so such a Value
                // leaves the method before any control is filled or the tab is added.
                Convert.ToInt32(_SelModel.Value);
            }

            // READ and interpretate <value> from .xml
            if (_SelModel.values.CompareTo("-") == 0)
            {   // use all bits 1 for bitmask if values not used  
                bitmask = 0xff;
            }
            else
            {
                // Here values is read as one integer mask of enabled bits, not as a list; for
                // example "15" enables only the controls for bits 0 to 3.
                bitmask = 0;
                int ivalues;
                if (Int32.TryParse(_SelModel.values, out ivalues))
                {
                    // A number outside 0 to 255 cannot become a byte mask, so after a message in
                    // the language chosen by delang every bit is enabled.
                    if ((ivalues > 255) || (ivalues < 0))
                    {
                        if (delang)
                        {
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> ist ausserhalb von 0 - 255.\n" +
                                                    " Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                        }
                        else
                        {
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> is not in the range of 0 - 255.\n" + 
                                "Please check the XML-File.\n<values> will set to 0xff.");
                        }
                        bitmask = 0xff;
                    }
                    else
                    {
                        bitmask = Convert.ToByte(_SelModel.values);
                    }                                
                }
                else
                {
                    // Text that is not a single integer, such as a comma-separated list, also
                    // falls back to enabling all eight bits.
                    if (delang)
                    {
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> kann nicht in eine Zahl umgewandelt werden.\n" +
                                                " Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                    }
                    else
                    {
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> can not convert to an integer value.\n" + 
                            "Please check the XML-File.\n<values> will set to 0xff.");
                    }
                    bitmask = 0xff;
                }
            }
            // load bit-strings from .xml 
            CB_Bit0.Text = "";
            CB_Bit1.Text = "";
            CB_Bit2.Text = "";
            CB_Bit3.Text = "";
            CB_Bit4.Text = "";
            CB_Bit5.Text = "";
            CB_Bit6.Text = "";
            CB_Bit7.Text = "";
            // Gives the radio group a default selection; a matching valueN in the per-bit blocks
            // below can check another radio button.
            RB_Bit0.Checked = true;
            RB_Bit0.Text = "";
            RB_Bit1.Text = "";
            RB_Bit2.Text = "";
            RB_Bit3.Text = "";
            RB_Bit4.Text = "";
            RB_Bit5.Text = "";
            RB_Bit6.Text = "";
            RB_Bit7.Text = "";

            // The controls show NewValue, the pending value, while the integer box further down
            // shows Value. Convert.ToByte throws for text outside 0 to 255. Example: NewValue 37
            // (0b00100101) with rbits 48 (0b00110000) gives selbits 32, so the radio button whose
            // valueN is 32 is checked, and checkboxes 0 and 2 are checked.
            byte realdata = Convert.ToByte(_SelModel.NewValue);
            byte selbits = (byte)(realdata & _SelModel.bt.rbits);

            //Bit 0
            if ((_SelModel.bt.rbits & 0b00000001) == 0)
            {   // checkbox
                if ((bitmask & 0b00000001) > 0) { CB_Bit0.Enabled = true; }
                CB_Bit0.Checked = false;
                if ((realdata & 0b00000001) > 0) { CB_Bit0.Checked = true; }
                CB_Bit0.Text = _SelModel.bt.bit0;
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip1.SetToolTip(CB_Bit0, _SelModel.bt.ToolTipText0);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00000001) > 0) { RB_Bit0.Enabled = true; }
                RB_Bit0.Text = _SelModel.bt.bit0;
                if (selbits == _SelModel.bt.value0) { RB_Bit0.Checked = true; }
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip1.SetToolTip(RB_Bit0, _SelModel.bt.ToolTipText0);
                }
            }
            //Bit 1
            if ((_SelModel.bt.rbits & 0b00000010) == 0)
            {   // checkbox
                if ((bitmask & 0b00000010) > 0) { CB_Bit1.Enabled = true; }
                CB_Bit1.Checked = false;
                if ((realdata & 0b00000010) > 0) { CB_Bit1.Checked = true; }
                CB_Bit1.Text = _SelModel.bt.bit1;
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip2.SetToolTip(CB_Bit1, _SelModel.bt.ToolTipText1);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00000010) > 0) { RB_Bit1.Enabled = true; }
                RB_Bit1.Text = _SelModel.bt.bit1;
                if (selbits == _SelModel.bt.value1) { RB_Bit1.Checked = true; }
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip2.SetToolTip(RB_Bit1, _SelModel.bt.ToolTipText1);
                }
            }
            //Bit 2
            if ((_SelModel.bt.rbits & 0b00000100) == 0)
            {   // checkbox
                if ((bitmask & 0b00000100) > 0) { CB_Bit2.Enabled = true; }
                CB_Bit2.Checked = false;
                if ((realdata & 0b00000100) > 0) { CB_Bit2.Checked = true; }
                CB_Bit2.Text = _SelModel.bt.bit2;
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip3.SetToolTip(CB_Bit2, _SelModel.bt.ToolTipText2);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00000100) > 0) { RB_Bit2.Enabled = true; }
                RB_Bit2.Text = _SelModel.bt.bit2;
                if (selbits == _SelModel.bt.value2) { RB_Bit2.Checked = true; }
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip3.SetToolTip(RB_Bit2, _SelModel.bt.ToolTipText2);
                }
            }
            //Bit 3
            if ((_SelModel.bt.rbits & 0b00001000) == 0)
            {   // checkbox
                if ((bitmask & 0b00001000) > 0) { CB_Bit3.Enabled = true; }
                CB_Bit3.Checked = false;
                if ((realdata & 0b00001000) > 0) { CB_Bit3.Checked = true; }
                CB_Bit3.Text = _SelModel.bt.bit3;
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip4.SetToolTip(CB_Bit3, _SelModel.bt.ToolTipText3);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00001000) > 0) { RB_Bit3.Enabled = true; }
                RB_Bit3.Text = _SelModel.bt.bit3;
                if (selbits == _SelModel.bt.value3) { RB_Bit3.Checked = true; }
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip4.SetToolTip(RB_Bit3, _SelModel.bt.ToolTipText3);
                }
            }
            //Bit 4
            if ((_SelModel.bt.rbits & 0b00010000) == 0)
            {   // checkbox
                if ((bitmask & 0b00010000) > 0) { CB_Bit4.Enabled = true; }
                CB_Bit4.Checked = false;
                if ((realdata & 0b00010000) > 0) { CB_Bit4.Checked = true; }
                CB_Bit4.Text = _SelModel.bt.bit4;
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip5.SetToolTip(CB_Bit4, _SelModel.bt.ToolTipText4);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00010000) > 0) { RB_Bit4.Enabled = true; }
                RB_Bit4.Text = _SelModel.bt.bit4;
                if (selbits == _SelModel.bt.value4) { RB_Bit4.Checked = true; }
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip5.SetToolTip(RB_Bit4, _SelModel.bt.ToolTipText4);
                }
            }
            //Bit 5
            if ((_SelModel.bt.rbits & 0b00100000) == 0)
            {   // checkbox
                if ((bitmask & 0b00100000) > 0) { CB_Bit5.Enabled = true; }
                CB_Bit5.Checked = false;
                if ((realdata & 0b00100000) > 0) { CB_Bit5.Checked = true; }
                CB_Bit5.Text = _SelModel.bt.bit5;
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip6.SetToolTip(CB_Bit5, _SelModel.bt.ToolTipText5);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b00100000) > 0) { RB_Bit5.Enabled = true; }
                RB_Bit5.Text = _SelModel.bt.bit5;
                if (selbits == _SelModel.bt.value5) { RB_Bit5.Checked = true; }
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip6.SetToolTip(RB_Bit5, _SelModel.bt.ToolTipText5);
                }
            }
            //Bit 6
            if ((_SelModel.bt.rbits & 0b01000000) == 0)
            {   // checkbox
                if ((bitmask & 0b01000000) > 0) { CB_Bit6.Enabled = true; }
                CB_Bit6.Checked = false;
                if ((realdata & 0b01000000) > 0) { CB_Bit6.Checked = true; }
                CB_Bit6.Text = _SelModel.bt.bit6;
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip7.SetToolTip(CB_Bit6, _SelModel.bt.ToolTipText6);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b01000000) > 0) { RB_Bit6.Enabled = true; }
                RB_Bit6.Text = _SelModel.bt.bit6;
                if (selbits == _SelModel.bt.value6) { RB_Bit6.Checked = true; }
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip7.SetToolTip(RB_Bit6, _SelModel.bt.ToolTipText6);
                }
            }
            //Bit 7
            if ((_SelModel.bt.rbits & 0b10000000) == 0)
            {   // checkbox
                if ((bitmask & 0b10000000) > 0) { CB_Bit7.Enabled = true; }
                CB_Bit7.Checked = false;
                if ((realdata & 0b10000000) > 0) { CB_Bit7.Checked = true; }
                CB_Bit7.Text = _SelModel.bt.bit7;
                if (_SelModel.bt.ToolTipText8.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip8.SetToolTip(CB_Bit7, _SelModel.bt.ToolTipText7);
                }
            }
            else
            {   // radiobutton    
                if ((bitmask & 0b10000000) > 0) { RB_Bit7.Enabled = true; }
                RB_Bit7.Text = _SelModel.bt.bit7;
                if (selbits == _SelModel.bt.value7) { RB_Bit7.Checked = true; }
                if (_SelModel.bt.ToolTipText8.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip8.SetToolTip(RB_Bit7, _SelModel.bt.ToolTipText7);
                }
            }

            // The integer box shows Value here, and CB_CheckedChangedEvent later replaces it with
            // the value rebuilt from the checkboxes.
            TB_CVBitInteger.Text = _SelModel.Value;

            // Adding TP_CVBit a second time is avoided when the caller reports the tab as already
            // open; the controls are refreshed either way.
            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(TP_CVBit);
                TC_CVInput.SelectedTab = TP_CVBit;
            }

            RB_CHECK_IS_NEEDED = true;              // nach dem Initialisieren erst die Bits wieder überwachen
        }

        /// <summary>
        /// Runs on each checkbox change after HandleBit has finished loading. It writes the rebuilt
        /// byte to the integer box and to NewValue, then refreshes the other CVs in the tree, the
        /// tree view and the list.
        /// </summary>
        private void CB_CheckedChangedEvent(object sender, EventArgs e)
        {
            // False during HandleBit, so changes made while loading are not written back.
            if (RB_CHECK_IS_NEEDED)
            {
                // Rebuilds the byte from the eight checkboxes. Bits shown as radio buttons
                // keep their current value. Example: bits 0 and 3 checked give 1+8 = 9.
                int data = Convert.ToByte(_SelModel.NewValue) & _SelModel.bt.rbits;
                // Radio-button positions enter only through the masked start value, because their
                // checkboxes stay unchecked and disabled after HandleBit; for example NewValue 37
                // with rbits 48 starts at 32, and checked boxes 0 and 2 bring it back to 37.
                if (CB_Bit0.Checked)
                {
                    data = data + 1;
                }
                if (CB_Bit1.Checked)
                {
                    data = data + 2;
                }
                if (CB_Bit2.Checked)
                {
                    data = data + 4;
                }
                if (CB_Bit3.Checked)
                {
                    data = data + 8;
                }
                if (CB_Bit4.Checked)
                {
                    data = data + 16;
                }
                if (CB_Bit5.Checked)
                {
                    data = data + 32;
                }
                if (CB_Bit6.Checked)
                {
                    data = data + 64;
                }
                if (CB_Bit7.Checked)
                {
                    data = data + 128;
                }

                // The decimal text is put into NewValue through the text box, so both always show
                // the same string after a change.
                TB_CVBitInteger.Text = Convert.ToString(data);
                _SelModel.NewValue = TB_CVBitInteger.Text;
                UpdateAllOtherCVInTree(_SelModel, null);
                TLVDecoderCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        /// <summary>
        /// Loads a two-CV address. The low CV number is offset plus low and the high CV number is
        /// offset plus high; for example offset 10, low 1, high 2 gives CV11 and CV12. Whichever of
        /// the two thisnode is, the other is found with SearchCV. The shown integer is (high minus
        /// 192, not below 0) times 256 plus low. If thisnode matches neither number or the partner
        /// is missing, no tab is added.
        /// </summary>
        private void HandleDccLongAddr(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            bool goodexit = false;
            // Turns off TB_TextChangedEvent while the boxes are filled, so loading does not write
            // split values back into the nodes; it is turned on again at the end on every path.
            TextChangedEventEnabled = false;

            // The CV numbers are compared as strings, so thisnode.CV must be plain decimal text
            // without leading zeros, e.g. "11" and not "011", or neither branch matches.
            int icvl = Convert.ToInt32(thisnode.offset) + Convert.ToInt32(thisnode.low);
            String strcvl = Convert.ToString(icvl);

            int icvh = Convert.ToInt32(thisnode.offset) + Convert.ToInt32(thisnode.high);    
            String strcvh = Convert.ToString(icvh);

            if (thisnode.CV.CompareTo(strcvl) == 0)
            {
                _TN_Low = thisnode;
                TB_CVLowValue.Text = _TN_Low.Value;
                label_CVLowName.Text = _TN_Low.Description + "(" + _TN_Low.CV + ")";
                // SearchCV gives null when the partner CV is not in the tree; goodexit then stays
                // false and only the message is shown.
                _TN_High = SearchCV(strcvh);
                if (_TN_High != null)
                {
                    TB_CVHighValue.Text = _TN_High.Value;
                    label_CVHighName.Text = _TN_High.Description + "(" + _TN_High.CV + ")";
                    goodexit = true;
                }
                else
                {
                    MessageBox.Show("High not found");
                }
                
            }
            else if (thisnode.CV.CompareTo(strcvh) == 0)
            {
                _TN_High = thisnode;
                TB_CVHighValue.Text = _TN_High.Value;
                label_CVHighName.Text = _TN_High.Description + "(" + _TN_High.CV + ")";

                _TN_Low = SearchCV(strcvl);
                if (_TN_Low != null)
                {
                    TB_CVLowValue.Text = _TN_Low.Value;
                    label_CVLowName.Text = _TN_Low.Description + "(" + _TN_Low.CV + ")";
                    goodexit = true;
                }
                else
                {
                    MessageBox.Show("Low not found");
                }
               }


            if (goodexit)
            {
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: DccLongAddr 'TC_CVInput.TabPages.Add(TP_CVLowHigh)'\n", _NodeAdr, true, true);

                // A low box that does not parse, such as "---", is treated as 192 for the
                // calculation below.
                int ivallow = 0, ivalhigh = 0; 
                if (!Int32.TryParse(TB_CVLowValue.Text, out ivallow))
                {
                    ivallow = 192;
                }
                if (!Int32.TryParse(TB_CVHighValue.Text, out ivalhigh))                  // High
                {
                    ivallow = 128;
                }

                // Convert.ToByte throws for values above 255, so both CVs must hold byte values at
                // this point.
                byte uvalhigh = Convert.ToByte(ivalhigh);
                byte uvallow = Convert.ToByte(ivallow);
                // The high CV carries an offset of 192 that is removed here and clamped at 0.
                // Example: high 195 and low 232 give (195 - 192) * 256 + 232 = 1000.
                int idata = uvalhigh - 192; ;
                if (idata < 0)
                {
                    idata = 0;
                }
                uvalhigh = Convert.ToByte(idata);
                TB_CVIntegerValue.Text = Convert.ToString((UInt32)((uvalhigh) * 256) + (UInt32)uvallow);
                // LastGoodValue is what TB_CVIntegerValue_Leave puts back when a later entry is
                // out of range.
                LastGoodValue = TB_CVIntegerValue.Text;
            
                if (!AlreadyOpen)
                {
                    TC_CVInput.TabPages.Add(TP_CVLowHigh);
                    TC_CVInput.SelectedTab = TP_CVLowHigh;
                }
            }
            TextChangedEventEnabled = true;
        }
  
        /// <summary>
        /// Loads a plain 16-bit value stored in two CVs, using the same offset plus low/high
        /// pairing as HandleDccLongAddr. Each box shows the node's NewValue while answered is false
        /// and Value once it is true. The combined value is high * 256 + low, or the packed masked
        /// bits when lowbits or highbits is set on the low node.
        /// </summary>
        private void HandleInt(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            bool goozexit = false;

            int icvl = Convert.ToInt32(thisnode.offset) + Convert.ToInt32(thisnode.low);
            String strcvl = Convert.ToString(icvl);

            int icvh = Convert.ToInt32(thisnode.offset) + Convert.ToInt32(thisnode.high);
            String strcvh = Convert.ToString(icvh);

            if (DebugLevel > 1)
                OnRemoteTxtMessage("%%DecoderCVHandler: HandleInt strcvl = CV"+ strcvl + ", strcvh = CV"+ strcvh +" \n", _NodeAdr, true, true);

            // Only the CV numbers derived from offset, low and high are accepted; if thisnode
            // matches neither, goozexit stays false and nothing is shown.
            if (thisnode.CV.CompareTo(strcvl) == 0)
            {
                _TN_Low = thisnode;
                // A node not yet answered shows its pending NewValue, so values edited earlier are
                // not lost when the tab is reopened.
                if (!_TN_Low.answered)
                {
                    TB_CVLowValue.Text = _TN_Low.NewValue;
                }
                else
                {
                    TB_CVLowValue.Text = _TN_Low.Value;
                }
                label_CVLowName.Text = _TN_Low.Description + "(" + _TN_Low.CV + ")";

                //Suche high node
                _TN_High = SearchCV(strcvh);
                if (_TN_High != null)
                {
                    if (!_TN_High.answered)
                    {
                        TB_CVHighValue.Text = _TN_High.NewValue;
                    }
                    else
                    {
                        TB_CVHighValue.Text = _TN_High.Value;
                    }
                    label_CVHighName.Text = _TN_High.Description + "(" + _TN_High.CV + ")";
                    goozexit = true;
                }
                else
                {
                    MessageBox.Show("High not found");
                }
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: HandleInt  'thisnode.CV.CompareTo(strcvl) == 0'\n", _NodeAdr, true, true);
            }                                                                               // HighAddress
            else if (thisnode.CV.CompareTo(strcvh) == 0)
            {
                _TN_High = thisnode;
                if (!_TN_High.answered)
                {
                    TB_CVHighValue.Text = _TN_High.NewValue;
                }
                else
                {
                    TB_CVHighValue.Text = _TN_High.Value;
                }
                label_CVHighName.Text = _TN_High.Description + "(" + _TN_High.CV + ")";

                _TN_Low = SearchCV(strcvl);
                if (_TN_Low != null)
                {
                    if (!_TN_Low.answered)
                    {
                        TB_CVLowValue.Text = _TN_Low.NewValue;
                    }
                    else
                    {
                        TB_CVLowValue.Text = _TN_Low.Value;
                    }
    
                    label_CVLowName.Text = _TN_Low.Description + "(" + _TN_Low.CV + ")";
                    goozexit = true;
                }
                else
                {
                    MessageBox.Show("Low not found");
                }
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: HandleInt  'thisnode.CV.CompareTo(strcvh) == 0'\n", _NodeAdr, true, true);
            }
            if (DebugLevel > 1)
                OnRemoteTxtMessage("%%DecoderCVHandler: HandleInt _TN_Low.CV = CV" + _TN_Low.CV + ", _TN_High.CV = CV" + _TN_High.CV + " \n", _NodeAdr, true, true);

            if (goozexit)
            {
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: INT  'TC_CVInput.TabPages.Add(TP_CVLowHigh)'\n", _NodeAdr, true, true);

                int ivallow = 0, ivalhigh = 0;
                // Text containing "---" counts as 0 for that half; any other non-numeric text
                // makes Convert.ToInt32 throw.
                if (!TB_CVLowValue.Text.Contains("---"))
                {
                    ivallow = Convert.ToInt32(TB_CVLowValue.Text);
                }
                if (!TB_CVHighValue.Text.Contains("---"))
                {
                    ivalhigh = Convert.ToInt32(TB_CVHighValue.Text);
                }
                // Example: high 3 and low 232 give 3 * 256 + 232 = 1000.
                int ivalhightlow = (ivalhigh * 256) + ivallow;

                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: (V) valhightlow = '" + ivalhightlow + "'\n", _NodeAdr, true, true);

                // The bit masks are taken from the low node only; when either is present the value
                // is reduced to the selected bits packed together.
                if (_TN_Low.highbits != "-" || _TN_Low.lowbits != "-")
                {
                    int validbitsvalue;
                    // If a mask attribute cannot be read, the plain high * 256 + low value is kept
                    // and only a message is shown.
                    if (GetOnlyValidBits(ivallow, ivalhigh, _TN_Low.lowbits, _TN_Low.highbits, out validbitsvalue))
                    {
                        ivalhightlow = validbitsvalue;
                    }
                    else
                    {
                        MessageBox.Show("Invalid format for attribute 'highbits' or 'lowbits' at CV " + _TN_High + ".\n Please Check XML-File");
                    }
                }

                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%DecoderCVHandler: (N) valhightlow = '" + ivalhightlow + "'\n", _NodeAdr, true, true);

                // The same text is stored as LastGoodValue, the fallback for
                // TB_CVIntegerValue_Leave.
                TB_CVIntegerValue.Text = Convert.ToString(ivalhightlow);
                LastGoodValue = TB_CVIntegerValue.Text;

                if (!AlreadyOpen)
                {
                    TC_CVInput.TabPages.Add(TP_CVLowHigh);
                    TC_CVInput.SelectedTab = TP_CVLowHigh;
                }
            }                         
        }

        /// <summary>
        /// Picks the bits of the 16-bit value high:low that are set in the high:low mask and packs
        /// them, lowest first, into consecutive bits of valint. "-" means all eight bits of that
        /// byte. A mask that is not a decimal 0 to 255 makes it return false with valint 0.
        /// Example: lowbits "240", highbits "3", low 160, high 2 select bits 4 to 9 of 0x02A0,
        /// which pack to 0b101010 = 42.
        /// </summary>
        private bool GetOnlyValidBits(int allbitslow, int allbitshigh, string bitmasklow, string bitmaskhigh, out int valint)
        {
            // Both masks are parsed before returning, so a bad low mask and a bad high mask both
            // end in false.
            bool GoodExit = true;
            valint = 0;
            byte ulow;
            if (bitmasklow == "-")
            {
                ulow = 0xff;
            }
            else
            {
                if (!Byte.TryParse(bitmasklow, out ulow))
                {
                    GoodExit = false;
                }
            }
            byte uhigh;
            if (bitmaskhigh == "-")
            {
                uhigh = 0xff;
            }
            else
            {
                if (!Byte.TryParse(bitmaskhigh, out uhigh))
                {
                    GoodExit = false;
                }
            }
            if (GoodExit)
            {
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%GetOnlyValidBits: INT (valid bist) low: " + allbitslow + ", hight: " + allbitshigh +
                        ",  bmasklow: '" + Convert.ToString(ulow) + "', bmaskhigh: '" + Convert.ToString(uhigh) + "'\n", _NodeAdr, true, true);
                Int32 b_allvaluebits, b_maskvaluebits;
                // allbitslow is ORed in without masking, so callers must pass a low value in 0 to
                // 255 or it would set bits of the high part.
                b_allvaluebits = (Int32)(allbitshigh << 8) | allbitslow;
                b_maskvaluebits = (Int32)(uhigh << 8) | ulow;

                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%GetOnlyValidBits: b_allvaluebits: " + Convert.ToString(b_allvaluebits, 2).PadLeft(16, '0') +
                        ", b_allmaskbits: " + Convert.ToString(b_maskvaluebits, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
                int vi = 0;
                // Walks all 16 positions; vi counts the mask bits seen so far and is the output
                // position of the next selected bit, so gaps in the mask are closed up.
                for (int j = 0; j < 16; j++)
                {
                    int b_valbit = (b_allvaluebits & (1 << j));
                    if ((b_maskvaluebits & (1 << j)) > 0)             // valid Bit 
                    {
                        if (b_valbit > 0)
                        {
                            valint = valint | (1 << vi);
                        }
                        vi++;
                    }
                }
                if (DebugLevel > 1)
                    OnRemoteTxtMessage("%%GetOnlyValidBits: valint: " + Convert.ToString(valint, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
            }
            return GoodExit;
        }


        /// <summary>
        /// Shows one CV in the byte tab. The valid-values label shows min - max, or the values list
        /// when present, since that is written last and wins. The byte box and its copy get Value,
        /// and the tab caption is set to the CV number on every call.
        /// </summary>
        private void HandleByte(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            int iCVNummer;
            label_ValidValues.Text = "";
            iCVNummer = Convert.ToInt32(_SelModel.CV);
            label_CVName.Text = "CV" + _SelModel.CV;
            if (_SelModel.min != "-")
            {
                label_ValidValues.Text = _SelModel.min + " - " + _SelModel.max;
            }
            if (_SelModel.values != "-")
            {
                label_ValidValues.Text = _SelModel.values;
            }

            if (DebugLevel > 1)
                OnRemoteTxtMessage("%%DecoderCVHandler: Byte 'TC_CVByte.TabPages.Add(TP_CVByte)', _SelModel.min = " + _SelModel.min + "\n", _NodeAdr, true, true);
            // LastGoodValue takes the box's previous text before the box is overwritten with
            // Value.
            LastGoodValue = TB_CVByteValue.Text;
            TB_CVByteValue.Text = _SelModel.Value;
            TB_CVByteValueReal.Text = _SelModel.Value;
            // The tab is added and selected only on first opening; otherwise only its contents and
            // caption change.
            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(TP_CVByte);
                TC_CVInput.SelectedTab = TP_CVByte;
            }
            TP_CVByte.Text = "Byte: CV" + _SelModel.CV;
        }

        /// <summary>
        /// Lets only the digits and backspace (\b) through, so a minus sign or letters cannot be
        /// typed; the text handlers still parse the result because text can also be set from code.
        /// </summary>
        private void TB_KeyPressEvent(object sender, KeyPressEventArgs e)
        {
            string okchars = "1234567890\b";
            if (okchars.IndexOf(e.KeyChar.ToString()) < 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks each change of the byte box. A value must be 0 to 255 and then either lie in min
        /// to max or, when both are "-", appear in the values list. Accepted text goes to NewValue
        /// and refreshes the tree and list; rejected text is replaced by LastGoodValue, which
        /// raises this event again with the restored text.
        /// </summary>
        private void TB_CVByteValue_TextChanged(object sender, EventArgs e)              // alle Values
        {
            int ival, mymin, mymax;
            bool goodexit = false;
            if (TB_CVByteValue.Text.Length > 0)
            {
                // Text that is not a number or too long for an int counts as out of range.
                if (!Int32.TryParse(TB_CVByteValue.Text, out ival))                                             // Im Eingbefeld geändert
                {
                    ival = -1;
                }
                if ((ival > 255) || (ival < 0))
                {
                    MessageBox.Show("Value is out of range 0 - 255 !!");
                }
                else
                {
                    // The values list is consulted only when min and max are both "-"; as soon as
                    // either bound is set, the list is ignored.
                    if ((_SelModel.min.CompareTo("-") == 0) && (_SelModel.max.CompareTo("-") == 0))    // kein Min/Max
                    {
                        if (_SelModel.values.CompareTo("-") == 0)                                                                // keine Tabelle
                        {
                            goodexit = true;
                        }
                        else
                        {
                            // Matches whole numbers only, so 5 is not accepted when the list
                            // contains only 15.
                            goodexit = Regex.IsMatch(_SelModel.values, @"(?<!\d)" + ival + @"(?!\d)");                        //prüfe Wert in Tabelle
                        }
                        if (!goodexit)
                        {
                            MessageBox.Show("Only this values are valid " + _SelModel.values + " !!");
                        }
                    }
                    else
                    {
                        if (DebugLevel > 1)
                            OnRemoteTxtMessage("%%DecoderCVHandler: TB_CVByteValue_TextChanged, min und max '" + _SelModel.min + " - " + _SelModel.max + "'\n", _NodeAdr, true, true);

                        // A missing bound defaults to 0 or 255, so min "3" with max "-" accepts 3
                        // to 255; a bound that is not numeric makes Convert.ToInt32 throw.
                        if (_SelModel.min == "-")
                        {
                            mymin = 0;
                        }
                        else
                        {
                            mymin = Convert.ToInt32(_SelModel.min);
                        }
                        if (_SelModel.max == "-")
                        {
                            mymax = 255;
                        }
                        else
                        {
                            mymax = Convert.ToInt32(_SelModel.max);
                        }

                        if ((ival >= mymin) && (ival <= mymax))
                        {
                            goodexit = true;
                        }
                        else
                        {
                            MessageBox.Show("Value is out of range " + _SelModel.min + " - " + _SelModel.max + " !!");
                        }
                    }
                }
            }
            else   // Eingabe löschen ist erlaubt
            {
                // An empty box is accepted and stored in NewValue as an empty string.
                goodexit = true;
            }
            if (goodexit)
            {
                LastGoodValue = TB_CVByteValue.Text;
                TB_CVByteValueReal.Text = TB_CVByteValue.Text;
                _SelModel.NewValue = TB_CVByteValue.Text;
                UpdateAllOtherCVInTree(_SelModel,null);
                TLVDecoderCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
            else
            {
                // Putting back the last accepted text raises TextChanged again, and that value
                // passes the checks above.
                TB_CVByteValue.Text = LastGoodValue;
            }
        }


        /// <summary>
        /// Checks the integer box when focus leaves it. The range is 0 to 65535, or for DccLongAddr
        /// the min and max of the low node, which default to 128 and 10239 when they are not
        /// numbers. An out-of-range number restores LastGoodValue and shows the range; an empty box
        /// is not checked.
        /// </summary>
        private void TB_CVIntegerValue_Leave(object sender, EventArgs e)         // Zahleneingabe mit Minimal- Maximalwerten
        {
            int mymin = 0, mymax = 65535, ival = 0;
            bool canparse = false, isdcc128 = false;
            if (_TN_Low.vtype == "DccLongAddr")
            {
                isdcc128 = true;
                if (!Int32.TryParse(_TN_Low.max, out mymax))
                {
                    mymax = 10239;
                }
                if (!Int32.TryParse(_TN_Low.min, out mymin))
                {
                    mymin = 128;
                }
            }
            if (TB_CVIntegerValue.Text.Length > 0)
            {
                canparse = Int32.TryParse(TB_CVIntegerValue.Text, out ival);
                // Text that does not parse is checked as 128 for DccLongAddr or 0 otherwise, and
                // negative numbers are raised to the same values before the range check.
                if (!canparse)
                {
                    if (isdcc128)
                    {
                        ival = 128;
                    }
                    else
                    {
                        ival = 0;
                    }
                }
                else
                {
                    if (ival < 0)
                    {
                        ival = 0;
                        if (isdcc128)
                        {
                            ival = 128;
                        }
                    }
                }
                if ((ival < mymin) || (ival > mymax))
                {
                    // The box is restored before the message, and LastGoodValue stays as it was.
                    TB_CVIntegerValue.Text = LastGoodValue;
                    MessageBox.Show("Value '" + ival + "' is out of range " + Convert.ToString(mymin) + " - " + Convert.ToString(mymax) + " !!");
                }
                else
                {
                    LastGoodValue = TB_CVIntegerValue.Text;
                }
            }
        }


        /// <summary>
        /// Splits the integer box into the two CVs on each text change while
        /// TextChangedEventEnabled is set. The high and low boxes and the NewValue of both nodes
        /// are written, the parent node gets the combined value, and the tree view and list are
        /// rebuilt.
        /// </summary>
        private void TB_TextChangedEvent(object sender, EventArgs e)
        {
            int ip1 = 0;
            int ivalh = 0, ivall = 0;
            bool isdcc128 = false, canparse = false;

            if (TextChangedEventEnabled)
            {
                if (TB_CVIntegerValue.Text.Length > 0)
                {
                    canparse = Int32.TryParse(TB_CVIntegerValue.Text, out ip1);
                    if (!canparse)
                    {
                        if (isdcc128)
                        {
                            ip1 = 128;
                        }
                        else
                        {
                            ip1 = 0;
                        }
                    }
                    else
                    {
                        if (ip1 < 0)                                // keine negativen Werte
                        {
                            ip1 = 0;
                            if (isdcc128)
                            {
                                ip1 = 128;
                            }
                        }
                    }
                }
                // Only text that parses as an integer is written back, so an empty or non-numeric
                // box leaves the nodes unchanged.
                if (canparse)
                {
                    if (_TN_Low.vtype == "DccLongAddr")
                    {
                        isdcc128 = true;
                    }
                    // When either bit mask is set on the low node, the split is left to
                    // SplitValToValidBits instead of the plain division below.
                    if (_TN_Low.lowbits != "-" || _TN_Low.highbits != "-")
                    {
                        SplitValToValidBits(ip1, _TN_Low.lowbits, _TN_Low.highbits, out ivalh, out ivall);
                    }
                    else
                    {
                        // Example: 1000 gives high 3 and low 1000 - 768 = 232.
                        ivalh = ip1 / 256;
                        ivall = ip1 - (ivalh * 256);
                    }
                    // A DccLongAddr puts the 192 offset back on the high CV, so 1000 becomes high
                    // 195 and low 232, the reverse of the calculation in HandleDccLongAddr.
                    if (isdcc128)
                        TB_CVHighValue.Text = Convert.ToString(ivalh + 192);
                    else
                        TB_CVHighValue.Text = Convert.ToString(ivalh);

                    TB_CVLowValue.Text = Convert.ToString(ivall);
                    _TN_High.NewValue = TB_CVHighValue.Text;
                    _TN_Low.NewValue = TB_CVLowValue.Text;
                    // A parent node, when present, holds the combined value as decimal text next
                    // to the two byte CVs.
                    if (_TN_Low.Parent != null)
                    {
                        _TN_Low.Parent.NewValue = Convert.ToString(ip1);
                    }
                    // Both changed nodes are passed so the tree refresh covers the high and the
                    // low CV.
                    UpdateAllOtherCVInTree(_TN_High, _TN_Low);
                    TLVDecoderCV.RebuildAll(true);
                    OLV_CVList.BuildList();
                }               
            }
        }
        #endregion
    }

}
