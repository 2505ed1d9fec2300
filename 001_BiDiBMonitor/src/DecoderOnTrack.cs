/*
 * Runs a Windows Forms window that drives one DCC decoder: a speed slider, function buttons
 * F0–F28, a binary-state sender and a line-based script player. Address and speed-step count come
 * from the user device XML held by GlobalData._UserDeviceHandler, picked through the device combo
 * box. Speed is packed into dev_curspeed (bit 7 set for forward, low seven bits for the step) and
 * function states into FuncStat; both go to cfifo, whose returned text is raised through
 * UpdateText. Scripts run on the UI thread, and a WAIT line pauses through _Timer_ScriptWait,
 * whose tick calls ScriptHandler again. SetSpeed is the inbound path for reported speeds, shown in
 * black and turned gray after 2000 ms without a new report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml;
using DecoderCVHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// Form for one decoder address at a time; changing the combo selection or a script ADDR line
    /// retargets every later command.
    /// </summary>
    public class DecoderOnTrack : Form
    {
        /// <summary>
        /// Maps function number to its button, so BList[n] is Fn; filled by InitButtonList, which
        /// must run before ResetFButtons or a script KEY command indexes it.
        /// </summary>
        public Button[] BList = new Button[29];
        /// <summary>
        /// Target address for every command this form sends; falls back to 3 when no device entry
        /// supplies one.
        /// </summary>
        private int dev_addr;
        /// <summary>
        /// Highest function number whose button ResetFButtons enables; every path in this form sets
        /// it to 28, so F0–F28 all end up enabled.
        /// </summary>
        private byte dev_func;
        /// <summary>
        /// Speed-step count passed with each command; 0 marks a decoder without speed steps, and a
        /// script SPEEDSTEPS line clamps it to 0..128.
        /// </summary>
        private byte dev_speed;
        /// <summary>
        /// Last speed byte sent: 0x80 | step for forward, the bare step for reverse, 0x01 after
        /// STOPA, and only the direction bit after a plain stop.
        /// </summary>
        private byte dev_curspeed;
        private int maxspeed;
        /// <summary>
        /// One entry per function F0–F28, 0 for off and 1 for on; the whole array is passed with
        /// each function command, not just the changed entry.
        /// </summary>
        private byte[] FuncStat = new byte[29];
        private string filename;
        private bool ScriptRunning = false;
        /// <summary>
        /// Restarted on each matching speed report; when it fires, the reported speed is shown as
        /// stale.
        /// </summary>
        public Timer _Timer_SpeedMessage = new Timer();
        public StreamReader ScriptFile;
        private string ScriptLine;
        /// <summary>
        /// Stays stopped except while a script waits; ScriptHandler sets its interval and starts
        /// it.
        /// </summary>
        public Timer _Timer_ScriptWait = new Timer();
        public BiDiBLib.BiDiBMsgHandler BiDiBmh = new BiDiBLib.BiDiBMsgHandler();
        private DCCCmdHandler cfifo = new DCCCmdHandler();
        /// <summary>
        /// Order matters: controls must exist first, the combo must be filled before
        /// SetDeviceComboBox reads its selection, and the designer does not wire the slider's
        /// Scroll event, so that is done here.
        /// </summary>
        public DecoderOnTrack(int addr)
        {
            InitializeComponent();

            for (int i = 0; i < 29; i++)
            {
                FuncStat[i] = 0;
            }

            InitUserDeviceHandler();
            SetDeviceComboBox(addr);
            SpeedTimerInit(2000);
            ScriptTimerInit();
            this.trackBarSpeed.Scroll += new EventHandler(trackBarSpeed_Scroll);
        }

        /// <summary>
        /// Loads DccDevices.bidib from the UserData folder under the application directory into the
        /// shared handler, binds it to the combo box and preselects the device saved on the last
        /// close.
        /// </summary>
        public void InitUserDeviceHandler()
        {
            string dir;
            string file = "DccDevices.bidib";

            dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/");
            GlobalData._UserDeviceHandler.delang = GlobalConfig.delang;
            GlobalData._UserDeviceHandler._CB_UserDevice = CB_DeviceSelect;
            // Detached while filling and preselecting so those changes do not trigger the
            // selection handler; the designer already attached it once, so removing and re-adding
            // leaves exactly one subscription.
            CB_DeviceSelect.SelectedIndexChanged -= new EventHandler(this.CB_DeviceSelect_SelectedIndexChanged);
            GlobalData._UserDeviceHandler.FillUserDeviceList(dir, file, true);

            string LastDevice = Properties.Settings.Default.DCCDevice;
            // Matches by name, so the first entry with the saved name wins; with no match the
            // combo keeps whatever selection the fill left.
            UserDeviceInfo ud = GlobalData._UserDeviceHandler.UserDeviceList.Find(Item => Item.Name == LastDevice);
            if (ud != null)
            {
                CB_DeviceSelect.SelectedValue = ud.id;
            }
            CB_DeviceSelect.SelectedIndexChanged += new EventHandler(this.CB_DeviceSelect_SelectedIndexChanged);
        }

        /// <summary>
        /// Handles a speed report for any decoder; the address is high byte * 256 + low byte, e.g.
        /// adrh 1, adrl 44 gives 300. Reports for other addresses are ignored, and the result is
        /// always true.
        /// </summary>
        public bool SetSpeed(int speed, byte adrh, byte adrl)
        {
            bool hr = true;
            int adr = adrh*256 + adrl;
            if(adr == this.dev_addr)
            {
                // Stopping before starting resets the countdown, so the label stays black for a
                // full 2000 ms after each report.
                _Timer_SpeedMessage.Stop();
                labelReportedSpeed.ForeColor = Color.Black;
                labelReportedSpeed.Text = Convert.ToString(speed);
                _Timer_SpeedMessage.Start();
            }
            return hr;
        }

        private void SpeedTimerInit(int msec)
        {
            _Timer_SpeedMessage.Tick += new EventHandler(this._Timer_SpeedMessageEvent);
            _Timer_SpeedMessage.Interval = msec; 
            _Timer_SpeedMessage.Start();
        }

        /// <summary>
        /// Acts as a one-shot: it stops itself, and the label stays gray until SetSpeed restarts
        /// the timer.
        /// </summary>
        private void _Timer_SpeedMessageEvent(object sender, EventArgs e)
        {
            _Timer_SpeedMessage.Stop();
            labelReportedSpeed.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Builds an XPath 1.0 string literal, which has no escape syntax: single quotes if the
        /// value has none, else double quotes if it has none, else concat() of pieces. Example:
        /// a'b"c becomes concat('a',"'",'b"c'); null is treated as the empty string.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null) { value = ""; }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Picks the decoder whose PomAddress equals seladdr; failing that it uses the combo's
        /// current device, and with no device it falls back to address 3 with 14 steps. It then
        /// rebuilds the slider and function buttons, which also clears all function states without
        /// sending anything.
        /// </summary>
        private void SetDeviceComboBox(int seladdr)
        {
            string defaultaddr = Convert.ToString(seladdr);
            // seladdr is an int, so the inline text needs no quoting, unlike the name lookups
            // below that go through XPathLiteral.
            XmlNode node = GlobalData._UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[@PomAddress='" + defaultaddr + "']");
            if (node != null)
            {
                // Like the other paths, this branch sets dev_func to 28.
                dev_func = 28;
                // Convert throws if the attribute text is not a number; for Speedsteps it also
                // throws above 255, since the target is a byte.
                dev_addr = Convert.ToInt32(node.Attributes["PomAddress"].Value);
                dev_speed = Convert.ToByte(node.Attributes["Speedsteps"].Value);
                this.Text = node.InnerText;
            }
            else
            {
                // A null SelectedValue converts to 0, so the Find then looks for a device with id
                // 0.
                int selected = Convert.ToInt32(GlobalData._UserDeviceHandler._CB_UserDevice.SelectedValue);
                UserDeviceInfo ud = GlobalData._UserDeviceHandler.UserDeviceList.Find(item => item.id == (UInt32)selected);
                if(ud != null)
                {
                    string udname = ud.Name;
                    this.Text = udname;
                    node = GlobalData._UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[text()=" + XPathLiteral(udname) + "]");
                    // When the device exists but has no matching XML node, dev_addr and dev_speed
                    // keep their earlier values.
                    if (node != null)
                    {
                        // Empty attributes get the same 3 and 14 defaults as the no-device case.
                        if (node.Attributes["PomAddress"].Value.Length < 1)
                        { dev_addr = 3; }
                        else
                        { dev_addr = Convert.ToInt32(node.Attributes["PomAddress"].Value); };

                        if (node.Attributes["Speedsteps"].Value.Length < 1)
                        { dev_speed = 14; }
                        else
                        { dev_speed = Convert.ToByte(node.Attributes["Speedsteps"].Value); };
                    }
                }
                else
                {
                    dev_addr = 3;
                    dev_speed = 14;
                }
                dev_func = 28;
            }
            InitTrackBar();
            InitButtonList();
            ResetFButtons();
        }

        /// <summary>
        /// Same lookup as the fallback branch of SetDeviceComboBox, but empty PomAddress or
        /// Speedsteps text reaches Convert, which then throws a FormatException instead of
        /// defaulting.
        /// </summary>
        private void CB_DeviceSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selected = Convert.ToInt32(GlobalData._UserDeviceHandler._CB_UserDevice.SelectedValue);
            UserDeviceInfo ud = GlobalData._UserDeviceHandler.UserDeviceList.Find(item => item.id == (UInt32)selected);
            if (ud != null)
            {
                string udname = ud.Name;
                this.Text = udname;
                XmlNode node = GlobalData._UserDeviceHandler.xd.SelectSingleNode("/UserDevice/Decoder[text()=" + XPathLiteral(udname) + "]");
                if (node != null)
                {
                    dev_addr = Convert.ToInt32(node.Attributes["PomAddress"].Value);
                    dev_speed = Convert.ToByte(node.Attributes["Speedsteps"].Value);
                }
            }
            else
            {
                dev_addr = 3;
                dev_speed = 14;
            }
            dev_func = 28;
            InitTrackBar();
            InitButtonList();
            ResetFButtons();
        }

        /// <summary>
        /// Rebuilt on every device change; the designer fields do not change, so the contents stay
        /// the same.
        /// </summary>
        private void InitButtonList()
        {
            BList[0] = buttonF0;
            BList[1] = buttonF1;
            BList[2] = buttonF2;
            BList[3] = buttonF3;
            BList[4] = buttonF4;
            BList[5] = buttonF5;
            BList[6] = buttonF6;
            BList[7] = buttonF7;
            BList[8] = buttonF8;
            BList[9] = buttonF9;
            BList[10] = buttonF10;
            BList[11] = buttonF11;
            BList[12] = buttonF12;
            BList[13] = buttonF13;
            BList[14] = buttonF14;
            BList[15] = buttonF15;
            BList[16] = buttonF16;
            BList[17] = buttonF17;
            BList[18] = buttonF18;
            BList[19] = buttonF19;
            BList[20] = buttonF20;
            BList[21] = buttonF21;
            BList[22] = buttonF22;
            BList[23] = buttonF23;
            BList[24] = buttonF24;
            BList[25] = buttonF25;
            BList[26] = buttonF26;
            BList[27] = buttonF27;
            BList[28] = buttonF28;
        }

        /// <summary>
        /// Resets speed state for a newly chosen device: the script start and stop buttons are
        /// disabled until a file is chosen again, ScriptRunning is cleared, and the speed is set to
        /// 0.
        /// </summary>
        private void InitTrackBar()
        {
            button_TrackScripStart.BackColor = Color.Gray;
            button_TrackScripStart.Enabled = false;
            button_TrackScripStop.BackColor = Color.Gray;
            button_TrackScripStop.Enabled = false;
            ScriptRunning = false;

            dev_curspeed = 0;
            trackBarSpeed.Enabled = false;
            // With a nonzero step count the slider range is always ±127, whatever dev_speed is;
            // only a script SPEEDSTEPS line narrows it.
            if (dev_speed > 0)
            {
                maxspeed = 127;
                trackBarSpeed.Maximum = maxspeed;
                trackBarSpeed.Minimum = -maxspeed;
                trackBarSpeed.Value = 0;
                trackBarSpeed.TickStyle = TickStyle.Both;
                
                // dev_curspeed was just set to 0, so this always yields 0 and the slider sits at
                // the centre.
                int selspeed = dev_curspeed & 0x7F;
                if ((dev_curspeed & 0x80) == 0x80)
                {
                    trackBarSpeed.Value = selspeed;
                }
                else
                {
                    trackBarSpeed.Value = -selspeed;
                }
                
                // With InitSpeedToZero equal to 1 this also sends a stop that keeps the direction
                // bit, which is 0 here; any other value only updates the label.
                labelCurSpeed.Text = CalcSpeed(trackBarSpeed.Value, GlobalConfig.InitSpeedToZero);
                trackBarSpeed.LargeChange = 1;
                trackBarSpeed.SmallChange = 1;
                trackBarSpeed.Enabled = true;
            }
            else if (GlobalConfig.delang)
            { 
                // German or English suffix, chosen by GlobalConfig.delang, marks a device whose
                // step count is 0.
                this.Text += " - Decoder ohne Fahrstufen"; 
            }
            else
            { 
                this.Text += " - Decoder without speedsteps";
            }
            ButtonEnableState(true);
        }

        /// <summary>
        /// Turns a signed slider value into dev_curspeed and a label string, and sends it when
        /// SetSpeed is 1. Negative values mean reverse, 1..127 mean forward, 0 stops and keeps the
        /// direction, and 255 sets 0x01. Any other value from 128 up changes nothing, returns "0",
        /// and still resends the previous byte when SetSpeed is 1.
        /// </summary>
        private string CalcSpeed(int iss, byte SetSpeed)
        {
            byte MaxSpeed;
            // Captured before any branch changes dev_curspeed, so iss 0 keeps the earlier
            // direction: e.g. 0x85 becomes 0x80.
            byte CurWay = Convert.ToByte(dev_curspeed & 0x80);   
            string retstring = "0";
            if (iss < 0)
            {//Fahren rueckwaerts
                MaxSpeed = Convert.ToByte(-iss);
                // Step 1 is raised to 2, because 0x01 is the value the 255 branch uses for STOPA;
                // e.g. iss -1 sends 2 with reverse.
                if(MaxSpeed == 1){MaxSpeed = 2;}
                if (MaxSpeed > 127){MaxSpeed = 127;}
                if (ScriptRunning == true)
                {
                    // During a script the slider follows the commanded speed, clamped to its
                    // range. E.g. after SPEEDSTEPS 28, SPEEDR 100 moves the slider to -28 but
                    // still sends 100.
                    trackBarSpeed.Value = Math.Max(-MaxSpeed, trackBarSpeed.Minimum);        //Anzeigekorrektur
                }
                this.dev_curspeed = Convert.ToByte(MaxSpeed);
                retstring = "< " + Convert.ToString(MaxSpeed);
            }
            if ((iss > 0) && (iss < 128))
            {//Fahren vorwaerts 
                MaxSpeed = Convert.ToByte(iss);
                if (MaxSpeed == 1) { MaxSpeed = 2; }
                if (MaxSpeed > 127) { MaxSpeed = 127; }
                if (ScriptRunning == true)
                {
                    trackBarSpeed.Value = Math.Min(MaxSpeed, trackBarSpeed.Maximum);         //Anzeigekorrektur
                }
                // E.g. iss 40 gives 0x80 | 40 = 0xA8 and the label "40 >".
                this.dev_curspeed = Convert.ToByte(0x80 | MaxSpeed);
                retstring = Convert.ToString(MaxSpeed) + " >";
            }
            if (iss == 255)
            {//Stop
                this.dev_curspeed = 0x01;
            }
            if (iss == 0)
            {//Stop
                this.dev_curspeed = CurWay;
            }

            if (SetSpeed == 1)
            {
                string msg;
                // Port 0 is always used here; the returned text is only passed on to UpdateText
                // listeners.
                msg = cfifo.SendLocoSpeedCMD(this.dev_curspeed, this.dev_addr, 0, this.dev_speed);
                OnUpdateText(new TextEventArgs(msg));
                
            }
            return retstring;
        }

        /// <summary>
        /// Every scroll step sends a speed command, not just the final position.
        /// </summary>
        private void trackBarSpeed_Scroll(object sender, EventArgs e)
        {
            labelCurSpeed.Text = CalcSpeed(trackBarSpeed.Value, 1);
        }
        
        /// <summary>
        /// Clearing ScriptRunning makes the next ScriptHandler call, such as a pending wait tick,
        /// do nothing; the script file stays open until Stop or close.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DCC_Stop();
            if(ScriptRunning == true)
            {
                ScriptRunning = false;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DCC_Stopa();
            if (ScriptRunning == true)
            {
                ScriptRunning = false;
            }
        }

        /// <summary>
        /// The speed is sent before the slider is reset; setting Value from code does not raise
        /// Scroll, so no second command follows.
        /// </summary>
        private void DCC_Stop()
        {
            labelCurSpeed.Text = CalcSpeed(0,1);
            trackBarSpeed.Value = 0;
        }
        /// <summary>
        /// Same as DCC_Stop but through CalcSpeed's 255 case, so 0x01 is sent and the direction bit
        /// is dropped.
        /// </summary>
        private void DCC_Stopa()
        {
            labelCurSpeed.Text = CalcSpeed(255,1);
            trackBarSpeed.Value = 0;
        }

        /// <summary>
        /// Carries the text returned by DCCCmdHandler for each command sent.
        /// </summary>
        public class TextEventArgs : EventArgs
        {
            public TextEventArgs(string meldetext)
            {
                Meldung = meldetext;
            }
            public string Meldung { get; set; }
        }
        public event EventHandler<TextEventArgs> UpdateText;
        protected virtual void OnUpdateText(TextEventArgs e)
        {
            // Copying to a local keeps the delegate from becoming null between the check and the
            // call if a listener unsubscribes meanwhile.
            EventHandler<TextEventArgs> handler = UpdateText;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Clears every function state and styles each button; with dev_func 10, for example,
        /// F0–F10 would be enabled and F11–F28 disabled. Nothing is sent to the decoder.
        /// </summary>
        private void ResetFButtons()
        {
            byte i;
            bool b;

            for (i = 0; i < 29; i++)
            {
                b = false;
                if (dev_func >= i)
                {
                    b = true;
                }
                SetButtonBlack(BList[i], i, b);
            }
        }
        private void SetButtonBlack(Button cb, byte fnum, bool bt)
        {
            FuncStat[fnum] = 0;
            cb.Enabled = bt;
            cb.Font = new Font(cb.Font, FontStyle.Regular);
            cb.ForeColor = Color.Black;
        }
        /// <summary>
        /// Toggles one function, then sends the whole FuncStat array with the changed number; the
        /// final false sets it apart from the unsubscribe buttons, which pass true.
        /// </summary>
        private void SetButton(Button cb, byte fnum)
        {
            if (FuncStat[fnum] == 0)
            {
                FuncStat[fnum] = 1;
                cb.Font = new Font(cb.Font, FontStyle.Bold);
                cb.ForeColor = Color.Red;
            }
            else
            {
                FuncStat[fnum] = 0;
                cb.Font = new Font(cb.Font, FontStyle.Regular);
                cb.ForeColor = Color.Black;
            }
            string msg;
            msg = cfifo.SendLocoFuncCMD(dev_curspeed, dev_addr, fnum, dev_speed, FuncStat, false);
            OnUpdateText(new TextEventArgs(msg));
        }

        private void buttonBinState_Click(object sender, EventArgs e)
        {
            // The cap repeats the numeric box's designer maximum of 32767; the checkbox gives
            // state 1 when checked and 0 otherwise.
            int statenum = Convert.ToInt32(NUDBinState.Value);
            if (statenum > 32767) { statenum = 32767; }
            byte state = 0;
            if (CBData.Checked)
            {
                state = 1;
            }
            string msg;
            msg = cfifo.SendBinaryState(statenum, state, this.dev_addr);
            OnUpdateText(new TextEventArgs(msg));
        }

        /// <summary>
        /// Each Fn handler passes its own button and number directly, so these clicks do not depend
        /// on BList.
        /// </summary>
        private void buttonF0_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF0,0);
        }

        private void buttonF1_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF1,1);
        }

        private void buttonF2_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF2,2);
        }

        private void buttonF3_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF3,3);
        }

        private void buttonF4_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF4,4);
        }

        private void buttonF5_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF5,5);
        }

        private void buttonF6_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF6,6);
        }

        private void buttonF7_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF7,7);
        }

        private void buttonF8_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF8,8);
        }

        private void buttonF9_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF9,9);
        }

        private void buttonF10_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF10,10);
        }

        private void buttonF11_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF11,11);
        }

        private void buttonF12_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF12,12);
        }

        private void buttonF13_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF13,13);
        }

        private void buttonF14_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF14,14);
        }

        private void buttonF15_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF15,15);
        }

        private void buttonF16_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF16,16);
        }

        private void buttonF17_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF17,17);
        }

        private void buttonF18_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF18,18);
        }

        private void buttonF19_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF19,19);
        }

        private void buttonF20_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF20,20);
        }

        private void buttonF21_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF21,21);
        }

        private void buttonF22_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF22,22);
        }

        private void buttonF23_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF23,23);
        }

        private void buttonF24_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF24,24);
        }

        private void buttonF25_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF25,25);
        }

        private void buttonF26_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF26,26);
        }

        private void buttonF27_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF27,27);
        }

        private void buttonF28_Click(object sender, EventArgs e)
        {
            SetButton(this.buttonF28,28);
        }

        /// <summary>
        /// Only stores the path and enables Start; the file is opened when Start is clicked.
        /// </summary>
        private void button_TrackScrip_Click(object sender, EventArgs e)
        {
            DialogResult dr = OFD_DCCTrack.ShowDialog();
            if (dr == DialogResult.OK)
            {
                filename = OFD_DCCTrack.FileName;
                label_TrackScrip.Text = Path.GetFileName(OFD_DCCTrack.FileName);

                button_TrackScripStart.BackColor = Color.Lime;
                button_TrackScripStart.Enabled = true;
            }
        }

        /// <summary>
        /// ScriptRunning must be set and the file opened before ScriptHandler runs, since it
        /// returns at once when the flag is false. Controls stay enabled while the script runs.
        /// </summary>
        private void button_TrackScripStart_Click(object sender, EventArgs e)
        {
            button_TrackScripStart.BackColor = Color.Gray;
            button_TrackScripStart.Enabled = false;
            button_TrackScripStop.BackColor = Color.Red;
            button_TrackScripStop.Enabled = true;
            ScriptRunning = true;
            ButtonEnableState(true);
            OpenScriptFile();
            ScriptHandler();
        }

        /// <summary>
        /// Sends STOPA through CmdHandler, so the decoder gets 0x01, then closes the file, which
        /// also cancels any pending wait.
        /// </summary>
        private void button_TrackScripStop_Click(object sender, EventArgs e)
        {
            //Script stoppen
            CmdHandler(9, 0);

            button_TrackScripStart.BackColor = Color.Lime;
            button_TrackScripStart.Enabled = true;
            button_TrackScripStop.BackColor = Color.Gray;
            button_TrackScripStop.Enabled = false;
            ScriptRunning = false;
            ButtonEnableState(true);
            CloseScriptFile();
        }

        /// <summary>
        /// Runs script lines at once until a WAIT with a positive time or the end of the file.
        /// Lines of one character or less and lines starting with # are skipped. The reader keeps
        /// its position, so the wait tick resumes at the next line.
        /// </summary>
        private void ScriptHandler()
        {
            int dr = 0;
            if (ScriptRunning == true)
            {
                
                while (!ScriptFile.EndOfStream)
                {
                    ScriptLine = ScriptFile.ReadLine();
                    label_ScriptLine.Text = ScriptLine;
                    if ((ScriptLine.Length > 1) && (ScriptLine.Substring(0, 1) != "#"))
                    {
                        dr = ScriptLineHandler(ScriptLine);
                        if (dr > 0)
                        {
                            break;
                        }
                    }
                }
                // Milliseconds from the WAIT line; the timer tick calls this method again.
                if (dr > 0)
                {
                    _Timer_ScriptWait.Interval = dr;
                    _Timer_ScriptWait.Start();
                }
                // A WAIT on the last line does not delay: CloseScriptFile stops the timer just
                // started, and with repeat the restart waits 1000 ms instead.
                if (ScriptFile.EndOfStream)
                {
                    CloseScriptFile();
                    if (CB_Repeat.Checked)
                    {
                        OpenScriptFile();
                        _Timer_ScriptWait.Interval = 1000;
                        _Timer_ScriptWait.Start();
                    }
                    else
                    {
                        button_TrackScripStart.BackColor = Color.Lime;
                        button_TrackScripStart.Enabled = true;
                        button_TrackScripStop.BackColor = Color.Gray;
                        button_TrackScripStop.Enabled = false;
                        ScriptRunning = false;
                        ButtonEnableState(true);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a line at its first space into a case-sensitive keyword and an integer argument,
        /// then maps it to a CmdHandler code. Unknown keywords are ignored, and only WAIT gives a
        /// nonzero result, its milliseconds. E.g. "SPEEDV 40" becomes CmdHandler(2, 40), sending
        /// 0xA8.
        /// </summary>
        private int ScriptLineHandler(string Line)
        {
            int retval = 0;
            int val = 0;
            string key;
            int space = Line.IndexOf(" ");
            if (space > 0)
            {
                key = Line.Substring(0, space);
            }
            else
            {
                // Without a space the whole line is the keyword; a keyword that expects a value
                // then parses the keyword itself and Convert throws a FormatException. A leading
                // space makes the key the whole line, which matches nothing.
                key = Line.Substring(0);
            }

            if(key == "ADDR")
            {
                val = Convert.ToInt32(Line.Substring(space+1));
                CmdHandler(11, val);
            }
            if (key == "SPEEDSTEPS")
            {
                val = Convert.ToInt32(Line.Substring(space + 1));
                CmdHandler(12, val);
            }
            if (key == "WAIT")
            {
                retval = Convert.ToInt32(Line.Substring(space + 1));
            }
            if (key == "SPEEDV")
            {
                val = Convert.ToInt32(Line.Substring(space + 1));
                CmdHandler(2, val);
            }
            if (key == "SPEEDR")
            {
                val = Convert.ToInt32(Line.Substring(space + 1));
                CmdHandler(3, val);
            }
            if (key == "KEYSHORT")
            {
                val = Convert.ToInt32(Line.Substring(space + 1));
                CmdHandler(7, val);
            }
            if (key == "KEY")
            {
                val = Convert.ToInt32(Line.Substring(space + 1));
                CmdHandler(5, val);
            }
            if (key == "STOP")
            {
                CmdHandler(8, 0);
            }
            if (key == "STOPA")
            {
                CmdHandler(9, 0);
            }
            return retval;
        }

        /// <summary>
        /// Runs one script command. Any parameter of 256 or more is dropped for every command
        /// except ADDR; other values must also fit a byte, since b is built from them.
        /// </summary>
        private void CmdHandler(byte cmdcode, int param)
        {
            // E.g. SPEEDV 300 is dropped here, while ADDR 300 passes with b set to 0.
            if ((param < 256) || (cmdcode == 11))
            {
                byte b = (param < 256) ? Convert.ToByte(param) : (byte)0;
                switch (cmdcode)
                {
                    case 12:    //SPEEDSTEPS
                        // E.g. SPEEDSTEPS 28 sets the slider range to ±28; 128 is shown as ±127,
                        // the slider's usual limit.
                        if (param < 0) { param = 0; }
                        if (param > 128) { param = 128; }
                        this.dev_speed = (Byte)param;
                        int dsp = dev_speed;
                        if (dev_speed == 128) { dsp = 127; }
                        trackBarSpeed.Enabled = false;
                        trackBarSpeed.Maximum = dsp;
                        trackBarSpeed.Minimum = -dsp;
                        trackBarSpeed.Enabled = true;
                        break;
                    case 11:    //ADDR
                        // Taken as given, with no range check, and used by all later commands.
                        this.dev_addr = param;
                        break;
                    case 8:     //STOP
                        DCC_Stop();
                        break;
                    case 9:     //STOPa
                        DCC_Stopa();
                        break;
                    case 2:     //SPEEDV
                        // Values from 128 to 254 reach CalcSpeed but change nothing; SPEEDV 255
                        // hits its 255 case and acts like STOPA.
                        CalcSpeed(param, 1);
                        break;
                    case 3:     //SPEEDR
                        CalcSpeed(-param, 1);
                        break;
                    case 5:     //KEY
                        // Each KEY line toggles the function and sends the full state.
                        if (param < 29)
                        {
                            SetButton(BList[param], b);
                        }
                        break;
                    case 7:     //KEYSHORT
                        if (param < 29)
                        {
                            // Two toggles send on and then off, or the reverse, leaving FuncStat
                            // as it was: a short press.
                            SetButton(BList[param], b);
                            SetButton(BList[param], b);
                        }
                        break;
                    default:
                        break;
                }
                
            }
        }

        /// <summary>
        /// Opens a new reader on the chosen path; it is called at Start and again for each repeat
        /// pass.
        /// </summary>
        private void OpenScriptFile()
        {
            this.ScriptFile = new StreamReader(filename);
            
        }
        /// <summary>
        /// Also stops the wait timer, so no tick can read from the closed reader; ScriptFile stays
        /// non-null afterwards.
        /// </summary>
        private void CloseScriptFile()
        {
            this.ScriptFile.Close();
            _Timer_ScriptWait.Stop();
        }

        /// <summary>
        /// Every call in this form passes true, so it re-enables the device combo, the binary-state
        /// button, all function buttons and the slider.
        /// </summary>
        private void ButtonEnableState(bool bstate)
        {
            CB_DeviceSelect.Enabled = bstate;
            
            buttonBinState.Enabled = bstate;

            buttonF28.Enabled = bstate;
            buttonF27.Enabled = bstate;
            buttonF26.Enabled = bstate;
            buttonF25.Enabled = bstate;
            buttonF24.Enabled = bstate;
            buttonF23.Enabled = bstate;
            buttonF22.Enabled = bstate;
            buttonF21.Enabled = bstate;
            buttonF20.Enabled = bstate;
            buttonF19.Enabled = bstate;
            buttonF18.Enabled = bstate;
            buttonF17.Enabled = bstate;
            buttonF16.Enabled = bstate;
            buttonF15.Enabled = bstate;
            buttonF14.Enabled = bstate;
            buttonF13.Enabled = bstate;
            buttonF12.Enabled = bstate;
            buttonF11.Enabled = bstate;
            buttonF10.Enabled = bstate;
            buttonF9.Enabled = bstate;
            buttonF8.Enabled = bstate;
            buttonF7.Enabled = bstate;
            buttonF6.Enabled = bstate;
            buttonF5.Enabled = bstate;
            buttonF4.Enabled = bstate;
            buttonF3.Enabled = bstate;
            buttonF2.Enabled = bstate;
            buttonF1.Enabled = bstate;
            buttonF0.Enabled = bstate;
            
            trackBarSpeed.Enabled = bstate;
        }

        /// <summary>
        /// Subscribed once; the interval is set only when ScriptHandler starts a wait.
        /// </summary>
        private void ScriptTimerInit()
        {
            _Timer_ScriptWait.Tick += new EventHandler(this._Timer_ScriptWaitEvent);
            _Timer_ScriptWait.Stop();
        }

        /// <summary>
        /// Stopped first so each wait fires once; ScriptHandler restarts it when another wait or
        /// repeat follows.
        /// </summary>
        private void _Timer_ScriptWaitEvent(object sender, EventArgs e)
        {
            _Timer_ScriptWait.Stop();
            ScriptHandler();
        }

        /// <summary>
        /// Ends any script and saves window and device settings for the next open. Outside the
        /// Normal state RestoreBounds is saved, so a maximized or minimized size is not kept. The
        /// device name saved here is what InitUserDeviceHandler preselects.
        /// </summary>
        private void DecoderOnTrack_FormClosing(object sender, FormClosingEventArgs e)
        {
            ScriptRunning = false;
            if (this.ScriptFile != null)
            {
                CloseScriptFile();
            }
            Properties.Settings.Default.DOTfrmState = this.WindowState;
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.DOTfrmSize = this.Size;
                Properties.Settings.Default.DOTfrmLoc = this.Location;
            }
            else
            {
                Properties.Settings.Default.DOTfrmSize = this.RestoreBounds.Size;
                Properties.Settings.Default.DOTfrmLoc = this.RestoreBounds.Location;
            }
            int selected = Convert.ToInt32(GlobalData._UserDeviceHandler._CB_UserDevice.SelectedValue);
            UserDeviceInfo ud = GlobalData._UserDeviceHandler.UserDeviceList.Find(item => item.id == (UInt32)selected);
            if (ud != null)
            {
                Properties.Settings.Default.DCCDevice = ud.Name;
            }

            Properties.Settings.Default.Save();

        }

        private void DecoderOnTrack_Load(object sender, EventArgs e)
        {
            Size size = new Size();
            size =Properties.Settings.Default.DOTfrmSize;
            // A zero size means nothing has been saved yet, so the designer size is kept.
            if (size.Width == 0 || size.Height == 0)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.Size = size;
            }
            this.Location = Properties.Settings.Default.DOTfrmLoc;
            this.WindowState = Properties.Settings.Default.DOTfrmState;
        }

        /// <summary>
        /// Sends a function command with speed 0, a zeroed 4-byte state array and true as the last
        /// argument for the current address only.
        /// </summary>
        private void BU_UnsubscribeAdrFromCentralStation_Click(object sender, EventArgs e)
        {
            string msg;
            byte[] state = new byte[4] { 0, 0, 0, 0 };
            msg = cfifo.SendLocoFuncCMD(0, this.dev_addr, 0, 0, state, true);
            OnUpdateText(new TextEventArgs(msg));
        }

        /// <summary>
        /// Same as the single-address unsubscribe but with address 0.
        /// </summary>
        private void BU_UnsubscribeAllFromCentral_Click(object sender, EventArgs e)
        {
            string msg;
            byte[] state = new byte[4] { 0, 0, 0, 0 };
            msg = cfifo.SendLocoFuncCMD(0, 0, 0, 0, state, true);
            OnUpdateText(new TextEventArgs(msg));
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, places them in the TLPDecoder grid, applies texts and layout from
        /// the form's resources and wires the click handlers. It also attaches
        /// CB_DeviceSelect.SelectedIndexChanged, which InitUserDeviceHandler detaches and
        /// re-attaches, and caps NUDBinState at 32767; the slider's Scroll event is wired in the
        /// constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecoderOnTrack));
            this.TLPDecoder = new System.Windows.Forms.TableLayoutPanel();
            this.BU_UnsubscribeAdrFromCentralStation = new System.Windows.Forms.Button();
            this.labelCurSpeed = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBarSpeed = new System.Windows.Forms.TrackBar();
            this.CB_DeviceSelect = new System.Windows.Forms.ComboBox();
            this.buttonF9 = new System.Windows.Forms.Button();
            this.buttonF10 = new System.Windows.Forms.Button();
            this.buttonF11 = new System.Windows.Forms.Button();
            this.buttonF12 = new System.Windows.Forms.Button();
            this.buttonF8 = new System.Windows.Forms.Button();
            this.buttonF7 = new System.Windows.Forms.Button();
            this.buttonF6 = new System.Windows.Forms.Button();
            this.buttonF5 = new System.Windows.Forms.Button();
            this.buttonF3 = new System.Windows.Forms.Button();
            this.buttonF4 = new System.Windows.Forms.Button();
            this.buttonF1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonF13 = new System.Windows.Forms.Button();
            this.buttonF14 = new System.Windows.Forms.Button();
            this.buttonF15 = new System.Windows.Forms.Button();
            this.buttonF16 = new System.Windows.Forms.Button();
            this.buttonF20 = new System.Windows.Forms.Button();
            this.buttonF19 = new System.Windows.Forms.Button();
            this.buttonF18 = new System.Windows.Forms.Button();
            this.buttonF17 = new System.Windows.Forms.Button();
            this.buttonF21 = new System.Windows.Forms.Button();
            this.buttonF22 = new System.Windows.Forms.Button();
            this.buttonF23 = new System.Windows.Forms.Button();
            this.buttonF24 = new System.Windows.Forms.Button();
            this.labelReportedSpeed = new System.Windows.Forms.Label();
            this.buttonF26 = new System.Windows.Forms.Button();
            this.buttonF27 = new System.Windows.Forms.Button();
            this.buttonF28 = new System.Windows.Forms.Button();
            this.buttonF25 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CBData = new System.Windows.Forms.CheckBox();
            this.NUDBinState = new System.Windows.Forms.NumericUpDown();
            this.buttonBinState = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonF0 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonF2 = new System.Windows.Forms.Button();
            this.button_TrackScrip = new System.Windows.Forms.Button();
            this.button_TrackScripStart = new System.Windows.Forms.Button();
            this.button_TrackScripStop = new System.Windows.Forms.Button();
            this.label_TrackScrip = new System.Windows.Forms.Label();
            this.CB_Repeat = new System.Windows.Forms.CheckBox();
            this.BU_UnsubscribeAllFromCentral = new System.Windows.Forms.Button();
            this.label_ScriptLine = new System.Windows.Forms.Label();
            this.OFD_DCCTrack = new System.Windows.Forms.OpenFileDialog();
            this.TLPDecoder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDBinState)).BeginInit();
            this.SuspendLayout();
            // 
            // TLPDecoder
            // 
            resources.ApplyResources(this.TLPDecoder, "TLPDecoder");
            this.TLPDecoder.Controls.Add(this.BU_UnsubscribeAdrFromCentralStation, 0, 13);
            this.TLPDecoder.Controls.Add(this.labelCurSpeed, 8, 0);
            this.TLPDecoder.Controls.Add(this.label2, 0, 2);
            this.TLPDecoder.Controls.Add(this.trackBarSpeed, 1, 1);
            this.TLPDecoder.Controls.Add(this.CB_DeviceSelect, 1, 0);
            this.TLPDecoder.Controls.Add(this.buttonF9, 0, 9);
            this.TLPDecoder.Controls.Add(this.buttonF10, 1, 9);
            this.TLPDecoder.Controls.Add(this.buttonF11, 2, 9);
            this.TLPDecoder.Controls.Add(this.buttonF12, 3, 9);
            this.TLPDecoder.Controls.Add(this.buttonF8, 3, 8);
            this.TLPDecoder.Controls.Add(this.buttonF7, 2, 8);
            this.TLPDecoder.Controls.Add(this.buttonF6, 1, 8);
            this.TLPDecoder.Controls.Add(this.buttonF5, 0, 8);
            this.TLPDecoder.Controls.Add(this.buttonF3, 2, 7);
            this.TLPDecoder.Controls.Add(this.buttonF4, 3, 7);
            this.TLPDecoder.Controls.Add(this.buttonF1, 0, 7);
            this.TLPDecoder.Controls.Add(this.label1, 7, 3);
            this.TLPDecoder.Controls.Add(this.label3, 6, 0);
            this.TLPDecoder.Controls.Add(this.label5, 3, 4);
            this.TLPDecoder.Controls.Add(this.buttonF13, 5, 6);
            this.TLPDecoder.Controls.Add(this.buttonF14, 6, 6);
            this.TLPDecoder.Controls.Add(this.buttonF15, 7, 6);
            this.TLPDecoder.Controls.Add(this.buttonF16, 8, 6);
            this.TLPDecoder.Controls.Add(this.buttonF20, 8, 7);
            this.TLPDecoder.Controls.Add(this.buttonF19, 7, 7);
            this.TLPDecoder.Controls.Add(this.buttonF18, 6, 7);
            this.TLPDecoder.Controls.Add(this.buttonF17, 5, 7);
            this.TLPDecoder.Controls.Add(this.buttonF21, 5, 8);
            this.TLPDecoder.Controls.Add(this.buttonF22, 6, 8);
            this.TLPDecoder.Controls.Add(this.buttonF23, 7, 8);
            this.TLPDecoder.Controls.Add(this.buttonF24, 8, 8);
            this.TLPDecoder.Controls.Add(this.labelReportedSpeed, 3, 3);
            this.TLPDecoder.Controls.Add(this.buttonF26, 6, 9);
            this.TLPDecoder.Controls.Add(this.buttonF27, 7, 9);
            this.TLPDecoder.Controls.Add(this.buttonF28, 8, 9);
            this.TLPDecoder.Controls.Add(this.buttonF25, 5, 9);
            this.TLPDecoder.Controls.Add(this.groupBox1, 1, 5);
            this.TLPDecoder.Controls.Add(this.button1, 5, 5);
            this.TLPDecoder.Controls.Add(this.button2, 7, 5);
            this.TLPDecoder.Controls.Add(this.buttonF0, 0, 5);
            this.TLPDecoder.Controls.Add(this.label4, 0, 0);
            this.TLPDecoder.Controls.Add(this.buttonF2, 1, 7);
            this.TLPDecoder.Controls.Add(this.button_TrackScrip, 0, 10);
            this.TLPDecoder.Controls.Add(this.button_TrackScripStart, 7, 10);
            this.TLPDecoder.Controls.Add(this.button_TrackScripStop, 8, 10);
            this.TLPDecoder.Controls.Add(this.label_TrackScrip, 2, 10);
            this.TLPDecoder.Controls.Add(this.CB_Repeat, 0, 12);
            this.TLPDecoder.Controls.Add(this.BU_UnsubscribeAllFromCentral, 5, 13);
            this.TLPDecoder.Controls.Add(this.label_ScriptLine, 5, 12);
            this.TLPDecoder.Name = "TLPDecoder";
            // 
            // BU_UnsubscribeAdrFromCentralStation
            // 
            this.TLPDecoder.SetColumnSpan(this.BU_UnsubscribeAdrFromCentralStation, 4);
            resources.ApplyResources(this.BU_UnsubscribeAdrFromCentralStation, "BU_UnsubscribeAdrFromCentralStation");
            this.BU_UnsubscribeAdrFromCentralStation.Name = "BU_UnsubscribeAdrFromCentralStation";
            this.BU_UnsubscribeAdrFromCentralStation.UseVisualStyleBackColor = true;
            this.BU_UnsubscribeAdrFromCentralStation.Click += new System.EventHandler(this.BU_UnsubscribeAdrFromCentralStation_Click);
            // 
            // labelCurSpeed
            // 
            resources.ApplyResources(this.labelCurSpeed, "labelCurSpeed");
            this.labelCurSpeed.Name = "labelCurSpeed";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.TLPDecoder.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            // 
            // trackBarSpeed
            // 
            resources.ApplyResources(this.trackBarSpeed, "trackBarSpeed");
            this.trackBarSpeed.BackColor = System.Drawing.Color.SlateGray;
            this.TLPDecoder.SetColumnSpan(this.trackBarSpeed, 10);
            this.trackBarSpeed.LargeChange = 1;
            this.trackBarSpeed.Name = "trackBarSpeed";
            this.trackBarSpeed.TickStyle = System.Windows.Forms.TickStyle.Both;
            // 
            // CB_DeviceSelect
            // 
            this.TLPDecoder.SetColumnSpan(this.CB_DeviceSelect, 5);
            this.CB_DeviceSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CB_DeviceSelect, "CB_DeviceSelect");
            this.CB_DeviceSelect.FormattingEnabled = true;
            this.CB_DeviceSelect.Name = "CB_DeviceSelect";
            this.CB_DeviceSelect.SelectedIndexChanged += new System.EventHandler(this.CB_DeviceSelect_SelectedIndexChanged);
            // 
            // buttonF9
            // 
            resources.ApplyResources(this.buttonF9, "buttonF9");
            this.buttonF9.Name = "buttonF9";
            this.buttonF9.UseVisualStyleBackColor = true;
            this.buttonF9.Click += new System.EventHandler(this.buttonF9_Click);
            // 
            // buttonF10
            // 
            resources.ApplyResources(this.buttonF10, "buttonF10");
            this.buttonF10.Name = "buttonF10";
            this.buttonF10.UseVisualStyleBackColor = true;
            this.buttonF10.Click += new System.EventHandler(this.buttonF10_Click);
            // 
            // buttonF11
            // 
            resources.ApplyResources(this.buttonF11, "buttonF11");
            this.buttonF11.Name = "buttonF11";
            this.buttonF11.UseVisualStyleBackColor = true;
            this.buttonF11.Click += new System.EventHandler(this.buttonF11_Click);
            // 
            // buttonF12
            // 
            resources.ApplyResources(this.buttonF12, "buttonF12");
            this.buttonF12.Name = "buttonF12";
            this.buttonF12.UseVisualStyleBackColor = true;
            this.buttonF12.Click += new System.EventHandler(this.buttonF12_Click);
            // 
            // buttonF8
            // 
            resources.ApplyResources(this.buttonF8, "buttonF8");
            this.buttonF8.Name = "buttonF8";
            this.buttonF8.UseVisualStyleBackColor = true;
            this.buttonF8.Click += new System.EventHandler(this.buttonF8_Click);
            // 
            // buttonF7
            // 
            resources.ApplyResources(this.buttonF7, "buttonF7");
            this.buttonF7.Name = "buttonF7";
            this.buttonF7.UseVisualStyleBackColor = true;
            this.buttonF7.Click += new System.EventHandler(this.buttonF7_Click);
            // 
            // buttonF6
            // 
            resources.ApplyResources(this.buttonF6, "buttonF6");
            this.buttonF6.Name = "buttonF6";
            this.buttonF6.UseVisualStyleBackColor = true;
            this.buttonF6.Click += new System.EventHandler(this.buttonF6_Click);
            // 
            // buttonF5
            // 
            resources.ApplyResources(this.buttonF5, "buttonF5");
            this.buttonF5.Name = "buttonF5";
            this.buttonF5.UseVisualStyleBackColor = true;
            this.buttonF5.Click += new System.EventHandler(this.buttonF5_Click);
            // 
            // buttonF3
            // 
            resources.ApplyResources(this.buttonF3, "buttonF3");
            this.buttonF3.Name = "buttonF3";
            this.buttonF3.UseVisualStyleBackColor = true;
            this.buttonF3.Click += new System.EventHandler(this.buttonF3_Click);
            // 
            // buttonF4
            // 
            resources.ApplyResources(this.buttonF4, "buttonF4");
            this.buttonF4.Name = "buttonF4";
            this.buttonF4.UseVisualStyleBackColor = true;
            this.buttonF4.Click += new System.EventHandler(this.buttonF4_Click);
            // 
            // buttonF1
            // 
            resources.ApplyResources(this.buttonF1, "buttonF1");
            this.buttonF1.Name = "buttonF1";
            this.buttonF1.UseVisualStyleBackColor = true;
            this.buttonF1.Click += new System.EventHandler(this.buttonF1_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.TLPDecoder.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.TLPDecoder.SetColumnSpan(this.label3, 2);
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.TLPDecoder.SetColumnSpan(this.label5, 3);
            this.label5.Name = "label5";
            // 
            // buttonF13
            // 
            resources.ApplyResources(this.buttonF13, "buttonF13");
            this.buttonF13.Name = "buttonF13";
            this.buttonF13.UseVisualStyleBackColor = true;
            this.buttonF13.Click += new System.EventHandler(this.buttonF13_Click);
            // 
            // buttonF14
            // 
            resources.ApplyResources(this.buttonF14, "buttonF14");
            this.buttonF14.Name = "buttonF14";
            this.buttonF14.UseVisualStyleBackColor = true;
            this.buttonF14.Click += new System.EventHandler(this.buttonF14_Click);
            // 
            // buttonF15
            // 
            resources.ApplyResources(this.buttonF15, "buttonF15");
            this.buttonF15.Name = "buttonF15";
            this.buttonF15.UseVisualStyleBackColor = true;
            this.buttonF15.Click += new System.EventHandler(this.buttonF15_Click);
            // 
            // buttonF16
            // 
            resources.ApplyResources(this.buttonF16, "buttonF16");
            this.buttonF16.Name = "buttonF16";
            this.buttonF16.UseVisualStyleBackColor = true;
            this.buttonF16.Click += new System.EventHandler(this.buttonF16_Click);
            // 
            // buttonF20
            // 
            resources.ApplyResources(this.buttonF20, "buttonF20");
            this.buttonF20.Name = "buttonF20";
            this.buttonF20.UseVisualStyleBackColor = true;
            this.buttonF20.Click += new System.EventHandler(this.buttonF20_Click);
            // 
            // buttonF19
            // 
            resources.ApplyResources(this.buttonF19, "buttonF19");
            this.buttonF19.Name = "buttonF19";
            this.buttonF19.UseVisualStyleBackColor = true;
            this.buttonF19.Click += new System.EventHandler(this.buttonF19_Click);
            // 
            // buttonF18
            // 
            resources.ApplyResources(this.buttonF18, "buttonF18");
            this.buttonF18.Name = "buttonF18";
            this.buttonF18.UseVisualStyleBackColor = true;
            this.buttonF18.Click += new System.EventHandler(this.buttonF18_Click);
            // 
            // buttonF17
            // 
            resources.ApplyResources(this.buttonF17, "buttonF17");
            this.buttonF17.Name = "buttonF17";
            this.buttonF17.UseVisualStyleBackColor = true;
            this.buttonF17.Click += new System.EventHandler(this.buttonF17_Click);
            // 
            // buttonF21
            // 
            resources.ApplyResources(this.buttonF21, "buttonF21");
            this.buttonF21.Name = "buttonF21";
            this.buttonF21.UseVisualStyleBackColor = true;
            this.buttonF21.Click += new System.EventHandler(this.buttonF21_Click);
            // 
            // buttonF22
            // 
            resources.ApplyResources(this.buttonF22, "buttonF22");
            this.buttonF22.Name = "buttonF22";
            this.buttonF22.UseVisualStyleBackColor = true;
            this.buttonF22.Click += new System.EventHandler(this.buttonF22_Click);
            // 
            // buttonF23
            // 
            resources.ApplyResources(this.buttonF23, "buttonF23");
            this.buttonF23.Name = "buttonF23";
            this.buttonF23.UseVisualStyleBackColor = true;
            this.buttonF23.Click += new System.EventHandler(this.buttonF23_Click);
            // 
            // buttonF24
            // 
            resources.ApplyResources(this.buttonF24, "buttonF24");
            this.buttonF24.Name = "buttonF24";
            this.buttonF24.UseVisualStyleBackColor = true;
            this.buttonF24.Click += new System.EventHandler(this.buttonF24_Click);
            // 
            // labelReportedSpeed
            // 
            resources.ApplyResources(this.labelReportedSpeed, "labelReportedSpeed");
            this.TLPDecoder.SetColumnSpan(this.labelReportedSpeed, 3);
            this.labelReportedSpeed.ForeColor = System.Drawing.Color.Black;
            this.labelReportedSpeed.Name = "labelReportedSpeed";
            // 
            // buttonF26
            // 
            resources.ApplyResources(this.buttonF26, "buttonF26");
            this.buttonF26.Name = "buttonF26";
            this.buttonF26.UseVisualStyleBackColor = true;
            this.buttonF26.Click += new System.EventHandler(this.buttonF26_Click);
            // 
            // buttonF27
            // 
            resources.ApplyResources(this.buttonF27, "buttonF27");
            this.buttonF27.Name = "buttonF27";
            this.buttonF27.UseVisualStyleBackColor = true;
            this.buttonF27.Click += new System.EventHandler(this.buttonF27_Click);
            // 
            // buttonF28
            // 
            resources.ApplyResources(this.buttonF28, "buttonF28");
            this.buttonF28.Name = "buttonF28";
            this.buttonF28.UseVisualStyleBackColor = true;
            this.buttonF28.Click += new System.EventHandler(this.buttonF28_Click);
            // 
            // buttonF25
            // 
            resources.ApplyResources(this.buttonF25, "buttonF25");
            this.buttonF25.Name = "buttonF25";
            this.buttonF25.UseVisualStyleBackColor = true;
            this.buttonF25.Click += new System.EventHandler(this.buttonF25_Click);
            // 
            // groupBox1
            // 
            this.TLPDecoder.SetColumnSpan(this.groupBox1, 3);
            this.groupBox1.Controls.Add(this.CBData);
            this.groupBox1.Controls.Add(this.NUDBinState);
            this.groupBox1.Controls.Add(this.buttonBinState);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.TLPDecoder.SetRowSpan(this.groupBox1, 2);
            this.groupBox1.TabStop = false;
            // 
            // CBData
            // 
            resources.ApplyResources(this.CBData, "CBData");
            this.CBData.Name = "CBData";
            this.CBData.UseVisualStyleBackColor = true;
            // 
            // NUDBinState
            // 
            resources.ApplyResources(this.NUDBinState, "NUDBinState");
            this.NUDBinState.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.NUDBinState.Name = "NUDBinState";
            // 
            // buttonBinState
            // 
            resources.ApplyResources(this.buttonBinState, "buttonBinState");
            this.buttonBinState.Name = "buttonBinState";
            this.buttonBinState.UseVisualStyleBackColor = true;
            this.buttonBinState.Click += new System.EventHandler(this.buttonBinState_Click);
            // 
            // button1
            // 
            this.TLPDecoder.SetColumnSpan(this.button1, 2);
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.TLPDecoder.SetColumnSpan(this.button2, 2);
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonF0
            // 
            resources.ApplyResources(this.buttonF0, "buttonF0");
            this.buttonF0.Name = "buttonF0";
            this.TLPDecoder.SetRowSpan(this.buttonF0, 2);
            this.buttonF0.UseVisualStyleBackColor = true;
            this.buttonF0.Click += new System.EventHandler(this.buttonF0_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonF2
            // 
            resources.ApplyResources(this.buttonF2, "buttonF2");
            this.buttonF2.Name = "buttonF2";
            this.buttonF2.UseVisualStyleBackColor = true;
            this.buttonF2.Click += new System.EventHandler(this.buttonF2_Click);
            // 
            // button_TrackScrip
            // 
            this.TLPDecoder.SetColumnSpan(this.button_TrackScrip, 2);
            resources.ApplyResources(this.button_TrackScrip, "button_TrackScrip");
            this.button_TrackScrip.Name = "button_TrackScrip";
            this.button_TrackScrip.UseVisualStyleBackColor = true;
            this.button_TrackScrip.Click += new System.EventHandler(this.button_TrackScrip_Click);
            // 
            // button_TrackScripStart
            // 
            this.button_TrackScripStart.BackColor = System.Drawing.Color.Lime;
            resources.ApplyResources(this.button_TrackScripStart, "button_TrackScripStart");
            this.button_TrackScripStart.Name = "button_TrackScripStart";
            this.button_TrackScripStart.UseVisualStyleBackColor = false;
            this.button_TrackScripStart.Click += new System.EventHandler(this.button_TrackScripStart_Click);
            // 
            // button_TrackScripStop
            // 
            this.button_TrackScripStop.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.button_TrackScripStop, "button_TrackScripStop");
            this.button_TrackScripStop.Name = "button_TrackScripStop";
            this.button_TrackScripStop.UseVisualStyleBackColor = false;
            this.button_TrackScripStop.Click += new System.EventHandler(this.button_TrackScripStop_Click);
            // 
            // label_TrackScrip
            // 
            resources.ApplyResources(this.label_TrackScrip, "label_TrackScrip");
            this.TLPDecoder.SetColumnSpan(this.label_TrackScrip, 5);
            this.label_TrackScrip.Name = "label_TrackScrip";
            // 
            // CB_Repeat
            // 
            resources.ApplyResources(this.CB_Repeat, "CB_Repeat");
            this.TLPDecoder.SetColumnSpan(this.CB_Repeat, 2);
            this.CB_Repeat.Name = "CB_Repeat";
            this.CB_Repeat.UseVisualStyleBackColor = true;
            // 
            // BU_UnsubscribeAllFromCentral
            // 
            this.TLPDecoder.SetColumnSpan(this.BU_UnsubscribeAllFromCentral, 4);
            resources.ApplyResources(this.BU_UnsubscribeAllFromCentral, "BU_UnsubscribeAllFromCentral");
            this.BU_UnsubscribeAllFromCentral.Name = "BU_UnsubscribeAllFromCentral";
            this.BU_UnsubscribeAllFromCentral.UseVisualStyleBackColor = true;
            this.BU_UnsubscribeAllFromCentral.Click += new System.EventHandler(this.BU_UnsubscribeAllFromCentral_Click);
            // 
            // label_ScriptLine
            // 
            resources.ApplyResources(this.label_ScriptLine, "label_ScriptLine");
            this.TLPDecoder.SetColumnSpan(this.label_ScriptLine, 4);
            this.label_ScriptLine.Name = "label_ScriptLine";
            // 
            // OFD_DCCTrack
            // 
            this.OFD_DCCTrack.DefaultExt = "DCCT";
            this.OFD_DCCTrack.FileName = "*.dcct";
            resources.ApplyResources(this.OFD_DCCTrack, "OFD_DCCTrack");
            // 
            // DecoderOnTrack
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLPDecoder);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DecoderOnTrack";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DecoderOnTrack_FormClosing);
            this.Load += new System.EventHandler(this.DecoderOnTrack_Load);
            this.TLPDecoder.ResumeLayout(false);
            this.TLPDecoder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDBinState)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created controls; only the buttons listed in BList are reached by function
        /// number.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel TLPDecoder;
        private System.Windows.Forms.Button buttonF20;
        private System.Windows.Forms.Button buttonF19;
        private System.Windows.Forms.Button buttonF18;
        private System.Windows.Forms.Button buttonF17;
        private System.Windows.Forms.Button buttonF13;
        private System.Windows.Forms.Button buttonF14;
        private System.Windows.Forms.Button buttonF15;
        private System.Windows.Forms.Button buttonF16;
        private System.Windows.Forms.Button buttonF4;
        private System.Windows.Forms.Button buttonF3;
        private System.Windows.Forms.Button buttonF2;
        private System.Windows.Forms.Button buttonF1;
        private System.Windows.Forms.TrackBar trackBarSpeed;
        private System.Windows.Forms.ComboBox CB_DeviceSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCurSpeed;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelReportedSpeed;
        private System.Windows.Forms.Button buttonF8;
        private System.Windows.Forms.Button buttonF7;
        private System.Windows.Forms.Button buttonF6;
        private System.Windows.Forms.Button buttonF5;
        private System.Windows.Forms.Button buttonF21;
        private System.Windows.Forms.Button buttonF22;
        private System.Windows.Forms.Button buttonF23;
        private System.Windows.Forms.Button buttonF24;
        private System.Windows.Forms.Button buttonF9;
        private System.Windows.Forms.Button buttonF10;
        private System.Windows.Forms.Button buttonF11;
        private System.Windows.Forms.Button buttonF12;
        private System.Windows.Forms.Button buttonF26;
        private System.Windows.Forms.Button buttonF27;
        private System.Windows.Forms.Button buttonF28;
        private System.Windows.Forms.Button buttonF25;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonBinState;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button buttonF0;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown NUDBinState;
        private System.Windows.Forms.CheckBox CBData;
        private System.Windows.Forms.Button button_TrackScrip;
        private System.Windows.Forms.Button button_TrackScripStart;
        private System.Windows.Forms.Button button_TrackScripStop;
        private System.Windows.Forms.Label label_TrackScrip;
        private System.Windows.Forms.OpenFileDialog OFD_DCCTrack;
        private System.Windows.Forms.CheckBox CB_Repeat;
        private System.Windows.Forms.Label label_ScriptLine;
        private System.Windows.Forms.Button BU_UnsubscribeAdrFromCentralStation;
        private System.Windows.Forms.Button BU_UnsubscribeAllFromCentral;
    }
}
