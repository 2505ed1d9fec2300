/*
 * Tests the decoder CV plug-in form end to end. Each test builds a form on a new temporary user
 * data folder, reaches its private fields and handlers by reflection, and hands it CV answers
 * shaped as the monitor forwards them. The tree and the CV list come from the form's CV XML
 * handler, so answers, saves, exports and imports are checked through that handler's nodes and
 * through the files written into the folder. The last two tests build the handler alone on small
 * definition files to check where CVs land and how they are numbered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BiDiBLib;
using DecoderCVHandler;
using Xunit;
using CVTreeNode = BiDiBLib.t_CV_XMLFile_Handler.CVTreeNode;

namespace BiDiBTests
{
    /// <summary>
    /// The decoder CV plug-in (006) with the shipped NMRA decoder definition; answers from the bus
    /// are handed to it as the monitor does.
    /// </summary>
    public class DecoderCVTests
    {
        /// <summary>
        /// Reads an instance field of any visibility by name from the runtime type. A misspelled
        /// name makes GetField return null, so the test fails with a NullReferenceException; a
        /// wrong T fails with an InvalidCastException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Finds only non-public instance methods, so a public method name fails the same way. The
        /// args are passed to the method's parameters in order.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        static DecoderCVHandlerForm NewForm(string userDataDir)
        {
            // The UI culture is set before the form is built, so any culture-dependent texts it
            // loads at construction are the en-US ones the assertions compare.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            var form = new DecoderCVHandlerForm(userDataDir, new List<BiDiBSimpleNode>());
            var mh = new BiDiBMsgHandler();
            mh.Init();
            form.BiDiBmh = mh;
            form.StartAddOn();
            return form;
        }

        static string NewUserDataDir()
        {
            // A new GUID folder per call keeps tests from sharing saved devices. The trailing
            // slash lets callers append a file name directly, as in dir + "DccDevices.bidib".
            string dir = Path.Combine(Path.GetTempPath(), "dcv" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        // MSG_BM_CV from the decoder at POM address 3: CV numbers go out 0-based.
        static void AnswerCV(DecoderCVHandlerForm form, int cv, byte value)
        {
            // Example: CV 17 goes out as 16, that is low byte 0x10 and high byte 0x00, followed by
            // the value; CV 105 goes out as 104 = 0x68, 0x00. The leading 3, 0 must match the POM
            // address typed into the form before any answer is sent.
            form.ForwardMessageToPlugIn(new byte[] { 3, 0, (byte)((cv - 1) & 0xFF), (byte)((cv - 1) >> 8), value }, 0xA5, 0);
        }

        static CVTreeNode Find(List<CVTreeNode> nodes, string description)
        {
            // Depth-first search in list order. A node is tested before its children and the first
            // match wins; null means no node in the whole tree has that description.
            foreach (CVTreeNode n in nodes)
            {
                CVTreeNode hit = n.Description == description ? n : Find(n.Children, description);
                if (hit != null)
                    return hit;
            }
            return null;
        }

        [Fact]
        public void TheDecoderDefinitionBuildsTheCVTreeAndAnswersFillItsPairs()
        {
            var form = NewForm(NewUserDataDir());
            var cvx = Field<t_CV_XMLFile_Handler>(form, "CVXHandler");
            // The shipped definition is loaded at start and selected as the decoder. Its first
            // tree node holds these four sections, in this order.
            Assert.Equal("NMRA Standard", Field<ComboBox>(form, "CB_Decoder").Text);
            Assert.Equal(new[] { "Basic settings", "Long address", "Configuration", "User identification" },
                cvx.TreeData[0].Children.ConvertAll(n => n.Description));

            CVTreeNode cv1 = cvx.CVList.Find(n => n.CV == "1");
            Assert.Equal("Byte", cv1.vtype);
            Assert.Equal("1", cv1.Value);          // a positive Min is the start value
            CVTreeNode cv29 = cvx.CVList.Find(n => n.CV == "29");
            Assert.Equal("Bit", cv29.vtype);
            Assert.Equal("Long address (CV 17/18)", cv29.bt.bit5);
            Assert.Equal(32, cv29.bt.value5);
            CVTreeNode cv28 = cvx.CVList.Find(n => n.CV == "28");
            Assert.Equal("Radio", cv28.vtype);
            Assert.Equal("Channels 1 and 2", cv28.bt.bit3);
            Assert.Equal(3, cv28.bt.value3);

            // The first child of the "Long address" section is the composite built from CVs 17 and
            // 18. User ID is a composite too, and the answers to CVs 105 and 106 below make up its
            // value.
            CVTreeNode longAdr = Find(cvx.TreeData, "Long address").Children[0];
            Assert.Equal("adrparent", longAdr.vtype);
            Assert.Equal(new[] { "17", "18" }, longAdr.Children.ConvertAll(n => n.CV));
            CVTreeNode userId = Find(cvx.TreeData, "User ID");
            Assert.Equal("intparent", userId.vtype);

            Field<TextBox>(form, "TB_POMAdress").Text = "3";
            // Both halves of each composite are answered before its value is checked. The high
            // part comes first for the long address (CV 17) but second for the user ID (CV 106).
            AnswerCV(form, 17, 195);
            AnswerCV(form, 18, 232);
            AnswerCV(form, 105, 44);
            AnswerCV(form, 106, 1);
            Assert.Equal("1000", longAdr.Value);   // (195 - 192) * 256 + 232
            Assert.Equal("300", userId.Value);     // 1 * 256 + 44
            // Each child CV of the long address must be flagged as answered once its answer
            // arrived.
            Assert.True(longAdr.Children.TrueForAll(n => n.answered));
            form.Close();
        }

        [Fact]
        public void ASavedUserDeviceIsReadBackByTheNextStart()
        {
            string dir = NewUserDataDir();
            var form = NewForm(dir);
            // The device fields are filled on the controls, then the toolbar's save handler runs
            // as a click would. The form is closed before the file is checked.
            Field<TextBox>(form, "TB_UserDeviceName").Text = "BR 01";
            Field<TextBox>(form, "TB_POMAdress").Text = "1001";
            Field<TextBox>(form, "TB_DID").Text = "97 01020304";
            Field<ComboBox>(form, "CB_SpeedSteps").SelectedItem = "28";
            Field<RadioButton>(form, "RB_Loco").Checked = true;
            Field<TextBox>(form, "TB_LocoManufacturer").Text = "Fleischmann";
            Call(form, "TSB_Save_Click", null, EventArgs.Empty);
            form.Close();

            Assert.Contains("BR 01", File.ReadAllText(dir + "DccDevices.bidib"));
            // A second form on the same folder must load the saved device into every control,
            // including the speed-step choice, the loco radio button and the decoder selection.
            form = NewForm(dir);
            Assert.Equal("BR 01", Field<TextBox>(form, "TB_UserDeviceName").Text);
            Assert.Equal("1001", Field<TextBox>(form, "TB_POMAdress").Text);
            Assert.Equal("97 01020304", Field<TextBox>(form, "TB_DID").Text);
            Assert.Equal("28", Field<ComboBox>(form, "CB_SpeedSteps").Text);
            Assert.True(Field<RadioButton>(form, "RB_Loco").Checked);
            Assert.Equal("Fleischmann", Field<TextBox>(form, "TB_LocoManufacturer").Text);
            Assert.Equal("NMRA Standard", Field<ComboBox>(form, "CB_Decoder").Text);
            form.Close();
        }

        [Fact]
        public void CVValuesAreExportedOncePerCVAndImportedAsNewValues()
        {
            string dir = NewUserDataDir();
            var form = NewForm(dir);
            var cvx = Field<t_CV_XMLFile_Handler>(form, "CVXHandler");
            Field<TextBox>(form, "TB_POMAdress").Text = "3";
            // CVList may hold more than one node for a CV number. The export must still write each
            // number once, so its count is compared with the distinct numbers.
            AnswerCV(form, 29, 34);
            Call(form, "WriteCVsToFile", new XmlDocument(), dir + "export.cv");
            var xd = new XmlDocument();
            xd.Load(dir + "export.cv");
            Assert.Equal("34", xd.SelectSingleNode("/DecoderCVs/CVs/CV[.='29']/@Value").Value);
            Assert.Equal(cvx.CVList.ConvertAll(n => n.CV).Distinct().Count(), xd.SelectNodes("/DecoderCVs/CVs/CV").Count);

            // The import file uses a layout other than the export's (DecoderCV/CVList with a Value
            // attribute). It names the decoder and sets CV 3 to 20.
            File.WriteAllText(dir + "import.bidib", "<DecoderCV><Decoder VendorID=\"0\">NMRA Standard</Decoder><CVList><CV Value=\"20\">3</CV></CVList></DecoderCV>");
            Call(form, "ReadCVsToFile", new XmlDocument(), dir + "import.bidib");
            CVTreeNode cv3 = cvx.CVList.Find(n => n.CV == "3");
            // An imported value becomes the pending NewValue, while the read value stays at its
            // start value of 0.
            Assert.Equal("20", cv3.NewValue);
            Assert.Equal("0", cv3.Value);
            form.Close();
        }

        [Fact]
        public void ACVDirectlyUnderCVDefinitionIsReadFromItsAttributes()
        {
            string f = Path.Combine(NewUserDataDir(), "top.bidib");
            // The CV sits directly in CVDefinition, with no template or section around it. Its
            // number, type, mode, limits and en-EN description must all come from its own
            // attributes and child.
            File.WriteAllText(f, "<VendorCV xmlns=\"http://www.bidib.org/jbidibc/vendorcv\"><CVDefinition>" +
                "<CV Number=\"1\" Type=\"Byte\" Mode=\"rw\" Min=\"1\" Max=\"127\"><Description Lang=\"en-EN\" Text=\"Primary address\" /></CV>" +
                "</CVDefinition></VendorCV>");
            var cvx = new t_CV_XMLFile_Handler();
            cvx.InitTreeData(f, "T");
            CVTreeNode cv = Assert.Single(cvx.CVList);
            Assert.Equal("1", cv.CV);
            Assert.Equal("Primary address", cv.Description);
            Assert.Equal("127", cv.max);
        }

        [Fact]
        public void ATemplateInAPlainSectionOfATemplateRowKeepsTheRowOffset()
        {
            string f = Path.Combine(NewUserDataDir(), "nested.bidib");
            File.WriteAllText(f, "<VendorCV xmlns=\"http://www.bidib.org/jbidibc/vendorcv\"><Templates>" +
                "<Template Name=\"Inner\"><CV Number=\"1\" Type=\"Byte\" Mode=\"rw\"><Description Lang=\"en-EN\" Text=\"Level\" /></CV></Template>" +
                "<Template Name=\"Row\"><Section><Part Template=\"Inner\" Offset=\"2\" /></Section></Template>" +
                "</Templates><CVDefinition><Output Template=\"Row\" Offset=\"100\" Next=\"10\" Count=\"2\" /></CVDefinition></VendorCV>");
            var cvx = new t_CV_XMLFile_Handler();
            cvx.InitTreeData(f, "T");
            // Row is placed twice from offset 100 with step 10, giving row offsets 100 and 110.
            // Its section part adds 2, and Inner's CV 1 counts from there: 100 + 2 + 1 = 103 and
            // 110 + 2 + 1 = 113.
            Assert.Equal(new[] { "103", "113" }, cvx.CVList.Select(cv => cv.CV));
        }
    }
}
