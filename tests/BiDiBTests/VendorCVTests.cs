/*
 * Drives the monitor's FormVendorCV, which lists a node's vendor CVs from an XML definition and
 * edits them. One test reads and writes the port node's CVs through a running MainForm and
 * StandIn. The others build the form for a bare BiDiBnode object, with BaseAndCVXmlDir set to the
 * test's data folder, and check the range checks, the Long editor and the round trip through a CV
 * file. Rows are clicked by building a CellClickEventArgs and calling the form's click handler.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBMonitor;
using BrightIdeasSoftware;
using Xunit;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor's FormVendorCV (001) on the port node's CV definition BiDiBCV-13-121.xml.
    /// </summary>
    public class VendorCVTests
    {
        /// <summary>
        /// Includes static members, so Field can also read static fields.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        static Type Monitor(string cls)
        {
            return typeof(MainForm).Assembly.GetType("BiDiBMonitor." + cls);
        }

        static object Call(object o, string method, params object[] args)
        {
            // A name with several overloads makes GetMethod throw AmbiguousMatchException.
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        static CVTreeNode CV(FormVendorCV f, string cv)
        {
            // List.Find gives null when no CV has that number.
            return Field<t_CV_XMLFile_Handler>(f, "CVXHandler").CVList.Find(c => c.CV == cv);
        }

        // a click on the CV's row in the tree, which opens its editor
        static void Click(FormVendorCV f, string cv)
        {
            TreeListView tlv = Field<TreeListView>(f, "TLVVendorCV");
            // The event arguments are built through Activator with non-public binding allowed, and
            // the handler is then called directly rather than through the event.
            object args = Activator.CreateInstance(typeof(CellClickEventArgs), Any, null, new object[] { tlv, CV(f, cv), null }, null);
            Call(f, "TLVVendorCV_CellClick", tlv, args);
        }

        static FormVendorCV PortNodeForm()
        {
            // Only the XML folder and the node's CV file name and UID are given, with no port.
            Monitor("GlobalConfig").GetProperty("BaseAndCVXmlDir").SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/BiDiBNode/VendorData/"));
            var f = new FormVendorCV(new BiDiBnode { CVXmlFile = "BiDiBCV-13-121.xml", HexUID = "05000D79000002" });
            f.Show();
            return f;
        }

        [Fact]
        public void AWrittenVendorCVReadsBackChanged()
        {
            using (var standin = new StandIn("COM81"))
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                    + "<Parameter Name=\"Comport\" Value=\"COM81\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                    + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
                var form = new MainForm();
                form.Show();
                IList nodes = (IList)Monitor("GlobalData").GetField("NodeList").GetValue(null);
                // The node is found by name, and only after its node read is done.
                Func<BiDiBnode> port = () => nodes.Cast<BiDiBnode>().FirstOrDefault(n => n.PName == "LightPortNode" && n.ReadNodeListDone);
                Assert.True(StandIn.PumpUntil(() => port() != null));
                BiDiBnode bn = port();
                Monitor("GlobalData").GetField("SelectedNode").SetValue(null, bn);
                // Opens the window from the monitor menu and presses Read all; the node holds its
                // window in CVVendorForm.
                Func<FormVendorCV> open = () =>
                {
                    Field<ToolStripMenuItem>(form, "vendorCVsToolStripMenuItem").PerformClick();
                    Field<ToolStripButton>(bn.CVVendorForm, "TSBReadAllCV").PerformClick();
                    return bn.CVVendorForm;
                };
                FormVendorCV f = open();
                // Reading is over when CV 13 shows 20 and the node is neither waiting nor in
                // vendor mode.
                Assert.True(StandIn.PumpUntil(() => CV(f, "13").Value == "20" && !bn.WaitForMSGVendor && !bn.VendorMode));
                Assert.Equal(new[] { "13", "121", "1", "0", "50", "100", "20" }, Field<t_CV_XMLFile_Handler>(f, "CVXHandler").CVList.Select(c => c.Value));
                Click(f, "12");                                           // the Int editor of CVs 12 (low) and 13 (high)
                // 1000 is 3 × 256 + 232, so the write puts 232 in CV 12 and 3 in CV 13.
                Field<TextBox>(f, "TB_CVIntegerValue").Text = "1000";
                Field<ToolStripButton>(f, "TSBWriteAllCV").PerformClick();
                Assert.True(StandIn.PumpUntil(() => CV(f, "12").Value == "232" && !bn.WaitForMSGVendor && !bn.VendorMode));
                f.Close();
                f = open();                                               // a new window knows no values yet
                Assert.True(StandIn.PumpUntil(() => CV(f, "13").Value == "3" && !bn.WaitForMSGVendor));
                Assert.Equal("232", CV(f, "12").Value);
                // CV 11 was not edited and still reads 50.
                Assert.Equal("50", CV(f, "11").Value);
                form.Close();
            }
        }

        [Fact]
        public void TheByteEditorRefusesAValueOutsideTheCVsRange()
        {
            FormVendorCV f = PortNodeForm();
            int boxes = 0;
            var closer = new Timer { Interval = 50 };
            // Every 50 ms any open message box is counted and closed, so a box shown modally
            // returns, and the count is already raised by the time the Text setter comes back.
            closer.Tick += delegate
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.GetType().Name.Contains("MessageBox")).ToList())
                {
                    boxes++;
                    m.Close();
                }
            };
            closer.Start();
            Click(f, "11");                                               // Byte, Min 1, Max 200
            TextBox tb = Field<TextBox>(f, "TB_CVByteValue");
            // 201 is above the Max of 200, so one box appears and NewValue stays at 1.
            tb.Text = "201";
            Assert.Equal(1, boxes);
            Assert.Equal("1", CV(f, "11").NewValue);
            // 200 is the Max itself and is taken without a box.
            tb.Text = "200";
            Assert.Equal(1, boxes);
            Assert.Equal("200", CV(f, "11").NewValue);
            closer.Dispose();
            f.Close();
        }

        [Fact]
        public void ALongCVWithoutMaxOpensItsEditor()
        {
            Monitor("GlobalConfig").GetProperty("BaseAndCVXmlDir").SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/BiDiBNode/VendorData/"));
            var f = new FormVendorCV(new BiDiBnode { CVXmlFile = "BiDiBCV-13-122.xml", HexUID = "05000D7A000001" });
            f.Show();
            int boxes = 0;
            var closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.GetType().Name.Contains("MessageBox")).ToList())
                {
                    boxes++;
                    m.Close();
                }
            };
            closer.Start();
            // Value is set before the click so the editor has a number to show.
            CV(f, "84").Value = "100";                                   // Long, no Max
            Click(f, "84");
            closer.Dispose();
            // No box appeared, so the missing Max raised no range error.
            Assert.Equal(0, boxes);
            Assert.Equal("100", Field<TextBox>(f, "TB_CVLongValue").Text);
            f.Close();
        }

        [Fact]
        public void SavedValuesComeBackAsNewValuesFromTheCVFile()
        {
            string file = Path.GetTempFileName();
            FormVendorCV f = PortNodeForm();
            CV(f, "11").Value = "77";
            CV(f, "12").Value = "5";
            Call(f, "SaveCVFile", file);
            f.Close();
            f = PortNodeForm();
            Call(f, "LoadCVFile", file);
            // The loaded values become NewValue, while Value is left at 1.
            Assert.Equal(new[] { "77", "5" }, new[] { CV(f, "11").NewValue, CV(f, "12").NewValue });
            Assert.Equal("1", CV(f, "11").Value);                        // still to be written
            f.Close();
            File.Delete(file);
        }
    }
}
