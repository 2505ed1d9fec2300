/*
 * Drives the monitor's log replay, XpressNet throttle input and plug-in loading end to end. Each
 * test writes GlobalConfig.bidibc, and for the throttle a registry value, before it creates and
 * shows a MainForm. Private fields, menu items and handlers are reached by reflection through
 * Field and Call. Results are read back from the log RichTextBox text or the static
 * GlobalData.NodeList. Replays give LogAnalyseForm a StreamReader over in-memory lines or a
 * written log file and step through it with its toolbar buttons. Plug-in tests clear the AddOn and
 * PlugIn folders and compile C# source into DLLs there before the monitor starts.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor's log replay (LogAnalyseForm), XpressNet PC throttle (XPressNetHandler) and
    /// plug-in DLLs (AddOnHandler, NodePlugInService).
    /// </summary>
    public class ReplayThrottlePlugInTests
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER that holds the "simulation" value ThrottlePort writes or
        /// removes.
        /// </summary>
        const string XPKey = "Software\\BiDiB-Monitor\\XPressNet";
        /// <summary>
        /// UserConfig, AddOn, PlugIn and the BiDiBLib.dll reference are all resolved against this
        /// folder.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// GetField returns null for an unknown name or for a private field declared on a base
        /// class, so such a lookup fails with a NullReferenceException at GetValue.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Any exception thrown inside the invoked method reaches the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// The throttle's port (COMnn) in the monitor's registry key, or none.
        /// </summary>
        static void ThrottlePort(string xpPort)
        {
            // CreateSubKey opens the key or creates it, so the first run needs no prepared
            // registry.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(XPKey))
            {
                // Passing false makes a missing value no error. For "COM88", Substring(3) gives
                // "88", which is stored as "x:88:115200"; null removes the value, so later
                // monitors start without a throttle port.
                if (xpPort == null) key.DeleteValue("simulation", false);
                else key.SetValue("simulation", "x:" + xpPort.Substring(3) + ":115200");
            }
        }

        static MainForm StartMonitor(string port, string xpPort = null, int logFile = 0)
        {
            // The registry value and the config file are both written before the form is
            // constructed.
            ThrottlePort(xpPort);
            Directory.CreateDirectory(Path.Combine(Bin, "UserConfig"));
            // Overwrites whatever an earlier test left, with a fixed 115200 baud, DirectConnect 1
            // and the given port and LogFile flag.
            File.WriteAllText(Path.Combine(Bin, "UserConfig/GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /><Parameter Name=\"LogFile\" Value=\"" + logFile + "\" /></Config>");
            var form = new MainForm();
            form.Show();
            return form;
        }

        static string Log(MainForm form)
        {
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        /// <summary>
        /// Regex.Escape makes the text match literally, so "--" and "." count only as themselves,
        /// and matches do not overlap.
        /// </summary>
        static int Count(string text, string what)
        {
            return Regex.Matches(text, Regex.Escape(what)).Count;
        }

        /// <summary>
        /// Shows the form, picks the log format by combo index and feeds it the lines joined by
        /// "\n" plus a final newline, as UTF-8 bytes in memory.
        /// </summary>
        static LogAnalyseForm Replay(LogAnalyseForm la, int type, params string[] lines)
        {
            la.Show();
            Field<ToolStripComboBox>(la, "TSCBLogType").SelectedIndex = type;
            la.LogFile = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n")));
            return la;
        }

        /// <summary>
        /// Each row is a format index, one log line and the Meldung expected from UpdateText. Null
        /// means no event, as for an outgoing line or a line without its bracketed time stamp.
        /// </summary>
        [Theory]
        [InlineData(0, "[12:00:00.000] Input  : |FE 05 00 00 81 FD DE AF 89 FE |", "FE 05 00 00 81 FD DE AF 89 FE")]
        [InlineData(1, "12:00:00 [main] : receive [12:00:00] : FE 05 00 00 81 FD DE AF 89 FE ]", "FE 05 00 00 81 FD DE AF 89 FE ")]
        [InlineData(2, "[12:00:00.000] IN --- : MSG_SYS_MAGIC 05 00 00 81 FE AF ", "-05 00 00 81 FE AF")]
        [InlineData(2, "[12:00:00.000] OUT -- : MSG_SYS_GET_MAGIC 03 00 00 01 ", null)]
        [InlineData(0, "12:00:00.000 Input  : |FE 05 00 00 81 FD DE AF 89 FE |", null)]
        public void EachLogFormatGivesTheReceivedBytesAndOtherLinesNone(int type, string line, string expected)
        {
            LogAnalyseForm la = Replay(new LogAnalyseForm(), type, line);
            string got = null;
            // got stays null unless UpdateText fires, and the null rows rely on that.
            la.UpdateText += (s, e) => got = e.Meldung;
            // Invokes the private CheckForShortCut handler directly with F11, so no real key event
            // or focus is needed.
            Call(la, "CheckForShortCut", la, new KeyEventArgs(Keys.F11));
            Assert.Equal(expected, got);
            la.Close();
        }

        /// <summary>
        /// The two magic lines differ in the node address bytes (00 00 against 00 01), with a break
        /// marker between them.
        /// </summary>
        [Theory]
        [InlineData(0, "[12:00:00.000] Input  : |FE 05 00 00 81 FD DE AF 89 FE |", "[12:00:01.000] Input  : |FE 05 00 01 81 FD DE AF 06 FE |")]
        [InlineData(2, "[12:00:00.000] IN --- : MSG_SYS_MAGIC 05 00 00 81 FE AF ", "[12:00:01.000] IN --- : MSG_SYS_MAGIC 05 00 01 81 FE AF ")]
        public void AReplayedMagicLineReachesTheDispatcher(int type, string magic, string magic2)
        {
            MainForm form = StartMonitor("COM89");
            // The test reads the LogAnalyseWindow field only after this menu click.
            Field<ToolStripMenuItem>(form, "logAnalyseToolStripMenuItem").PerformClick();
            // The first line matches none of the formats and must be passed over without stopping
            // the run.
            LogAnalyseForm la = Replay(Field<LogAnalyseForm>(form, "LogAnalyseWindow"), type, "a line of none of the formats", magic, "#BREAK#", magic2);
            Field<ToolStripButton>(la, "toolStripButton2").PerformClick();      // runs to #BREAK#
            // Exactly one magic line at this point shows that the unmatched line gave nothing and
            // the run halted at the marker.
            Assert.Equal(1, Count(Log(form), "IN --- : MSG_SYS_MAGIC"));
            Assert.Contains("OUT -- : MSG_NODETAB_GETALL", Log(form));
            // The replayed magic reached the dispatcher: it answered with MSG_NODETAB_GETALL and
            // put a node with adr1 0 into NodeList.
            Assert.Contains((byte)0, ((IList)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("NodeList").GetValue(null)).Cast<BiDiBnode>().Select(n => n.adr1));
            Field<ToolStripButton>(la, "toolStripButton1").PerformClick();      // the last line
            // Stepping on replays the magic line after the marker as well.
            Assert.Equal(2, Count(Log(form), "IN --- : MSG_SYS_MAGIC"));
            la.Close();
            form.Close();
        }

        [Fact]
        public void ALogFileTheMonitorWroteReplaysItsNodesInTheDefaultFormat()
        {
            IList nodes = (IList)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("NodeList").GetValue(null);
            Type config = typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalConfig");
            string file;
            // The first monitor writes a real log with LogFile 1 while the StandIn on COM84
            // supplies the nodes.
            using (var standin = new StandIn("COM84"))
            {
                MainForm form = StartMonitor("COM84", logFile: 1);
                Assert.True(StandIn.PumpUntil(() => nodes.Cast<BiDiBnode>().Any(n => n.PName == "LightPortNode")), Log(form));
                // The file name is taken from GlobalConfig.LogFileName before the writing monitor
                // closes.
                file = (string)config.GetProperty("LogFileName").GetValue(null);
                form.Close();
            }
            MainForm replay = StartMonitor("COM89");
            Field<ToolStripMenuItem>(replay, "logAnalyseToolStripMenuItem").PerformClick();
            LogAnalyseForm la = Field<LogAnalyseForm>(replay, "LogAnalyseWindow");
            // No format index is set here, so the combo's preset selection is the one in use.
            la.Show();
            la.LogFile = new StreamReader(file);
            Field<ToolStripButton>(la, "toolStripButton2").PerformClick();      // runs to the end
            Assert.Contains("LightPortNode", nodes.Cast<BiDiBnode>().Select(n => n.PName));
            la.Close();
            replay.Close();
            File.Delete(file);
        }

        [Fact]
        public void AThrottleSpeedFrameLeavesAsMsgCsDrive()
        {
            // The StandIn gets the path of a COM88 entry in the working folder for its XpressNet
            // side, and the monitor below uses COM88 as its throttle port.
            using (var standin = new StandIn("COM87", "--xpressnet \"" + Path.Combine(Environment.CurrentDirectory, "COM88") + "\""))
            {
                MainForm form = StartMonitor("COM87", "COM88");
                // Commands go to the StandIn only after the node table has arrived.
                Assert.True(StandIn.PumpUntil(() => Log(form).Contains("IN --- : MSG_NODETAB ")), Log(form));
                standin.Command("xp speed 3 40");
                // address 3, DCC128, speed active, forward step 40
                Assert.True(StandIn.PumpUntil(() => Regex.IsMatch(Log(form), "OUT -- : MSG_CS_DRIVE .. 00 .. 64 03 00 03 01 A9 00 00 00 00")), Log(form));
                Assert.True(StandIn.PumpUntil(() => Log(form).Contains("IN --- : MSG_CS_DRIVE_ACK")), Log(form));
                // track power off: the answer and the broadcast, each with one XOR byte
                standin.Command("xp power 0");
                // Matching the trailing "\n" counts only whole lines, and two are expected.
                Assert.True(StandIn.PumpUntil(() => Count(Log(form), "XPOUT  : FF FD 61 00 61 \n") == 2), Log(form));
                Assert.Contains("XPOUT  : FF FE 01 05 04 \n", Log(form));
                form.Close();
                // Removes the throttle port so that monitors in later tests start without one.
                ThrottlePort(null);
            }
        }

        [Fact]
        public void AThrottleFrameWithABadXorByteIsLeftOut()
        {
            MainForm form = StartMonitor("COM89", "COM86");
            // Marks the monitor as connected although no StandIn is started in this test.
            typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalStatus").GetProperty("BiDiBConnected").SetValue(null, true);
            // XOR check on the first frame: E4^13=F7, F7^C0=37, 37^03=34, 34^A9=9D, which matches.
            // The second gives 34^AA=9E against 9D and fails. The third gives 21^24^05=00 and is
            // valid, but it is not a speed frame.
            GlobalMsgXP().XPExtractMsg(new byte[] { 0xFF, 0xFE, 0xE4, 0x13, 0xC0, 0x03, 0xA9, 0x9D,      // step 40
                                                   0xFF, 0xFE, 0xE4, 0x13, 0xC0, 0x03, 0xAA, 0x9D,      // step 41, XOR of step 40
                                                   0xFF, 0xFE, 0x21, 0x24, 0x05, 0x00 });
            // Only the first frame yields a drive message; the bad-XOR frame is dropped.
            Assert.Equal(1, Count(Log(form), "OUT -- : MSG_CS_DRIVE"));
            Assert.Contains(" 03 00 03 01 A9 ", Log(form));
            form.Close();
            ThrottlePort(null);
        }

        static XPressNetHandler GlobalMsgXP()
        {
            // Reads the static GlobalMsg.XPmh field; tests use it only after StartMonitor was
            // given a throttle port.
            return (XPressNetHandler)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalMsg").GetField("XPmh").GetValue(null);
        }

        /// <summary>
        /// tests/BiDiBTests/SampleAddOn/SampleAddOn.cs, or other source, as a DLL at each path.
        /// </summary>
        static void Compile(string source, params string[] paths)
        {
            // A new Guid name per compile keeps repeated compiles from clashing in the temp
            // folder.
            string dll = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll");
            // References BiDiBLib.dll from the test's own folder, so the plug-in is built against
            // the same library the monitor loads.
            var cp = new CompilerParameters(new[] { Path.Combine(Bin, "BiDiBLib.dll"), "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll" }, dll);
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(cp, source);
            Assert.False(r.Errors.HasErrors, string.Join("\n", r.Errors.Cast<CompilerError>()));
            foreach (string p in paths)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                // File.Copy without overwrite throws if the target exists, which is why tests call
                // NewPlugInFolders first.
                File.Copy(dll, p);
            }
        }

        static void NewPlugInFolders()
        {
            // Deletes both plug-in folders recursively, so each test sees only the DLLs it
            // compiles.
            foreach (string d in new[] { "AddOn", "PlugIn" })
                if (Directory.Exists(Path.Combine(Bin, d))) Directory.Delete(Path.Combine(Bin, d), true);
        }

        [Fact]
        public void APlugInDllIsFoundLoadedAndStarted()
        {
            NewPlugInFolders();
            // The same sample source becomes both a general add-on and the node-specific plug-in,
            // under their two names.
            Compile(File.ReadAllText(Path.Combine(StandIn.RepoRoot, "tests/BiDiBTests/SampleAddOn/SampleAddOn.cs")),
                    Path.Combine(Bin, "AddOn/SampleAddOn.dll"), Path.Combine(Bin, "PlugIn/BiDiB-13-121.dll"));
            using (var standin = new StandIn("COM85"))
            {
                MainForm form = StartMonitor("COM85");
                var nodes = (IList)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("NodeList").GetValue(null);
                // Waits until node adr1 1 reports its vendor DLL as loaded.
                Assert.True(StandIn.PumpUntil(() => nodes.Cast<BiDiBnode>().Any(n => n.adr1 == 1 && n.VendorDLLStatus)), Log(form));
                ToolStripMenuItem addOns = Field<ToolStripMenuItem>(form, "addOnToolStripMenuItem");
                Assert.Equal(new[] { "Sample plug-in" }, addOns.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.NotNull(addOns.DropDownItems[0].Image);
                addOns.DropDownItems[0].PerformClick();
                Assert.Contains("Sample plug-in started for node 0.0.0.0", Log(form));
                // the add-on, loaded before the tree was read, has the node list and the interface's answer
                object handler = Field<IList>(form, "AddOns")[0];
                var addOn = (IBiDiBAddOn)handler.GetType().GetField("Instance").GetValue(handler);
                // Three entries are expected in the add-on's BiDiBSimpleNodeList.
                Assert.Equal(3, addOn.BiDiBSimpleNodeList.Count);
                // The ListBox fills through ForwardMessageToPlugIn, which adds
                // BiDiBmh.GetMsgString of each forwarded message.
                Assert.True(StandIn.PumpUntil(() => ((Form)addOn).Controls.OfType<ListBox>().Single().Items.Contains("MSG_SYS_SW_VERSION")), Log(form));

                // the port node's own plug-in, in its context menu
                BiDiBnode bn = nodes.Cast<BiDiBnode>().First(n => n.adr1 == 1);
                // Sets GlobalData.SelectedNode to the port node before the context menu handler
                // runs.
                typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("SelectedNode").SetValue(null, bn);
                // The opening handler is invoked with a null sender.
                Call(form, "contextMenuTree_Opening", null, new CancelEventArgs());
                ToolStripMenuItem item = Field<ToolStripMenuItem>(form, "vendorPlugInToolStripMenuItem");
                Assert.Equal("Sample plug-in", item.Text);
                item.PerformClick();
                Form plugIn = (Form)bn.VendorAddOn.Instance;
                ListBox received = plugIn.Controls.OfType<ListBox>().Single();
                Assert.True(StandIn.PumpUntil(() => received.Items.Contains("MSG_SYS_SW_VERSION")), Log(form));
                // Losing node 1 leads to NodeLost, which closes the plug-in form; a shown modeless
                // form is disposed when closed.
                standin.Command("lose 1");
                Assert.True(StandIn.PumpUntil(() => plugIn.IsDisposed), Log(form));
                form.Close();
            }
        }

        [Fact]
        public void ADllWithoutTheInterfaceIsNotOffered()
        {
            NewPlugInFolders();
            // The compiled class is a plain Form that does not implement IBiDiBAddOn.
            Compile("public class NoAddOn : System.Windows.Forms.Form { }", Path.Combine(Bin, "AddOn/NoAddOn.dll"));
            MainForm form = StartMonitor("COM89");
            Assert.Empty(Field<ToolStripMenuItem>(form, "addOnToolStripMenuItem").DropDownItems);
            form.Close();
        }
    }
}
