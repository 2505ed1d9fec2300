/*
 * Drives the monitor's configuration, network connection, list windows, about box, model clock
 * setup and folder copy through their own controls. StartMonitor writes GlobalConfig.bidibc with
 * port, baud rate, interface technology, IP address, DirectConnect and any extra parameters before
 * it creates the MainForm. Results are read from the log, the node tree ListView, the saved config
 * file or GlobalConfig's static properties through reflection. A modal dialog blocks the menu
 * click that opens it. MenuDialog therefore starts a WinForms timer whose ticks, run inside the
 * dialog's message loop, click the chosen button of each new modal form.
 */
using System;
using System.Drawing;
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
    /// The monitor's settings, network connection, about, look-up lists and model clock, driven
    /// through its menus and the forms' own buttons.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// GetField returns null for an unknown name, so a wrong name fails with a
        /// NullReferenceException at GetValue.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Returns the PropertyInfo of a static GlobalConfig property; callers pass null as the
        /// target to GetValue and SetValue.
        /// </summary>
        static PropertyInfo Config(string name)
        {
            return typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalConfig").GetProperty(name);
        }

        static string ConfigFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig", "GlobalConfig.bidibc"); }
        }

        /// <summary>
        /// tech is written as InterfaceTechnology (1 for the serial tests, 2 for the network ones)
        /// and connect as DirectConnect. more is inserted verbatim as extra Parameter elements.
        /// </summary>
        static MainForm StartMonitor(string port, int tech, string ip = "127.0.0.1", int connect = 1, string more = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.WriteAllText(ConfigFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"InterfaceTechnology\" Value=\"" + tech + "\" /><Parameter Name=\"Interface_IPAdress\" Value=\"" + ip + "\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"" + connect + "\" />" + more + "</Config>");
            var form = new MainForm();
            form.Show();
            return form;
        }

        static string Tree(MainForm form)
        {
            // Item texts are joined with "|", so Contains checks span all tree rows and StartsWith
            // checks the first one.
            return string.Join("|", Field<ListView>(form, "DTLV_BiDiBTree").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        static string Log(MainForm form)
        {
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        static void Menu(MainForm form, string item)
        {
            Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        /// <summary>
        /// Clicks a button of the dialog that the menu item opens (and of the dialogs that follow).
        /// </summary>
        static void MenuDialog(MainForm form, string item, Func<Form, string> button)
        {
            // Timer here is the WinForms timer, whose Tick runs on the UI thread even while a
            // modal ShowDialog loop is running.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The Tag marks each handled dialog so it is clicked only once; forms that already
                // carry a Tag are skipped. ToList takes a copy before any tags are set.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Tag == null).ToList())
                {
                    f.Tag = "clicked";
                    // The callback may fill the dialog's controls before it returns a button field
                    // name, as the settings test does.
                    string b = button(f);
                    // BeginInvoke defers the click until this tick handler has returned.
                    f.BeginInvoke((Action)(() => Field<Button>(f, b).PerformClick()));
                }
            };
            timer.Start();
            // Returns only after every dialog in the chain has closed, so the timer can be
            // disposed right after.
            Menu(form, item);
            timer.Dispose();
        }

        static string Grid(Form f)
        {
            // Single requires exactly one grid. Cells are flattened row by row, and
            // Convert.ToString turns a null value into an empty string.
            var g = f.Controls.OfType<DataGridView>().Single();
            return string.Join("|", g.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)));
        }

        [Fact]
        public void AChangedPortInTheSettingsIsSavedAndConnectsAnew()
        {
            using (var standin = new StandIn("COM81"))
            {
                // COM80 has no StandIn behind it, so the first connection fails and is logged.
                // UserDataDir starts as /tmp/elsewhere so that the saved "-" can be seen.
                MainForm form = StartMonitor("COM80", 1, more: "<Parameter Name=\"UserDataDir\" Value=\"/tmp/elsewhere\" />");
                Assert.Contains("%%ERROR: COM80", Log(form));
                MenuDialog(form, "settingsToolStripMenuItem", f =>
                {
                    // A modal dialog other than ConfigurationForm that follows gets ComChangeOK;
                    // the settings form is filled and confirmed with button1.
                    if (!(f is ConfigurationForm)) return "ComChangeOK";
                    Field<ComboBox>(f, "comboBoxComPort").Text = "COM81";
                    Field<CheckBox>(f, "TechnicalView").Checked = true;
                    Field<RichTextBox>(f, "RTB_LocationOfUserData").Text = "-";
                    return "button1";
                });
                // ConfigReturn 11: connected anew with COM81, and the nodes shown in the technical view
                Assert.True(StandIn.PumpUntil(() => Tree(form).Contains("Adr: 02.00.00.00")), Tree(form) + "\n" + Log(form));
                // With the technical view on, the first tree row names the interface node by
                // address and PID.
                Assert.StartsWith("Adr: 00.00.00.00, PID: 78 00 - BiDiB-IF-Standin", Tree(form));
                string cfg = File.ReadAllText(ConfigFile);
                Assert.Contains("Name=\"Comport\" Value=\"COM81\"", cfg);
                Assert.Contains("Name=\"UserDataDir\" Value=\"-\"", cfg);
                form.Close();
            }
        }

        [Fact]
        public void WithTheNetworkSettingTheNodeTreeFillsThroughUdp()
        {
            using (var standin = new StandIn("COM82", "--udp 62875"))
            {
                MainForm form = StartMonitor("COM82", 2);
                Assert.True(StandIn.PumpUntil(() => Tree(form).Contains("TurntableNode") && Tree(form).Contains("LightPortNode")), Tree(form) + "\n" + Log(form));
                // In network mode the serial port stays closed.
                Assert.False(((BiDiBMsgHandler)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalMsg").GetField("BiDiBmh").GetValue(null)).BiDiBSerPort.BiDiBPort.IsOpen);
                Assert.Contains("%%INFO: BiDiBNetClient started.", Log(form));
                // connected anew through a new client
                Menu(form, "disconnectToolStripMenuItem");
                Menu(form, "connectToolStripMenuItem");
                // Splitting on the marker gives one more piece than there are matches, so a length
                // of 3 means two magic messages, one for each connection.
                Assert.True(StandIn.PumpUntil(() => Log(form).Split(new[] { "IN --- : MSG_SYS_MAGIC" }, StringSplitOptions.None).Length == 3), Log(form));
                form.Close();
            }
        }

        [Fact]
        public void AnInvalidIPAddressIsShownAndNotConnected()
        {
            // The octet 300 is out of range, so the address is rejected at start.
            MainForm form = StartMonitor("COM83", 2, "127.0.0.300");
            Assert.Contains("%%ERROR: invalid IP address 127.0.0.300", Log(form));
            using (var cf = new ConfigurationForm())
            {
                // A newly opened ConfigurationForm shows the stored bad address in dark red.
                Assert.Equal(Color.DarkRed, Field<TextBox>(cf, "TB_IPAddress").ForeColor);
            }
            form.Close();
        }

        [Fact]
        public void TheListsAndAboutOpenWithTheirDataFiles()
        {
            string cwd = Environment.CurrentDirectory;
            try
            {
                // The list files are found relative to the working folder, which is restored in
                // the finally block.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                MainForm form = StartMonitor("COM84", 1, connect: 0);
                // Each tuple holds a menu item, the form it opens and text expected among its grid
                // cells.
                var expect = new[] { Tuple.Create("dccManufacturerToolStripMenuItem", typeof(DCCMListForm), "Public domain and DIY decoders"),
                                     Tuple.Create("productsToolStripMenuItem", typeof(ProductListForm), "120|13|BiDiB-IF-Standin|Public domain and DIY decoders"),
                                     Tuple.Create("featuresToolStripMenuItem", typeof(FeatureListForm), "252|FEATURE_STRING_SIZE"),
                                     Tuple.Create("messagesToolStripMenuItem", typeof(MessageListForm), "81|MSG_SYS_MAGIC") };
                foreach (var x in expect)
                {
                    Menu(form, x.Item1);
                    // Single fails if that menu opened no form, or more than one of the type.
                    Form f = Application.OpenForms.Cast<Form>().Single(o => o.GetType() == x.Item2);
                    Assert.Contains(x.Item3, Grid(f));
                    f.Close();
                }
                Menu(form, "aboutToolStripMenuItem");
                Form about = Application.OpenForms.OfType<AboutForm>().Single();
                Assert.StartsWith("BiDiB-Monitor", Field<RichTextBox>(about, "RBHelp").Text);
                about.Close();
                // the lists read data/ below the working folder
                Environment.CurrentDirectory = Path.GetTempPath();
                Menu(form, "featuresToolStripMenuItem");
                // With the data file missing, no feature list opens; instead the error names
                // data/FeatureCodes.bidib.
                Assert.Empty(Application.OpenForms.OfType<FeatureListForm>());
                Assert.Contains("%%ERROR: ", Log(form));
                Assert.Contains("data/FeatureCodes.bidib", Log(form));
                form.Close();
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void TheModelClockIsStoredAndReadBackAtTheStart()
        {
            Config("ClockEndeHour").SetValue(null, (byte)30);      // none of the hours: kept as it is
            using (var mc = new ModelClockSetup())
            {
                mc.Show();
                // The OK click saves these choices; they are then zeroed in memory so that the
                // values asserted can only come back from storage at start.
                Field<ComboBox>(mc, "comboBoxStartHour").SelectedIndex = 6;
                Field<ComboBox>(mc, "comboBoxEndeMin").SelectedIndex = 45;
                Field<ComboBox>(mc, "comboBoxFaktor").SelectedIndex = 3;
                Field<ComboBox>(mc, "comboBoxWeekday").SelectedIndex = 2;
                Field<CheckBox>(mc, "checkBoxEndless").Checked = true;
                Field<Button>(mc, "buttonOK").PerformClick();
            }
            foreach (string n in new[] { "ClockStartHour", "ClockEndeMin", "ClockFaktor", "ClockWeekday", "ClockEndless", "ClockEndeHour" })
            {
                Config(n).SetValue(null, (byte)0);
            }
            MainForm form = StartMonitor("COM85", 1, connect: 0);
            // Combo index 3 reads back as factor 4, while the other indices come back unchanged.
            // Endless reads as 1, and the end hour keeps its 30.
            Assert.Equal(new byte[] { 6, 45, 4, 2, 1, 30 }, new[] { "ClockStartHour", "ClockEndeMin", "ClockFaktor", "ClockWeekday", "ClockEndless", "ClockEndeHour" }.Select(n => (byte)Config(n).GetValue(null)));
            form.Close();
        }

        [Fact]
        public void CopyFolderCopiesTheUserDataIntoTheNewFolder()
        {
            // Fixed folder names under the temp path; both are deleted at the end.
            string src = Path.Combine(Path.GetTempPath(), "i6-src"), dst = Path.Combine(Path.GetTempPath(), "i6-dst");
            Directory.CreateDirectory(Path.Combine(src, "decoder"));
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(src, "UserDevice.bidib"), "new");
            File.WriteAllText(Path.Combine(src, "decoder", "DecoderIndexUser.bidib"), "index");
            File.WriteAllText(Path.Combine(dst, "UserDevice.bidib"), "old");
            // The source's "new" must replace the existing "old" file, and the decoder subfolder
            // must be copied with its file.
            CopyFolder.CopyDirectory(src, dst);
            Assert.Equal("new", File.ReadAllText(Path.Combine(dst, "UserDevice.bidib")));
            Assert.Equal("index", File.ReadAllText(Path.Combine(dst, "decoder", "DecoderIndexUser.bidib")));
            Directory.Delete(src, true);
            Directory.Delete(dst, true);
        }
    }
}
