/*
 * Provides the CV input panel of the vendor CV form, where each value type gets its own tab: a bit
 * array shown as check boxes and radio buttons, a byte or signed char, a 16-bit integer split over
 * a low and a high CV, and a 32-bit long split over four child CVs. Each Handle method reads the
 * selected node (_SelModel or the passed node), fills its tab and adds the tab when AlreadyOpen is
 * false. The matching change handler then validates the user's edits, writes the result into the
 * NewValue of the affected tree nodes, and rebuilds TLVVendorCV and OLV_CVList. The handlers rely
 * on fields the Handle methods set first: _TN_Low and _TN_High, _TN_LongNode, ValidKeys,
 * LastGoodValue and RB_CHECK_IS_NEEDED. Throughout, the string "-" stands for an entry the XML
 * file leaves unset.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using BiDiBLib;
using BiDiBMonitor.Properties;
using System.Linq;

namespace BiDiBMonitor
{
    public partial class FormVendorCV : Form
    {
        /// <summary>
        /// Fills the bit-array tab from _SelModel, where each set bit of bt.rbits puts that bit in
        /// the radio group and each clear bit makes it a stand-alone check box. The parsed values
        /// mask decides which of the eight controls are enabled, and NewValue decides which are
        /// checked.
        /// </summary>
        private void HandleBit(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            // Clearing this flag makes CB_CheckedChangedEvent and RB_Bit_CheckedChanged ignore the
            // Checked changes made below, so filling the tab does not write back into NewValue; it
            // is set again only at the end.
            RB_CHECK_IS_NEEDED = false;
            GB_CVBitarray.Text = _SelModel.Description + " (CV" + _SelModel.CV + ")";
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
            int thisvalue = Convert.ToInt32(_SelModel.Value);
            byte valueofbits;
            int intvalueofbarray;
            // An unset values entry enables all eight bits (mask 0xff).
            if (_SelModel.values.CompareTo("-") == 0)
            {
                // No valid bit-combination programmed in XML-File
                valueofbits = 0xff;
            }
            else
            {
                valueofbits = 0;
                // The values entry must parse as a whole number in 0..255 to act as the enable
                // mask; any other text shows an error in the current language and falls back to
                // enabling all bits.
                if (Int32.TryParse(_SelModel.values, out intvalueofbarray))
                {
                    if ((intvalueofbarray > 255) || (intvalueofbarray < 0))
                    {
                        if (delang)
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> ist ausserhalb von 0 - 255.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                        else
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> is not in the range of 0 - 255.\nPlease check the XML-File.\n<values> will set to 0xff.");
                        valueofbits = 0xff;
                    }
                    else
                    {
                        // Example: values "15" gives mask 0x0F, so only bits 0 to 3 can be
                        // enabled.
                        valueofbits = Convert.ToByte(_SelModel.values);
                    }
                }
                else
                {
                    if (delang)
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> kann nicht in eine Zahl umgewandelt werden.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                    else
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> can not convert to an integer value.\nPlease check the XML-File.\n<values> will set to 0xff.");
                    valueofbits = 0xff;
                }
            }
            CB_Bit0.Text = "";
            CB_Bit1.Text = "";
            CB_Bit2.Text = "";
            CB_Bit3.Text = "";
            CB_Bit4.Text = "";
            CB_Bit5.Text = "";
            CB_Bit6.Text = "";
            CB_Bit7.Text = "";
            // RB_Bit0 is checked before the per-bit loop below, so when no radio value matches,
            // RB_Bit0 remains the checked one.
            RB_Bit0.Checked = true;
            RB_Bit0.Text = "";
            RB_Bit1.Text = "";
            RB_Bit2.Text = "";
            RB_Bit3.Text = "";
            RB_Bit4.Text = "";
            RB_Bit5.Text = "";
            RB_Bit6.Text = "";
            RB_Bit7.Text = "";
            byte n;
            // n is the pending value of the CV; Convert.ToByte throws if NewValue is not a number
            // in 0..255.
            n = Convert.ToByte(_SelModel.NewValue);
            // Keeps only the radio-group bits of the pending value. Example: NewValue 37 (0x25)
            // with rbits 0x06 gives 0x04, and the radio whose valueK equals 4 is checked.
            byte thisradiovalue = (byte)(n & _SelModel.bt.rbits);
            // Bit 0 is a check box when its rbits bit is clear; the same pattern repeats below for
            // bits 1 to 7 with masks 0x02 to 0x80.
            if ((_SelModel.bt.rbits & 0x01) == 0)
            {
                // A control stays disabled unless its bit is set in the enable mask, even though
                // its text and checked state are still filled.
                if ((valueofbits & 0x01) > 0)
                {
                    CB_Bit0.Enabled = true;
                }
                CB_Bit0.Checked = false;
                // A check box mirrors its own bit of the pending value directly.
                if ((n & 0x01) > 0)
                {
                    CB_Bit0.Checked = true;
                }
                CB_Bit0.Text = _SelModel.bt.bit0;
                // A tool tip text of "-" means no tool tip is attached.
                if (_SelModel.bt.ToolTipText0.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip0.SetToolTip(CB_Bit0, _SelModel.bt.ToolTipText0);
                }
            }
            else
            {
                // For a radio bit, the button is checked by comparing the whole masked group value
                // with this button's valueK, not by testing a single bit.
                if ((valueofbits & 0x01) > 0)
                {
                    RB_Bit0.Enabled = true;
                }
                RB_Bit0.Text = _SelModel.bt.bit0;
                if (thisradiovalue == _SelModel.bt.value0)
                {
                    RB_Bit0.Checked = true;
                }
                if (_SelModel.bt.ToolTipText0.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip0.SetToolTip(RB_Bit0, _SelModel.bt.ToolTipText0);
                }
            }
            // Bit 1: check box when rbits bit 0x02 is clear, otherwise a radio button checked when
            // the masked group value equals value1.
            if ((_SelModel.bt.rbits & 0x02) == 0)
            {
                if ((valueofbits & 0x02) > 0)
                {
                    CB_Bit1.Enabled = true;
                }
                CB_Bit1.Checked = false;
                if ((n & 0x02) > 0)
                {
                    CB_Bit1.Checked = true;
                }
                CB_Bit1.Text = _SelModel.bt.bit1;
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip1.SetToolTip(CB_Bit1, _SelModel.bt.ToolTipText1);
                }
            }
            else
            {
                if ((valueofbits & 0x02) > 0)
                {
                    RB_Bit1.Enabled = true;
                }
                RB_Bit1.Text = _SelModel.bt.bit1;
                if (thisradiovalue == _SelModel.bt.value1)
                {
                    RB_Bit1.Checked = true;
                }
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip1.SetToolTip(RB_Bit1, _SelModel.bt.ToolTipText1);
                }
            }
            // Bit 2, same pattern with mask 0x04.
            if ((_SelModel.bt.rbits & 0x04) == 0)
            {
                if ((valueofbits & 0x04) > 0)
                {
                    CB_Bit2.Enabled = true;
                }
                CB_Bit2.Checked = false;
                if ((n & 0x04) > 0)
                {
                    CB_Bit2.Checked = true;
                }
                CB_Bit2.Text = _SelModel.bt.bit2;
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip2.SetToolTip(CB_Bit2, _SelModel.bt.ToolTipText2);
                }
            }
            else
            {
                if ((valueofbits & 0x04) > 0)
                {
                    RB_Bit2.Enabled = true;
                }
                RB_Bit2.Text = _SelModel.bt.bit2;
                if (thisradiovalue == _SelModel.bt.value2)
                {
                    RB_Bit2.Checked = true;
                }
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip2.SetToolTip(RB_Bit2, _SelModel.bt.ToolTipText2);
                }
            }
            // Bit 3, same pattern with mask 0x08.
            if ((_SelModel.bt.rbits & 0x08) == 0)
            {
                if ((valueofbits & 0x08) > 0)
                {
                    CB_Bit3.Enabled = true;
                }
                CB_Bit3.Checked = false;
                if ((n & 0x08) > 0)
                {
                    CB_Bit3.Checked = true;
                }
                CB_Bit3.Text = _SelModel.bt.bit3;
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip3.SetToolTip(CB_Bit3, _SelModel.bt.ToolTipText3);
                }
            }
            else
            {
                if ((valueofbits & 0x08) > 0)
                {
                    RB_Bit3.Enabled = true;
                }
                RB_Bit3.Text = _SelModel.bt.bit3;
                if (thisradiovalue == _SelModel.bt.value3)
                {
                    RB_Bit3.Checked = true;
                }
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip3.SetToolTip(RB_Bit3, _SelModel.bt.ToolTipText3);
                }
            }
            // Bit 4, same pattern with mask 0x10.
            if ((_SelModel.bt.rbits & 0x10) == 0)
            {
                if ((valueofbits & 0x10) > 0)
                {
                    CB_Bit4.Enabled = true;
                }
                CB_Bit4.Checked = false;
                if ((n & 0x10) > 0)
                {
                    CB_Bit4.Checked = true;
                }
                CB_Bit4.Text = _SelModel.bt.bit4;
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip4.SetToolTip(CB_Bit4, _SelModel.bt.ToolTipText4);
                }
            }
            else
            {
                if ((valueofbits & 0x10) > 0)
                {
                    RB_Bit4.Enabled = true;
                }
                RB_Bit4.Text = _SelModel.bt.bit4;
                if (thisradiovalue == _SelModel.bt.value4)
                {
                    RB_Bit4.Checked = true;
                }
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip4.SetToolTip(RB_Bit4, _SelModel.bt.ToolTipText4);
                }
            }
            // Bit 5, same pattern with mask 0x20.
            if ((_SelModel.bt.rbits & 0x20) == 0)
            {
                if ((valueofbits & 0x20) > 0)
                {
                    CB_Bit5.Enabled = true; ;
                }
                CB_Bit5.Checked = false;
                if ((n & 0x20) > 0)
                {
                    CB_Bit5.Checked = true;
                }
                CB_Bit5.Text = _SelModel.bt.bit5;
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip5.SetToolTip(CB_Bit5, _SelModel.bt.ToolTipText5);
                }
            }
            else
            {
                if ((valueofbits & 0x20) > 0)
                {
                    RB_Bit5.Enabled = true;
                }
                RB_Bit5.Text = _SelModel.bt.bit5;
                if (thisradiovalue == _SelModel.bt.value5)
                {
                    RB_Bit5.Checked = true;
                }
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip5.SetToolTip(RB_Bit5, _SelModel.bt.ToolTipText5);
                }
            }
            // Bit 6, same pattern with mask 0x40.
            if ((_SelModel.bt.rbits & 0x40) == 0)
            {
                if ((valueofbits & 0x40) > 0)
                {
                    CB_Bit6.Enabled = true;
                }
                CB_Bit6.Checked = false;
                if ((n & 0x40) > 0)
                {
                    CB_Bit6.Checked = true;
                }
                CB_Bit6.Text = _SelModel.bt.bit6;
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip6.SetToolTip(CB_Bit6, _SelModel.bt.ToolTipText6);
                }
            }
            else
            {
                if ((valueofbits & 0x40) > 0)
                {
                    RB_Bit6.Enabled = true;
                }
                RB_Bit6.Text = _SelModel.bt.bit6;
                if (thisradiovalue == _SelModel.bt.value6)
                {
                    RB_Bit6.Checked = true;
                }
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip6.SetToolTip(RB_Bit6, _SelModel.bt.ToolTipText6);
                }
            }
            // Bit 7, same pattern with mask 0x80.
            if ((_SelModel.bt.rbits & 0x80) == 0)
            {
                if ((valueofbits & 0x80) > 0)
                {
                    CB_Bit7.Enabled = true;
                }
                CB_Bit7.Checked = false;
                if ((n & 0x80) > 0)
                {
                    CB_Bit7.Checked = true;
                }
                CB_Bit7.Text = _SelModel.bt.bit7;
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip7.SetToolTip(CB_Bit7, _SelModel.bt.ToolTipText7);
                }
            }
            else
            {
                if ((valueofbits & 0x80) > 0)
                {
                    RB_Bit7.Enabled = true;
                }
                RB_Bit7.Text = _SelModel.bt.bit7;
                if (thisradiovalue == _SelModel.bt.value7)
                {
                    RB_Bit7.Checked = true;
                }
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0)
                {
                    _SelModel.bt.ToolTip7.SetToolTip(RB_Bit7, _SelModel.bt.ToolTipText7);
                }
            }
            // The integer box shows the stored Value, not the pending NewValue the controls were
            // set from.
            TB_CVBitInteger.Text = _SelModel.Value;
            // The tab is added and selected only the first time; when it is already open, only its
            // contents are refreshed.
            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(TP_CVBit);
                TC_CVInput.SelectedTab = TP_CVBit;
            }

            // From here on, user clicks on the bit controls update NewValue.
            RB_CHECK_IS_NEEDED = true;
            return;
        }

        /// <summary>
        /// Rebuilds the CV value when any bit check box changes: the check box bits are summed and
        /// combined with the radio-group bits kept from NewValue.
        /// </summary>
        private void CB_CheckedChangedEvent(object sender, EventArgs e)
        {
            if (RB_CHECK_IS_NEEDED)
            {
                // Sums the weight of each checked box, bit0 = 1 up to bit7 = 0x80.
                int tempvalue = 0;
                if (CB_Bit0.Checked)
                {
                    tempvalue++;
                }
                if (CB_Bit1.Checked)
                {
                    tempvalue += 2;
                }
                if (CB_Bit2.Checked)
                {
                    tempvalue += 4;
                }
                if (CB_Bit3.Checked)
                {
                    tempvalue += 8;
                }
                if (CB_Bit4.Checked)
                {
                    tempvalue += 0x10;
                }
                if (CB_Bit5.Checked)
                {
                    tempvalue += 0x20;
                }
                if (CB_Bit6.Checked)
                {
                    tempvalue += 0x40;
                }
                if (CB_Bit7.Checked)
                {
                    tempvalue += 0x80;
                }
                byte n;
                // n keeps only the radio-group bits of the pending value, since radio choices are
                // not represented by check boxes.
                n = Convert.ToByte(_SelModel.NewValue);
                n &= (byte)_SelModel.bt.rbits;
                // Clears the radio-group bits of the summed value, then ORs in the kept ones.
                // Example: rbits 0x0C, NewValue 8, boxes for bits 0 and 4 checked: 0x11 & ~0x0C =
                // 0x11, n = 8 & 0x0C = 8, result 0x19 = 25.
                tempvalue &= ~_SelModel.bt.rbits;
                tempvalue |= n;
                // The result is written to both the integer box and NewValue, then both views are
                // rebuilt so they show the pending change.
                TB_CVBitInteger.Text = Convert.ToString(tempvalue);
                _SelModel.NewValue = TB_CVBitInteger.Text;
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        /// <summary>
        /// Applies a radio-button choice by replacing the radio-group bits of NewValue with the
        /// chosen button's valueK, keeping all other bits.
        /// </summary>
        private void RB_Bit_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_CHECK_IS_NEEDED)
            {
                // Each change of a radio group raises this event twice, once for the button being
                // unchecked; only the newly checked button is acted on.
                RadioButton rbc = sender as RadioButton;
                if (rbc != null && rbc.Checked)
                {
                    string thisvalue;
                    // Maps the button name to its valueK; an unknown name uses 0, which clears
                    // every radio-group bit.
                    switch (rbc.Name)
                    {
                        case "RB_Bit0": thisvalue = Convert.ToString(_SelModel.bt.value0); break;
                        case "RB_Bit1": thisvalue = Convert.ToString(_SelModel.bt.value1); break;
                        case "RB_Bit2": thisvalue = Convert.ToString(_SelModel.bt.value2); break;
                        case "RB_Bit3": thisvalue = Convert.ToString(_SelModel.bt.value3); break;
                        case "RB_Bit4": thisvalue = Convert.ToString(_SelModel.bt.value4); break;
                        case "RB_Bit5": thisvalue = Convert.ToString(_SelModel.bt.value5); break;
                        case "RB_Bit6": thisvalue = Convert.ToString(_SelModel.bt.value6); break;
                        case "RB_Bit7": thisvalue = Convert.ToString(_SelModel.bt.value7); break;
                        default: thisvalue = "0"; break;
                    }
                    // Convert.ToByte throws if NewValue or the chosen value is outside 0..255.
                    byte newvalue = Convert.ToByte(_SelModel.NewValue);
                    byte thisvalueb = Convert.ToByte(thisvalue);

                    // Alte Werte löschen
                    newvalue &= (byte)~(_SelModel.bt.rbits);
                    // Aktueller Wert
                    thisvalueb &= _SelModel.bt.rbits;
                    // Example: rbits 0x30, NewValue 0x13 (19), RB_Bit5 chosen with value5 0x20:
                    // 0x13 & ~0x30 = 0x03, 0x20 & 0x30 = 0x20, result 0x23 = 35.
                    newvalue |= thisvalueb;
                    TB_CVBitInteger.Text = Convert.ToString(newvalue);
                    _SelModel.NewValue = TB_CVBitInteger.Text;
                    TLVVendorCV.RebuildAll(true);
                    OLV_CVList.BuildList();
                }
            }
            return;
        }

        /// <summary>
        /// Combines four child CVs into one 32-bit value, little-endian, checks it against the
        /// range of the first child and stores it on the parent node; the tab is filled only when
        /// NodeSelected is true.
        /// </summary>
        private void HandleLong(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen, bool NodeSelected)
        {
            bool valid = false;
            uint value32 = 0;

            // A node without children is one of the four byte CVs, so its parent is the long node;
            // otherwise the node itself is the long node.
            if (thisnode.Children.Count == 0)
            {
                _TN_LongNode = thisnode.Parent;
            }
            else
            {
                _TN_LongNode = thisnode;
            }

            // Only digits and backspace (0x08) are accepted by TB_KeyPressEvent for the long
            // value.
            ValidKeys = "0123456789\x08";
            // Exactly four children are required; with any other count valid stays false and
            // neither the node nor the tab is touched.
            if (_TN_LongNode.Children.Count == 4)
            {
                LB_CVLong0.Text = "CV " + _TN_LongNode.Children[0].CV;
                LB_CVLong1.Text = "CV " + _TN_LongNode.Children[1].CV;
                LB_CVLong2.Text = "CV " + _TN_LongNode.Children[2].CV;
                LB_CVLong3.Text = "CV " + _TN_LongNode.Children[3].CV;
                // Child 0 is the lowest byte and child 3 the highest; an unset "-" child counts as
                // 0. Example: children 16, 39, 0, 0 give 16 + 39 * 256 = 10000.
                value32 = 0;
                uint tempuint = 0;
                if (_TN_LongNode.Children[0].Value == "-")
                    tempuint = 0;
                else
                    tempuint = Convert.ToUInt32(_TN_LongNode.Children[0].Value);
                value32 |= tempuint;
                if (_TN_LongNode.Children[1].Value == "-")
                    tempuint = 0;
                else
                    tempuint = Convert.ToUInt32(_TN_LongNode.Children[1].Value);
                tempuint <<= 8;
                value32 |= tempuint;
                if (_TN_LongNode.Children[2].Value == "-")
                    tempuint = 0;
                else
                    tempuint = Convert.ToUInt32(_TN_LongNode.Children[2].Value);
                tempuint <<= 16;
                value32 |= tempuint;
                if (_TN_LongNode.Children[3].Value == "-")
                    tempuint = 0;
                else
                    tempuint = Convert.ToUInt32(_TN_LongNode.Children[3].Value);
                tempuint <<= 24;
                value32 |= tempuint;

                // The allowed range comes from the first child; "-" means 0 for min and 0xffffffff
                // for max.
                uint valueCVmin, valueCVmax;
                if (_TN_LongNode.Children[0].min == "-")
                {
                    valueCVmin = 0;
                }
                else
                {
                    valueCVmin = Convert.ToUInt32(_TN_LongNode.Children[0].min);
                }

                if (_TN_LongNode.Children[0].max == "-")
                {
                    valueCVmax = 0xffffffff;
                }
                else
                {
                    valueCVmax = Convert.ToUInt32(_TN_LongNode.Children[0].max);
                }

                // An out-of-range combined value only shows a message; the node keeps its old
                // Value and the tab is not shown.
                if ((value32 >= valueCVmin) && (value32 <= valueCVmax))
                {
                    valid = true;
                }
                else
                {
                    MessageBox.Show("Value of CV from type 'LONG' is out of range: min = " + _TN_LongNode.Children[0].min +
                                        ", max = " + _TN_LongNode.Children[0].max + "\n CV " + _TN_LongNode.Children[0].CV +
                                        ", " + _TN_LongNode.Children[1].CV + ", " + _TN_LongNode.Children[2].CV +
                                        ", " + _TN_LongNode.Children[3].CV);
                }
            }
            if (valid)
            {
                // Value and NewValue of the long node are both set to the combined decimal string,
                // so the node itself shows no pending change.
                _TN_LongNode.Value = System.Convert.ToString(value32);
                _TN_LongNode.NewValue = _TN_LongNode.Value;
                if (NodeSelected)
                {
                    TB_CVLongValue.Text = _TN_LongNode.Value;

                    // The four byte boxes show the stored Value of each child.
                    TB_CVLong0.Text = _TN_LongNode.Children[0].Value;
                    TB_CVLong1.Text = _TN_LongNode.Children[1].Value;
                    TB_CVLong2.Text = _TN_LongNode.Children[2].Value;
                    TB_CVLong3.Text = _TN_LongNode.Children[3].Value;
                    if (!AlreadyOpen)
                    {
                        TC_CVInput.TabPages.Add(TP_CVLong);
                        TC_CVInput.SelectedTab = TP_CVLong;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a 16-bit value split over two CVs whose numbers come from the node's low and high
        /// fields; the selected node may be either one, and the other is looked up by CV number.
        /// </summary>
        private void HandleInt(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            bool valid = false;
            // Convert.ToInt32 throws if low or high is not numeric, so both must hold CV numbers
            // here.
            int cvlow = Convert.ToInt32(thisnode.low);
            string cvlows = Convert.ToString(cvlow);
            int cvhigh = Convert.ToInt32(thisnode.high);
            string cvhighs = Convert.ToString(cvhigh);
            ValidKeys = "0123456789\x08";
            // The node is matched by its CV string; if it equals neither the low nor the high CV
            // number, valid stays false and nothing is shown.
            if (thisnode.CV.CompareTo(cvlows) == 0)
            {
                _TN_Low = thisnode;
                // A CV not yet answered shows its pending NewValue; an answered one shows its read
                // Value.
                if (!_TN_Low.answered)
                {
                    TB_CVLowValue.Text = _TN_Low.NewValue;
                }
                else
                {
                    TB_CVLowValue.Text = _TN_Low.Value;
                }
                label_CVLowName.Text = _TN_Low.Description + "(" + _TN_Low.CV + ")";
                // The partner CV must exist in CVXHandler.CVList; otherwise a message is shown and
                // the tab is not opened.
                _TN_High = SearchCV(cvhighs);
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
                    valid = true;
                }
                else
                {
                    MessageBox.Show("High not found");
                }
            }
            else if (thisnode.CV.CompareTo(cvhighs) == 0)
            {
                // Mirror of the branch above with the selected node as the high byte.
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
                _TN_Low = SearchCV(cvlows);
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
                    valid = true;
                }
                else
                {
                    MessageBox.Show("Low not found");
                }
            }
            if (valid)
            {
                int l = 0, h = 0;
                // A box containing "---" counts as 0 for the combined value.
                if (!TB_CVLowValue.Text.Contains("---"))
                    l = Convert.ToInt32(TB_CVLowValue.Text);
                if (!TB_CVHighValue.Text.Contains("---"))
                    h = Convert.ToInt32(TB_CVHighValue.Text);
                // Example: low 232 and high 3 give 3 * 256 + 232 = 1000.
                TB_CVIntegerValue.Text = Convert.ToString(h * 256 + l);
                // Stored so TB_TextChangedEvent can restore this text when a later entry is out of
                // range.
                LastGoodValue = TB_CVIntegerValue.Text;

                if (!AlreadyOpen)
                {
                    TC_CVInput.TabPages.Add(TP_CVLowHigh);
                    TC_CVInput.SelectedTab = TP_CVLowHigh;
                }
            }
        }

        /// <summary>
        /// Shows a byte CV as a signed value by reinterpreting the stored byte as two's complement,
        /// so 200 is shown as -56 and 100 stays 100.
        /// </summary>
        private void HandleSignedChar(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            byte valueatcv;
            sbyte val = 0;

            label_ValidValues.Text = "";
            int cvnr = Convert.ToInt32(_SelModel.CV);
            label_CVName.Text = "CV" + _SelModel.CV;

            if (_SelModel.min != "-")
            {
                label_ValidValues.Text = _SelModel.min + " - " + _SelModel.max;
            }
            if (_SelModel.values != "-")
            {
                label_ValidValues.Text = _SelModel.values;
            }

            // The minus sign is allowed here in addition to digits and backspace.
            ValidKeys = "-0123456789\x08";

            // LastGoodValue takes the box text from before it is filled for this CV.
            LastGoodValue = TB_CVByteValue.Text;

            // When Value does not parse as a byte (for example "-"), the boxes keep their old text
            // and the tab is neither added nor renamed.
            if (byte.TryParse(_SelModel.Value, out valueatcv))
            {
                val = (sbyte)valueatcv;
                TB_CVByteValue.Text = System.Convert.ToString(val);
                TB_CVByteValueReal.Text = _SelModel.Value;

                if (!AlreadyOpen)
                {
                    TC_CVInput.TabPages.Add(TP_CVByte);
                    TC_CVInput.SelectedTab = TP_CVByte;
                }
                TP_CVByte.Text = "Signed Char, CV" + _SelModel.CV;
            }
        }

        /// <summary>
        /// Shows a plain byte CV; the valid-values label shows min - max, but a values list, when
        /// present, replaces it.
        /// </summary>
        private void HandleByte(t_CV_XMLFile_Handler.CVTreeNode thisnode, bool AlreadyOpen)
        {
            label_ValidValues.Text = "";
            int cvnr = Convert.ToInt32(_SelModel.CV);
            label_CVName.Text = "CV" + _SelModel.CV;

            if (_SelModel.min != "-")
            {
                label_ValidValues.Text = _SelModel.min + " - " + _SelModel.max;
            }
            if (_SelModel.values != "-")
            {
                label_ValidValues.Text = _SelModel.values;
            }
            // No minus sign here, so only unsigned digits can be typed.
            ValidKeys = "0123456789\x08";

            LastGoodValue = TB_CVByteValue.Text;

            TB_CVByteValue.Text = _SelModel.Value;
            TB_CVByteValueReal.Text = _SelModel.Value;

            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(TP_CVByte);
                TC_CVInput.SelectedTab = TP_CVByte;
            }
            TP_CVByte.Text = "Byte - CV " + _SelModel.CV;
        }

        //----------------------------------------------------------
        // Input for CV Bytes
        //----------------------------------------------------------
        private void TB_KeyPressEvent(object sender, KeyPressEventArgs e)
        {
            // Any character not in ValidKeys, set by the last Handle method, is swallowed; "\x08"
            // keeps backspace working.
            if (ValidKeys.IndexOf(e.KeyChar.ToString()) < 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validates the byte or signed-char box on each edit and, when valid, stores the raw byte
        /// as NewValue of _SelModel.
        /// </summary>
        private void TB_CVByteValue_TextChanged(object sender, EventArgs e)
        {
            int max, param;
            int upper, lower;

            bool ValueIsValid = false;

            // The type limits are 0..255 for a byte and -127..127 for a signed char.
            max = 255;
            param = 0;
            if (_SelModel.vtype == "SignedChar")
            {
                max = 127;
                param = -127;
            }

            // Value needs to be in the range of 0 ... max, except: values exists...
            int x = 0;
            if (TB_CVByteValue.Text.Length > 0)
            {
                // A lone "-" or text that does not parse skips all checks and leaves ValueIsValid
                // false.
                if ((TB_CVByteValue.Text != "-") && (Int32.TryParse(TB_CVByteValue.Text, out x)))
                {
                    // The type range is checked first; example: 300 in a byte box gives "Value 300
                    // is out of range 0 - 255 !!".
                    if ((x > max) || (x < param))
                    {
                        MessageBox.Show("Value " + x + " is out of range " + param + " - " + max + " !!");
                    }
                    else if ((_SelModel.min.CompareTo("-") == 0) && (_SelModel.max.CompareTo("-") == 0))
                    {
                        // With neither min nor max set, a values list, if any, decides what is
                        // allowed.
                        if (_SelModel.values.CompareTo("-") == 0)
                        {
                            ValueIsValid = true;
                        }
                        else
                        {
                            // The pattern matches x as a whole number in the list, not preceded by
                            // a digit or minus sign and not followed by a digit. Example: in
                            // "1,3,12", 3 matches, while 2 does not, since it follows the digit 1.
                            ValueIsValid = System.Text.RegularExpressions.Regex.IsMatch(_SelModel.values, @"(?<![\d-])" + x + @"(?!\d)");
                        }
                        if(!ValueIsValid)
                        {
                            MessageBox.Show("Only this values are valid " + _SelModel.values + " !!");
                        }
                    }
                    else
                    {
                        // When min or max is set, the values list is ignored; an unset side
                        // defaults to 0 or 255.
                        if (_SelModel.min == "-")
                        {
                            lower = 0;
                        }
                        else
                        {
                            lower = Convert.ToInt32(_SelModel.min);
                        }
                        if (_SelModel.max == "-")
                        {
                            upper = 255;
                        }
                        else
                        {
                            upper = Convert.ToInt32(_SelModel.max);
                        }
                        if ((x >= lower) && (x <= upper))
                        {
                            ValueIsValid = true;
                        }
                        else
                        {
                            MessageBox.Show("Value '" + System.Convert.ToString(x) + "' is out of range " +
                                                            _SelModel.min + " - " + _SelModel.max + " !!");
                        }
                    }
                }
                // A lone minus in a signed box is an unfinished entry; it stays invalid, and the
                // branch below leaves it in the box so typing can continue.
                if ((TB_CVByteValue.Text == "-") && (_SelModel.vtype == "SignedChar"))
                {
                    ValueIsValid = false;
                }
            }
            else
            {
                // An empty box counts as valid.
                ValueIsValid = true;
            }
            if (ValueIsValid)
            {
                // Remembered so a later invalid "-" in a byte box can be rolled back to it.
                LastGoodValue = TB_CVByteValue.Text;
                if (_SelModel.vtype == "SignedChar")
                {
                    // A signed entry is stored as its two's-complement byte; example: -56 becomes
                    // 200.
                    byte tempbyte = (byte)Convert.ToSByte(TB_CVByteValue.Text);
                    TB_CVByteValueReal.Text = Convert.ToString(tempbyte);
                }
                else
                {
                    TB_CVByteValueReal.Text = TB_CVByteValue.Text;
                }
                // NewValue is only written when the raw byte differs from the stored Value, so
                // re-entering the read value does not change NewValue.
                if (TB_CVByteValueReal.Text != _SelModel.Value)
                {
                    _SelModel.NewValue = TB_CVByteValueReal.Text;
                }
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
            else
            {
                // Only a lone "-" in a byte box is rolled back; other invalid text stays in the
                // box after the message.
                if ((TB_CVByteValue.Text == "-") && (_SelModel.vtype != "SignedChar"))
                {
                    TB_CVByteValue.Text = LastGoodValue;
                }
            }
        }
        //----------------------------------------------------------
        // Input for CV Longs
        //----------------------------------------------------------
        private void TB_CVLongValue_TextChanged(object sender, EventArgs e)
        {
            uint x = 0;
            // The node from HandleLong is redirected to its parent if it has no children, so the
            // four children below can be reached.
            if (_TN_LongNode.Children.Count == 0)
            {
                _TN_LongNode = _TN_LongNode.Parent;
            }
            uint lower, upper;
            ulong wert;

            bool ValueIsValid = false;

            // Unlike HandleLong, the range here comes from the long node's own min and max, with
            // "-" meaning 0 and 0xffffffff.
            if (TB_CVLongValue.Text.Length > 0)
            {
                lower = 0;
                if (_TN_LongNode.min != "-")
                {
                    lower = Convert.ToUInt32(_TN_LongNode.min);
                }
                upper = 0xffffffff;
                if (_TN_LongNode.max != "-")
                {
                    upper = Convert.ToUInt32(_TN_LongNode.max);
                }

                // Convert.ToUInt32 throws on text that is not a number in the uint range.
                wert = Convert.ToUInt32(TB_CVLongValue.Text);
                if ((wert >= lower) && (wert <= upper))
                {
                    ValueIsValid = true;
                    x = Convert.ToUInt32(TB_CVLongValue.Text);
                }
                else
                {
                    MessageBox.Show("Value " + wert + " is out of range " + lower + " - " + upper + " !!");
                }
            }
            else
            {
                x = 0;
                ValueIsValid = true;
            }

            if (ValueIsValid)
            {
                LastGoodValue = TB_CVLongValue.Text;
                // Splits the value into four bytes, lowest first. Example: 10000 (0x2710) gives
                // 16, 39, 0, 0.
                uint[] array = new uint[4];
                array[0] = (x & 0x000000ff);
                array[1] = (x & 0x0000ff00);
                array[2] = (x & 0x00ff0000);
                array[3] = (x & 0xff000000);
                array[1] = array[1] >> 8;
                array[2] = array[2] >> 16;
                array[3] = array[3] >> 24;
                // While LongAnswer is set, the children's NewValue entries are left unchanged and
                // only the parent's Value is updated.
                if (!LongAnswer)
                {
                    _TN_LongNode.Children[0].NewValue = Convert.ToString(array[0]);
                    _TN_LongNode.Children[1].NewValue = Convert.ToString(array[1]);
                    _TN_LongNode.Children[2].NewValue = Convert.ToString(array[2]);
                    _TN_LongNode.Children[3].NewValue = Convert.ToString(array[3]);
                }
                _TN_LongNode.Value = TB_CVLongValue.Text;
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
            else
            {
                // Setting the text back to LastGoodValue raises this event again, this time with
                // the last accepted value.
                TB_CVLongValue.Text = LastGoodValue;
            }
        }

        //----------------------------------------------------------
        // Input for CV Integers
        //----------------------------------------------------------
        private void TB_TextChangedEvent(object sender, EventArgs e)
        {
            // Splits the 16-bit integer box into high and low bytes and writes them into the CV
            // nodes that HandleInt stored in _TN_High and _TN_Low.
            Int32 x, L, H;

            bool ValueIsValid = false;

            L = 0;
            H = 0;

            // Value needs to be in the range of 0 ... 65535
            if (TB_CVIntegerValue.Text.Length > 0)
            {
                // Convert.ToInt32 throws on text that is not a number.
                x = Convert.ToInt32(TB_CVIntegerValue.Text);
                if ((x > 65535) || (x < 0))
                {
                    // Restoring LastGoodValue raises this event again with the last accepted
                    // value, which then writes the bytes.
                    TB_CVIntegerValue.Text = LastGoodValue;
                    MessageBox.Show("Value is out of range 0 - 65535 !!");
                }
                else
                {
                    LastGoodValue = TB_CVIntegerValue.Text;
                    // Example: 1000 gives H = 3 and L = 1000 - 768 = 232.
                    H = x / 256;
                    L = x - (H * 256);
                    ValueIsValid = true;
                }
            }
            else
            {
                // An empty box is treated as 0, so both bytes are written as 0.
                ValueIsValid = true;
            }
            if (ValueIsValid)
            {
                TB_CVHighValue.Text = Convert.ToString(H);
                TB_CVLowValue.Text = Convert.ToString(L);
                _TN_High.NewValue = TB_CVHighValue.Text;
                _TN_Low.NewValue = TB_CVLowValue.Text;
                // When the low CV has a parent node, the parent's NewValue gets the combined value
                // too.
                if (_TN_Low.Parent != null)
                {
                    _TN_Low.Parent.NewValue = Convert.ToString(H * 256 + L);
                }  
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        //----------------------------------------------------------
        // Helper functions
        //----------------------------------------------------------
        private t_CV_XMLFile_Handler.CVTreeNode SearchCV(String CV)
        {
            // List.Find returns the first node whose CV string equals the argument exactly, or
            // null when none does.
            t_CV_XMLFile_Handler.CVTreeNode ReturnValue = null;

            ReturnValue =
                CVXHandler.CVList.Find(delegate(t_CV_XMLFile_Handler.CVTreeNode Item)
                {
                    return (Item.CV == CV);
                });

            return (ReturnValue);
        }

        /// <summary>
        /// Parses a comma-separated list of numbers into bytes; Byte.Parse throws on an entry that
        /// is not a number in 0..255.
        /// </summary>
        private byte[] GetListOfValues(string vstr, int ifbit)
        {
            byte[] result;
            string[] valuelist;

            valuelist = vstr.Split(new char[] { ',' });

            // Generate Values
            result = new byte[8];
            // With ifbit 0 the array has eight slots, so unused slots stay 0 and more than eight
            // entries raise an index error; otherwise it has one slot per entry.
            if (ifbit != 0)
            {
                result = new byte[valuelist.Length];
            }
            int i = 0;
            for (i = 0; i < valuelist.Length; i++)
            {
                result[i] = System.Byte.Parse(valuelist[i]);
            }

            for (int j = i; j < valuelist.Length; j++)
            {
                result[j] = System.Convert.ToByte(1 << j);
            }

            return (result);
        }

        /// <summary>
        /// Reports whether bitn occurs in the given byte array; bitn is cast to a byte before
        /// comparing, so only its low eight bits count.
        /// </summary>
        private bool IsBitInGroupTwo(int bitn, byte[] RadioGroupTwo)
        {
            bool result = false;

            for (int i = 0; i < RadioGroupTwo.Length; i++)
            {
                if ((Byte)bitn == RadioGroupTwo[i])
                {
                    result = true;
                    break;
                }
            }

            return (result);
        }
    }
}
