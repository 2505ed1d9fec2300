/*
 * Runs the monitor's MainForm against a StandIn process on a named port, or feeds hand-built
 * packets to its handler, and checks the node tree, the log and the shared node lists. Each test
 * writes the settings file, shows the form, pumps the message loop with StandIn.PumpUntil until
 * the wanted state appears, and closes the form. Private controls are reached by reflection
 * through Field, and the monitor's static lists and handler through Global, so every test shares
 * that static state.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor (001) started as its Program does, with its settings pointing at the stand-in.
    /// </summary>
    public class MonitorTests
    {
        /// <summary>
        /// Reads a non-public instance field by name; a wrong name makes GetField return null and
        /// the call throw.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Reads a public static field of a type under BiDiBMonitor in the monitor's assembly,
        /// hence the null target.
        /// </summary>
        static T Global<T>(string cls, string name)
        {
            return (T)typeof(MainForm).Assembly.GetType("BiDiBMonitor." + cls).GetField(name).GetValue(null);
        }

        static MainForm StartMonitor(string port)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            // Each call overwrites the whole settings file with the port, 115200 baud and
            // DirectConnect, and does so before the MainForm is constructed.
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            var form = new MainForm();
            form.Show();
            return form;
        }

        static string Tree(MainForm form)
        {
            // The rows are joined with '|', so Contains tests any row and Split('|') gives the
            // rows back in order.
            return string.Join("|", Field<ListView>(form, "DTLV_BiDiBTree").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        static string Log(MainForm form)
        {
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        static bool AllRead(MainForm form)
        {
            string t = Tree(form);
            // True only when both the interface and turntable rows show and the shared
            // SimpleNodeList has exactly three entries.
            return t.Contains("BiDiB-IF-Standin") && t.Contains("TurntableNode") && Global<IList>("GlobalData", "SimpleNodeList").Count == 3;
        }

        static int Count(string text, string what)
        {
            // The text is escaped so it matches literally; Matches counts non-overlapping hits.
            return Regex.Matches(text, Regex.Escape(what)).Count;
        }

        /// <summary>
        /// One message from the interface as a packet on the wire (FE and FD escaped).
        /// </summary>
        static byte[] Packet(params byte[] msg)
        {
            // The wire form is FE, the message, its CRC8, then FE, with each FE or FD inside
            // escaped as FD followed by the byte XOR 0x20; a payload byte 0xFE becomes FD DE.
            var wire = new System.Collections.Generic.List<byte> { 0xFE };
            foreach (byte b in msg.Concat(new[] { BiDiBMsgHandler.Crc8(msg, msg.Length) }))
            {
                if (b == 0xFE || b == 0xFD) wire.AddRange(new byte[] { 0xFD, (byte)(b ^ 0x20) });
                else wire.Add(b);
            }
            wire.Add(0xFE);
            return wire.ToArray();
        }

        [Fact]
        public void TheStartReadsTheNodeTreeOfTheInterface()
        {
            using (var standin = new StandIn("COM93"))
            {
                MainForm form = StartMonitor("COM93");
                // On timeout the failure message shows the tree and the whole log.
                Assert.True(StandIn.PumpUntil(() => AllRead(form) && Tree(form).Contains("LightPortNode")), Tree(form) + "\n" + Log(form));
                Assert.Equal(new[] { "BiDiB-IF-Standin - V 0D P 78", "LightPortNode - V 0D P 79", "TurntableNode - V 0D P 7A" }, Tree(form).Split('|'));
                Assert.Contains("OUT -- : MSG_SYS_GET_MAGIC", Log(form));
                Assert.Contains("IN --- : MSG_NODETAB ", Log(form));
                form.Close();
                // Closing the form must also close the handler's serial port.
                Assert.False(Global<BiDiBMsgHandler>("GlobalMsg", "BiDiBmh").BiDiBSerPort.BiDiBPort.IsOpen);
            }
        }

        [Fact]
        public void TheNodeTabNamesEachFeatureOrInTheTechnicalViewNumbersIt()
        {
            using (var standin = new StandIn("COM94"))
            {
                MainForm form = StartMonitor("COM94");
                Assert.True(StandIn.PumpUntil(() => AllRead(form) && Tree(form).Contains("LightPortNode")), Tree(form) + "\n" + Log(form));
                // ShowNode is private, so it is invoked by reflection on the node at address 1.
                BiDiBnode bn = Global<IList>("GlobalData", "NodeList").Cast<BiDiBnode>().Single(n => n.adr1 == 1);
                PropertyInfo technical = typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalConfig").GetProperty("TechnicalFeatureView");
                MethodInfo show = typeof(MainForm).GetMethod("ShowNode", BindingFlags.Instance | BindingFlags.NonPublic);
                show.Invoke(form, new object[] { bn });
                Assert.Contains("  FEATURE_ACCESSORY_COUNT = 4\n", Field<RichTextBox>(form, "rtbNodeInfo").Text);
                // The static setting is put back to 0 before the assertion, so a failing check
                // cannot leave it switched on for later tests.
                technical.SetValue(null, 1);
                show.Invoke(form, new object[] { bn });
                technical.SetValue(null, 0);
                // The technical view shows the same entry by its number.
                Assert.Contains("  40 = 4\n", Field<RichTextBox>(form, "rtbNodeInfo").Text);
                form.Close();
            }
        }

        [Fact]
        public void TheNodeTableIsReadAgainWhenItChangesWhileItIsRead()
        {
            // No StandIn process is started: the packets go straight into ExtractMsg, so the
            // exchange is fixed. Each leading byte counts the bytes after it, and the third byte
            // rises by one per message.
            MainForm form = StartMonitor("COM97");
            var bmh = Global<BiDiBMsgHandler>("GlobalMsg", "BiDiBmh");
            bmh.ExtractMsg(Packet(5, 0, 0, 0x81, 0xFE, 0xAF));                        // MSG_SYS_MAGIC
            bmh.ExtractMsg(Packet(4, 0, 1, 0x88, 3));                                  // MSG_NODETAB_COUNT
            bmh.ExtractMsg(Packet(12, 0, 2, 0x89, 1, 0, 0x9A, 0, 13, 0x78, 0, 0, 1)); // MSG_NODETAB version 1: the interface
            bmh.ExtractMsg(Packet(12, 0, 3, 0x8C, 2, 1, 5, 0, 13, 0x79, 0, 0, 2));    // MSG_NODE_LOST version 2: node 1
            bmh.ExtractMsg(Packet(12, 0, 4, 0x89, 2, 1, 5, 0, 13, 0x79, 0, 0, 2));    // MSG_NODETAB version 2 still naming node 1
            // A node change during the read, followed by a version 2 table, must make the monitor
            // ask for the whole table a second time.
            Assert.True(2 == Count(Log(form), "OUT -- : MSG_NODETAB_GETALL"), Log(form));
            bmh.ExtractMsg(Packet(4, 0, 5, 0x88, 2));
            bmh.ExtractMsg(Packet(12, 0, 6, 0x89, 2, 0, 0x9A, 0, 13, 0x78, 0, 0, 1));
            bmh.ExtractMsg(Packet(12, 0, 7, 0x89, 2, 2, 0x44, 0, 13, 0x7A, 0, 0, 3));
            // The second read, with two entries, wins: node 1 is gone even though an earlier
            // version 2 entry named it.
            Assert.Equal(new byte[] { 0, 2 }, Global<IList>("GlobalData", "NodeList").Cast<BiDiBnode>().Select(n => n.adr1).OrderBy(a => a));
            form.Close();
        }

        [Fact]
        public void ALostNodeLeavesTheTreeAndTheSimpleNodeList()
        {
            using (var standin = new StandIn("COM95"))
            {
                MainForm form = StartMonitor("COM95");
                Assert.True(StandIn.PumpUntil(() => AllRead(form)), Tree(form) + "\n" + Log(form));
                // Address 2 is the turntable node, so its row must leave the tree.
                standin.Command("lose 2");
                Assert.True(StandIn.PumpUntil(() => !Tree(form).Contains("TurntableNode")), Tree(form));
                // The UIDs are sorted, so the order of the list does not matter.
                Assert.Equal(new[] { "05000D79000002", "9A000D78000001" }, Global<IList>("GlobalData", "SimpleNodeList").Cast<BiDiBSimpleNode>().Select(n => n.HexUID).OrderBy(h => h));
                Assert.Contains("OUT -- : MSG_NODE_CHANGED_ACK", Log(form));
                form.Close();
            }
        }

        [Fact]
        public void AMessageOfAnUnknownNodeMakesTheMonitorReadTheNodeTableAgain()
        {
            using (var standin = new StandIn("COM96"))
            {
                MainForm form = StartMonitor("COM96");
                Assert.True(StandIn.PumpUntil(() => AllRead(form) && Tree(form).Contains("LightPortNode")), Tree(form) + "\n" + Log(form));
                // MSG_SYS_PONG of a node at address 5, which the interface's table does not name
                Global<BiDiBMsgHandler>("GlobalMsg", "BiDiBmh").ExtractMsg(Packet(5, 5, 0, 1, 0x82, 0x33));
                Assert.Contains("%%ERROR: MSG_SYS_PONG from unknown node 5.0.0.0", Log(form));
                // Six MSG_NODETAB lines are expected: three from the first read of the three-node
                // table and three from the second.
                Assert.True(StandIn.PumpUntil(() => Count(Log(form), "IN --- : MSG_NODETAB ") == 6), Log(form));
                // Address 5 is not added to NodeList.
                Assert.Equal(3, Global<IList>("GlobalData", "NodeList").Count);
                form.Close();
            }
        }
    }
}
