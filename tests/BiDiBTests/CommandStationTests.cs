/*
 * Drives the monitor's main window, its POM window and its throttle window through reflection on
 * their private fields and handlers, and checks what they show and log. The bus tests each start a
 * StandIn on their own port name and write a GlobalConfig.bidibc for that port. StartMonitor then
 * opens MainForm and waits for the DCC state the test expects. PowerOn switches track and booster
 * on before anything is driven. Most waits pass the main log as the failure text, so a timed-out
 * wait shows the bus traffic. The last three tests build their handlers without a bus, after a
 * call to BiDiBmh.Init.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The command station's jobs of the monitor (001): track power and boosters, CVs on the main
    /// track (POM), driving a loco; against the stand-in's command station with its loco at address 3.
    /// </summary>
    public class CommandStationTests
    {
        /// <summary>
        /// Reaches members of any visibility, instance or static, so the same helpers read private
        /// form fields and static globals alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Looks the field up on the runtime type of o. A wrong name makes GetField return null,
        /// and the GetValue call then throws NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Passes args through as they are, so an event handler gets its sender and EventArgs here.
        /// An exception thrown inside the method comes back wrapped in a TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>
        /// Finds the type by its simple name under the BiDiBMonitor namespace in the monitor's
        /// assembly. It tries a static property first and falls back to a field of that name, so
        /// callers need not know which of the two the member is.
        /// </summary>
        static object Global(string cls, string name)
        {
            Type t = typeof(MainForm).Assembly.GetType("BiDiBMonitor." + cls);
            PropertyInfo p = t.GetProperty(name, Any);
            return p != null ? p.GetValue(null) : t.GetField(name, Any).GetValue(null);
        }

        /// <summary>
        /// The config is rewritten on every call, so each start reads only the port, the 115200
        /// baud rate, the direct connection and the BoosterAndDccOFF value given here. The file
        /// goes into the UserConfig folder under the test's base directory, which is created if it
        /// is missing.
        /// </summary>
        static MainForm StartMonitor(string port, int boosterAndDccOff = 1, byte dcc = 0)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /><Parameter Name=\"BoosterAndDccOFF\" Value=\"" + boosterAndDccOff + "\" /></Config>");
            var form = new MainForm();
            form.Show();
            // With the default dcc of 0, the test only goes on once GlobalStatus reports the track
            // as off. The second start in the closing test passes 3 instead, which is the state
            // the first window is expected to have left behind.
            Assert.True(StandIn.PumpUntil(() => (byte)Global("GlobalStatus", "DCC") == dcc), Log(form));
            return form;
        }

        static string Log(MainForm form)
        {
            // Used as the failure message of the waits, so a timeout shows every IN and OUT line
            // the monitor logged.
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        static void Click(MainForm form, string item)
        {
            // PerformClick runs the item's Click handler just as a user click would.
            Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        /// <summary>
        /// Track on (GO) and the booster on, from the main window's menu.
        /// </summary>
        static void PowerOn(MainForm form)
        {
            Click(form, "dccStateToolStripMenuItem");
            // Each click is followed by its own wait, so the booster is only switched once DCC has
            // reached 3. The booster test later shows that value as "DCC: on".
            Assert.True(StandIn.PumpUntil(() => (byte)Global("GlobalStatus", "DCC") == 3), Log(form));
            Click(form, "boosterStateToolStripMenuItem");
            Assert.True(StandIn.PumpUntil(() => (bool)Global("GlobalConfig", "BoosterOn")), Log(form));
        }

        /// <summary>
        /// The parameters of the message that a DCCCmdHandler call sent (its log line).
        /// </summary>
        static string Params(string logline)
        {
            // Takes the text from the first "OUT -- : " onwards, splits it at spaces, drops the
            // first four tokens and keeps only two-character tokens as hex bytes. If the line has
            // no "OUT -- : ", IndexOf gives -1 and Substring throws.
            string[] hex = logline.Substring(logline.IndexOf("OUT -- : ")).Split(' ').Skip(4).Where(s => s.Length == 2).ToArray();
            // The first four of the kept bytes are dropped too, leaving the parameter bytes that
            // the expectations compare.
            return string.Join(" ", hex.Skip(4));
        }

        [Fact]
        public void TheBoosterSwitchedOnShowsItsStateAndValuesInTheTable()
        {
            using (var standin = new StandIn("COM90"))
            {
                MainForm form = StartMonitor("COM90");
                Assert.Equal("DCC: off (0x00)", Field<ToolStripMenuItem>(form, "dccStateToolStripMenuItem").Text);
                PowerOn(form);
                // Single fails the test unless the booster table holds exactly one row.
                BoosterNode row = Field<BoosterHandling>(form, "Booster").BoosterList.Single();
                // Only the voltage is polled; the other columns are compared once, after it has
                // arrived. The current is only checked as a prefix.
                Assert.True(StandIn.PumpUntil(() => row.Voltage == "16.0 V"), row.Status + " " + row.Voltage);
                Assert.Equal("0x80", row.Status);
                Assert.Equal("32 C°", row.Temp);
                Assert.Equal("2944 mA", row.CurrentMax);
                Assert.StartsWith("40 mA", row.Current);
                Assert.Equal("DCC: on", Field<ToolStripMenuItem>(form, "dccStateToolStripMenuItem").Text);
                // A second click on the booster item must bring the row's status back to 0x00.
                Click(form, "boosterStateToolStripMenuItem");
                Assert.True(StandIn.PumpUntil(() => row.Status == "0x00"), Log(form));
                form.Close();
            }
        }

        /// <summary>
        /// With BoosterAndDccOFF set to 1, closing leaves DCC at 0 and the booster off. With 0, the
        /// second start finds DCC 3 and BoosterOn true. The same StandIn stays up across both
        /// starts, so its state outlives the first window.
        /// </summary>
        [Theory]
        [InlineData(1, 0, false)]
        [InlineData(0, 3, true)]
        public void ClosingSwitchesTrackAndBoosterOffOnlyWithTheSetting(int boosterAndDccOff, byte dcc, bool boosterOn)
        {
            using (var standin = new StandIn("COM93"))
            {
                MainForm form = StartMonitor("COM93", boosterAndDccOff);
                PowerOn(form);
                form.Close();
                // the stand-in's state, as the monitor started again finds it
                form = StartMonitor("COM93", boosterAndDccOff, dcc);
                // BoosterOn is only read after a MSG_BOOST_STAT has come in, so the value compared
                // is the one the second window learned from the bus.
                Assert.True(StandIn.PumpUntil(() => Log(form).Contains("IN --- : MSG_BOOST_STAT")), Log(form));
                Assert.Equal(boosterOn, (bool)Global("GlobalConfig", "BoosterOn"));
                form.Close();
            }
        }

        [Fact]
        public void ACVWrittenByPOMReadsBack()
        {
            using (var standin = new StandIn("COM91"))
            {
                MainForm form = StartMonitor("COM91");
                Click(form, "pomToolStripMenuItem");
                MSG_CS_POM_Direct pom = Field<MSG_CS_POM_Direct>(form, "PomForm");
                // The send button must stay disabled until track and booster are on.
                Assert.False(Field<Button>(pom, "buttonSend").Enabled);
                PowerOn(form);
                Assert.True(Field<Button>(pom, "buttonSend").Enabled);
                Field<NumericUpDown>(pom, "NUDAddress").Value = 3;
                Field<NumericUpDown>(pom, "NUDcv").Value = 3;
                Field<RadioButton>(pom, "RBWriteByte").Checked = true;
                Field<ComboBox>(pom, "CBdata").SelectedValue = (byte)9;
                Field<Button>(pom, "buttonSend").PerformClick();
                // The read below is only sent after a MSG_BM_CV has shown up in the log as the
                // answer to the write.
                Assert.True(StandIn.PumpUntil(() => Log(form).Contains("MSG_BM_CV")), Log(form));

                Label value = Field<Label>(pom, "labelCVValue");
                // The label is cleared first, so the wait can only pass on a fresh answer that
                // starts with the written 9.
                value.Text = "-----";
                Field<RadioButton>(pom, "RBReadByte").Checked = true;
                Field<Button>(pom, "buttonSend").PerformClick();
                Assert.True(StandIn.PumpUntil(() => value.Text.StartsWith("9,")), Log(form));
                string pomlog = Field<RichTextBox>(form, "rtbPomLog").Text;
                Assert.Contains("OPCODE : BIDIB_CS_POM_WR_BYTE", pomlog);
                Assert.Contains("IN  :  Addr      3, CV     3, Value      9", pomlog);
                pom.Close();
                form.Close();
            }
        }

        [Fact]
        public void ASpeedSetIsReportedBackToTheThrottle()
        {
            using (var standin = new StandIn("COM92"))
            {
                MainForm form = StartMonitor("COM92");
                PowerOn(form);
                Click(form, "driveToolStripMenuItem");
                DecoderOnTrack t = Field<List<DecoderOnTrack>>(form, "Throttles").Single();
                var devices = (DecoderCVHandler.UserDeviceHandler)Global("GlobalData", "_UserDeviceHandler");
                // Points the throttle at the user device whose POM address is the text "3",
                // selecting it by its id.
                Field<ComboBox>(t, "CB_DeviceSelect").SelectedValue = devices.UserDeviceList.Single(d => d.POMAdr == "3").id;
                TrackBar speed = Field<TrackBar>(t, "trackBarSpeed");
                speed.Value = 40;
                // Setting Value from code raises no Scroll event, so the handler is called by hand
                // to send the speed.
                Call(t, "trackBarSpeed_Scroll", speed, EventArgs.Empty);
                // The expected reported speed is 39 against the 40 set on the bar. The log must
                // also hold a MSG_CS_DRIVE line beginning with 0C 00.
                Assert.True(StandIn.PumpUntil(() => Field<Label>(t, "labelReportedSpeed").Text == "39"), Log(form));
                Assert.Contains("OUT -- : MSG_CS_DRIVE 0C 00", Log(form));
                t.Close();
                form.Close();
            }
        }

        [Fact]
        public void DCCCmdHandlerLaysOutSpeedFunctionsAndBinaryStates()
        {
            // Each Send call returns the log line of the message it built, and Params cuts the
            // parameters out of that line. Closing the port after Init means nothing is written
            // anywhere.
            var bmh = (BiDiBMsgHandler)Global("GlobalMsg", "BiDiBmh");
            bmh.Init();
            bmh.BiDiBSerPort.BiDiBPort.Close();     // the layouts only: nothing goes out
            var h = new DCCCmdHandler();
            // One byte per function 0 to 28, with functions 0, 2 and 21 set to 1. The two
            // SendLocoFuncCMD calls that use this array expect different byte layouts from it.
            byte[] f = new byte[29];
            f[0] = f[2] = f[21] = 1;
            Assert.Equal("03 00 02 01 A8 00 00 00 00", Params(h.SendLocoSpeedCMD(0xA8, 3, 0, 28)));
            Assert.Equal("2C 01 03 01 28 00 00 00 00", Params(h.SendLocoSpeedCMD(0x28, 300, 0, 128)));
            Assert.Equal("03 00 00 01 05 00 00 00 00", Params(h.SendLocoSpeedCMD(5, 3, 0, 27)));
            Assert.Equal("03 00 03 02 00 12 00 00 00", Params(h.SendLocoFuncCMD(0, 3, 2, 128, f, false)));
            Assert.Equal("03 00 02 20 00 00 00 00 01", Params(h.SendLocoFuncCMD(0, 3, 21, 28, f, false)));
            Assert.Equal("03 00 00 00 00 00 00 00 00", Params(h.SendLocoFuncCMD(0, 3, 0, 0, new byte[4], true)));
            Assert.Equal("03 00 2C 01 01", Params(h.SendBinaryState(300, 1, 3)));
            // An out-of-range state number returns an error text instead of a log line. The number
            // in that text is 32767, not the 40000 that was passed.
            Assert.Equal("Binary State out of range : 32767", h.SendBinaryState(40000, 1, 3));
        }

        [Fact]
        public void ThePOMWindowAddressesLocoAccessoryExtendedAccessoryOrDecoderId()
        {
            // The window is never shown, so each message is read straight from RTBmsg after a
            // change.
            var pom = new MSG_CS_POM_Direct();
            ComboBox kind = Field<ComboBox>(pom, "CBToDo");
            Field<NumericUpDown>(pom, "NUDcv").Value = 29;
            kind.SelectedValue = (byte)1;
            // After the kind is changed, ViewButtons or UpdateMSG is called by hand. Setting
            // NUDAddress alone already refreshes the message.
            Call(pom, "ViewButtons");
            Field<NumericUpDown>(pom, "NUDAddress").Value = 1000;
            Assert.StartsWith("E8 43 00 00 00 01 1C 00", Field<RichTextBox>(pom, "RTBmsg").Text);
            kind.SelectedValue = (byte)3;
            pom.UpdateMSG();
            Assert.StartsWith("E8 C3 00 00 00", Field<RichTextBox>(pom, "RTBmsg").Text);
            kind.SelectedValue = (byte)2;
            for (int i = 0; i < 4; i++)
                Field<ComboBox>(pom, "CBDID" + i).SelectedValue = (byte)(i + 1);
            pom.UpdateMSG();
            Assert.StartsWith("01 02 03 04 00", Field<RichTextBox>(pom, "RTBmsg").Text);
            kind.SelectedValue = (byte)0;
            Field<NumericUpDown>(pom, "NUDAddress").Value = 3;
            Assert.StartsWith("03 00 00 00 00", Field<RichTextBox>(pom, "RTBmsg").Text);
            Field<RadioButton>(pom, "RBXPOM").Checked = true;
            Field<NumericUpDown>(pom, "NUDcv").Value = 70000;   // sent as 69999 = 0x01116F
            pom.UpdateMSG();
            // Skips six tokens of the message text and compares the next three, where the extended
            // CV number sits low byte first.
            Assert.Equal("6F 11 01", string.Join(" ", Field<RichTextBox>(pom, "RTBmsg").Text.Split(' ').Skip(6).Take(3)));
            pom.Dispose();
        }

        [Fact]
        public void TheDriveScriptRunsItsCommandsAndIgnoresAnUnknownLine()
        {
            ((BiDiBMsgHandler)Global("GlobalMsg", "BiDiBmh")).Init();
            var t = new DecoderOnTrack(0);
            // ScriptLineHandler returns the delay that a line asks for: 0 for ADDR and 1500 for
            // WAIT 1500.
            Func<string, int> line = s => (int)Call(t, "ScriptLineHandler", s);
            Assert.Equal(0, line("ADDR 5"));
            Assert.Equal(5, Field<int>(t, "dev_addr"));
            line("SPEEDSTEPS 28");
            Assert.Equal(28, Field<TrackBar>(t, "trackBarSpeed").Maximum);
            line("SPEEDV 40");
            Assert.Equal(0xA8, Field<byte>(t, "dev_curspeed"));
            line("STOP");
            Assert.Equal(0x80, Field<byte>(t, "dev_curspeed"));
            line("SPEEDR 1");
            Assert.Equal(2, Field<byte>(t, "dev_curspeed"));
            line("STOPA");
            Assert.Equal(1, Field<byte>(t, "dev_curspeed"));
            line("KEY 3");
            line("KEYSHORT 4");
            // KEY 3 and KEYSHORT 4 must end with function 3 on and function 4 off in FuncStat.
            Assert.Equal(new byte[] { 0, 0, 0, 1, 0 }, Field<byte[]>(t, "FuncStat").Take(5));
            Assert.Equal(1500, line("WAIT 1500"));
            // FORWARD is not a command the handler runs: it returns 0 and leaves the address and
            // the speed as they were.
            Assert.Equal(0, line("FORWARD 3"));
            Assert.Equal(5, Field<int>(t, "dev_addr"));
            Assert.Equal(1, Field<byte>(t, "dev_curspeed"));
            t.Dispose();
        }

        [Fact]
        public void ClosingTheThrottleStopsItsScript()
        {
            ((BiDiBMsgHandler)Global("GlobalMsg", "BiDiBmh")).Init();
            string file = Path.GetTempFileName();
            // Left running, the script would set dev_addr to 200 after its 100 ms wait.
            File.WriteAllText(file, "SPEEDV 10\nWAIT 100\nADDR 200\n");
            var t = new DecoderOnTrack(0);
            t.Show();
            t.GetType().GetField("filename", Any).SetValue(t, file);
            Call(t, "button_TrackScripStart_Click", null, EventArgs.Empty);
            // The window is closed right after the start, and events are then pumped for 400 ms,
            // longer than the script's wait. An address other than 200 therefore shows the script
            // stopped together with the window.
            t.Close();
            var end = DateTime.Now.AddMilliseconds(400);
            while (DateTime.Now < end)
            {
                // No StandIn wait is used here, so the message loop is pumped by hand; Sleep keeps
                // the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.NotEqual(200, Field<int>(t, "dev_addr"));
            File.Delete(file);
        }
    }
}
