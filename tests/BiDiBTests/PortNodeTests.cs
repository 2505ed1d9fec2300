/*
 * Tests run the monitor against the StandIn's LightPortNode: the port list read, the
 * accessory/macro plug-in opened from the monitor, and scripts run on the node. Connected tests
 * write the monitor's config for their own COM port and wait for the port list. They then act on
 * the plug-in by reflection and check the node by asking the StandIn or by reading the monitor's
 * log. The other tests build the plug-in form or a ScriptLanguage with no connection, passing
 * features and ports directly, and catch outgoing messages through events. Plug-in state such as
 * MacroList and LO_ListData sits in static fields shared across the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBAccessoryMacroPlugIn;
using BiDiBLib;
using BiDiBMonitor;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor with the stand-in's port node: its port list, the accessory/macro plug-in (002)
    /// and scripts.
    /// </summary>
    public class PortNodeTests
    {
        /// <summary>
        /// Covers instance and static members of any access, so the helpers reach protected control
        /// methods such as OnMouseClick too.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object o, string name)
        {
            // A missing name makes GetField return null, and GetValue then throws.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            // Passes exactly the arguments given and returns the result, as RunScript's return
            // code is read. Event handlers therefore need (null, EventArgs.Empty) spelled out, and
            // GetMethod by name alone throws when the name is overloaded.
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        static string Log(MainForm form)
        {
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        /// <summary>The monitor next to the stand-in, once the port node's port list is read.</summary>
        static BiDiBnode StartMonitor(string port, out MainForm form)
        {
            // The config names the port, 115200 baud and DirectConnect, and is written before
            // MainForm is created.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            MainForm f = form = new MainForm();
            f.Show();
            var nodes = (IList)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("NodeList").GetValue(null);
            // Looked up again on each call, since the node appears in the list only after the
            // monitor finds it.
            Func<BiDiBnode> node = () => nodes.Cast<BiDiBnode>().FirstOrDefault(n => n.PName == "LightPortNode");
            // The node must be found, with its port-config read done and no longer running. The
            // failure message is the log; it is read after the wait because arguments are
            // evaluated left to right.
            Assert.True(StandIn.PumpUntil(() => node() != null && node().LC_CONFIGX_Done && !node().LC_CONFIGX_Running), Log(f));
            return node();
        }

        /// <summary>
        /// Answers the next file dialog with the file name, or closes the next message box, from
        /// a timer while the dialog runs.
        /// </summary>
        static Timer AnswerDialog(string file)
        {
            // Mono's file dialog opens in its last folder, else on the desktop, and stops on a message box where that is missing
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // With a file name, every open form having a DropDown combo box and a Save or Open
            // button, at any depth and with the access-key & stripped, is filled and accepted on
            // each tick. With null, message boxes are the only forms closed. The caller disposes
            // the returned timer to stop it.
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // ToArray copies the open forms first, since a form closed in the loop would
                // change OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    var all = Controls(f).ToList();
                    ComboBox name = all.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button ok = all.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open");
                    if (file != null && name != null && ok != null)
                    {
                        name.Text = file;
                        ok.PerformClick();
                    }
                    else if (file == null && f.GetType().Name.Contains("MessageBox"))
                        f.Close();
                }
            };
            t.Start();
            return t;
        }

        static IEnumerable<Control> Controls(Control c)
        {
            // Depth first, each control before its own children, so nested name boxes and buttons
            // are found.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        /// <summary>A click on a row of a list of the plug-in, as the user clicks it.</summary>
        static void ClickRow(ListView lv, int row)
        {
            // The point is 5 pixels in from the row's left edge and halfway down it, so a handler
            // that hit-tests the position lands on that row.
            var r = lv.Items[row].Bounds;
            Call(lv, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + r.Height / 2, 0));
        }

        static FormAccMac OpenAccMac(MainForm form, BiDiBnode bn)
        {
            // The menu handler acts on the static SelectedNode, so that is set first. The opened
            // form is then taken from the node's MacroAccessoryForm.
            typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("SelectedNode").SetValue(null, bn);
            Call(form, "accessoryMacroToolStripMenuItem_Click", null, EventArgs.Empty);
            return bn.MacroAccessoryForm;
        }

        static string Steps(List<MacroSteps> steps)
        {
            // Four hex bytes per step: delay, output type, port number, then StepExtra for type 2
            // and StepPortStatus otherwise. A step built as (0, 10, 1, "-", 3, "-", 1, "-", 0)
            // gives 0A010301, and a type 2 step with extra 100 ends in 64.
            return string.Join(" ", steps.Select(s => string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", s.StepDelay, s.StepOutType, s.StepPortNum, s.StepOutType == 2 ? s.StepExtra : s.StepPortStatus)));
        }

        [Fact]
        public void ThePortListOfThePortNodeIsReadWhenItIsFound()
        {
            // Checks the port list read from the node, that reprocessing one answer changes
            // nothing, and that with feature 70 at 3 a fresh read takes exactly three requests.
            using (var standin = new StandIn("COM81"))
            {
                BiDiBnode bn = StartMonitor("COM81", out MainForm form);
                // 8 switch, 8 light and 4 servo ports; no request for the types the node has none of
                Assert.Equal("0:8 1:8 2:4", string.Join(" ", bn.PortList.GroupBy(p => p.Enum).Select(g => g.Key + ":" + g.Count())));
                PortListItem light2 = bn.PortList.Find(p => p.Enum == 1 && p.Number == 2);
                Assert.True(light2.ValidPort);
                Assert.Equal(2, light2.FlatIndex);
                Assert.Equal("02=0 01=255 04=8 03=8", string.Join(" ", light2.PortParameterList.Select(pp => string.Format("{0:X2}={1}", pp.Enum, pp.Value))));
                // the same answer again: each parameter takes its own bytes
                var again = new MessageQueueItem { message = new byte[] { 0, 14, 1, 0, 0, 0xC6, 1, 2, 2, 0, 1, 255, 4, 8, 3, 8 }, position = 6 };
                // ProcessParameter reads from position 6. The same four entries must come out,
                // neither duplicated nor shifted.
                Call(bn.LC_CONFIGX_Thread, "ProcessParameter", again, light2);
                Assert.Equal("02=0 01=255 04=8 03=8", string.Join(" ", light2.PortParameterList.Select(pp => string.Format("{0:X2}={1}", pp.Enum, pp.Value))));
                Assert.DoesNotContain("MSG_LC_NA", Log(form));
                // with the port-programming feature, one pass of port type 0 reads them all
                int asked = Log(form).Split('\n').Count(l => l.Contains("MSG_LC_CONFIGX_GET"));
                bn.Fet.Find(f => f.FetID == 70).value = 3;
                // Both flags are cleared so StartPortRead reads again and the wait below sees that
                // pass finish.
                bn.PortAlreadyRead = bn.LC_CONFIGX_Done = false;
                Call(form, "StartPortRead", bn);
                Assert.True(StandIn.PumpUntil(() => bn.LC_CONFIGX_Done && !bn.LC_CONFIGX_Running));
                Assert.Equal(3, Log(form).Split('\n').Count(l => l.Contains("MSG_LC_CONFIGX_GET")) - asked);
                // The new pass leaves 3 entries in PortList instead of the 20 (8 + 8 + 4) of the
                // first read.
                Assert.Equal(3, bn.PortList.Count);
                form.Close();
            }
        }

        /// <summary>
        /// Reading objects on the light tab must request each light port: the log then holds
        /// incoming MSG_LC_CONFIG for ports 00 to 07.
        /// </summary>
        [Fact]
        public void TheLightTabReadsEachLightPortOfTheNode()
        {
            using (var standin = new StandIn("COM84"))
            {
                BiDiBnode bn = StartMonitor("COM84", out MainForm form);
                FormAccMac acc = OpenAccMac(form, bn);
                Field<TextBox>(acc, "TB_LC_BrightnessOFF").Text = "5";     // no port chosen yet: nothing to store
                TabControl tabs = Field<TabControl>(acc, "TCMacroAccessory");
                tabs.SelectedTab = tabs.TabPages["TPLightOutput"];
                Field<ToolStripButton>(acc, "TSB_ReadObjects").PerformClick();
                // Takes the byte that follows five bytes and 01 in each incoming MSG_LC_CONFIG,
                // sorted as text.
                Func<string> ports = () => string.Join(" ", System.Text.RegularExpressions.Regex.Matches(Log(form), "IN --- : MSG_LC_CONFIG (?:[0-9A-F]{2} ){5}01 ([0-9A-F]{2})")
                    .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).OrderBy(p => p));
                // 23 characters are eight two-digit ports and seven spaces, so the wait ends when
                // all eight have answered.
                Assert.True(StandIn.PumpUntil(() => ports().Length == 23), ports());
                Assert.Equal("00 01 02 03 04 05 06 07", ports());
                // the node's extended answer for light port 3 goes into that port's row
                acc.ForwardMessageToPlugIn(new byte[] { 0, 14, 1, 0, 0, 0xC6, 1, 3, 2, 0, 1, 77, 4, 8, 3, 8 }, 0xC6, 5);
                // LO_ListData is a static list in the plug-in's GlobalData, and index 3 is the row
                // of light port 3.
                object row3 = ((System.Collections.IList)typeof(FormAccMac).Assembly.GetType("BiDiBAccessoryMacroPlugIn.GlobalData").GetField("LO_ListData").GetValue(null))[3];
                // 77 is the value placed in the forwarded message; the property name is spelled as
                // the plug-in spells it.
                Assert.Equal((byte)77, row3.GetType().GetProperty("LO_Brighness_ON").GetValue(row3));
                acc.Close();
                form.Close();
            }
        }

        [Fact]
        public void AMacroWrittenAndSavedFromThePlugInReadsBackFromTheNode()
        {
            // Deleted first, so the file's existence after Save shows that Save wrote it.
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData/nodeconfig/05000D79000002_AMPI.xml");
            File.Delete(settings);
            using (var standin = new StandIn("COM82"))
            {
                BiDiBnode bn = StartMonitor("COM82", out MainForm form);
                FormAccMac acc = OpenAccMac(form, bn);
                // a light port's brightness edited and saved to the settings file in the user data folder
                ClickRow(Field<ListView>(acc, "OLV_LightOutput"), 3);
                Field<TextBox>(acc, "TB_LC_BrightnessON").Text = "123";
                // AnswerDialog(null) closes any message box that Save shows, so the click returns.
                using (AnswerDialog(null))
                    Field<ToolStripButton>(acc, "TSB_Save").PerformClick();
                Assert.True(File.Exists(settings));
                BiDiBMacro bm = Field<BiDiBMacro>(acc, "bm");
                ClickRow(Field<ListView>(acc, "OLV_MacroList"), 2);
                MacroNode mac = Field<MacroNode>(bm, "_SelMacroNode");
                // Macro 2 holds one step on the node before the test writes. The read is over when
                // MacroReadState is back to 0.
                Assert.True(StandIn.PumpUntil(() => bm.MacroReadState == 0 && mac.MacroSteps.Count == 1), Log(form));
                using (var cancel = new Timer { Interval = 100 })       // an import whose file dialog is cancelled
                {
                    // Closes every modal form each tick, which cancels the import's file dialog.
                    cancel.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                    cancel.Start();
                    Field<ToolStripButton>(acc, "TSB_ImportMacro").PerformClick();
                }
                // A cancelled import leaves the single step read from the node.
                Assert.Single(mac.MacroSteps);
                // the user's steps: light port 3 on after 10, a fixed delay of 20, a servo to 100, the end
                mac.MacroSteps.Clear();
                mac.MacroSteps.Add(new MacroSteps(0, 10, 1, "-", 3, "-", 1, "-", 0));
                mac.MacroSteps.Add(new MacroSteps(1, 255, 244, "-", 20, "-", 0, "-", 0));
                mac.MacroSteps.Add(new MacroSteps(2, 5, 2, "-", 1, "-", 0, "-", 100));
                mac.MacroSteps.Add(new MacroSteps(3, 255, 255, "-", 0, "-", 0, "-", 0));
                // The node is expected to show 2 and 3 as the first values of its parameters 1 and
                // 2.
                mac.Para_Slowdown = 2;
                mac.Para_Repeat = 3;
                Field<ToolStripButton>(acc, "TSB_WriteToNode").PerformClick();
                Field<ToolStripButton>(acc, "TSB_SavePerm").PerformClick();
                Assert.True(StandIn.PumpUntil(() => Log(form).Contains(" C8 02 FD")), Log(form));      // MSG_LC_MACRO_STATE 2 saved
                // The node lists three steps; the end step written fourth is not among them.
                string onNode = standin.Ask("macro 2");
                Assert.StartsWith("macro 2: state 0, para {1: [2, 191, 127, 255], 2: [3, 191, 127, 255]", onNode);
                Assert.EndsWith("steps 0a010301 fff41400 05020164", onNode);

                acc.Close();
                // Reopening the plug-in reads macro 2 again from the node. All four steps, the end
                // step FFFFFFFF included, and both parameters must come back.
                acc = OpenAccMac(form, bn);
                bm = Field<BiDiBMacro>(acc, "bm");
                ClickRow(Field<ListView>(acc, "OLV_MacroList"), 2);
                mac = Field<MacroNode>(bm, "_SelMacroNode");
                Assert.True(StandIn.PumpUntil(() => bm.MacroReadState == 0 && mac.MacroSteps.Count == 4 && mac.Para_Repeat == 3), Log(form));
                Assert.Equal("0A010301 FFF41400 05020164 FFFFFFFF", Steps(mac.MacroSteps));
                Assert.Equal(2, mac.Para_Slowdown);
                // Column 5 of light row 3 shows the brightness 123 saved before the form was
                // closed.
                Assert.Equal("123", Field<ListView>(acc, "OLV_LightOutput").Items[3].SubItems[5].Text);
                acc.Close();
                form.Close();
            }
        }

        [Fact]
        public void AMacroExportedToAFileImportsWithTheSameSteps()
        {
            // Needs no StandIn: the plug-in is set up offline with features 60, 62 and 63 and no
            // ports. Exporting macro 1's four steps and importing the same temp file must give the
            // same steps.
            var acc = new FormAccMac();
            var fet = new List<NodeFeature> { new NodeFeature { FetID = 60, value = 2 }, new NodeFeature { FetID = 62, value = 8 }, new NodeFeature { FetID = 63, value = 30 } };
            // Takes null, zero-filled byte arrays, the features and an empty port list. After
            // StartAddOn the static MacroList holds at least two macros, as macros[1] is used.
            acc.SetVars(null, new byte[4], new byte[7], fet, new List<BiDiBSimpleNode>(), "05000D79000002", false, Path.GetTempPath(), new List<PortListItem>(), true);
            acc.StartAddOn();
            BiDiBMacro bm = Field<BiDiBMacro>(acc, "bm");
            var macros = (List<MacroNode>)typeof(FormAccMac).Assembly.GetType("BiDiBAccessoryMacroPlugIn.GlobalData").GetField("MacroList").GetValue(null);
            // The private selection is set directly, so export and import act on macros[1] without
            // a click in the list.
            typeof(BiDiBMacro).GetField("_SelMacroNode", Any).SetValue(bm, macros[1]);
            var steps = macros[1].MacroSteps;
            steps.Add(new MacroSteps(0, 10, 1, "-", 3, "-", 3, "-", 0));       // light: dimm to on
            steps.Add(new MacroSteps(1, 255, 244, "-", 20, "-", 0, "-", 0));   // fixed delay
            steps.Add(new MacroSteps(2, 1, 0, "-", 4, "-", 1, "-", 0));        // switch on
            steps.Add(new MacroSteps(3, 255, 255, "-", 0, "-", 0, "-", 0));    // end
            string file = Path.Combine(Path.GetTempPath(), "macro" + Guid.NewGuid().ToString("N") + ".bidib");
            // Captured before export, because the steps are cleared before the import.
            string before = Steps(steps);
            // The same name answers the export's save dialog and, below, the import's open dialog.
            using (AnswerDialog(file))
                Field<ToolStripButton>(acc, "TSB_ExportMacro").PerformClick();
            Assert.True(File.Exists(file));
            steps.Clear();
            using (AnswerDialog(file))
                Field<ToolStripButton>(acc, "TSB_ImportMacro").PerformClick();
            Assert.Equal(before, Steps(steps));
            acc.Close();
            File.Delete(file);
        }

        [Fact]
        public void AStartTimeRepeatedEveryMinuteIsWrittenToTheNode()
        {
            using (var standin = new StandIn("COM98"))
            {
                BiDiBnode bn = StartMonitor("COM98", out MainForm form);
                FormAccMac acc = OpenAccMac(form, bn);
                BiDiBMacro bm = Field<BiDiBMacro>(acc, "bm");
                ClickRow(Field<ListView>(acc, "OLV_MacroList"), 2);
                MacroNode mac = Field<MacroNode>(bm, "_SelMacroNode");
                // Requiring Para_Start_CLK_4 at 255 makes sure the start-time parameter has been
                // read before it is changed.
                Assert.True(StandIn.PumpUntil(() => bm.MacroReadState == 0 && mac.MacroSteps.Count == 1 && mac.Para_Start_CLK_4 == 255), Log(form));
                bm.MacroStartTime(true);
                bm.MacroStartTime(30, 14, 7, 1);    // every day, every minute
                Field<ToolStripButton>(acc, "TSB_WriteToNode").PerformClick();
                // The StandIn is asked on each pump until parameter 3 holds the expected bytes;
                // the failure message asks once more.
                Assert.True(StandIn.PumpUntil(() => standin.Ask("macro 2").Contains("3: [60, 142, 71, 255]")), standin.Ask("macro 2"));
                acc.Close();
                form.Close();
            }
        }

        [Theory]
        [InlineData("OLV_SwitchOutput", 52)]
        [InlineData("OLV_ServoPorts", 54)]
        public void ADescriptionEditedInThePortTableIsStored(string table, byte feature)
        {
            // Runs once per table, each with its feature at value 4. Row 1 of the table is edited
            // in column 1, and after the edit is finished, the typed text must stay in that cell.
            var acc = new FormAccMac();
            var fet = new List<NodeFeature> { new NodeFeature { FetID = feature, value = 4 } };
            acc.SetVars(null, new byte[4], new byte[7], fet, new List<BiDiBSimpleNode>(), "05000D79000002", false, Path.GetTempPath(), new List<PortListItem>(), true);
            acc.StartAddOn();
            ListView olv = Field<ListView>(acc, table);
            // StartCellEdit puts an editor control inside the ListView, its only child control,
            // which the next line takes.
            Call(olv, "StartCellEdit", olv.Items[1], 1);
            Control editor = olv.Controls.Cast<Control>().Single();
            editor.Text = "lamp";
            // FinishCellEdit with false keeps the editor's text, as the assert below shows.
            Call(olv, "FinishCellEdit", false);
            Assert.Equal("lamp", olv.Items[1].SubItems[1].Text);
            acc.Close();
        }

        [Fact]
        public void AFlatModelMacroReadFromTheNodeIsWrittenBackToTheSamePorts()
        {
            // Steps read from the node must be sent back with the same port bytes as read.
            var acc = new FormAccMac();
            // 0x46 is feature 70, the one set to 3 in the port list test. Features 53 and 54 have
            // values 8 and 4, matching the 8 light and 4 servo ports built below.
            var fet = new List<NodeFeature> { new NodeFeature { FetID = 60, value = 2 }, new NodeFeature { FetID = 62, value = 8 }, new NodeFeature { FetID = 63, value = 30 },
                new NodeFeature { FetID = 0x46, value = 12 }, new NodeFeature { FetID = 53, value = 8 }, new NodeFeature { FetID = 54, value = 4 } };
            var pl = new List<PortListItem>();
            // Number runs 0 to 15, while FlatIndex counts within each type: port 5 gets type 1 and
            // index 1, port 13 type 2 and index 1.
            for (byte i = 0; i < 16; i++)      // switch 0-3, light 4-11, servo 12-15
                pl.Add(new PortListItem { Number = i, Enum = (byte)(i < 4 ? 0 : i < 12 ? 1 : 2), FlatIndex = (byte)(i < 4 ? i : i < 12 ? i - 4 : i - 12), ValidPort = true });
            acc.SetVars(null, new byte[4], new byte[7], fet, new List<BiDiBSimpleNode>(), "05000D79000002", false, Path.GetTempPath(), pl, true);
            acc.StartAddOn();
            BiDiBMacro bm = Field<BiDiBMacro>(acc, "bm");
            var sent = new List<string>();
            // Only MSG_LC_MACRO_SET payloads are kept, as dash-separated hex, and the log callback
            // does nothing.
            bm.OnNewMSG = (adr, t, name, d) => { if (name == "MSG_LC_MACRO_SET") sent.Add(BitConverter.ToString(d)); };
            bm.OnNewLOG = (m, adr, ts, b) => { };
            var macros = (List<MacroNode>)typeof(FormAccMac).Assembly.GetType("BiDiBAccessoryMacroPlugIn.GlobalData").GetField("MacroList").GetValue(null);
            typeof(BiDiBMacro).GetField("_SelMacroNode", Any).SetValue(bm, macros[1]);
            // Both the selected macro and the macro being read are macros[1], so the steps handled
            // next land in it.
            typeof(BiDiBMacro).GetField("_SelMacroNodeStepRead", Any).SetValue(bm, macros[1]);
            macros[1].MacroSteps.Clear();
            foreach (byte[] step in new[] { new byte[] { 0, 10, 0, 5, 1 }, new byte[] { 1, 10, 0, 13, 50 }, new byte[] { 2, 255, 240, 14, 0 } })
            {
                // Set anew before every message rather than once, since handling a step may move
                // the state on.
                bm.MacroReadState = 2;
                bm.Handle_MSG_LC_MACRO(new byte[] { 0, 1, step[0], step[1], step[2], step[3], step[4] }, 0, new byte[4]);
            }
            bm.SendMacroToNode();
            // Each payload is macro 1 followed by one step's bytes as read, so ports 5, 13 and 14
            // go out unchanged rather than as flat indexes.
            Assert.Equal("01-00-0A-00-05-01 01-01-0A-00-0D-32 01-02-FF-F0-0E-00", string.Join(" ", sent.Take(3)));
            bm._TimeOut.Stop();     // no read is waiting: its timeout would stop the next test with a message box
            acc.Close();
        }

        [Fact]
        public void AScriptFileRunOnThePortNodeWritesItsMacroAccessoryAndPort()
        {
            // A script names macro 2 and light port 3 and fills the macro with two light steps and
            // a delay. It also configures the port, writes CV 11 and maps aspect 0 of accessory 1
            // to macro 2. The node and the log must show each of these.
            using (var standin = new StandIn("COM83"))
            {
                BiDiBnode bn = StartMonitor("COM83", out MainForm form);
                // GetTempFileName creates an empty file, which the script text overwrites.
                string file = Path.GetTempFileName();
                File.WriteAllText(file, "// macro 2 blinks light port 3; aspect 0 of accessory 1 starts it\n"
                    + "define mac \"blinker\"\ndefine lamp \"lamp3\"\n"
                    + "set macro 2 name=%mac%\nset light 3 name=%lamp%\nselect macro %mac%\n"
                    + "config macro name=%mac% repeat=3 slowdown=2 ;\n"
                    + "add step ptype=light delay=10 name=%lamp% action=on ;\n"
                    + "wait 100\n"
                    + "add step ptype=light delay=10 name=%lamp% action=off ;\n"
                    + "add step ptype=delay number=20 action=fix ;\n"
                    + "config port type=light name=%lamp% level_off=5 level_on=200 dimm_off=1 dimm_on=2 ;\n"
                    + "set cv 11 77\n"
                    + "select accessory 1\nadd aspect 0 macronumber=2 ;\n");
                Assert.Equal(0x14, (byte)Call(form, "RunScript", bn, file));    // waits for the node's MSG_LC_MACRO
                var script = Field<ScriptLanguage>(form, "Script");
                // The run carries on after RunScript returns. It has ended once the script is
                // inactive and MACRO_HANDLE has gone out.
                Assert.True(StandIn.PumpUntil(() => !script.ScriptIsActive && Log(form).Contains("OUT -- : MSG_LC_MACRO_HANDLE")), Log(form));
                // wait 100 adds no step, so the node's list ends with the three added steps in
                // script order.
                Assert.True(StandIn.PumpUntil(() => standin.Ask("macro 2").EndsWith("steps 0a010301 0a010300 fff41400")), standin.Ask("macro 2") + "\n" + Log(form));
                // Parameters 1 and 2 start with 2 and 3, the slowdown and repeat of the config
                // macro line.
                Assert.StartsWith("macro 2: state 0, para {1: [2, 0, 0, 0], 2: [3, 0, 0, 0]", standin.Ask("macro 2"));
                Assert.Equal("cv 1 11 = 77", standin.Ask("cv 1 11"));
                Assert.Contains(" C2 01 03 05 C8 01 02", Log(form));      // MSG_LC_CONFIG of light port 3
                Assert.Contains(" B9 01 FD 02 FF", Log(form));            // MSG_ACCESSORY_PARA: accessory 1 maps aspect 0 to macro 2
                form.Close();
                File.Delete(file);
            }
        }

        /// <summary>
        /// An unconnected node at address 1 gets features 50, 52, 53 and 62 at 8, and 59 at 0, with
        /// room for 8 macros. Text messages go to log, and outgoing messages, as strings, go to
        /// sent.
        /// </summary>
        static ScriptLanguage Script(List<string> log, List<string> sent)
        {
            var node = new BiDiBnode { HexUID = "05000D79000002", adr1 = 1 };
            foreach (byte id in new byte[] { 50, 52, 53, 59, 62 })
                node.Fet.Add(new NodeFeature { FetID = id, value = (byte)(id == 59 ? 0 : 8) });     // no backlight ports
            var s = new ScriptLanguage { ScriptNode = node, _HexUID = node.HexUID, _NodeFeatureList = node.Fet, MaxMacros = 8 };
            s.TxtMessage += (o, e) => log.Add(e._newmessage);
            s.NewMessage += (o, e) => sent.Add(e._newmessagestring);
            return s;
        }

        [Fact]
        public void TheSyntaxCheckReportsTheLineOfABadStepAndSendsNothing()
        {
            var log = new List<string>();
            var sent = new List<string>();
            byte rc;
            using (AnswerDialog(null))
                rc = Script(log, sent).ScriptParserStart("select macro 1\nadd step ptype=light delay=10 number=2 action=on ;\nadd step ptype=light delay=10 number=2 action=glow ;\n", true);
            Assert.Equal(0xBB, rc);
            Assert.Contains(log, l => l.Contains("Action in 'add step' is not valid. Line 3"));
            Assert.Empty(sent);
        }

        [Fact]
        public void AStepOnAPortTypeTheNodeDoesNotHaveStopsTheRunBeforeItIsSent()
        {
            var log = new List<string>();
            var sent = new List<string>();
            byte rc;
            using (AnswerDialog(null))
                rc = Script(log, sent).ScriptParserStart("select macro 1\nadd step ptype=backlight delay=10 number=0 action=start target=50 ;\n", false);
            Assert.Equal(0xA8, rc);
            Assert.Contains(log, l => l.Contains("is not valid on this node") && l.Contains("Line 2"));
            Assert.Empty(sent);
        }

        [Fact]
        public void AccessoryOkayStepsAreSentWithTheirPortAndAFifthPortParameterIsRefused()
        {
            var log = new List<string>();
            var sent = new List<string>();
            var steps = new List<string>();
            using (AnswerDialog(null))
            {
                // Each accessoryokay step runs in a ScriptLanguage of its own and must return
                // 0x14.
                foreach (string step in new[] { "action=no_feedback", "number=3 action=query1" })
                {
                    ScriptLanguage s = Script(log, sent);
                    // Added after Script's own handler, so each message lands in both sent and
                    // steps.
                    s.NewMessage += (o, e) => steps.Add(BitConverter.ToString(e._newmessageparam));
                    Assert.Equal(0x14, s.ScriptParserStart("select macro 1\nadd step ptype=accessoryokay " + step + " ;\n", false));
                    // No node answers here, so the wait timer is stopped before it can fire later.
                    s._Wait_MSG_LC_MACRO_Timer.Stop();
                }
                // Five port parameters, the fifth being servo_low, return 0xD4. This run gets its
                // own sent list, so sent keeps only the two steps' messages.
                Assert.Equal(0xD4, Script(log, new List<string>()).ScriptParserStart("config port type=light number=3 level_off=5 level_on=200 dimm_off=1 dimm_on=2 servo_low=3 ;\n", false));
            }
            // The query1 step carries its number 3 in the fifth byte, while no_feedback has 00
            // there.
            Assert.Equal(new[] { "01-00-FF-F1-00-00", "01-00-FF-F3-03-00" }, steps);
            Assert.Equal(2, sent.Count);
        }

        [Fact]
        public void AspectsAreAddedUpToTheMacroMapOfTheNode()
        {
            var log = new List<string>();
            var sent = new List<string>();
            var maps = new List<string>();
            ScriptLanguage s = Script(log, sent);
            s.MaxAccessories = 2;
            s._NodeFeatureList.Add(new NodeFeature { FetID = 42, value = 2 });     // two aspects of an accessory map to macros
            s.NewMessage += (o, e) => maps.Add(BitConverter.ToString(e._newmessageparam));
            byte rc;
            using (AnswerDialog(null))
            {
                rc = s.ScriptParserStart("select accessory 1\nadd aspect 0 macronumber=1 ;\nadd aspect 1 macronumber=2 ;\nadd aspect 2 macronumber=3 ;\nadd aspect 0 macronumber=4 ;\n", false);
                // The node's answer is handed in while WaitFor_MSG_ACCESSORY_PARA is set, at most
                // three times, so the loop always ends.
                for (int i = 0; i < 3 && s.WaitFor_MSG_ACCESSORY_PARA; i++)
                    s.ForwardMessageToPlugIn(new byte[] { 1, 0xFD, 0 }, 185, 0);
            }
            // Stopped so a pending wait can't fire after the test.
            s._Wait_MSG_ACCESSORY_PARA_Timer.Stop();
            Assert.Equal(0x13, rc);
            // The map grows with each accepted aspect: macro 01 after aspect 0, then 01 and 02
            // after aspect 1.
            Assert.Equal(new[] { "01-FD-01-FF", "01-FD-01-02-FF" }, maps);
            Assert.Contains(log, l => l.Contains("Aspect is not the next free one. Line 4"));
        }
    }
}
