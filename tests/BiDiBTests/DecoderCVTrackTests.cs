/*
 * Opens the decoder CV plug-in either from the monitor against a StandIn or on its own with a
 * fresh BiDiBMsgHandler, and checks how it reads and writes CVs on the main and the programming
 * track. Reads and writes go through the plug-in's private menu handlers, with the target tree
 * node first set into _TNModel. Answers come back from the StandIn or are handed in through
 * ForwardMessageToPlugIn. NewForm records each outgoing message as a short word, so the tests
 * compare the order of POM reads, PROG messages and checks for missing answers. WaitAction back at
 * 0 is taken as the end of a list action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using DecoderCVHandler;
using Xunit;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;

namespace BiDiBTests
{
    /// <summary>
    /// The decoder CV plug-in (006) on the bus: opened by the monitor next to the stand-in, and its
    /// rules for answers that come late, twice or never.
    /// </summary>
    public class DecoderCVTrackTests
    {
        static T Field<T>(object o, string name)
        {
            // Only instance fields are searched, public or not. A static or misspelt field gives
            // null here, and the GetValue call then throws.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string name)
        {
            // Invokes a private instance handler with a null sender and empty EventArgs, the two
            // arguments a click handler takes.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        static CVTreeNode Find(List<CVTreeNode> nodes, string description)
        {
            foreach (CVTreeNode n in nodes)
            {
                // Depth-first search in list order: a node is tested before its children, and the
                // first node with exactly that description wins. The result is null when nothing
                // matches.
                CVTreeNode hit = n.Description == description ? n : Find(n.Children, description);
                if (hit != null)
                    return hit;
            }
            return null;
        }

        static string Values(List<CVTreeNode> nodes)
        {
            // Joins CV=value pairs in child order, which is the form that expectations such as
            // "1=3 3=5" are written in.
            return string.Join(" ", nodes.Select(n => n.CV + "=" + n.Value));
        }

        /// <summary>
        /// The right-click menu's "Read CVs" on a group of the tree, then the values of its CVs.
        /// </summary>
        static string ReadGroup(DecoderCVHandlerForm dcv, CVTreeNode group)
        {
            // Every value is set to "-" first, so the wait only passes once each child has a new,
            // answered value.
            group.Children.ForEach(n => n.Value = "-");
            dcv.GetType().GetField("_TNModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dcv, group);
            Call(dcv, "readCVsToolStripMenuItem_Click");
            // The wait's result is not asserted; on a timeout, the returned values show which CVs
            // stayed at "-".
            StandIn.PumpUntil(() => group.Children.TrueForAll(n => n.answered && n.Value != "-") && Field<int>(dcv, "WaitAction") == 0);
            return Values(group.Children);
        }

        /// <summary>
        /// The right-click menu's "Write CV" with a value from the editors; true once it reads back.
        /// </summary>
        static bool WriteCV(DecoderCVHandlerForm dcv, CVTreeNode cv, string value)
        {
            cv.NewValue = value;
            dcv.GetType().GetField("_TNModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dcv, cv);
            Call(dcv, "writeCVToolStripMenuItem_Click");
            // Value is compared as text, so the written string must come back exactly as given.
            return StandIn.PumpUntil(() => cv.Value == value);
        }

        [Fact]
        public void TheMonitorsPlugInReadsAndWritesCVsOnTheMainAndTheProgrammingTrack()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Removes the saved plug-in settings and interface data, so the run starts from
            // defaults and the file checked below is written by this run.
            File.Delete(Path.Combine(bin, "UserConfig/decoder_cv_pom.bidibc"));
            File.Delete(Path.Combine(bin, "UserData/Interfaces.bidib"));
            Directory.CreateDirectory(Path.Combine(bin, "UserConfig"));
            File.WriteAllText(Path.Combine(bin, "UserConfig/GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"COM111\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            using (var standin = new StandIn("COM111"))
            {
                var form = new MainForm();
                form.Show();
                var nodes = (IList)typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalData").GetField("SimpleNodeList").GetValue(null);
                // The plug-in is only opened once the monitor's node list holds three entries.
                Assert.True(StandIn.PumpUntil(() => nodes.Count == 3));
                Call(form, "decoderCVToolStripMenuItem_Click");
                var dcv = Field<DecoderCVHandlerForm>(form, "DecoderCVForm");
                var log = Field<RichTextBox>(form, "rtbLog");
                // the state query of StartAddOn reaches the bus; the booster state comes from the monitor
                Assert.True(StandIn.PumpUntil(() => log.Text.Contains("IN --- : MSG_CS_STATE")), log.Text);
                // The booster-on message is handed to the plug-in directly, and its BoosterStatus
                // must then become 0x80.
                dcv.OnRemoteNewMessage(new byte[4], 0x31, "MSG_BOOST_ON", new byte[] { 1 });
                Assert.True(StandIn.PumpUntil(() => dcv.BoosterStatus == 0x80), log.Text);

                Field<TextBox>(dcv, "TB_POMAdress").Text = "3";
                var cvx = Field<t_CV_XMLFile_Handler>(dcv, "CVXHandler");
                CVTreeNode basic = Find(cvx.TreeData, "Basic settings");
                // These are the main-track values. After the switch to the programming track, the
                // same group reads other values for CVs 3, 4 and 7, which shows the track really
                // changed.
                Assert.Equal("1=3 3=5 4=5 7=42 8=13", ReadGroup(dcv, basic));
                Assert.True(WriteCV(dcv, basic.Children[1], "9"), Values(basic.Children));

                // Index 1 selects the programming track. Saving the track settings must then write
                // the expected hex text into Interfaces.bidib.
                Field<ToolStripComboBox>(dcv, "TSCB_DigitalSystem").SelectedIndex = 1;
                Call(dcv, "TSB_ChangeDigitalSystem_Click");
                Call(dcv, "BUT_SaveBiDiBTrack_Settings_Click");
                Assert.Contains("9A000D78000001", File.ReadAllText(Path.Combine(bin, "UserData/Interfaces.bidib")));
                Assert.Equal("1=3 3=8 4=6 7=31 8=13", ReadGroup(dcv, basic));
                Assert.True(WriteCV(dcv, basic.Children[2], "7"), Values(basic.Children));
                Assert.Equal("1=3 3=8 4=7 7=31 8=13", ReadGroup(dcv, basic));
                // At least one MSG_CS_PROG must have gone out during the programming-track reads
                // and writes.
                Assert.Contains("OUT -- : MSG_CS_PROG ", log.Text);
                Close(dcv);
                form.Close();
            }
        }

        /// <summary>
        /// A plug-in with the stand-in's decoder address, on the bus of nobody: what it sends is
        /// kept in order ("POM cv" for a CV read on the main track, "PROG" on the programming track,
        /// "CHECK" when it looks for missing answers).
        /// </summary>
        static DecoderCVHandlerForm NewForm(List<string> sent)
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig/decoder_cv_pom.bidibc"));
            // Each form gets its own new temporary folder and an empty node list, so no files from
            // another test are read.
            var form = new DecoderCVHandlerForm(Path.Combine(Path.GetTempPath(), "dcv" + Guid.NewGuid().ToString("N")) + "/", new List<BiDiBSimpleNode>());
            var mh = new BiDiBMsgHandler();
            mh.Init();
            form.BiDiBmh = mh;
            // A MSG_CS_POM is recorded with its CV number taken from parameter bytes 6 and 7 plus
            // 1. For example, bytes 131 and 3 give 131 + 3 × 256 + 1 = 900. A MSG_CS_PROG is
            // recorded as "PROG" and any other message as "-", which the tests filter out.
            form.NewMessage += (s, e) => sent.Add(e._newmessagestring == "MSG_CS_POM" ? "POM " + (e._newmessageparam[6] + 256 * e._newmessageparam[7] + 1) : e._newmessagestring == "MSG_CS_PROG" ? "PROG" : "-");
            // Every message of a list is counted as a POM entry in the same way.
            form.NewMessageList += (s, e) => sent.AddRange(e.MessageList.Select(m => "POM " + (m.Param[6] + 256 * m.Param[7] + 1)));
            // Only a text message containing "Check for missing answers" is recorded, as "CHECK".
            form.TxtMessage += (s, e) => { if (e._newmessage.Contains("Check for missing answers")) sent.Add("CHECK"); };
            form.StartAddOn();
            // The POM address is set after StartAddOn.
            Field<TextBox>(form, "TB_POMAdress").Text = "3";
            return form;
        }

        /// <summary>
        /// The plug-in keeps its digital system for the next start: it goes back to the main track.
        /// </summary>
        static void Close(DecoderCVHandlerForm form)
        {
            // Index 0 selects the main track.
            Field<ToolStripComboBox>(form, "TSCB_DigitalSystem").SelectedIndex = 0;
            form.Close();
        }

        static void ReadDirect(DecoderCVHandlerForm form, int cv)
        {
            Field<TextBox>(form, "TB_CVNumber").Text = cv.ToString();
            Call(form, "button_CVReadDirect_Click");
        }

        [Fact]
        public void ACVAtOrAboveTheSusiStartIsReadTwiceBeforeMissingAnswersAreLookedFor()
        {
            var sent = new List<string>();
            var form = NewForm(sent);
            ReadDirect(form, 900);
            // CV 900 must be asked for twice before any answer arrives.
            Assert.True(StandIn.PumpUntil(() => sent.Count(s => s == "POM 900") == 2, 3000), string.Join(",", sent));
            // MSG_BM_CV of address 3 for CV 900
            form.ForwardMessageToPlugIn(new byte[] { 3, 0, 131, 3, 77 }, 0xA5, 0);
            // The condition never holds, so this call just waits out its whole limit.
            StandIn.PumpUntil(() => false, 500);
            // After the answer, exactly one check follows and no further read.
            Assert.Equal(new[] { "POM 900", "POM 900", "CHECK" }, sent.Where(s => s != "-"));
            Assert.Equal("77", Field<TextBox>(form, "TB_CVValue").Text);
            Close(form);
        }

        [Fact]
        public void ACVThatNeverAnswersIsAskedForAgainAndReported()
        {
            var sent = new List<string>();
            var form = NewForm(sent);
            bool reported = false;
            // the report is a message box: closed once it is there
            var closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    reported = true;
                    f.Close();
                }
            };
            closer.Start();
            ReadDirect(form, 50);
            Assert.True(StandIn.PumpUntil(() => reported, 8000), string.Join(",", sent));
            closer.Stop();
            // With no answer at all, the read and the check must alternate exactly six times
            // before the report appears.
            Assert.Equal(Enumerable.Repeat(new[] { "POM 50", "CHECK" }, 6).SelectMany(x => x), sent.Where(s => s != "-"));
            string report = Field<RichTextBox>(form, "RTB_CVMessages").Text;
            Assert.Contains("Only 0 of 1 CVs were answered", report);
            Assert.Contains("CV 50", report);

            // a write that the decoder answers raises no report of the read before it
            reported = false;
            closer.Start();
            CVTreeNode cv3 = Find(Field<t_CV_XMLFile_Handler>(form, "CVXHandler").TreeData, "Basic settings").Children[1];
            cv3.NewValue = "9";
            form.GetType().GetField("_TNModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, cv3);
            Call(form, "writeCVToolStripMenuItem_Click");
            for (int i = 0; i < 2; i++)     // MSG_BM_CV: CV 3 = 9, to the write and to its read-back
                form.ForwardMessageToPlugIn(new byte[] { 3, 0, 2, 0, 9 }, 0xA5, 0);
            Assert.True(StandIn.PumpUntil(() => cv3.Value == "9", 3000));
            // The condition should stay false, so this waits out the full 3000 and reported must
            // still be false afterwards.
            StandIn.PumpUntil(() => reported, 3000);
            closer.Stop();
            Assert.False(reported, Field<RichTextBox>(form, "RTB_CVMessages").Text);
            Close(form);
        }

        [Fact]
        public void OnTheProgrammingTrackOnlyTheAnswerOkayCarriesTheValue()
        {
            var sent = new List<string>();
            var form = NewForm(sent);
            Field<ToolStripComboBox>(form, "TSCB_DigitalSystem").SelectedIndex = 1;
            ReadDirect(form, 3);
            Assert.Equal("PROG", sent.Last());
            var timeout = Field<Timer>(form, "_TimeOut");
            var value = Field<TextBox>(form, "TB_CVValue");
            // MSG_CS_PROG_STATE: state, time, CV low, CV high, data
            foreach (byte state in new byte[] { 0x01, 0xC2 })       // START, NO_ANSWER: the timeout goes on
            {
                // CV low 2 and high 0 give 2 + 0 × 256 + 1 = 3, the CV that was read.
                form.ForwardMessageToPlugIn(new byte[] { state, 2, 2, 0, 0 }, 0xEF, 0);
                Assert.True(timeout.Enabled && value.Text == "", state.ToString());
            }
            // Only OKAY stops the timeout, and its data byte 17 becomes the shown value.
            form.ForwardMessageToPlugIn(new byte[] { 0x80, 0, 2, 0, 17 }, 0xEF, 0);  // OKAY
            Assert.False(timeout.Enabled);
            Assert.Equal("17", value.Text);
            Close(form);
        }

        [Fact]
        public void AListWriteOnTheProgrammingTrackGoesOnWithTheNextCVAfterATimeout()
        {
            var sent = new List<string>();
            var form = NewForm(sent);
            Field<ToolStripComboBox>(form, "TSCB_DigitalSystem").SelectedIndex = 1;
            // With a 200 ms timeout and no answer ever given, the list write must move on to CV 4
            // by itself.
            Field<Timer>(form, "_TimeOut").Interval = 200;
            CVTreeNode basic = Find(Field<t_CV_XMLFile_Handler>(form, "CVXHandler").TreeData, "Basic settings");
            basic.Children[1].NewValue = "9";       // CV 3
            basic.Children[2].NewValue = "7";       // CV 4
            form.GetType().GetField("_TNModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, basic);
            Call(form, "writeCVsToolStripMenuItem_Click");
            // The wait's result is not asserted; the count of PROG messages tells whether both CVs
            // were tried.
            StandIn.PumpUntil(() => Field<int>(form, "WaitAction") == 0, 3000);
            // Two PROG messages, one for each CV that has a NewValue.
            Assert.Equal(2, sent.Count(s => s == "PROG"));
            Close(form);
        }

        [Fact]
        public void AListWriteSkipsAReadOnlyCVWithAnImportedValueAndEnds()
        {
            var sent = new List<string>();
            var form = NewForm(sent);
            CVTreeNode basic = Find(Field<t_CV_XMLFile_Handler>(form, "CVXHandler").TreeData, "Basic settings");
            basic.Children[1].NewValue = "9";       // CV 3
            basic.Children[3].NewValue = "31";      // CV 7, read only, as an import sets it
            form.GetType().GetField("_TNModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, basic);
            // The handler runs on a background thread, so a handler that never returns fails the
            // Join instead of holding up the test process.
            var t = new System.Threading.Thread(() => Call(form, "writeCVsToolStripMenuItem_Click")) { IsBackground = true };
            t.Start();
            Assert.True(t.Join(3000));
            // Only CV 3 is sent, and both recorded messages are for it; the read-only CV 7 is
            // skipped.
            Assert.Equal(new[] { "POM 3", "POM 3" }, sent.Where(s => s != "-"));
            Assert.Equal(0, Field<int>(form, "WaitAction"));
            Close(form);
        }
    }
}
