/*
 * Tests the monitor's user decoder dialogs, its decoder definition tree and its RailCom-plus
 * handler, driving the main window and private members through reflection. Each test that starts
 * the monitor first writes the global config naming its serial port. The shared device list file
 * is saved when the test class is built and written back in Dispose. Modal dialogs are served from
 * a WinForms timer while the menu handler that opened them blocks. The RailCom-plus handler is
 * also built on its own to check how it forms DIDs, TIDs and bind messages.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using DecoderCVHandler;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor's user decoder list (DecoderAddChange), decoder definition tree (DecoderForm)
    /// and RailCom-plus handling (t_RCPlusHandler) as its main window drives them.
    /// </summary>
    public class DecoderRCPlusTests : IDisposable
    {
        /// <summary>
        /// All binding flags are set, so Get and Call reach private and static members alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static object Get(object o, string name)
        {
            // Passing a Type reads a static field of that type with a null instance; any other
            // object reads an instance field of its runtime type.
            Type t = o as Type ?? o.GetType();
            return t.GetField(name, Any).GetValue(o is Type ? null : o);
        }

        static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            // Picks the first method of that name with as many parameters as args, each of which
            // accepts the matching argument's runtime type, so overloads are told apart by the
            // arguments given. No argument may be null, since each one's GetType is read.
            MethodInfo mi = t.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length
                && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType()), new AssignableComparer()));
            return mi.Invoke(o is Type ? null : o, args);
        }

        class AssignableComparer : System.Collections.Generic.IEqualityComparer<Type>
        {
            /// <summary>
            /// p is the parameter type and a the argument type, because SequenceEqual passes the
            /// element of the first sequence first. A by-ref parameter also matches its element
            /// type. The fixed hash code is enough because SequenceEqual calls only Equals.
            /// </summary>
            public bool Equals(Type p, Type a) { return p.IsAssignableFrom(a) || (p.IsByRef && p.GetElementType().IsAssignableFrom(a)); }
            public int GetHashCode(Type t) { return 0; }
        }

        static Type MonitorType(string name)
        {
            // Looks the type up by full name in the monitor assembly, so non-public types are
            // found as well; an unknown name gives null.
            return typeof(MainForm).Assembly.GetType("BiDiBMonitor." + name);
        }

        static UserDeviceHandler Devices
        {
            // This is the static device handler held in GlobalData. Tests swap its list or its
            // combo box and then put them back.
            get { return (UserDeviceHandler)Get(MonitorType("GlobalData"), "_UserDeviceHandler"); }
        }

        static readonly string DeviceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData", "DccDevices.bidib");

        // the shipped device list, which other tests drive, is put back after each test
        readonly string SavedDevices = File.Exists(DeviceFile) ? File.ReadAllText(DeviceFile) : null;

        /// <summary>
        /// xUnit builds a new class instance per test, so the file read at construction is the one
        /// from before that test. If no file existed, the one the test made is left in place.
        /// </summary>
        public void Dispose()
        {
            if (SavedDevices != null) File.WriteAllText(DeviceFile, SavedDevices);
        }

        static MainForm StartMonitor(string port)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            // The config is written before MainForm is built, so the monitor reads this port and
            // the direct connection setting when it starts.
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            var form = new MainForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs a menu item that shows DecoderAddChange as a dialog: fills it, saves, closes the
        /// message box that the save shows, then closes the dialog.
        /// </summary>
        static void RunDecoderDialog(MainForm form, string menu, string name, string addr, byte speedsteps)
        {
            int step = 0, ticks = 0;
            // A WinForms timer ticks on the UI thread, so it keeps firing every 50 ms inside the
            // modal loop of the dialog that the menu handler opens.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The message box is checked first on each tick. Once a box is closed, the step
                // becomes 2 whatever the dialog is doing, and the next tick closes the dialog.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                DecoderAddChange dlg = Application.OpenForms.OfType<DecoderAddChange>().FirstOrDefault();
                if (box != null)
                {
                    box.Close();
                    step = 2;
                }
                else if (dlg != null && step == 0)
                {
                    step = 1;
                    ((TextBox)Get(dlg, "textBoxDecoderName")).Text = name;
                    ((TextBox)Get(dlg, "textBoxDecoderAddress")).Text = addr;
                    ((CheckBox)Get(dlg, "checkBoxLocomotiv")).Checked = speedsteps > 0;
                    ((ComboBox)Get(dlg, "comboBoxSpeedSteps")).SelectedValue = speedsteps;
                    // Save is posted with BeginInvoke, so this tick returns before the save runs.
                    // Later ticks can then find and close the message box the save shows.
                    dlg.BeginInvoke((Action)(() => Call(dlg, "buttonSaveDecoder_Click", dlg, EventArgs.Empty)));
                }
                else if (dlg != null && (step == 2 || ++ticks > 200))
                {
                    dlg.Close();
                }
            };
            timer.Start();
            // Returns only once the dialog has closed, so the timer can be disposed right after.
            Call(form, menu, form, EventArgs.Empty);
            timer.Dispose();
            Assert.Equal(2, step);
        }

        static UserDeviceInfo ReadBack(string name)
        {
            var uh = new UserDeviceHandler();
            // A fresh handler reads the file from disk, so the checks see what was saved rather
            // than the monitor's list in memory. SingleOrDefault throws if the name is stored
            // twice.
            uh.FillUserDeviceList(Path.GetDirectoryName(DeviceFile) + "/", "DccDevices.bidib", false);
            return uh.UserDeviceList.SingleOrDefault(u => u.Name == name);
        }

        [Fact]
        public void ADecoderAddedIsInTheThrottlesListAndAnEditChangesItInPlace()
        {
            File.Delete(DeviceFile);
            MainForm form = StartMonitor("COM89");
            Assert.True(File.Exists(DeviceFile));       // the list is read (and made) at the start
            RunDecoderDialog(form, "addDecoderToolStripMenuItem_Click", "BR 218", "2x8", 28);      // asked for again, nothing saved
            Assert.Null(ReadBack("BR 218"));
            RunDecoderDialog(form, "addDecoderToolStripMenuItem_Click", "BR 218", "218", 28);
            UserDeviceInfo ud = ReadBack("BR 218");
            Assert.Equal("218", ud.POMAdr);
            Assert.Equal(28, ud.SpeedSteps);
            // LocoDecoder follows the checkbox, which RunDecoderDialog ticks for any speed-step
            // value above 0.
            Assert.True(ud.LocoDecoder);
            Assert.Equal("NMRA Standard", ud.DecoderName);

            // a throttle's list with the device chosen, as DecoderOnTrack binds it
            var cb = new ComboBox();
            form.Controls.Add(cb);
            Devices._CB_UserDevice = cb;
            // ReadUserDevices fills the combo box set as _CB_UserDevice from the device list; the
            // new device is then selected by its id.
            Call(typeof(MainForm), "ReadUserDevices");
            cb.SelectedValue = Devices.UserDeviceList.Single(u => u.Name == "BR 218").id;
            // The edit acts on the selected device. Afterwards both the file and the object behind
            // the combo's selection show 219, so the entry was changed in place.
            RunDecoderDialog(form, "editDecoderToolStripMenuItem_Click", "BR 218", "219", 128);
            Assert.Equal("219", ReadBack("BR 218").POMAdr);
            Assert.Equal("219", ((UserDeviceInfo)cb.SelectedItem).POMAdr);
            // Without this reset the static handler would keep this combo box for later tests.
            Devices._CB_UserDevice = null;
            form.Close();
        }

        [Fact]
        public void ADuplicateDecoderNameIsNotSaved()
        {
            File.Delete(DeviceFile);
            MainForm form = StartMonitor("COM89");
            RunDecoderDialog(form, "addDecoderToolStripMenuItem_Click", "V 100", "100", 14);
            // The second save has the same name but another address and is refused, so the stored
            // address stays 100 and ReadBack finds a single V 100.
            RunDecoderDialog(form, "addDecoderToolStripMenuItem_Click", "V 100", "5", 14);
            Assert.Equal("100", ReadBack("V 100").POMAdr);
            form.Close();
        }

        [Fact]
        public void TheDefinitionTreeOffersOnlyANewDecoderWhileItIsEmpty()
        {
            MainForm form = StartMonitor("COM89");
            Call(form, "decoderDefinitionsToolStripMenuItem_Click", form, EventArgs.Empty);
            DecoderForm df = form.OwnedForms.OfType<DecoderForm>().Single();
            // A right click at 5, 5 on the empty tree prepares its context menu. Only the first
            // item is to be available.
            Call(df, "TVDecoder_MouseDown", df, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            ToolStripItemCollection items = ((ContextMenuStrip)Get(df, "CMDecoder")).Items;
            Assert.Equal(new[] { true, false, false }, items.Cast<ToolStripItem>().Select(i => i.Available));
            Assert.Equal(new[] { "Decoder", "CV", "Category" }, df.CVds.Tables.Cast<System.Data.DataTable>().Select(t => t.TableName));
            form.Close();
        }

        [Fact]
        public void ANewRCPlusDecoderOfTheStandInIsListedBoundAndItsCVsRead()
        {
            using (var standin = new StandIn("COM88"))
            {
                MainForm form = StartMonitor("COM88");
                var rtbLog = (RichTextBox)Get(form, "rtbLog");
                var rcLog = (RichTextBox)Get(form, "rtbRCPlus");
                // Waits until the node list holds three nodes; the bus log text is given as the
                // assertion message.
                Assert.True(StandIn.PumpUntil(() => ((IList)Get(MonitorType("GlobalData"), "SimpleNodeList")).Count == 3), rtbLog.Text);
                ((Timer)Get(form, "RCPlusTimer")).Interval = 50;
                // track power: DCC on (GO) and the booster on
                Call(form, "Send", new byte[4], (byte)0x62, new byte[] { 3 });
                Call(form, "Send", new byte[4], (byte)0x31, new byte[] { 0 });
                // The wait ends when the loco is accepted and four MSG_BM_CV answers appear in the
                // bus log, one for each of the four POM messages counted below.
                Assert.True(StandIn.PumpUntil(() => rcLog.Text.Contains("LOCO Accepted") && rtbLog.Text.Split('\n').Count(l => l.Contains("IN --- : MSG_BM_CV")) == 4), rcLog.Text);
                Assert.Contains("New LOCO (P0) at OCC 0 with DID --- 0D 11223344", rcLog.Text);
                Assert.Contains("LOCO Accepted at OCC 0 with DID 0D 11223344", rcLog.Text);
                Assert.Equal(4, rcLog.Text.Split('\n').Count(l => l.Contains("OUT -- : MSG_CS_POM")));
                object rc = Get(form, "RCPlus");
                Assert.Equal("0D 11223344", ((IList)Get(rc, "RCPlusDecoderList")).Cast<t_DecoderItem>().Single().DIDStr);
                Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12, 13, 1 }, (byte[])Get(rc, "TID"));
                form.Close();
            }
        }

        static object NewRCPlusHandler()
        {
            return Activator.CreateInstance(MonitorType("t_RCPlusHandler"));
        }

        [Fact]
        public void ADIDIsWrittenManufacturerFirstThenTheFourIDBytesHighestFirst()
        {
            object rc = NewRCPlusHandler();
            // Index 1 skips the first byte. Bytes 1 to 4 are the ID, lowest first, and byte 5 is
            // the manufacturer, so 0x05 followed by 0x44 0x33 0x22 0x11 gives "05 44332211". The
            // third entry is the out parameter, which the call fills in args. Call cannot match a
            // null argument, so GetMethod is used directly here.
            var args = new object[] { new byte[] { 9, 0x11, 0x22, 0x33, 0x44, 0x05 }, 1, null };
            Assert.Equal("05 44332211", rc.GetType().GetMethod("GetDecoderVIDandUID").Invoke(rc, args));
            var item = (t_DecoderItem)Call(rc, "AddDIDToDecderList", (byte[])args[2], true);
            Assert.Equal("05 44332211", item.DIDStr);
            // The decoder list entry must be found again by its DID text as the very same object.
            Assert.Same(item, Call(rc, "FindRCPlusDecoder", "05 44332211"));
        }

        [Fact]
        public void TIDAction1CountsTheSessionOnAndTIDAction2TheFirstMUNByte()
        {
            object rc = NewRCPlusHandler();
            byte[] tid = { 0xFF, 0x56, 0x34, 0x12, 13, 0xFF };
            rc.GetType().GetField("TIDAction").SetValue(rc, (byte)1);
            // Action 1 counts the last TID byte on, so 0xFF wraps to 0, and the SID is then 0.
            Call(rc, "SetNewTID", tid, 0);
            Assert.Equal(new byte[] { 0xFF, 0x56, 0x34, 0x12, 13, 0 }, (byte[])Get(rc, "TID"));
            Assert.Equal((byte)0, Get(rc, "SID"));
            rc.GetType().GetField("TIDAction").SetValue(rc, (byte)2);
            // Action 2 counts the first byte on instead (0xFF to 0) and leaves the last byte
            // alone. CID takes the first five bytes of the TID that was passed in.
            Call(rc, "SetNewTID", tid, 0);
            Assert.Equal(new byte[] { 0, 0x56, 0x34, 0x12, 13, 0xFF }, (byte[])Get(rc, "TID"));
            Assert.Equal(new byte[] { 0xFF, 0x56, 0x34, 0x12, 13 }, (byte[])Get(rc, "CID"));
        }

        [Fact]
        public void ABindKeepsSixBitsOfTheHighAddressByteOfAKnownDecoder()
        {
            object rc = NewRCPlusHandler();
            var saved = Devices.UserDeviceList;
            var ud = new UserDeviceInfo { Name = "RC", POMAdr = "20000" };
            ud.SetDID(new byte[] { 0x11, 0x22, 0x33, 0x44, 13 });
            // The known device has address 20000 and a DID matching the decoder's. The static list
            // is swapped for one holding only this device and is put back in finally.
            Devices.UserDeviceList = new System.Collections.Generic.List<UserDeviceInfo> { ud };
            byte[] sent = null;
            // The bind message is caught from the handler's NewMessage event rather than from the
            // bus.
            rc.GetType().GetEvent("NewMessage").AddEventHandler(rc, new EventHandler<MsgEventArgs>((s, e) => sent = e._newmessageparam));
            var dec = new t_DecoderItem { DID = new byte[] { 0x44, 0x33, 0x22, 0x11, 13 }, DIDStr = "0D 11223344" };
            try
            {
                Call(rc, "SendRCPlusBind", dec);
            }
            finally
            {
                Devices.UserDeviceList = saved;
            }
            // 20000 is 0x4E20. The low byte 0x20 goes out as is, and the high byte keeps its low
            // six bits, 0x4E & 0x3F = 0x0E. The decoder's DID bytes sit between the leading 0 and
            // the address.
            Assert.Equal(new byte[] { 0, 0x44, 0x33, 0x22, 0x11, 13, 0x20, 0x0E }, sent);
        }
    }
}
