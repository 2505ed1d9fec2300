/*
 * Edits decoder CVs behind the form in two ways: the reverser code converts between byte-pair CVs
 * with one bit per position (0–15) and per-position arrays, and the bit editor turns a CV value
 * into a checked radio button plus an optional group offset and back again. On reading, CV
 * NewValue strings are unpacked into ReverserPrio as 0 or 1, and into ReverserInOut as 1 from the
 * CV47/48 pair or CheckIn, and 2 from the CV49/50 pair or CheckOut. Edits made through the mode
 * combo, the radio buttons or the group combo write a value string into a node's NewValue and then
 * rebuild TLVDecoderCV and OLV_CVList. Boolean flags gate the event handlers; CheckEventEnabled
 * and RB_CHECK_IS_NEEDED are cleared while controls are set from code, so the events raised
 * meanwhile do not write back.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BrightIdeasSoftware;
using BiDiBLib;
using ConfigHandler;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;
using RadioGroupTwoItem = BiDiBLib.t_CV_XMLFile_Handler.RadioGroupTwoItem;

namespace DecoderCVHandler
{
    public partial class DecoderCVHandlerForm : Form
    {
        /// <summary>
        /// When true, the error boxes in HandleBitRadiobutton use the German text; otherwise they
        /// use the English text.
        /// </summary>
        private bool delang;
        /// <summary>
        /// Nodes for the reverser CVs; 47/48, 49/50 and 65/66 are each read as a low/high byte pair
        /// giving one bit per position 0–15, with the low byte covering positions 0–7.
        /// </summary>
        private CVTreeNode CV46_ReverserMode;
        private CVTreeNode CV47_ReverserOnLow;
        private CVTreeNode CV48_ReverserOnHigh;
        private CVTreeNode CV49_ReverserOffLow;
        private CVTreeNode CV50_ReverserOffHigh;
        private CVTreeNode CV65_ReverserPrioLow;
        private CVTreeNode CV66_ReverserPrioHigh;
        /// <summary>
        /// While false, CheckOut_Changed and CheckIn_Changed do nothing; both handlers clear it
        /// around SetCheckBoxes so that events raised there are not handled again.
        /// </summary>
        private bool CheckEventEnabled;
        /// <summary>
        /// Gates CBReverserMode_SelectedIndexChanged; while it is false, changing the mode combo
        /// leaves CV46 untouched.
        /// </summary>
        private bool ComboCheckEventEnabled;

        private TabControl TC_CVInput;
        private ComboBox CBReverserMode;
        /// <summary>
        /// HandleBitRadiobutton adds this page to TC_CVInput only when it is called with
        /// AlreadyOpen false.
        /// </summary>
        private TabPage TP_CVBitr;
        private GroupBox GB_Bitr;
        private RadioButton RB_Bitr15; // bit 15
        private RadioButton RB_Bitr14; // bit 14
        private RadioButton RB_Bitr13; // bit 13
        private RadioButton RB_Bitr12; // bit 12
        private RadioButton RB_Bitr11; // bit 11
        private RadioButton RB_Bitr10; // bit 10
        private RadioButton RB_Bitr9;
        private RadioButton RB_Bitr8;
        private RadioButton RB_Bitr7;
        private RadioButton RB_Bitr6;
        private RadioButton RB_Bitr5;
        private RadioButton RB_Bitr4;
        private RadioButton RB_Bitr3;
        private RadioButton RB_Bitr2;
        private RadioButton RB_Bitr1;
        private RadioButton RB_Bitr0;
        /// <summary>
        /// Shows the CV value for the bit editor; the radio and group handlers write their sum here
        /// and copy it to NewValue.
        /// </summary>
        private TextBox TB_CVBitr;

        private Label label_RadioGroup2;
        private ComboBox CB_RadioGroup2;

        private BrightIdeasSoftware.TreeListView TLVDecoderCV;
        private BrightIdeasSoftware.ObjectListView OLV_CVList;
        private BrightIdeasSoftware.OLVColumn Description;
        private BrightIdeasSoftware.OLVColumn CV;
        private BrightIdeasSoftware.OLVColumn Value;
        private BrightIdeasSoftware.OLVColumn NewValue;

        /// <summary>
        /// Folds the 16 CheckOut boxes into ReverserInOut. A checked box marks a free position (0)
        /// as 2, and an unchecked box frees only a position holding 2, so a position already marked
        /// 1 through CheckIn is left alone. Example: position 3 holding 1 with its CheckOut box
        /// ticked stays 1.
        /// </summary>
        void CheckOut_Changed(object sender, EventArgs e)
        {
            if (CheckEventEnabled)
            {
                for (int i = 0; i < 16; i++)
                    if (CheckOut[i].Checked)
                    {
                        if (ReverserInOut[i] == 0)
                            ReverserInOut[i] = 2;
                    }
                    else
                    if (ReverserInOut[i] == 2)
                        ReverserInOut[i] = 0;
                // SetCheckBoxes runs with the guard cleared, so any Changed events it fires return
                // at once instead of re-entering this loop.
                CheckEventEnabled = false;
                SetCheckBoxes();
                CheckEventEnabled = true;
            }
        }

        /// <summary>
        /// Mirror of CheckOut_Changed for the CheckIn boxes: it marks free positions 1 and clears
        /// only positions holding 1, leaving positions held through CheckOut untouched.
        /// </summary>
        void CheckIn_Changed(object sender, EventArgs e)
        {
            if (CheckEventEnabled)
            {
                for (int i = 0; i < 16; i++)
                    if (CheckIn[i].Checked)
                    {
                        if (ReverserInOut[i] == 0)
                            ReverserInOut[i] = 1;
                    }
                    else
                    if (ReverserInOut[i] == 1)
                        ReverserInOut[i] = 0;
                CheckEventEnabled = false;
                SetCheckBoxes();
                CheckEventEnabled = true;
            }
        }

        /// <summary>
        /// Unpacks CV65 (positions 0–7) and CV66 (positions 8–15) into ReverserPrio, one 0 or 1 per
        /// bit, least significant bit first. Example: CV65 = 5 sets ReverserPrio[0] and [2] to 1
        /// and the other six low positions to 0. Convert.ToByte throws when NewValue is not a
        /// number in 0–255.
        /// </summary>
        private void GetReverserPrioFromCVs()
        {
            byte a, b;
            int i;
            byte t = 1;
            
            a = Convert.ToByte(CV65_ReverserPrioLow.NewValue);
            b = Convert.ToByte(CV66_ReverserPrioHigh.NewValue);
            for (i = 0; i < 8; i++)
            {
                if ((a & t) > 0)
                    this.ReverserPrio[i] = 1;            
                else
                    this.ReverserPrio[i] = 0;          
                // t walks the masks 1, 2, 4 … 128; the shift past 128 wraps to 0 in the byte cast,
                // but the loop has ended by then.
                t = (byte)(t << 1);
            }
            // Resets the mask so the high byte starts again at bit 0 for position 8.
            t = 1;
            for (i = 8; i < 16; i++)
            {
                if ((b & t) > 0)
                    this.ReverserPrio[i] = 1;
                else
                    this.ReverserPrio[i] = 0;
                t = (byte)(t << 1);
            }
            t = 1;
        }

        /// <summary>
        /// Sets position i to 1 when bit i of the CV47/CV48 pair is set and the position is still
        /// 0. Positions already holding 1 or 2 keep their value, so when both CV pairs set the same
        /// bit, whichever of this method and GetReverserOffFromCVs runs first decides the mark.
        /// Nothing here clears old marks. Example: CV47 = 3 with all positions at 0 gives positions
        /// 0 and 1 the value 1.
        /// </summary>
        private void GetReverserOnFromCVs()
        {
            byte a, b;
            int i;
            byte t = 1;
            
            a = Convert.ToByte(CV47_ReverserOnLow.NewValue);
            b = Convert.ToByte(CV48_ReverserOnHigh.NewValue);
            for (i = 0; i < 8; i++)
            {
                if (((a & t) > 0) && (this.ReverserInOut[i] == 0))
                    this.ReverserInOut[i] = 1;
                else if (this.ReverserInOut[i] == 0)
                    this.ReverserInOut[i] = 0;
                t = (byte)(t << 1);
            }
            t = 1;
            for (i = 8; i < 16; i++)
            {
                if (((b & t) > 0) && (this.ReverserInOut[i] == 0))
                    this.ReverserInOut[i] = 1;
                else if (this.ReverserInOut[i] == 0)
                    this.ReverserInOut[i] = 0;
                t = (byte)(t << 1);
            }
            t = 1;
        }

        /// <summary>
        /// Does the same unpacking for the CV49/CV50 pair, writing 2 into positions that are still
        /// 0; positions already marked keep their value.
        /// </summary>
        private void GetReverserOffFromCVs()
        {
            byte a, b;
            int i;
            byte t = 1;
            
            a = Convert.ToByte(CV49_ReverserOffLow.NewValue);
            b = Convert.ToByte(CV50_ReverserOffHigh.NewValue);
            for (i = 0; i < 8; i++)
            {
                if (((a & t) > 0) && (this.ReverserInOut[i] == 0))
                    this.ReverserInOut[i] = 2;
                else if (this.ReverserInOut[i] == 0)
                    this.ReverserInOut[i] = 0;
                t = (byte)(t << 1);
            }
            t = 1;
            for (i = 8; i < 16; i++)
            {
                if (((b & t) > 0) && (this.ReverserInOut[i] == 0))
                    this.ReverserInOut[i] = 2;
                else if (this.ReverserInOut[i] == 0)
                    this.ReverserInOut[i] = 0;
                t = (byte)(t << 1);
            }
        }

        /// <summary>
        /// Stores the combo's zero-based index as the new CV46 value string, then rebuilds both
        /// views so the changed NewValue shows. Example: selecting the third entry gives "2".
        /// </summary>
        void CBReverserMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboCheckEventEnabled)
            {
                CV46_ReverserMode.NewValue = Convert.ToString(CBReverserMode.SelectedIndex);
                TLVDecoderCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        /// <summary>
        /// Fills the bit tab from _SelModel. Every button starts disabled; each button with a
        /// non-empty label is then enabled, and the button whose value equals NewValue, less any
        /// group offset, is checked. RB_CHECK_IS_NEEDED stays false through this set-up so that the
        /// Checked and SelectedIndex changes it causes do not write NewValue back; it is set true
        /// only at the end.
        /// </summary>
        void HandleBitRadiobutton(CVTreeNode thisnode, bool AlreadyOpen)
        {
            byte SelMask;
            int t;
            int Wertsub = 0;
            // The group combo starts disabled; InitRadioComboBox enables it again only when the
            // node has a radio group.
            CB_RadioGroup2.Enabled = false;
            label_RadioGroup2.Enabled = false;

            RB_CHECK_IS_NEEDED = false;
            GB_Bitr.Text = _SelModel.Description + " (CV" + _SelModel.CV + ")";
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

            int helper;
            helper = Convert.ToInt32(_SelModel.Value);
            // A "-" in values means no mask is given. Any other text must parse as an integer in
            // 0–255; if it does not, a message box reports it and set-up carries on.
            if (_SelModel.values.CompareTo("-") != 0)
            {
                if (int.TryParse(_SelModel.values, out t))
                {
                    if (t > 255 || t < 0)
                    { 
                        if (delang)
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> ist ausserhalb von 0 - 255.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                        else
                            MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> is not in the range of 0 - 255.\nPlease check the XML-File.\n<values> will set to 0xff.");
                    }
                    else
                        SelMask = Convert.ToByte(_SelModel.values);
                }
                else
                {
                    if (delang)
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> kann nicht in eine Zahl umgewandelt werden.\n Bitte das XML-File prüfen.\n<values> wird auf 0xff gesetzt.");
                    else
                        MessageBox.Show("%ERROR: CV" + _SelModel.CV + " >> <values> can not convert to an integer value.\nPlease check the XML-File.\n<values> will set to 0xff.");
                }
            }

            byte TestValue;
            // Convert.ToByte throws if NewValue is not a number within 0–255.
            TestValue = Convert.ToByte(_SelModel.NewValue);
            if (_SelModel.RadioGroupExist)
            {
                // Wertsub becomes the id of the last group item, in list order, whose id is not
                // above the value; with ascending ids that is the largest such id. Example:
                // NewValue 37 with ids 0, 32 and 64 gives Wertsub 32 and TestValue 5. If no id is
                // at or below the value, Wertsub stays 0.
                foreach (RadioGroupTwoItem RGT in _SelModel.RadioGroupTwo)
                {
                    if (TestValue >= RGT.id)
                        Wertsub = RGT.id;
                }
                TestValue = Convert.ToByte(TestValue - Wertsub);
            }
         
       
             // Checked first as the fallback, so a button is checked even when no enabled value
             // matches TestValue.
             RB_Bitr0.Checked = true;
            // Buttons are handled in index order, so when several values match TestValue, the
            // highest index is the last one checked.
            if (_SelModel.bt.bit0.Length > 0)
            {
                RB_Bitr0.Enabled = true;
                if (_SelModel.bt.value0 == TestValue)
                    RB_Bitr0.Checked = true;
            }
            if (_SelModel.bt.bit1.Length > 0)
            {
                RB_Bitr1.Enabled = true;
                if (_SelModel.bt.value1 == TestValue)
                    RB_Bitr1.Checked = true;
            }
            if (_SelModel.bt.bit2.Length > 0)
            {
                RB_Bitr2.Enabled = true;
                if (_SelModel.bt.value2 == TestValue)
                    RB_Bitr2.Checked = true;
            }
            if (_SelModel.bt.bit3.Length > 0)
            {
                RB_Bitr3.Enabled = true;
                if (_SelModel.bt.value3 == TestValue)
                    RB_Bitr3.Checked = true;
            }
            if (_SelModel.bt.bit4.Length > 0)
            {
                RB_Bitr4.Enabled = true;
                if (_SelModel.bt.value4 == TestValue)
                    RB_Bitr4.Checked = true;
            }
            if (_SelModel.bt.bit5.Length > 0)
            {
                RB_Bitr5.Enabled = true;
                if (_SelModel.bt.value5 == TestValue)
                    RB_Bitr5.Checked = true;
            }
            if (_SelModel.bt.bit6.Length > 0)
            {
                RB_Bitr6.Enabled = true;
                if (_SelModel.bt.value6 == TestValue)
                    RB_Bitr6.Checked = true;
            }
            if (_SelModel.bt.bit7.Length > 0)
            {
                RB_Bitr7.Enabled = true;
                if (_SelModel.bt.value7 == TestValue)
                    RB_Bitr7.Checked = true;
            }
            if (_SelModel.bt.bit8.Length > 0)
            {
                RB_Bitr8.Enabled = true;
                if (_SelModel.bt.value8 == TestValue)
                    RB_Bitr8.Checked = true;
            }
            if (_SelModel.bt.bit9.Length > 0)
            {
                RB_Bitr9.Enabled = true;
                if (_SelModel.bt.value9 == TestValue)
                    RB_Bitr9.Checked = true;
            }
            if (_SelModel.bt.bit10.Length > 0)
            {
                RB_Bitr10.Enabled = true;
                if (_SelModel.bt.value10 == TestValue)
                    RB_Bitr10.Checked = true;
            }
            if (_SelModel.bt.bit11.Length > 0)
            {
                RB_Bitr11.Enabled = true;
                if (_SelModel.bt.value11 == TestValue)
                    RB_Bitr11.Checked = true;
            }
            if (_SelModel.bt.bit12.Length > 0)
            {
                RB_Bitr12.Enabled = true;
                if (_SelModel.bt.value12 == TestValue)
                    RB_Bitr12.Checked = true;
            }
            if (_SelModel.bt.bit13.Length > 0)
            {
                RB_Bitr13.Enabled = true;
                if (_SelModel.bt.value13 == TestValue)
                    RB_Bitr13.Checked = true;
            }
            if (_SelModel.bt.bit14.Length > 0)
            {
                RB_Bitr14.Enabled = true;
                if (_SelModel.bt.value14 == TestValue)
                    RB_Bitr14.Checked = true;
            }
            if (_SelModel.bt.bit15.Length > 0)
            {
                RB_Bitr15.Enabled = true;
                if (_SelModel.bt.value15 == TestValue)
                    RB_Bitr15.Checked = true;
            }
            // Labels are copied for all 16 buttons, including disabled ones whose label is empty.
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

                // A tooltip text of "-" means none; only other texts are attached to their button.
                if (_SelModel.bt.ToolTipText0.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip0.SetToolTip(this.RB_Bitr0, _SelModel.bt.ToolTipText0);
                if (_SelModel.bt.ToolTipText1.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip1.SetToolTip(this.RB_Bitr1, _SelModel.bt.ToolTipText1);
                if (_SelModel.bt.ToolTipText2.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip2.SetToolTip(this.RB_Bitr2, _SelModel.bt.ToolTipText2);
                if (_SelModel.bt.ToolTipText3.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip3.SetToolTip(this.RB_Bitr3, _SelModel.bt.ToolTipText3);
                if (_SelModel.bt.ToolTipText4.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip4.SetToolTip(this.RB_Bitr4, _SelModel.bt.ToolTipText4);
                if (_SelModel.bt.ToolTipText5.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip5.SetToolTip(this.RB_Bitr5, _SelModel.bt.ToolTipText5);
                if (_SelModel.bt.ToolTipText6.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip6.SetToolTip(this.RB_Bitr6, _SelModel.bt.ToolTipText6);
                if (_SelModel.bt.ToolTipText7.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip7.SetToolTip(this.RB_Bitr7, _SelModel.bt.ToolTipText7);
                if (_SelModel.bt.ToolTipText8.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip8.SetToolTip(this.RB_Bitr8, _SelModel.bt.ToolTipText8);
                if (_SelModel.bt.ToolTipText9.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip9.SetToolTip(this.RB_Bitr9, _SelModel.bt.ToolTipText9);
                if (_SelModel.bt.ToolTipText10.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip10.SetToolTip(this.RB_Bitr10, _SelModel.bt.ToolTipText10);
                if (_SelModel.bt.ToolTipText11.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip11.SetToolTip(this.RB_Bitr11, _SelModel.bt.ToolTipText11);
                if (_SelModel.bt.ToolTipText12.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip12.SetToolTip(this.RB_Bitr12, _SelModel.bt.ToolTipText12);
                if (_SelModel.bt.ToolTipText13.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip13.SetToolTip(this.RB_Bitr13, _SelModel.bt.ToolTipText13);
                if (_SelModel.bt.ToolTipText14.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip14.SetToolTip(this.RB_Bitr14, _SelModel.bt.ToolTipText14);
                if (_SelModel.bt.ToolTipText15.CompareTo("-") != 0)
                    _SelModel.bt.ToolTip15.SetToolTip(this.RB_Bitr15, _SelModel.bt.ToolTipText15);
            }
            // The text box shows Value, the stored CV value, while the button selection above
            // follows NewValue.
            TB_CVBitr.Text = _SelModel.Value;
            InitRadioComboBox(_SelModel, _SelModel.RadioGroupExist);
            // InitRadioComboBox sets the flag true again when a group exists, so it is cleared
            // once more before the tab is shown and the group combo is moved to Wertsub.
            RB_CHECK_IS_NEEDED = false;
            // When the tab is already open, it is not added again and the current tab selection
            // stays.
            if (!AlreadyOpen)
            {
                TC_CVInput.TabPages.Add(this.TP_CVBitr);
                TC_CVInput.SelectedTab = TP_CVBitr;
            }
            // Selects the group item whose id equals Wertsub, restoring the offset split off above
            // without writing NewValue.
            if (_SelModel.RadioGroupExist) CB_RadioGroup2.SelectedValue = Wertsub;
            RB_CHECK_IS_NEEDED = true;
        }
        
        /// <summary>
        /// Initialize RadioComboBoxes if they are needed
        /// </summary>
        private void InitRadioComboBox(CVTreeNode RadioNode, bool RadioGroupExist)
        {
            // Setting DataSource, DisplayMember and ValueMember can raise the combo's change
            // events, so the flag is cleared while they are set. After binding, SelectedValue
            // yields the chosen item's id, which the handlers add as the offset.
            if (RadioGroupExist)
            {
                RB_CHECK_IS_NEEDED = false;
                CB_RadioGroup2.DataSource = new BindingSource(RadioNode.RadioGroupTwo, null);
                CB_RadioGroup2.DisplayMember = "Name";
                CB_RadioGroup2.ValueMember = "id";
                CB_RadioGroup2.Enabled = true;
                label_RadioGroup2.Enabled = true;
                CB_RadioGroup2.Visible = true;
                label_RadioGroup2.Visible = true;
                RB_CHECK_IS_NEEDED = true;
            }
            else
            {
                // Without a group the combo is unbound and hidden; the handlers that read it check
                // RadioGroupExist first.
                CB_RadioGroup2.DataSource = null;
                CB_RadioGroup2.Visible = false;
                label_RadioGroup2.Visible = false;
                CB_RadioGroup2.Enabled = false;
                label_RadioGroup2.Enabled = false;
            }
        }

        /// <summary>
        /// Recomputes the CV value as the checked button's value plus the selected group id, stores
        /// it as NewValue and rebuilds both views. Example: group id 32 and a checked button with
        /// value 5 give 37.
        /// </summary>
        void CB_RadioGroup2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RB_CHECK_IS_NEEDED)
            {
                int wert = 0;
                int wert2 = 0;
                if (_SelModel.RadioGroupExist)
                {
                    wert = Convert.ToInt32(CB_RadioGroup2.SelectedValue);
                }
                // If no button is checked, wert2 stays 0; when more than one reads as checked, the
                // chain keeps the value of the highest index.
                if (RB_Bitr0.Checked) wert2 = _SelModel.bt.value0;
                if (RB_Bitr1.Checked) wert2 = _SelModel.bt.value1;
                if (RB_Bitr2.Checked) wert2 = _SelModel.bt.value2;
                if (RB_Bitr3.Checked) wert2 = _SelModel.bt.value3;
                if (RB_Bitr4.Checked) wert2 = _SelModel.bt.value4;
                if (RB_Bitr5.Checked) wert2 = _SelModel.bt.value5;
                if (RB_Bitr6.Checked) wert2 = _SelModel.bt.value6;
                if (RB_Bitr7.Checked) wert2 = _SelModel.bt.value7;
                if (RB_Bitr8.Checked) wert2 = _SelModel.bt.value8;
                if (RB_Bitr9.Checked) wert2 = _SelModel.bt.value9;
                if (RB_Bitr10.Checked) wert2 = _SelModel.bt.value10;
                if (RB_Bitr11.Checked) wert2 = _SelModel.bt.value11;
                if (RB_Bitr12.Checked) wert2 = _SelModel.bt.value12;
                if (RB_Bitr13.Checked) wert2 = _SelModel.bt.value13;
                if (RB_Bitr14.Checked) wert2 = _SelModel.bt.value14;
                if (RB_Bitr15.Checked) wert2 = _SelModel.bt.value15;

                TB_CVBitr.Text = Convert.ToString(wert2 + wert);
                _SelModel.NewValue = TB_CVBitr.Text;
                TLVDecoderCV.RebuildAll(true);
                OLV_CVList.BuildList();
            }
        }

        /// <summary>
        /// Writes the CV value when a bit button becomes checked. The event for the button losing
        /// its check is skipped because radio.Checked is false there, so each switch writes once.
        /// </summary>
        void RB_Bitr_CheckedChanged(object sender, EventArgs e)
        {

            if (RB_CHECK_IS_NEEDED)
            {
                RadioButton radio = sender as RadioButton;
                if (radio != null && radio.Checked)
                {
                    {
                        int wert = 0;
                        int wert2 = 0;
                        if (_SelModel.RadioGroupExist)
                        {
                            wert = Convert.ToInt32(CB_RadioGroup2.SelectedValue);
                        }
                        // Buttons are matched by control Name; a name not listed leaves wert2 at
                        // 0, so the result is the group id alone.
                        switch (radio.Name)
                        {
                            case "RB_Bitr0":
                                wert2 = _SelModel.bt.value0;
                                break;
                            case "RB_Bitr1":
                                wert2 = _SelModel.bt.value1;
                                break;
                            case "RB_Bitr2":
                                wert2 = _SelModel.bt.value2;
                                break;
                            case "RB_Bitr3":
                                wert2 = _SelModel.bt.value3;
                                break;
                            case "RB_Bitr4":
                                wert2 = _SelModel.bt.value4;
                                break;
                            case "RB_Bitr5":
                                wert2 = _SelModel.bt.value5;
                                break;
                            case "RB_Bitr6":
                                wert2 = _SelModel.bt.value6;
                                break;
                            case "RB_Bitr7":
                                wert2 = _SelModel.bt.value7;
                                break;
                            case "RB_Bitr8":
                                wert2 = _SelModel.bt.value8;
                                break;
                            case "RB_Bitr9":
                                wert2 = _SelModel.bt.value9;
                                break;
                            case "RB_Bitr10":
                                wert2 = _SelModel.bt.value10;
                                break;
                            case "RB_Bitr11":
                                wert2 = _SelModel.bt.value11;
                                break;
                            case "RB_Bitr12":
                                wert2 = _SelModel.bt.value12;
                                break;
                            case "RB_Bitr13":
                                wert2 = _SelModel.bt.value13;
                                break;
                            case "RB_Bitr14":
                                wert2 = _SelModel.bt.value14;
                                break;
                            case "RB_Bitr15":
                                wert2 = _SelModel.bt.value15;
                                break;
                            default:
                                TB_CVBitr.Text = "0";
                                break;
                        }
                        // The sum is the button value plus the group offset, e.g. 5 + 32 gives
                        // "37"; it becomes NewValue, and both views are rebuilt so the edit shows.
                        TB_CVBitr.Text = Convert.ToString(wert2 + wert);
                        _SelModel.NewValue = TB_CVBitr.Text;

                        TLVDecoderCV.RebuildAll(true);
                        OLV_CVList.BuildList();
                    }

                }
            }         
        }
    }
}
