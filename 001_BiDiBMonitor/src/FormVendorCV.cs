/*
 * Keeps a form's reverser editors and bit-choice editor in step with CV values, which are held as
 * decimal strings in the tree nodes' NewValue. Two arrays hold 16 reverser entries each.
 * ReverserPrio holds 0 or 1 per entry for CV65/CV66; ReverserInOut holds bit 0 for the On CVs
 * 47/48 and bit 1 for the Off CVs 49/50, with entry i in bit i of the low CV below 8 and in bit
 * i-8 of the high CV otherwise. The Get...FromCVs methods unpack the CV bytes into the arrays, the
 * check box handlers edit the arrays, and SetCheckBoxes/SetPrioCheckBoxes repaint the boxes and
 * repack the bytes. HandleBitRadiobutton splits a node's NewValue into a radio-group offset and a
 * choice value, and the radio and combo handlers add the two back together. Each write to a CV
 * ends by rebuilding TLVVendorCV and OLV_CVList, and boolean flags mute the handlers while code
 * sets controls itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using BrightIdeasSoftware;
using BiDiBLib;
using System.IO;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;
using RadioGroupTwoItem = BiDiBLib.t_CV_XMLFile_Handler.RadioGroupTwoItem;

namespace BiDiBMonitor
{
    /// <summary>
    /// Public class FormVendorCV.
    /// Derived from Form class.
    /// </summary>
    public partial class FormVendorCV : System.Windows.Forms.Form
    {
        /// <summary>
        /// Repacks ReverserPrio into CV65 and CV66 and mirrors it on the CheckPrio boxes. Only
        /// entries equal to 1 set a bit. Any other value unchecks the box but leaves its Enabled
        /// state as it was. Example: entries 2 and 9 at 1 give a low byte of 4 and a high byte of
        /// 2.
        /// </summary>
        private void SetPrioCheckBoxes()
        {
            int i;
            byte ResultLow = 0;
            byte ResultHigh = 0;
            for (i = 0; i < 16; i++)
            {
                if (ReverserPrio[i] == 1)
                {
                    CheckPrio[i].Checked = true;
                    CheckPrio[i].Enabled = true;

                    // Entries 0 to 7 go to the low byte at bit i, and entries 8 to 15 go to the
                    // high byte at bit i-8, so entry 9 adds 2 to ResultHigh.
                    if (i < 8)
                    {
                        ResultLow |= (byte)(1 << i);
                    }
                    else
                    {
                        ResultHigh |= (byte)(1 << (i - 8));
                    }
                }
                else
                {
                    CheckPrio[i].Checked = false;
                }
            }
            // Both bytes are rebuilt from zero on each call and stored as decimal strings, and the
            // two list views are rebuilt afterwards so the new values show.
            CV65_ReverserPrioLow.NewValue = Convert.ToString(ResultLow);
            CV66_ReverserPrioHigh.NewValue = Convert.ToString(ResultHigh);
            TLVVendorCV.RebuildAll(true);
            OLV_CVList.BuildList();
        }



        /// <summary>
        /// Repaints the In/Out box pairs from ReverserInOut and repacks the array into four CVs.
        /// State 1 sets the entry's bit in CV47/48 and locks the Out box. State 2 sets it in
        /// CV49/50 and locks the In box. State 0 leaves both boxes unchecked and free. Example:
        /// entry 0 at 1 and entry 8 at 2 give CV47 "1", CV48 "0", CV49 "0" and CV50 "1".
        /// </summary>
        private void SetCheckBoxes()
        {
            int i;
            byte ResultLow = 0;
            byte ResultHigh = 0;
            byte ResultOff_Low = 0;
            byte ResultOff_High = 0;
            for (i = 0; i < 16; i++)
            {
                if (ReverserInOut[i] == 1)
                {
                    // Disabling the opposite box keeps In and Out exclusive, so an entry can move
                    // between 1 and 2 only by passing through 0.
                    CheckIn[i].Checked = true;
                    CheckIn[i].Enabled = true;
                    CheckIn[i].Refresh();
                    CheckOut[i].Checked = false;
                    CheckOut[i].Enabled = false;
                    CheckOut[i].Refresh();

                    if (i < 8)
                    {
                        ResultLow |= (byte)(1 << i);
                    }
                    else
                    {
                        ResultHigh |= (byte)(1 << (i - 8));
                    }
                }
                if (ReverserInOut[i] == 2)
                {
                    CheckIn[i].Checked = false;
                    CheckIn[i].Enabled = false;
                    CheckIn[i].Refresh();
                    CheckOut[i].Checked = true;
                    CheckOut[i].Enabled = true;
                    CheckOut[i].Refresh();
                    if (i < 8)
                    {
                        ResultOff_Low |= (byte)(1 << i);
                    }
                    else
                    {
                        ResultOff_High |= (byte)(1 << (i - 8));
                    }
                }
                // A state of 3, which GetReverserOffFromCVs can leave in entries 0 to 7, matches
                // none of the three branches. Both boxes keep whatever state they had, and neither
                // CV gets that entry's bit.
                if (ReverserInOut[i] == 0)
                {
                    CheckIn[i].Checked = false;
                    CheckIn[i].Enabled = true;
                    CheckIn[i].Refresh();
                    CheckOut[i].Checked = false;
                    CheckOut[i].Enabled = true;
                    CheckOut[i].Refresh();
                }
            }
            // All four CVs are written on every call, even when only one entry changed.
            CV47_ReverserOnLow.NewValue = Convert.ToString(ResultLow);
            CV48_ReverserOnHigh.NewValue = Convert.ToString(ResultHigh);
            CV49_ReverserOffLow.NewValue = Convert.ToString(ResultOff_Low);
            CV50_ReverserOffHigh.NewValue = Convert.ToString(ResultOff_High);
            TLVVendorCV.RebuildAll(true);
            OLV_CVList.BuildList();
        }

        /// <summary>
        /// Copies every CheckPrio box into ReverserPrio, moving an entry only between 0 and 1, and
        /// then lets SetPrioCheckBoxes repack the CVs. The whole array is rescanned on each event,
        /// so the sender is not needed.
        /// </summary>
        private void CheckPrio_Changed(object sender, EventArgs e)
        {
            int i;
            if (PrioCheckEventEnabled)
            {
                for (i = 0; i < 16; i++)
                {
                    if (CheckPrio[i].Checked)
                    {
                        if (ReverserPrio[i] == 0) ReverserPrio[i] = 1;
                    }
                    else
                    {
                        if (ReverserPrio[i] == 1) ReverserPrio[i] = 0;
                    }
                }
                // The flag is cleared around SetPrioCheckBoxes so that change events raised by its
                // own Checked assignments return at once instead of rescanning and re-entering.
                PrioCheckEventEnabled = false;
                SetPrioCheckBoxes();
                PrioCheckEventEnabled = true;
            }
        }
        /// <summary>
        /// An Out box checked on a free entry (0) makes it 2, and an Out box unchecked on an entry
        /// at 2 frees it again. Entries at 1 are left alone, since SetCheckBoxes disables their Out
        /// box.
        /// </summary>
        private void CheckOut_Changed(object sender, EventArgs e)
        {
            int i;
            if (CheckEventEnabled)
            {
                for (i = 0; i < 16; i++)
                {
                    if (CheckOut[i].Checked)
                    {
                        if (ReverserInOut[i] == 0) ReverserInOut[i] = 2;
                    }
                    else
                    {
                        if (ReverserInOut[i] == 2) ReverserInOut[i] = 0;
                    }
                }
                // CheckEventEnabled is shared with CheckIn_Changed, so clearing it here also mutes
                // that handler while SetCheckBoxes sets both columns.
                CheckEventEnabled = false;
                SetCheckBoxes();
                CheckEventEnabled = true;
            }
        }
        /// <summary>
        /// Works like CheckOut_Changed for the In column: a checked box moves a free entry to 1,
        /// and an unchecked box moves 1 back to 0.
        /// </summary>
        private void CheckIn_Changed(object sender, EventArgs e)
        {
            int i;
            if (CheckEventEnabled)
            {
                for (i = 0; i < 16; i++)
                {
                    if (CheckIn[i].Checked)
                    {
                        if (ReverserInOut[i] == 0) ReverserInOut[i] = 1;
                    }
                    else
                    {
                        if (ReverserInOut[i] == 1) ReverserInOut[i] = 0;
                    }
                }
                CheckEventEnabled = false;
                SetCheckBoxes();
                CheckEventEnabled = true;
            }
        }

        /// <summary>
        /// Unpacks CV65 and CV66 into ReverserPrio, one entry per bit, overwriting every entry with
        /// 0 or 1. Convert.ToByte throws if a NewValue is not a decimal number in 0 to 255.
        /// Example: CV65 "5" and CV66 "128" set entries 0, 2 and 15.
        /// </summary>
        private void GetReverserPrioFromCVs()
        {
            byte PrioLow;
            byte PrioHigh;
            int i;
            byte bitmask = 1;
            PrioLow = Convert.ToByte(CV65_ReverserPrioLow.NewValue);
            PrioHigh = Convert.ToByte(CV66_ReverserPrioHigh.NewValue);
            i = 0;
            for (i = 0; i < 8; i++)
            {
                if ((PrioLow & bitmask) > 0)
                {
                    ReverserPrio[i] = 1;
                }
                else
                {
                    ReverserPrio[i] = 0;
                }
                // bitmask walks through 1, 2, 4 up to 128 and is reset to 1 before the high byte
                // is read.
                bitmask <<= 1;
            }
            bitmask = 1;
            for (i = 8; i < 16; i++)
            {
                if ((PrioHigh & bitmask) > 0)
                {
                    ReverserPrio[i] = 1;
                }
                else
                {
                    ReverserPrio[i] = 0;
                }
                bitmask <<= 1;
            }
            bitmask = 1;
        }

        /// <summary>
        /// Unpacks CV47 and CV48 into bit 0 of each ReverserInOut entry. 0xFE clears only that bit,
        /// so an Off bit already set survives, and entries can hold 0 to 3. It throws like the
        /// other readers if a NewValue is not a decimal byte.
        /// </summary>
        private void GetReverserOnFromCVs()
        {
            byte OnLow;
            byte OnHigh;
            int i;
            byte bitmask = 1;
            OnLow = Convert.ToByte(CV47_ReverserOnLow.NewValue);
            OnHigh = Convert.ToByte(CV48_ReverserOnHigh.NewValue);
            i = 0;
            for (i = 0; i < 8; i++)
            {
                if ((OnLow & bitmask) > 0)
                {
                    ReverserInOut[i] |= 1;
                }
                else
                {
                    ReverserInOut[i] &= 0xFE;
                }
                bitmask <<= 1;
            }
            bitmask = 1;
            for (i = 8; i < 16; i++)
            {
                if ((OnHigh & bitmask) > 0)
                {
                    ReverserInOut[i] |= 1;
                }
                else
                {
                    ReverserInOut[i] &= 0xFE;
                }
                bitmask <<= 1;
            }
            bitmask = 1;
        }

        /// <summary>
        /// Unpacks CV49 and CV50 into bit 1 (value 2) of each entry, and 0xFD clears only that bit.
        /// The high-half test reads bit 0, so GetReverserOnFromCVs has to run first for that test
        /// to see the current On CVs. Example: CV48 "1" with CV50 "1" leaves entry 8 at 1, while
        /// CV47 "1" with CV49 "1" leaves entry 0 at 3.
        /// </summary>
        private void GetReverserOffFromCVs()
        {
            byte OffLow = Convert.ToByte(CV49_ReverserOffLow.NewValue);
            byte OffHigh = Convert.ToByte(CV50_ReverserOffHigh.NewValue);
            int i;
            byte bitmask = 1;
            for (i = 0; i < 8; i++)
            {
                if ((OffLow & bitmask) > 0)
                {
                    ReverserInOut[i] |= 2;
                }
                else
                {
                    ReverserInOut[i] &= 0xFD;
                }
                bitmask <<= 1;
            }
            bitmask = 1;
            // For entries 8 to 15 the Off bit is set only when the entry does not hold the On
            // bit, and is cleared otherwise. The low half has no such check, so entries 0 to 7
            // can end up as 3.
            for (i = 8; i < 16; i++)
            {
                if (((OffHigh & bitmask) > 0) && ((ReverserInOut[i] & 1) == 0))
                {
                    ReverserInOut[i] |= 2;
                }
                else
                {
                    ReverserInOut[i] &= 0xFD;
                }
                bitmask <<= 1;
            }
        }
    
        /// <summary>
        /// Stores the combo's zero-based index as the CV46 value, so the item order in
        /// CBReverserMode is the value mapping. With nothing selected, the index is -1 and "-1" is
        /// stored. ComboCheckEventEnabled lets code change the selection without writing the CV.
        /// </summary>
        private void CBReverserMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboCheckEventEnabled)
            {
                CV46_ReverserMode.NewValue = Convert.ToString(CBReverserMode.SelectedIndex);
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }
        
        /// <summary>
        /// Fills the bit-choice tab for the selected node _SelModel. Each of the 16 radio buttons
        /// with a non-empty label in bt is enabled and stands for one value, and the button whose
        /// value equals NewValue minus any radio-group offset is checked. RB_CHECK_IS_NEEDED stays
        /// false throughout, so the Checked and SelectedValue changes made here do not rewrite
        /// NewValue. When AlreadyOpen is false, the tab page is added and selected.
        /// </summary>
        private void HandleBitRadiobutton(CVTreeNode thisnode, Boolean AlreadyOpen)
        {
            byte NewValue;
            int Value;
            int radio2offset = 0;
            
            CB_RadioGroup2.Enabled = false;
            label_RadioGroup2.Enabled = false;
            RB_CHECK_IS_NEEDED = false;
            

            GB_Bitr.Text = _SelModel.Description +" (CV" + _SelModel.CV + ")";
            RB_Bitr0.Enabled = false;
            RB_Bitr1.Enabled = false;
            RB_Bitr2.Enabled = false;
            RB_Bitr3.Enabled = false;
            RB_Bitr4.Enabled = false;
            RB_Bitr5.Enabled = false;
            RB_Bitr6.Enabled = false;
            RB_Bitr7.Enabled = false;
            RB_Bitr8.Enabled = false;
            RB_Bitr9.Enabled = false;
            RB_Bitr10.Enabled = false;
            RB_Bitr11.Enabled = false;
            RB_Bitr12.Enabled = false;
            RB_Bitr13.Enabled = false;
            RB_Bitr14.Enabled = false;
            RB_Bitr15.Enabled = false;


            // Convert.ToInt32 throws if Value is not numeric. A values entry other than "-" has to
            // parse as an integer in 0 to 255; otherwise a message in German or English, chosen by
            // delang, names the CV, and the method carries on either way.
            Value = Convert.ToInt32(_SelModel.Value);
            if (_SelModel.values.CompareTo("-") != 0)
            {
                if (Int32.TryParse(_SelModel.values, out Value))
                {
                    if (Value > 255 || Value < 0)
                    {
                        if (delang)
                        {
                            System.Windows.Forms.MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> ist ausserhalb von 0 - 255.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> is not in the range of 0 - 255.\nPlease check the XML-File.\n<values> will set to 0xff.");

                        }
                    }

                    
                    else Convert.ToByte(_SelModel.values);
                }
                else
                {
                    if (delang)
                    {
                        System.Windows.Forms.MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> kann nicht in eine Zahl umgewandelt werden.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> can not convert to an integer value.\nPlease check the XML-File.\n<values> will set to 0xff.");

                    }
                }
            }

            // With a radio group, the offset is the id of the last list entry whose id does not
            // exceed NewValue, and the rest picks the radio button. Example: ids 0, 64 and 128
            // with NewValue 130 give offset 128 and a remaining value of 2. If no id fits, the
            // offset stays 0.
            NewValue = Convert.ToByte(_SelModel.NewValue);
            if (_SelModel.RadioGroupExist)
            {
                foreach (RadioGroupTwoItem l in _SelModel.RadioGroupTwo)
                {
                    if (NewValue >= l.id)
                        radio2offset = l.id;
                }
                NewValue = Convert.ToByte(NewValue - radio2offset);
            }

            // RB_Bitr0 is checked first as the fallback. It stays selected when no enabled
            // button's value equals NewValue, even if bit0 is empty and the button is disabled.
            RB_Bitr0.Checked = true;
            if (_SelModel.bt.bit0.Length > 0)
            {
                RB_Bitr0.Enabled = true;
                if (_SelModel.bt.value0 == NewValue) RB_Bitr0.Checked = true;
            }
            if (_SelModel.bt.bit1.Length > 0)
            {
                RB_Bitr1.Enabled = true;
                if (_SelModel.bt.value1 == NewValue) RB_Bitr1.Checked = true;
            }
            if (_SelModel.bt.bit2.Length > 0)
            {
                RB_Bitr2.Enabled = true;
                if (_SelModel.bt.value2 == NewValue) RB_Bitr2.Checked = true;
            }
            if (_SelModel.bt.bit3.Length > 0)
            {
                RB_Bitr3.Enabled = true;
                if (_SelModel.bt.value3 == NewValue) RB_Bitr3.Checked = true;
            }
            if (_SelModel.bt.bit4.Length > 0)
            {
                RB_Bitr4.Enabled = true;
                if (_SelModel.bt.value4 == NewValue) RB_Bitr4.Checked = true;
            }
            if (_SelModel.bt.bit5.Length > 0)
            {
                RB_Bitr5.Enabled = true;
                if (_SelModel.bt.value5 == NewValue) RB_Bitr5.Checked = true;
            }
            if (_SelModel.bt.bit6.Length > 0)
            {
                RB_Bitr6.Enabled = true;
                if (_SelModel.bt.value6 == NewValue) RB_Bitr6.Checked = true;
            }
            if (_SelModel.bt.bit7.Length > 0)
            {
                RB_Bitr7.Enabled = true;
                if (_SelModel.bt.value7 == NewValue) RB_Bitr7.Checked = true;
            }
            if (_SelModel.bt.bit8.Length > 0)
            {
                RB_Bitr8.Enabled = true;
                if (_SelModel.bt.value8 == NewValue) RB_Bitr8.Checked = true;
            }
            if (_SelModel.bt.bit9.Length > 0)
            {
                RB_Bitr9.Enabled = true;
                if (_SelModel.bt.value9 == NewValue) RB_Bitr9.Checked = true;
            }
            if (_SelModel.bt.bit10.Length > 0)
            {
                RB_Bitr10.Enabled = true;
                if (_SelModel.bt.value10 == NewValue) RB_Bitr10.Checked = true;
            }
            if (_SelModel.bt.bit11.Length > 0)
            {
                RB_Bitr11.Enabled = true;
                if (_SelModel.bt.value11 == NewValue) RB_Bitr11.Checked = true;
            }
            if (_SelModel.bt.bit12.Length > 0)
            {
                RB_Bitr12.Enabled = true;
                if (_SelModel.bt.value12 == NewValue) RB_Bitr12.Checked = true;
            }
            if (_SelModel.bt.bit13.Length > 0)
            {
                RB_Bitr13.Enabled = true;
                if (_SelModel.bt.value13 == NewValue) RB_Bitr13.Checked = true;
            }
            if (_SelModel.bt.bit14.Length > 0)
            {
                RB_Bitr14.Enabled = true;
                if (_SelModel.bt.value14 == NewValue) RB_Bitr14.Checked = true;
            }
            if (_SelModel.bt.bit15.Length > 0)
            {
                RB_Bitr15.Enabled = true;
                if (_SelModel.bt.value15 == NewValue) RB_Bitr15.Checked = true;
            }

            // Labels are copied for all 16 buttons, so a button with an empty label shows no text.
            // A tooltip is attached only when its text is not "-".
            if (_SelModel.bt != null)
            {
                RB_Bitr0.Text = _SelModel.bt.bit0;
                RB_Bitr1.Text = _SelModel.bt.bit1;
                RB_Bitr2.Text = _SelModel.bt.bit2;
                RB_Bitr3.Text = _SelModel.bt.bit3;
                RB_Bitr4.Text = _SelModel.bt.bit4;
                RB_Bitr5.Text = _SelModel.bt.bit5;
                RB_Bitr6.Text = _SelModel.bt.bit6;
                RB_Bitr7.Text = _SelModel.bt.bit7;
                RB_Bitr8.Text = _SelModel.bt.bit8;
                RB_Bitr9.Text = _SelModel.bt.bit9;
                RB_Bitr10.Text = _SelModel.bt.bit10;
                RB_Bitr11.Text = _SelModel.bt.bit11;
                RB_Bitr12.Text = _SelModel.bt.bit12;
                RB_Bitr13.Text = _SelModel.bt.bit13;
                RB_Bitr14.Text = _SelModel.bt.bit14;
                RB_Bitr15.Text = _SelModel.bt.bit15;
                if (_SelModel.bt.ToolTipText0.CompareTo("-") != 0) _SelModel.bt.ToolTip0.SetToolTip(RB_Bitr0, _SelModel.bt.ToolTipText0);
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0) _SelModel.bt.ToolTip1.SetToolTip(RB_Bitr1, _SelModel.bt.ToolTipText1);
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0) _SelModel.bt.ToolTip2.SetToolTip(RB_Bitr2, _SelModel.bt.ToolTipText2);
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0) _SelModel.bt.ToolTip3.SetToolTip(RB_Bitr3, _SelModel.bt.ToolTipText3);
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0) _SelModel.bt.ToolTip4.SetToolTip(RB_Bitr4, _SelModel.bt.ToolTipText4);
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0) _SelModel.bt.ToolTip5.SetToolTip(RB_Bitr5, _SelModel.bt.ToolTipText5);
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0) _SelModel.bt.ToolTip6.SetToolTip(RB_Bitr6, _SelModel.bt.ToolTipText6);
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0) _SelModel.bt.ToolTip7.SetToolTip(RB_Bitr7, _SelModel.bt.ToolTipText7);
                if (_SelModel.bt.ToolTipText8.CompareTo("-") != 0) _SelModel.bt.ToolTip8.SetToolTip(RB_Bitr8, _SelModel.bt.ToolTipText8);
                if (_SelModel.bt.ToolTipText9.CompareTo("-") != 0) _SelModel.bt.ToolTip9.SetToolTip(RB_Bitr9, _SelModel.bt.ToolTipText9);
                if (_SelModel.bt.ToolTipText10.CompareTo("-") != 0) _SelModel.bt.ToolTip10.SetToolTip(RB_Bitr10, _SelModel.bt.ToolTipText10);
                if (_SelModel.bt.ToolTipText11.CompareTo("-") != 0) _SelModel.bt.ToolTip11.SetToolTip(RB_Bitr11, _SelModel.bt.ToolTipText11);
                if (_SelModel.bt.ToolTipText12.CompareTo("-") != 0) _SelModel.bt.ToolTip12.SetToolTip(RB_Bitr12, _SelModel.bt.ToolTipText12);
                if (_SelModel.bt.ToolTipText13.CompareTo("-") != 0) _SelModel.bt.ToolTip13.SetToolTip(RB_Bitr13, _SelModel.bt.ToolTipText13);
                if (_SelModel.bt.ToolTipText14.CompareTo("-") != 0) _SelModel.bt.ToolTip14.SetToolTip(RB_Bitr14, _SelModel.bt.ToolTipText14);
                if (_SelModel.bt.ToolTipText15.CompareTo("-") != 0) _SelModel.bt.ToolTip15.SetToolTip(RB_Bitr15, _SelModel.bt.ToolTipText15);
            }

            // The text box shows the node's Value rather than NewValue. It switches to the edited
            // number once a radio button or group is picked.
            TB_CVBitr.Text = _SelModel.Value;
            // The combo is bound here, before its SelectedValue is set to the offset found above,
            // so that the offset can match a bound id.
            InitRadioComboBox(_SelModel, _SelModel.RadioGroupExist);

            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(TP_CVBitr);
                TC_CVInput.SelectedTab = TP_CVBitr;
            }

            if (_SelModel.RadioGroupExist)
            {
                CB_RadioGroup2.SelectedValue = radio2offset;
            }

            // The handlers come back on only now, after every control holds the node's current
            // value.
            RB_CHECK_IS_NEEDED = true;

        }

        /// <summary>
        /// Binds the node's RadioGroupTwo list to CB_RadioGroup2, showing each item's Name and
        /// using its id as the value. When the node has no group, it unbinds and hides the combo
        /// instead. The flag is cleared during binding, so a SelectedIndexChanged raised while the
        /// data source is set does not write a NewValue from half-set controls.
        /// </summary>
        private void InitRadioComboBox(CVTreeNode RadioNode, Boolean RadioGroupExist)
        {
            if (RadioGroupExist)
            {
                Boolean previousCheck = RB_CHECK_IS_NEEDED;
                RB_CHECK_IS_NEEDED = false;
                {
                    CB_RadioGroup2.DataSource = new BindingSource(RadioNode.RadioGroupTwo, null);
                    CB_RadioGroup2.DisplayMember = "Name";
                    CB_RadioGroup2.ValueMember = "id";
                    CB_RadioGroup2.Enabled = true;
                    label_RadioGroup2.Enabled = true;
                    CB_RadioGroup2.Visible = true;
                    label_RadioGroup2.Visible = true;
                    // This method restores the flag as it found it. In HandleBitRadiobutton, the later
                    // SelectedValue assignment therefore runs with the handlers off.
                    RB_CHECK_IS_NEEDED = previousCheck;
                }
            }
            else
            {
                // clear it
                CB_RadioGroup2.DataSource = null;
                CB_RadioGroup2.Visible = false;
                label_RadioGroup2.Visible = false;
                CB_RadioGroup2.Enabled = false;
                label_RadioGroup2.Enabled = false;

            }
        }

        /// <summary>
        /// Rebuilds the CV value when the group changes. The offset is the selected group id, and
        /// radiovalue comes from the checked button, the later button in order winning if more than
        /// one reads as checked, and 0 if none does. Example: group id 64 and a checked button with
        /// value 3 give "67", which HandleBitRadiobutton splits back into 64 and 3 when 64 is the
        /// last id not above 67.
        /// </summary>
        private void CB_RadioGroup2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RB_CHECK_IS_NEEDED)
            {
                int offset = 0;
                int radiovalue = 0;

                if (_SelModel.RadioGroupExist)
                {
                    offset = Convert.ToInt32(CB_RadioGroup2.SelectedValue);
                }


                if (RB_Bitr0.Checked) radiovalue = _SelModel.bt.value0;
                if (RB_Bitr1.Checked) radiovalue = _SelModel.bt.value1;
                if (RB_Bitr2.Checked) radiovalue = _SelModel.bt.value2;
                if (RB_Bitr3.Checked) radiovalue = _SelModel.bt.value3;
                if (RB_Bitr4.Checked) radiovalue = _SelModel.bt.value4;
                if (RB_Bitr5.Checked) radiovalue = _SelModel.bt.value5;
                if (RB_Bitr6.Checked) radiovalue = _SelModel.bt.value6;
                if (RB_Bitr7.Checked) radiovalue = _SelModel.bt.value7;
                if (RB_Bitr8.Checked) radiovalue = _SelModel.bt.value8;
                if (RB_Bitr9.Checked) radiovalue = _SelModel.bt.value9;
                if (RB_Bitr10.Checked) radiovalue = _SelModel.bt.value10;
                if (RB_Bitr11.Checked) radiovalue = _SelModel.bt.value11;
                if (RB_Bitr12.Checked) radiovalue = _SelModel.bt.value12;
                if (RB_Bitr13.Checked) radiovalue = _SelModel.bt.value13;
                if (RB_Bitr14.Checked) radiovalue = _SelModel.bt.value14;
                if (RB_Bitr15.Checked) radiovalue = _SelModel.bt.value15;
                TB_CVBitr.Text = Convert.ToString(radiovalue + offset);
                _SelModel.NewValue = TB_CVBitr.Text;
                TLVVendorCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        /// <summary>
        /// CheckedChanged fires for the button losing the check as well as the one gaining it. Only
        /// the newly checked button writes, so each pick writes NewValue once. The button is
        /// identified by its control Name.
        /// </summary>
        private void RB_Bitr_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_CHECK_IS_NEEDED)
            {
                RadioButton R = sender as RadioButton;
                if (R != null)
                {
                    if (R.Checked)
                    {
                        int offset = 0;
                        int radiovalue = 0;

                        if (_SelModel.RadioGroupExist)
                        {
                            offset = Convert.ToInt32(CB_RadioGroup2.SelectedValue);
                        }

                        switch (R.Name)
                        {
                            case "RB_Bitr0": radiovalue = _SelModel.bt.value0; break;
                            case "RB_Bitr1": radiovalue = _SelModel.bt.value1; break;
                            case "RB_Bitr2": radiovalue = _SelModel.bt.value2; break;
                            case "RB_Bitr3": radiovalue = _SelModel.bt.value3; break;
                            case "RB_Bitr4": radiovalue = _SelModel.bt.value4; break;
                            case "RB_Bitr5": radiovalue = _SelModel.bt.value5; break;
                            case "RB_Bitr6": radiovalue = _SelModel.bt.value6; break;
                            case "RB_Bitr7": radiovalue = _SelModel.bt.value7; break;
                            case "RB_Bitr8": radiovalue = _SelModel.bt.value8; break;
                            case "RB_Bitr9": radiovalue = _SelModel.bt.value9; break;
                            case "RB_Bitr10": radiovalue = _SelModel.bt.value10; break;
                            case "RB_Bitr11": radiovalue = _SelModel.bt.value11; break;
                            case "RB_Bitr12": radiovalue = _SelModel.bt.value12; break;
                            case "RB_Bitr13": radiovalue = _SelModel.bt.value13; break;
                            case "RB_Bitr14": radiovalue = _SelModel.bt.value14; break;
                            case "RB_Bitr15": radiovalue = _SelModel.bt.value15; break;
                            // An unknown sender name leaves radiovalue at 0, so the text written
                            // after the switch is the offset alone.
                            default: TB_CVBitr.Text = "0"; break;
                        }
                        // The stored value is the group offset plus the choice value, kept as a
                        // decimal string, and both list views are then rebuilt so they show it.
                        TB_CVBitr.Text = Convert.ToString(radiovalue + offset);
                        _SelModel.NewValue = TB_CVBitr.Text;
                        TLVVendorCV.RebuildAll(true);
                        OLV_CVList.BuildList();
                    }
                }
            }

        }
    }
}
