/*
 * Opens the stepper plug-in's StepControlForm from the monitor's node tree for the node at address
 * 2, and drives its stop list the way mouse clicks and cell edits would. Open shows the MainForm,
 * waits until that node's read is done, selects it, clicks the context menu entry, and waits until
 * the form is idle with stops loaded. Each test then clicks cells through ObjectListView's
 * non-public methods and reads back the settings handler's TargetList and turntable config.
 * StandIn answers 'occ' and 'cv' commands on its standard output, which some tests read line by
 * line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBMonitor;
using BrightIdeasSoftware;
using StepControlPlugIn;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The stepper plug-in (007) opened from the monitor's node tree for the stand-in's turntable
    /// node (stops at 0, 400, 800, 1600, 2000, 2400 of 3200 steps; stop 3 reversed).
    /// </summary>
    public class StepControlTests
    {
        /// <summary>
        /// Covers both public and non-public instance members, so the same flags serve the private
        /// fields and the list view's methods.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        static StepControlForm Open(string port, out MainForm main)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            main = new MainForm();
            main.Show();
            Type gd = typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData");
            var nodes = (IList)gd.GetField("NodeList").GetValue(null);
            BiDiBnode bn = null;
            // The lambda assigns bn while it checks, so the found node is at hand after the wait;
            // the node must also have finished its node read.
            Assert.True(StandIn.PumpUntil(() => (bn = nodes.Cast<BiDiBnode>().FirstOrDefault(n => n.adr1 == 2 && n.ReadNodeListDone)) != null));
            gd.GetField("SelectedNode").SetValue(null, bn);
            // the node tree's context menu, as a right click on the node opens it
            var menu = Field<ContextMenuStrip>(main, "contextMenuTree");
            // The menu is shown first because a ToolStripItem reports Visible as false while its
            // strip is hidden.
            menu.Show(main, 10, 10);
            var item = Field<ToolStripMenuItem>(main, "stepControlToolStripMenuItem");
            Assert.True(item.Visible);
            item.PerformClick();
            menu.Close();
            StepControlForm form = bn.StepControlForm;
            // Waits until WaitAction is 0 and the stop list has rows; on timeout the log is shown.
            Assert.True(StandIn.PumpUntil(() => Field<byte>(form, "WaitAction") == 0 && Rows(form).Count > 0), Log(main));
            return form;
        }

        static string Log(MainForm main)
        {
            return Field<RichTextBox>(main, "rtbLog").Text;
        }

        static List<t_TargetList_Item> Rows(StepControlForm form)
        {
            return Field<StepControlSettings>(form, "scSettingsHandler").TargetList;
        }

        static t_turntable_config Config(StepControlForm form)
        {
            return Field<StepControlSettings>(form, "scSettingsHandler").Turntable.turntable_config;
        }

        /// <summary>
        /// A left click in a cell of the stop list (columns #, GO, Pos., Pol.).
        /// </summary>
        static void Click(StepControlForm form, int row, int col)
        {
            var olv = Field<ObjectListView>(form, "OLV_Stups");
            // The click lands two pixels inside the top-left corner of the cell found through
            // GetCellBounds, and DoEvents then runs whatever the click queued.
            var r = (Rectangle)typeof(ObjectListView).GetMethod("GetCellBounds", Any).Invoke(olv, new object[] { olv.Items[row], col });
            typeof(ObjectListView).GetMethod("OnMouseClick", Any).Invoke(olv, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// Types a position into the position cell of a row and ends the edit.
        /// </summary>
        static void EditPosition(StepControlForm form, int row, string text)
        {
            var olv = Field<ObjectListView>(form, "OLV_Stups");
            Click(form, row, 2);
            // A click on column 2 opens an editor TextBox among the list view's controls; its text
            // is set, and FinishCellEdit ends the edit.
            Assert.True(StandIn.PumpUntil(() => olv.Controls.OfType<TextBox>().Any()));
            olv.Controls.OfType<TextBox>().First().Text = text;
            typeof(ObjectListView).GetMethod("FinishCellEdit", Any).Invoke(olv, new object[] { false });
        }

        [Fact]
        public void TheStopsAreReadGoTurnsTheBridgeToTheStopAndOccupancyShows()
        {
            using (var standin = new StandIn("COM131"))
            {
                MainForm main;
                StepControlForm form = Open("COM131", out main);
                // Positions are held as strings, so they are parsed before comparing.
                Assert.Equal(new uint[] { 0, 400, 800, 1600, 2000, 2400 }, Rows(form).Select(r => uint.Parse(r.Position)));
                Assert.Equal(new[] { false, false, false, true, false, false }, Rows(form).Select(r => r.polarity));
                Assert.Equal(3200, Config(form).ConfigList[3].Value);
                // GO is not allowed on the stop the bridge stands at, which is stop 0 at the
                // start.
                Assert.False(Rows(form)[0].GotoAspectAllow);

                Click(form, 4, 1);
                // GO on row 4 has finished once ConfigList[0] reads 4.
                Assert.True(StandIn.PumpUntil(() => Config(form).ConfigList[0].Value == 4), Log(main));
                // Now only row 4, the current stop, refuses GO.
                Assert.Equal(new[] { true, true, true, true, false, true }, Rows(form).Select(r => r.GotoAspectAllow));
                Assert.Equal(225, Config(form).BridgeAngle_current);       // 2000 of 3200 steps
                Assert.Equal("4", Field<Label>(form, "LBL_ActualAspect").Text);

                standin.Command("occ 0 1234");
                // The line answering the command is read only after the label changes; 'occ 0
                // 1234' marks section 0 as taken by 1234, which appears in the first occupancy
                // label.
                Assert.True(StandIn.PumpUntil(() => Field<Label>(form, "label_Occupancy_1_adr").Text == "(1234), "), Log(main));
                Assert.Equal("OK section 0 occupied by 1234", standin.Proc.StandardOutput.ReadLine());
                form.Close();
                main.Close();
            }
        }

        [Fact]
        public void APositionBeyondTheStepsOfATurnIsRefused()
        {
            using (var standin = new StandIn("COM132"))
            {
                MainForm main;
                StepControlForm form = Open("COM132", out main);
                // 3201 is more than the 3200 steps of a turn, so row 1 keeps 400 in both the item
                // and its text.
                EditPosition(form, 1, "3201");
                Assert.Equal(400u, Rows(form)[1].turntable_target_item.position);
                Assert.Equal(400u, uint.Parse(Rows(form)[1].Position));
                EditPosition(form, 1, "3200");
                // 3200 is accepted and the rows are sorted again: 400 is replaced, 800 moves up to
                // row 1, and 3200 ends the list.
                Assert.Equal(new uint[] { 0, 800, 1600, 2000, 2400, 3200 }, Rows(form).Select(r => r.turntable_target_item.position));
                form.Close();
                main.Close();
            }
        }

        [Fact]
        public void PolToggledIsWrittenToTheNode()
        {
            using (var standin = new StandIn("COM133"))
            {
                MainForm main;
                StepControlForm form = Open("COM133", out main);
                Click(form, 0, 3);
                // Pol toggles: row 0 goes from false to true, and row 3, the reversed stop, goes
                // from true to false.
                Click(form, 3, 3);
                Assert.Equal(new[] { true, false, false, false, false, false }, Rows(form).Select(r => r.polarity));
                Assert.Equal(1, Rows(form)[0].turntable_target_item.polarity);
                Assert.Equal(0, Rows(form)[3].turntable_target_item.polarity);
                // Saving writes the stops to the node, and the test waits until WaitAction is back
                // at 0.
                Field<ToolStripButton>(form, "TSB_SaveToNode").PerformClick();
                Assert.True(StandIn.PumpUntil(() => Field<byte>(form, "WaitAction") == 0), Log(main));
                standin.Command("cv 2 100");
                // Each 'cv' command answers with one line; after the save, CVs 100 and 115 of node
                // 2 are expected to read 1 and 0.
                Assert.Equal("cv 2 100 = 1", standin.Proc.StandardOutput.ReadLine());
                standin.Command("cv 2 115");
                Assert.Equal("cv 2 115 = 0", standin.Proc.StandardOutput.ReadLine());
                form.Close();
                main.Close();
            }
        }

        [Fact]
        public void TheBridgeIsHitOnItsBarAndTurnsClockwiseAboutTheCentre()
        {
            var bridge = new MyRoundTableBridge(Pens.Black, new Point(100, 100), 80);
            // The bar starts along the x axis from the centre (100, 100), so (150, 100) is on it
            // and (100, 150) is not.
            Assert.True(bridge.Hit(new Point(150, 100)));
            Assert.False(bridge.Hit(new Point(100, 150)));
            // With y growing downwards, turning 90 degrees about the centre moves the bar from
            // (150, 100) to (100, 150), which is a clockwise turn on screen.
            bridge.Rotate(90, 100, 100);
            Assert.True(bridge.Hit(new Point(100, 150)));
            Assert.False(bridge.Hit(new Point(150, 100)));
        }

        [Fact]
        public void StopsAreAddedUpToTheSlotsOfTheNode()
        {
            using (var standin = new StandIn("COM99"))
            {
                MainForm main;
                StepControlForm form = Open("COM99", out main);
                int slots = Field<StepControlSettings>(form, "scSettingsHandler").Turntable.turntable_target.TargetsList.Count;
                var add = typeof(StepControlForm).GetMethod("New_Click", Any);
                // n runs from the number of free slots down to 0, which is one click more than
                // there are free slots; with 8 slots and 6 rows that makes three clicks, and the
                // count must still end at 8.
                for (int n = slots - Rows(form).Count; n >= 0; n--)
                    add.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(slots, Rows(form).Count);
                form.Close();
                main.Close();
            }
        }
    }
}
