/*
 * Builds programming-on-main command messages (a POM group and an xPOM group) from the form's
 * controls, sends them, and shows the values a decoder reports back. Every control change handler
 * calls UpdateMSG, which rewrites the shared msg buffer from the current selections and shows it
 * as hex in RTBmsg. The send button and the repeat timer both pass that same buffer to SendPOMCMD
 * and raise UpdateText with the reply. Results arrive from outside through SetCVValue and
 * SetCVBlockValue, which write into labelCVValue. The last address, CV and repeat time are loaded
 * from a config file at start and written back when the form is exited or closed.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public partial class MSG_CS_POM_Direct : Form
    {
        /// <summary>
        /// CV number at or above which a send schedules one timed resend. InitComboBoxes replaces
        /// this default with the config value "SusiCVStartRepeat".
        /// </summary>
        public int CVStartRepeat=897;
        /// <summary>
        /// When false, SetCVValue shows answers for any address and copies that address and CV into
        /// the controls. The constructor reads it while it still holds its default false.
        /// </summary>
        public bool DCCOut;
        /// <summary>
        /// Config store opened in InitComboBoxes. It supplies the last address, CV and repeat
        /// settings, and SaveConfig writes them back.
        /// </summary>
        private ConfigHandler.ConfigFileHandler cfh = new ConfigHandler.ConfigFileHandler();
        private DCCCmdHandler cfifo = new DCCCmdHandler();
        /// <summary>
        /// Filled from the manufacturer XML file. It stays empty if reading fails.
        /// </summary>
        private DataSet DCCMan = new DataSet();
        /// <summary>
        /// Shared command buffer written by UpdateMSG and sent by buttonSend_Click and by the timer
        /// tick. Layout: bytes 0-4 hold the address, or the DID plus manufacturer; byte 5 the
        /// opcode; bytes 6-8 the CV number, low to high; bytes 9-12 data. This class does not write
        /// bytes 13-16.
        /// </summary>
        private byte[] msg = new byte[17];
        /// <summary>
        /// Maps each byte 0..255 to its decimal text. It is bound to CBdata, so SelectedValue is
        /// the byte itself.
        /// </summary>
        private Dictionary<Byte, String> dataByte = new Dictionary<Byte, String>();
        private BindingSource mydataByte = new BindingSource();
        /// <summary>
        /// One-shot timer: a send with a high CV starts it, and it stops itself on its first tick
        /// after sending msg again.
        /// </summary>
        public Timer _TimeNextSendMsg_Susi = new Timer();

        public MSG_CS_POM_Direct()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it configures and binds the designer
            // controls.
            InitComboBoxes();

            RBReadByte.Checked = true;
            labelCVValue.Text = "-----";
            ViewButtons();
            // DCCOut is still false here, so the button starts disabled until SetSendButton
            // enables it.
            buttonSend.Enabled = DCCOut;
            // Builds the first message from the values loaded in InitComboBoxes.
            UpdateMSG();
        }

        public void SetSendButton(bool set)
        {
            buttonSend.Enabled = set;
        }

        private void InitComboBoxes()
        {
            // The config path is built from the application base directory, while
            // ReadDCCManufacturerXML uses a path relative to the working directory.
            cfh.OpenXML(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig/"), "decoder_cv_pom.bidibc");
            ReadDCCManufacturerXML();
            // These Checked and Value assignments raise their change handlers, which call
            // UpdateMSG before the comboboxes below are bound.
            RB_xPOM_RD_BLOCK.Checked = true;
            // Checking RBPom runs RBPom_CheckedChanged, which limits NUDcv to 1..1024 before the
            // stored CV is assigned below.
            RBPom.Checked = true;
            RBWriteByte.Checked = true;
            GB_XPOM.Visible = false;
            GB_XPOM.Enabled = false;
            GB_POM.Visible = true;
            GB_POM.Enabled = true;
            
            // Stored values must lie within the control's Minimum..Maximum, or the assignment
            // throws. UpdateMSG refuses a stored address of 0 unless POM0Allowed is 1, and resets
            // it to 3.
            NUDAddress.Value = cfh.GetConfigIntValue("LastAddress", 3);
            NUDcv.Value = cfh.GetConfigIntValue("LastCV", 1);

            NUD_RepeatTime.Value = cfh.GetConfigIntValue("SusiCVRepeatTime", 300);
            CVStartRepeat = cfh.GetConfigIntValue("SusiCVStartRepeat", 897);
            // Must come after NUD_RepeatTime is set, so the timer takes the stored interval.
            TimeNextSendMsg_SUSIInit();

            // Keys and texts run from 0 to 255; for example, key 0x2A is shown as "42".
            int i = 0;
            while (i < 256)
            {
                dataByte.Add(Convert.ToByte(i), Convert.ToString(i));
                i = i + 1;
            }

            mydataByte.DataSource = dataByte;
            CBdata.DataSource = mydataByte;
            CBdata.DisplayMember = "Value";
            CBdata.ValueMember = "Key";
            CBdata.SelectedItem = 0;

            // Each DID combobox gets its own dictionary and BindingSource so the four selections
            // move independently. Controls sharing one BindingSource would all follow one current
            // position.
            Dictionary<Byte, String> myDID0Byte = new Dictionary<Byte, String>();
            i = 0;
            while (i < 256)
            {
                myDID0Byte.Add(Convert.ToByte(i), Convert.ToString(i));
                i = i + 1;
            }

            BindingSource mydataDID0Byte = new BindingSource();
            mydataDID0Byte.DataSource = myDID0Byte;
            CBDID0.DataSource = mydataDID0Byte;
            CBDID0.DisplayMember = "Value";
            CBDID0.ValueMember = "Key";

            Dictionary<Byte, String> myDID1Byte = new Dictionary<Byte, String>();
            i = 0;
            while (i < 256)
            {
                myDID1Byte.Add(Convert.ToByte(i), Convert.ToString(i));
                i = i + 1;
            }

            BindingSource mydataDID1Byte = new BindingSource();
            mydataDID1Byte.DataSource = myDID1Byte;
            CBDID1.DataSource = mydataDID1Byte;
            CBDID1.DisplayMember = "Value";
            CBDID1.ValueMember = "Key";

            Dictionary<Byte, String> myDID2Byte = new Dictionary<Byte, String>();
            i = 0;
            while (i < 256)
            {
                myDID2Byte.Add(Convert.ToByte(i), Convert.ToString(i));
                i = i + 1;
            }

            BindingSource mydataDID2Byte = new BindingSource();
            mydataDID2Byte.DataSource = myDID2Byte;
            CBDID2.DataSource = mydataDID2Byte;
            CBDID2.DisplayMember = "Value";
            CBDID2.ValueMember = "Key";

            Dictionary<Byte, String> myDID3Byte = new Dictionary<Byte, String>();
            i = 0;
            while (i < 256)
            {
                myDID3Byte.Add(Convert.ToByte(i), Convert.ToString(i));
                i = i + 1;
            }

            BindingSource mydataDID3Byte = new BindingSource();
            mydataDID3Byte.DataSource = myDID3Byte;
            CBDID3.DataSource = mydataDID3Byte;
            CBDID3.DisplayMember = "Value";
            CBDID3.ValueMember = "Key";

            // The keys are the mode values read by ViewButtons and UpdateMSG, where 2 selects
            // addressing by DID. They are added in the order 0, 1, 3, 2, so a key need not equal
            // its list position.
            Dictionary<Byte, String> myToDoByte = new Dictionary<Byte, String>();
            myToDoByte.Add(0, "POM Locomotive");
            myToDoByte.Add(1, "POM Accessory");
            myToDoByte.Add(3, "POM Extendet Accessory");
            myToDoByte.Add(2, "POM via Decoder DID");

            BindingSource mydatacmdByte = new BindingSource();
            mydatacmdByte.DataSource = myToDoByte;
            CBToDo.DataSource = mydatacmdByte;
            CBToDo.DisplayMember = "Value";
            CBToDo.ValueMember = "Key";

            i = 0;
            // Key 0 is a fixed first entry, and manufacturers follow sorted by name. Each Id must
            // fit in a byte and differ from every other key, including 0, since Dictionary.Add
            // throws on a duplicate key.
            Dictionary<Byte, String> myMidByte = new Dictionary<Byte, String>();
            myMidByte.Add(0, "Locomotive Address");
            DataTable manuf = DCCMan.Tables["Manufacturer"];
            // The table is missing when the XML file could not be read, which leaves only the
            // fixed entry.
            if (manuf != null)
            {
                DataView view = manuf.DefaultView;
                view.Sort = "Name";
                foreach (DataRowView rowView in view)
                {
                    myMidByte.Add(Convert.ToByte(rowView["Id"]), Convert.ToString(rowView["Name"]));
                }
            }

            BindingSource mydatamidByte = new BindingSource();
            mydatamidByte.DataSource = myMidByte;
            CBMid.DataSource = mydatamidByte;
            CBMid.DisplayMember = "Value";
            CBMid.ValueMember = "Key";
        }

        private void ReadDCCManufacturerXML()
        {
            try
            {
                // The relative path is resolved against the current working directory. Any read
                // error is swallowed, and DCCMan then stays empty.
                DCCMan.ReadXml(@"data/DCCManufacturer.xml");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raised with the reply text of each sent command.
        /// </summary>
        public event EventHandler<TextEventArgs> UpdateText;

        //this method can be dispatching the event
        protected virtual void OnUpdateText(TextEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            EventHandler<TextEventArgs> handler = this.UpdateText;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Carries one text message to UpdateText subscribers.
        /// </summary>
        public class TextEventArgs : EventArgs
        {
            public TextEventArgs(string meldetext)
            {
                Meldung = meldetext;
            }

            public string Meldung
            {
                get;
                set;
            }
        }


        /// <summary>
        /// Shows a single CV value read back from a decoder. The address is rebuilt from its two
        /// bytes; for example, adrh 1 and adrl 44 give 300. The value is shown only when it matches
        /// NUDAddress, or for any address when DCCOut is false. The result is always true.
        /// </summary>
        public bool SetCVValue(int cvv, byte adrh, byte adrl, int cv)
        {
            int adr = adrh * 256 + adrl;
            if (adr == Convert.ToInt32(NUDAddress.Value) || !DCCOut)
            {
                if (!DCCOut)
                {
                    // cv arrives zero-based and the control is one-based, matching the decrement
                    // in UpdateMSG. These assignments raise ValueChanged, which rebuilds msg.
                    NUDcv.Value = cv + 1;
                    NUDAddress.Value = adrh * 256 + adrl;
                }

                // For example, cvv 41 shows "41,  0x29,  0b00101001". Convert.ToByte throws for
                // values outside 0..255.
                labelCVValue.Text = Convert.ToString(cvv) + ",  0x" + String.Format("{0:X2}", cvv) + ",  0b" + Convert.ToString(Convert.ToByte(cvv), 2).PadLeft(8, '0');
            }

            return true;
        }

        /// <summary>
        /// Shows four CV values from a block read, starting at CV number cv. For example, cv 5 and
        /// data 01 02 03 04 give "CV5 = 0x01, CV6 = 0x02, CV7 = 0x03, CV8 = 0x04, ". data must hold
        /// at least four bytes.
        /// </summary>
        public bool SetCVBlockValue(byte[] data, byte decVID, byte[] decUID, int cv)
        {
            int i;
            StringBuilder b = new StringBuilder();
            string ccv="";
            for (i = 0; i < 4; i++)
            {
                // Each pass puts the text built so far first and then stores the result back in
                // the builder, so ccv holds the full list after the last pass.
                ccv = b.ToString()
                    + "CV" + Convert.ToString(cv++)
                    + " = 0x" + String.Format("{0:X2}", data[i]) + ", ";
                b.Clear(); b.Append(ccv);
            }

            labelCVValue.Text = ccv;
            return true;
        }

        /// <summary>
        /// Adapts the address controls to the mode key chosen in CBToDo, then hides the bit-write
        /// controls. Callers that need those controls show them again afterwards, as
        /// CBToDo_SelectionChangeCommitted does.
        /// </summary>
        private void ViewButtons()
        {
            switch (Convert.ToByte(CBToDo.SelectedValue))
            {
                case 0://Loco
                    labelAddress.Visible = true;
                    NUDAddress.Visible = true;
                    NUDAddress.Minimum = 0;
                    // Lowering Maximum below the current Value makes NumericUpDown clamp the value
                    // to the new Maximum.
                    NUDAddress.Maximum = 10239;
                    DIDVisible(false);
                    break;
                case 1://Decoder
                    labelAddress.Visible = true;
                    NUDAddress.Visible = true;
                    NUDAddress.Minimum = 0;
                    NUDAddress.Maximum = 4096;
                    DIDVisible(false);
                    break;
                case 3://Extended Decoder
                    labelAddress.Visible = true;
                    NUDAddress.Visible = true;
                    NUDAddress.Minimum = 0;
                    NUDAddress.Maximum = 4096;
                    DIDVisible(false);
                    break;
                case 2://DID Decoder
                    // In DID mode the address control is hidden, and the DID bytes and
                    // manufacturer take its place in msg.
                    labelAddress.Visible = false;
                    NUDAddress.Visible = false;
                    DIDVisible(true);
                    break;
                default:
                    break;
            }

            SetDataControls(false);
        }

        /// <summary>
        /// Shows or hides the four DID selectors and the manufacturer selector together.
        /// </summary>
        public void DIDVisible(bool vis)
        {
            labelDID0.Visible = vis;
            CBDID0.Visible = vis;
            labelDID1.Visible = vis;
            CBDID1.Visible = vis;
            labelDID2.Visible = vis;
            CBDID2.Visible = vis;
            labelDID3.Visible = vis;
            CBDID3.Visible = vis;
            labelMID.Visible = vis;
            CBMid.Visible = vis;
        }

        public void ReadVisible(bool vis)
        {
        }

        /// <summary>
        /// Rebuilds msg from the current control values and shows bytes 0..12 in RTBmsg. Every
        /// change handler calls it, and buttonSend_Click calls it once more just before sending.
        /// </summary>
        public void UpdateMSG()
        {
            int cvv,rcv;
            // Address 0 is accepted only when POM0Allowed is 1. The check also runs in DID mode,
            // where the address control is hidden.
            if (Convert.ToInt32(NUDAddress.Value) > 0 || GlobalConfig.POM0Allowed == 1)
            {
                RTBmsg.Clear();

                if (Convert.ToByte(CBToDo.SelectedValue) == 2)
                {
                    msg[0] = Convert.ToByte(CBDID0.SelectedValue);
                    msg[1] = Convert.ToByte(CBDID1.SelectedValue);
                    msg[2] = Convert.ToByte(CBDID2.SelectedValue);
                    msg[3] = Convert.ToByte(CBDID3.SelectedValue);
                    msg[4] = Convert.ToByte(CBMid.SelectedValue);
                }
                else
                {
                    // Splits the address into a high and a low byte and puts the mode key in the
                    // top two bits of the high byte. For example, address 300 in mode 1 gives high
                    // 1 and low 44 (0x2C), and the high byte becomes 0x41. The loco limit 10239
                    // gives a high byte of 39, which stays below bit 6.
                    msg[1] = Convert.ToByte(Convert.ToInt32(NUDAddress.Value) / 256);
                    msg[0] = Convert.ToByte(Convert.ToInt32(NUDAddress.Value) - msg[1] * 256);
                    msg[1] |= Convert.ToByte(Convert.ToByte(CBToDo.SelectedValue) << 6);
                    msg[2] = 0;
                    msg[3] = 0;
                    msg[4] = 0;
                }

                msg[5] = 0;
                cvv = Convert.ToInt32(NUDcv.Value);

                // POM: the CV is clamped to 1024 and made zero-based. For example, CV 29 becomes
                // 28, so msg[6] is 0x1C and msg[7] is 0.
                if (RBPom.Checked)
                {
                    if (cvv > 1024)
                    {
                        cvv = 1024;
                    }

                    if (cvv > 0)
                    {
                        cvv--;
                    }

                    msg[8] = 0;
                    msg[7] = Convert.ToByte(Convert.ToInt32(cvv) / 256);
                    msg[6] = Convert.ToByte(Convert.ToInt32(cvv) - msg[7] * 256);

                    // When more than one check matches, the last one wins. Only one radio button
                    // in the POM group is checked at a time.
                    if (RBWriteByte.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_POM_WR_BYTE);
                    }

                    if (RBReadByte.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_POM_RD_BYTE);
                    }

                    if (RBWriteBit.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_POM_WR_BIT);
                    }

                    if (RBReadBlock.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_POM_RD_BLOCK);
                    }
                }

                // xPOM: the same zero-based shift, then a 24-bit split. A CV of 0 stays 0, so 0
                // and 1 encode alike. For example, CV 70000 gives 69999, so msg[8] is 1, the
                // remainder is 4463, msg[7] is 17 and msg[6] is 111.
                if (RBXPOM.Checked)
                {
                    if (cvv > 16777215)
                    {
                        cvv = 16777215;
                    }

                    if (cvv > 0)
                    {
                        cvv--;
                    }

                    msg[8] = Convert.ToByte(cvv / 65536);
                    rcv = Convert.ToInt32(cvv - msg[8] * 65536);
                    msg[7] = Convert.ToByte(rcv / 256);
                    msg[6] = Convert.ToByte(rcv - msg[7] * 256);

                    if (RB_xPOM_RD_BLOCK.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_RD_BLOCK);
                    }

                    if (RB_xPOM_WR_BIT.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_WR_BIT);
                    }

                    if (RB_xPOM_WR_BYTE1.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_WR_BYTE1);
                    }

                    if (RB_xPOM_WR_BYTE2.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_WR_BYTE2);
                    }

                    if (RB_xPOM_WR_BYTE3.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_WR_BYTE3);
                    }

                    if (RB_xPOM_WR_BYTE4.Checked)
                    {
                        msg[5] = Convert.ToByte(PomOPCODE.BIDIB_CS_xPOM_WR_BYTE4);
                    }
                }

                // Only the POM write-bit choice builds the data byte from the bit controls. Every
                // other choice, including all xPOM choices, takes the value selected in CBdata.
                if (RBWriteBit.Checked)
                {
                    msg[9] = BuildDataFromBits();
                }
                else
                {
                    msg[9] = Convert.ToByte(CBdata.SelectedValue);
                }

                msg[10] = 0;
                msg[11] = 0;
                msg[12] = 0;

                RTBmsg.Text += String.Format("{0:X2}", msg[0]) + " " + String.Format("{0:X2}", msg[1]) + " " + String.Format("{0:X2}", msg[2]) + " " + String.Format("{0:X2}", msg[3]) + " " + String.Format("{0:X2}", msg[4]) + " ";
                RTBmsg.Text += String.Format("{0:X2}", msg[5]) + " " + String.Format("{0:X2}", msg[6]) + " " + String.Format("{0:X2}", msg[7]) + " " + String.Format("{0:X2}", msg[8]) + " ";
                RTBmsg.Text += String.Format("{0:X2}", msg[9]) + " " + String.Format("{0:X2}", msg[10]) + " " + String.Format("{0:X2}", msg[11]) + " " + String.Format("{0:X2}", msg[12]);
            }
            else
            {
                String text;
                // Rejects a zero address with a German or English warning and resets the address
                // to 3. That raises ValueChanged, which rebuilds msg with the new address.
                text = "The Decoderaddress is set to '0'.\nThis would affect ALL Decoder on the track.\nThis action is not allowed.";
                if (GlobalConfig.delang == true)
                {
                    text = "Die Decoderadresse ist '0'.\nDadurch würden ALLE Decoder angesprochen.\nDies ist nicht erlaubt.";
                }

                MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                NUDAddress.Value = 3;
            }
        }

        /// <summary>
        /// Builds the bit-write data byte: the top four bits are always set, bit 3 carries the
        /// checkbox value, and the low three bits carry the chosen bit position. For example, bit 5
        /// with the box checked gives 0xF0 | 0x08 | 0x05 = 0xFD, and bit 0 unchecked gives 0xF0.
        /// </summary>
        private byte BuildDataFromBits()
        {
            byte result;
            byte b7 = 0;

            if (CBBitValue.Checked)
            {
                b7 = 1;
            }

            result = Convert.ToByte((0xF0 | Convert.ToByte(b7 << 3)));

            // Bit 0 adds nothing, since its position value is 0.
            if (RBBit0.Checked)
            {
                result = Convert.ToByte(result);
            }

            if (RBBit1.Checked)
            {
                result = Convert.ToByte(result | 0x01);
            }

            if (RBBit2.Checked)
            {
                result = Convert.ToByte(result | 0x02);
            }

            if (RBBit3.Checked)
            {
                result = Convert.ToByte(result | 0x03);
            }

            if (RBBit4.Checked)
            {
                result = Convert.ToByte(result | 0x04);
            }

            if (RBBit5.Checked)
            {
                result = Convert.ToByte(result | 0x05);
            }

            if (RBBit6.Checked)
            {
                result = Convert.ToByte(result | 0x06);
            }

            if (RBBit7.Checked)
            {
                result = Convert.ToByte(result | 0x07);
            }

            return result;
        }

        private void CBToDo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ViewButtons();

            // ViewButtons has just hidden the bit controls, so they are shown again here when
            // write bit is selected.
            if (RBWriteBit.Checked)
            {
                SetDataControls(true);
            }
            else
            {
                SetDataControls(false);
            }

            UpdateMSG();
        }

        /// <summary>
        /// This and the following selection handlers only rebuild msg for the new choice.
        /// </summary>
        private void CBMid_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBdata_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBDID0_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBDID1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBDID2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBDID3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void NUDAddress_ValueChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void NUDcv_ValueChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        /// <summary>
        /// Stops any pending resend, rebuilds and sends msg, and reports the reply through
        /// UpdateText. For CVs at or above CVStartRepeat the timer sends msg once more after the
        /// repeat interval; for example, CV 900 with the defaults resends after 300 ms. The wait
        /// cursor stays until that tick.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            _TimeNextSendMsg_Susi.Stop();
            this.Cursor = Cursors.WaitCursor;
            UpdateMSG();
            String backr = cfifo.SendPOMCMD(msg);
            OnUpdateText(new TextEventArgs(backr));

            if (NUDcv.Value >= CVStartRepeat)
            {
                _TimeNextSendMsg_Susi.Start();
            }
            else
            {
                // No resend is scheduled, so the cursor is restored at once.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves before closing. Closing then runs FormClosing and FormClosed, and each of them
        /// saves too.
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            SaveConfig();
            Close();
        }

        /// <summary>
        /// Runs on both checking and unchecking. Only checking swaps the groups, but both rebuild
        /// msg. Raising Minimum to 1 lifts a CV of 0 to 1, and Maximum 1024 clamps a larger xPOM
        /// CV.
        /// </summary>
        private void RBPom_CheckedChanged(object sender, EventArgs e)
        {
            if (RBPom.Checked)
            {
                GB_XPOM.Visible = false;
                GB_XPOM.Enabled = false;
                GB_POM.Visible = true;
                GB_POM.Enabled = true;
                NUDcv.Minimum = 1;
                NUDcv.Maximum = 1024;
            }

            UpdateMSG();
        }

        private void RBXPOM_CheckedChanged(object sender, EventArgs e)
        {
            if (RBXPOM.Checked)
            {
                GB_POM.Visible = false;
                GB_POM.Enabled = false;
                GB_XPOM.Visible = true;
                GB_XPOM.Enabled = true;
                NUDcv.Minimum = 0;
                // 16777215 is the largest value the three bytes msg[6..8] can hold.
                NUDcv.Maximum = 16777215;
            }

            UpdateMSG();
        }

        /// <summary>
        /// The four POM radio handlers show the bit controls only for write bit, then rebuild msg.
        /// </summary>
        private void RBWriteByte_CheckedChanged(object sender, EventArgs e)
        {
            SetDataControls(false);
            UpdateMSG();
        }

        private void RBWriteBit_CheckedChanged(object sender, EventArgs e)
        {
            SetDataControls(true);
            UpdateMSG();
        }

        private void RBReadByte_CheckedChanged(object sender, EventArgs e)
        {
            SetDataControls(false);
            UpdateMSG();
        }

        private void RBReadBlock_CheckedChanged(object sender, EventArgs e)
        {
            SetDataControls(false);
            UpdateMSG();
        }

        /// <summary>
        /// set shows the bit selector and the bit value box. For reads, the data combobox is hidden
        /// and labelCVValue is shown for the answer. For writes, the label is hidden and the data
        /// combobox is shown unless the bit controls are.
        /// </summary>
        private void SetDataControls(bool set)
        {
            GBBit.Visible = set;
            CBBitValue.Visible = set;

            if (RBReadBlock.Checked || RBReadByte.Checked)
            {
                CBdata.Visible = false;
                labelCVValue.Visible = true;
            }
            else
            {
                CBdata.Visible = !set;
                labelCVValue.Visible = false;
            }
        }

        /// <summary>
        /// Each bit choice changes the low three bits built by BuildDataFromBits, so msg is
        /// rebuilt.
        /// </summary>
        private void RBBit7_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit6_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit5_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit4_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit3_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RBBit0_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void CBBitValue_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        /// <summary>
        /// Each xPOM choice only changes the opcode in msg[5].
        /// </summary>
        private void RB_xPOM_RD_BLOCK_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RB_xPOM_WR_BIT_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RB_xPOM_WR_BYTE1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RB_xPOM_WR_BYTE2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RB_xPOM_WR_BYTE3_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void RB_xPOM_WR_BYTE4_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMSG();
        }

        private void MSG_CS_POM_Direct_Load(object sender, EventArgs e)
        {
            // Writes the current address, CV and repeat time into the config store, the same three
            // values as SaveConfig.
            cfh.SetConfigStringParameter("LastAddress", Convert.ToString(NUDAddress.Value));
            cfh.SetConfigStringParameter("LastCV", Convert.ToString(NUDcv.Value));
            cfh.SetConfigStringParameter("SusiCVRepeatTime", Convert.ToString(NUD_RepeatTime.Value));
        }

        /// <summary>
        /// Subscribes the tick handler and sets the interval. It runs once, from InitComboBoxes;
        /// another call would add a second subscription and send twice per tick. A Windows Forms
        /// Timer throws for an Interval below 1, so the repeat time must be at least 1.
        /// </summary>
        private void TimeNextSendMsg_SUSIInit()
        {
            _TimeNextSendMsg_Susi.Stop();
            _TimeNextSendMsg_Susi.Tick += new EventHandler(TimeNextSendMsg_SusiEvent);
            _TimeNextSendMsg_Susi.Interval = Convert.ToInt32(NUD_RepeatTime.Value);
            _TimeNextSendMsg_Susi.Stop();
        }

        private void TimeNextSendMsg_SusiEvent(Object myObject, EventArgs e)
        {
            // Stopping first makes the timer fire once per send. It sends msg as it is at tick
            // time, so control changes made while waiting are included.
            _TimeNextSendMsg_Susi.Stop();

            String backr;
            backr = cfifo.SendPOMCMD(msg);
            OnUpdateText(new TextEventArgs(backr));
            
            // Restores the cursor that buttonSend_Click left as the wait cursor.
            this.Cursor = Cursors.Default;
        }

        private void NUD_RepeatTime_ValueChanged(object sender, EventArgs e)
        {
            // Applies to later starts and must be at least 1, since the timer throws for a smaller
            // Interval.
            _TimeNextSendMsg_Susi.Interval = Convert.ToInt32(NUD_RepeatTime.Value);
        }

        private void MSG_CS_POM_Direct_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveConfig();
        }

        private void SaveConfig()
        {
            // Values are stored as strings; InitComboBoxes reads them back as integers with
            // defaults.
            cfh.SetConfigStringParameter("LastAddress", Convert.ToString(NUDAddress.Value));
            cfh.SetConfigStringParameter("LastCV", Convert.ToString(NUDcv.Value));
            cfh.SetConfigStringParameter("SusiCVRepeatTime", Convert.ToString(NUD_RepeatTime.Value));
        }

        private void MSG_CS_POM_Direct_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveConfig();
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer components before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
