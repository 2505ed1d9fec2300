/*
 * Tests drive the firmware package editor and the multi-node update form through their private
 * fields, handlers and methods, by reflection, with no user input. Editor tests build or load a
 * firmware XML and edit its tree. They save the XML (and the zip) through file dialogs that the
 * Dialogs timer answers, then load the saved XML into a fresh editor and compare. Update tests
 * start a StandIn on their own COM port and write the monitor's config for that port. They wait
 * for three nodes, pick a package or hex file, tick the LightPortNode row and check the node, the
 * log and the form. BaseDataDir and GlobalData's node list are static, shared by every test in the
 * process, so each test sets what it needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiDiBMonitor;
using Ionic.Zip;
using Xunit;

namespace BiDiBTests
{
    /// <summary>
    /// The monitor's firmware screens: the package editor (FirmWareZip) and the update
    /// (MultiFirmwareUpdate) of a stand-in node.
    /// </summary>
    public class FirmwareTests
    {
        /// <summary>
        /// Three lines, each ending in a newline. The update test builds node.001.hex from it
        /// without its first line, so the StandIn later reports 3 lines for destination 0 and 2 for
        /// destination 1. The error test changes only the last two characters of the first line.
        /// </summary>
        const string Hex = ":10010000214601360121470136007EFE09D2190140\n:100110002146017E17C20001FF5F16002148011928\n:00000001FF\n";
        /// <summary>
        /// One device node (VID 13, PID 121) holding two firmware nodes for destinations 0 and 1,
        /// with files node.000.hex and node.001.hex. The in-place edit test rewrites this text with
        /// Replace on exact substrings. If such a substring changes here, it no longer matches and
        /// the XML is left unaltered.
        /// </summary>
        const string Xml = "<Firmware xmlns=\"http://www.bidib.org/schema/firmware\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
            + "<Version Version=\"1.1\" Lastupdate=\"20240101\" Author=\"t\" Pid=\"121\" Vendor=\"13\" Description=\"t\" /><FirmwareDefinition>"
            + "<Node xsi:type=\"DeviceNode\" Comment=\"Light\" VID=\"13\" PID=\"121\"><Nodetext Lang=\"en-EN\" Text=\"Light\" />"
            + "<Node xsi:type=\"FirmwareNode\" Comment=\"flash\" DestinationNumber=\"0\"><Nodetext Lang=\"en-EN\" Text=\"Flash\" /><Filename>node.000.hex</Filename></Node>"
            + "<Node xsi:type=\"FirmwareNode\" Comment=\"eeprom\" DestinationNumber=\"1\"><Nodetext Lang=\"en-EN\" Text=\"EEPROM\" /><Filename>node.001.hex</Filename></Node>"
            + "</Node></FirmwareDefinition></Firmware>";

        /// <summary>
        /// Searches only non-public instance fields, mostly designer controls. A public, static or
        /// missing name makes GetField return null, and the call ends in a NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// A ComboBox gets the value as SelectedValue: the int 13 for CB_VersionVendor, the string
        /// "1" for CB_FirmwareDestination. Any other control, labels holding file names and paths
        /// included, gets it as Text, so the value must then be a string or the cast throws.
        /// </summary>
        static void Set(object o, string name, object value)
        {
            Control c = (Control)Field(o, name);
            if (c is ComboBox) ((ComboBox)c).SelectedValue = value; else c.Text = (string)value;
        }

        /// <summary>
        /// With no args it passes (null, EventArgs.Empty), the two arguments of a WinForms event
        /// handler, so handlers are named bare. A method taking no arguments can't go through here,
        /// which is why EditNode is invoked directly below.
        /// </summary>
        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Resolves the class by name in the monitor's assembly under the BiDiBMonitor namespace.
        /// It reads a public static property of that name first and falls back to a public static
        /// field.
        /// </summary>
        static object Global(string cls, string name)
        {
            Type t = typeof(MainForm).Assembly.GetType("BiDiBMonitor." + cls);
            return (object)t.GetProperty(name)?.GetValue(null) ?? t.GetField(name).GetValue(null);
        }

        /// <summary>
        /// Each call gives a new empty folder under the temp path, named by a GUID, so tests don't
        /// see each other's files.
        /// </summary>
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fwtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Answers the dialogs the code opens: a file dialog gets the next name, a message box is closed.
        /// </summary>
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks on the UI thread. It still fires while a modal dialog runs
            /// its own message loop and blocks the test's call.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 100 };
            /// <summary>
            /// Read by the update tests to tell a run with no message box (0) from one that
            /// reported an error (1).
            /// </summary>
            public int MessageBoxes;

            public Dialogs(params string[] names)
            {
                // Mono's file dialog opens in its last folder, else on the desktop, and stops on a message box where that is missing
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                // Names are handed out in queue order, one per file dialog, so they must be listed
                // in the order the dialogs open. A file dialog beyond the list makes Dequeue
                // throw.
                var q = new Queue<string>(names);
                timer.Tick += (s, e) =>
                {
                    // ToList copies the modal forms first, since closing one while enumerating
                    // OpenForms would change that collection.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // A message box is recognised by its form's type name. Every other modal
                        // form is treated as a file dialog.
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            MessageBoxes++;
                            f.Close();
                            continue;
                        }
                        // The name box is the dialog's first DropDown-style combo box; it gets the
                        // full path, and then Save or Open accepts it.
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = q.Dequeue();
                        f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
                };
                // Started at once, so answering is in place before the code under test opens its
                // first dialog.
                timer.Start();
            }

            public void Dispose()
            {
                // Disposing stops the timer, so dialogs opened after the using block are not
                // answered.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Builds a package from nothing: a version, a device node with a CV file, and a firmware
        /// node under that device. It saves the XML and the zip through two answered dialogs and
        /// checks the zip's entries. Then it loads the XML into a second editor and compares the
        /// entered fields with what comes back.
        /// </summary>
        [Fact]
        public void TheEditorSavesAPackageThatItReadsBack()
        {
            string dir = NewDir();
            // Only these two files are written; with firmware.xml they are exactly the three
            // entries expected in the zip.
            File.WriteAllText(dir + "/node.000.hex", Hex);
            File.WriteAllText(dir + "/cv.xml", "<VendorCV />");
            // BaseDataDir is a static property, pointed at the data folder beside the test
            // binaries. TrimEnd leaves a single slash before data whether or not the base
            // directory ends in one.
            typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalConfig").GetProperty("BaseDataDir").SetValue(null, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/data/");
            var fz = new FirmWareZip();
            fz.Show();
            // The version is added with the root selected. The device node saved next becomes the
            // single top entry of NewTreeNodeList, which later lines rely on.
            fz.SelNode = fz.rootNode;
            Call(fz, "addVersionToolStripMenuItem_Click");
            Set(fz, "TextBox_Version", "1.2"); Set(fz, "textBox_Autor", "me"); Set(fz, "textBox_PID", "121"); Set(fz, "RTB_Description", "test"); Set(fz, "CB_VersionVendor", 13);
            Call(fz, "button_VersionSave_Click");
            Call(fz, "addXMLDeviceNodeToolStripMenuItem_Click");
            Set(fz, "textBox_DeviceComment", "dev"); Set(fz, "textBox_DeviceDesEN", "Light"); Set(fz, "textBox_DevicePID", "121"); Set(fz, "label_CVFile", "cv.xml"); Set(fz, "label_CVFilePath", dir);
            Call(fz, "button_SaveDeviceNode_Click");
            // Selecting the device just saved makes the firmware node that follows its child,
            // which the readback checks through dev.ChildNode.
            fz.SelNode = fz.NewTreeNodeList[0].tn;
            Call(fz, "addXMLFirmwareNodeToolStripMenuItem_Click");
            Set(fz, "textBox_FirmwareComment", "flash"); Set(fz, "textBox_FirmwareDescEN", "Flash"); Set(fz, "label_HexFile", "node.000.hex"); Set(fz, "label_HexPath", dir); Set(fz, "CB_FirmwareDestination", "1");
            Call(fz, "button_SaveFirmewareNode_Click");
            // Two file dialogs open in this order: the XML save, answered with firmware.xml, then
            // the zip save, answered with package.zip.
            using (new Dialogs(dir + "/firmware.xml", dir + "/package.zip"))
            {
                Call(fz, "button1_Click");
                Call(fz, "button_SaveAndZip_Click");
            }
            fz.Close();
            // The entry names are sorted first, so the zip's own entry order does not matter.
            using (ZipFile zip = ZipFile.Read(dir + "/package.zip"))
                Assert.Equal(new[] { "cv.xml", "firmware.xml", "node.000.hex" }, zip.EntryFileNames.OrderBy(n => n));

            // A second editor, never shown, reads the saved XML through FillTreeNodeExpert, the
            // same loader the next test uses on its package.
            var back = new FirmWareZip();
            back.XMLFirmwareFile = dir + "/firmware.xml";
            Call(back, "FillTreeNodeExpert", back.XMLFirmwareFile);
            // The vendor comes back as id 13, the value chosen in CB_VersionVendor.
            Assert.Equal(new object[] { "1.2", "me", "121", "test", 13 }, new object[] { back.NV.Version, back.NV.Author, back.NV.PID, back.NV.Description, back.NV.id });
            NewTreeNode dev = back.NewTreeNodeList.Single();
            Assert.Equal(new[] { "DeviceNode", "dev", "121", "Light" }, new[] { dev.NodeType, dev.Comment, dev.PID, dev.TextEN });
            NewTreeNode fw = dev.ChildNode.Single();
            // The destination chosen as "1" and the folder the hex file came from are both read
            // back from the saved XML.
            Assert.Equal(new[] { "FirmwareNode", "flash", "1", "node.000.hex", dir }, new[] { fw.NodeType, fw.Comment, fw.DestinationNumber, fw.HexFile, fw.HexFilePath });
            back.Close();
        }

        /// <summary>
        /// Loads an XML with a CV file name and a simple node Variant inside the device. Variant
        /// holds a simple node Old, which contains a second device with PID 122, next to the flash
        /// firmware node. The test edits nested nodes and checks that saving an unchanged device
        /// still clears SaveDone. It then deletes Old and Flash, saves, and reads back the CV file
        /// and the remaining tree.
        /// </summary>
        [Fact]
        public void ALoadedPackageIsEditedInPlaceAndSavedWithItsCVFileAndTexts()
        {
            string dir = NewDir();
            // The first Replace puts the CV file name, Variant and Old in front of the flash node,
            // and the second closes Variant right after the flash node. Variant thus holds Old and
            // Flash, while the eeprom node stays a direct child of the device. The third drops
            // Lastupdate from the version.
            File.WriteAllText(dir + "/fw.xml", Xml.Replace("<Node xsi:type=\"FirmwareNode\" Comment=\"flash\"", "<CvFilename>cv.xml</CvFilename><Node xsi:type=\"SimpleNode\"><Nodetext Lang=\"en-EN\" Text=\"Variant\" />"
                + "<Node xsi:type=\"SimpleNode\"><Nodetext Lang=\"en-EN\" Text=\"Old\" /><Node xsi:type=\"DeviceNode\" Comment=\"Light\" VID=\"13\" PID=\"122\" /></Node><Node xsi:type=\"FirmwareNode\" Comment=\"flash\"")
                .Replace("</Filename></Node><Node", "</Filename></Node></Node><Node").Replace(" Lastupdate=\"20240101\"", ""));
            typeof(MainForm).Assembly.GetType("BiDiBMonitor.GlobalConfig").GetProperty("BaseDataDir").SetValue(null, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/data/");
            var fz = new FirmWareZip();
            fz.Show();
            fz.XMLFirmwareFile = dir + "/fw.xml";
            Call(fz, "FillTreeNodeExpert", fz.XMLFirmwareFile);
            // Forced true, so the false asserted later can only come from the device save.
            fz.SaveDone = true;
            NewTreeNode dev = fz.NewTreeNodeList.Single(), variant = dev.ChildNode[0];
            fz.SelNode = ((TreeView)Field(fz, "TV_NewFirmware")).Nodes.Find("Version", true).Single();      // a version without a date keeps the picker's date
            // Invoked directly because EditNode takes no arguments. An exception inside comes back
            // wrapped in a TargetInvocationException and fails the test.
            typeof(FirmWareZip).GetMethod("EditNode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fz, null);
            fz.SelNode = variant.ChildNode[0].ChildNode[0].tn;     // the device "Light" under the simple node "Old", not the top one
            typeof(FirmWareZip).GetMethod("EditNode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fz, null);
            // 122 shows the editor took the nested device, since the top device has PID 121.
            Assert.Equal("122", ((Control)Field(fz, "textBox_DevicePID")).Text);
            fz.SelNode = dev.tn;                            // the device edited and saved unchanged
            typeof(FirmWareZip).GetMethod("EditNode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fz, null);
            Call(fz, "button_SaveDeviceNode_Click");
            Assert.False(fz.SaveDone);
            // The array is built before the loop, so deleting Old cannot move Flash away from
            // index 1 before its tn is taken.
            foreach (TreeNode tn in new[] { variant.ChildNode[0].tn, variant.ChildNode[1].tn })      // Old and Flash, two levels down
            {
                fz.SelNode = tn;
                Call(fz, "deleteToolStripMenuItem_Click");
            }
            Assert.Empty(variant.ChildNode);
            // Only the XML is saved here, so one name is queued.
            using (new Dialogs(dir + "/firmware.xml"))
                Call(fz, "button1_Click");
            fz.Close();

            var back = new FirmWareZip();
            back.XMLFirmwareFile = dir + "/firmware.xml";
            Call(back, "FillTreeNodeExpert", back.XMLFirmwareFile);
            dev = back.NewTreeNodeList.Single();
            // The CV file name from the loaded XML, and the folder of that XML, survive the save.
            Assert.Equal(new[] { "cv.xml", dir }, new[] { dev.CVFile, dev.CVFilePath });
            Assert.Equal(new[] { "Variant", "EEPROM" }, dev.ChildNode.Select(n => n.TextEN));
            // Variant, emptied by the two deletes, is saved and comes back with no children.
            Assert.Empty(dev.ChildNode[0].ChildNode);
            back.Close();
        }

        /// <summary>
        /// The monitor on the stand-in with its node tree read, and its update screen open.
        /// </summary>
        static MultiFirmwareUpdate OpenUpdate(string port, out MainForm form)
        {
            // The config names the port, 115200 baud and DirectConnect, and is written before
            // MainForm is created. Each update test passes a different port, matching its own
            // StandIn.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "GlobalConfig.bidibc"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>"
                + "<Parameter Name=\"Comport\" Value=\"" + port + "\" /><Parameter Name=\"Baudrate\" Value=\"115200\" />"
                + "<Parameter Name=\"DirectConnect\" Value=\"1\" /></Config>");
            form = new MainForm();
            form.Show();
            IList nodes = (IList)Global("GlobalData", "NodeList");
            // The wait needs three nodes in the shared NodeList, each with ReadNodeListDone set;
            // otherwise the test fails.
            Assert.True(StandIn.PumpUntil(() => nodes.Count == 3 && nodes.Cast<BiDiBnode>().All(n => n.ReadNodeListDone)));
            Call(form, "firmwareUpdateToolStripMenuItem_Click");
            // The update form opened by the menu handler is the last MultiFirmwareUpdate among the
            // open forms.
            return Application.OpenForms.OfType<MultiFirmwareUpdate>().Last();
        }

        /// <summary>
        /// Ticks the device-list row whose third column starts with name. Single requires exactly
        /// one such row.
        /// </summary>
        static void CheckNode(MultiFirmwareUpdate upd, string name)
        {
            ((ListView)Field(upd, "DeviceList")).Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text.StartsWith(name)).Checked = true;
        }

        /// <summary>
        /// Looks up by first address byte in the shared node list; exactly one node must match.
        /// </summary>
        static BiDiBnode Node(byte adr)
        {
            return ((IList)Global("GlobalData", "NodeList")).Cast<BiDiBnode>().Single(n => n.adr1 == adr);
        }

        /// <summary>
        /// A zip with firmware.xml and both hex files goes to the node at address 1, the
        /// LightPortNode row. No message box may appear, and the node ends with UpdateStatus 8. The
        /// StandIn reports 3 and 2 lines, the line counts of the two hex files.
        /// </summary>
        [Fact]
        public void TheUpdateScreenUpdatesAStandInNodeFromAPackageOfTwoFiles()
        {
            string dir = NewDir();
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("firmware.xml", Xml);
                zip.AddEntry("node.000.hex", Hex);
                // Everything after the first newline, which is the two remaining lines of Hex.
                zip.AddEntry("node.001.hex", Hex.Substring(Hex.IndexOf('\n') + 1));
                zip.Save(dir + "/package.zip");
            }
            using (var standin = new StandIn("COM87"))
            {
                MultiFirmwareUpdate upd = OpenUpdate("COM87", out MainForm form);
                // Selecting the file fills tv_File. With its first entry and a node both ticked,
                // Start is expected to be enabled.
                Call(upd, "SelectFile", dir + "/package.zip");
                ((TreeView)Field(upd, "tv_File")).Nodes[0].Checked = true;
                CheckNode(upd, "LightPortNode");
                Button start = (Button)Field(upd, "StartButton");
                Assert.True(start.Enabled);
                BiDiBnode bn = Node(1);
                // No names are queued: the update must open no file dialog, and message boxes are
                // only counted and closed.
                using (var d = new Dialogs())
                {
                    start.PerformClick();
                    // The update has ended once FWMultiActive is false again.
                    Assert.True(StandIn.PumpUntil(() => !(bool)Global("GlobalFWUpdate", "FWMultiActive")));
                    Assert.Equal(0, d.MessageBoxes);
                }
                Assert.Equal(8, bn.UpdateStatus);
                // The StandIn answers commands on its standard output, and one line of it is read
                // here.
                standin.Command("fw 1");
                Assert.Equal("fw 1: version 1.2.1, idle, lines dest0=3 dest1=2", standin.Proc.StandardOutput.ReadLine());
                Assert.Contains("IN --- : MSG_FW_UPDATE_STAT", ((RichTextBox)Field(form, "rtbLog")).Text);
                Assert.Equal("V 0D P 79", ((RichTextBox)Field(upd, "RTB_UpdatedNodes")).Text.Trim());
                upd.Close();
                form.Close();
            }
        }

        /// <summary>
        /// A zip without firmware.xml leaves Start disabled and logs an error that names the zip's
        /// path.
        /// </summary>
        [Fact]
        public void AZipWithoutFirmwareXmlGivesNoFileList()
        {
            string dir = NewDir();
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("node.000.hex", Hex);
                zip.Save(dir + "/nofw.zip");
            }
            using (var standin = new StandIn("COM86"))
            {
                MultiFirmwareUpdate upd = OpenUpdate("COM86", out MainForm form);
                // The node is ticked before the file here, so the disabled Start comes from the
                // file alone.
                CheckNode(upd, "LightPortNode");
                Call(upd, "SelectFile", dir + "/nofw.zip");
                Assert.False(((Button)Field(upd, "StartButton")).Enabled);
                Assert.Contains("%%ERROR: no firmware.xml in " + dir + "/nofw.zip", ((RichTextBox)Field(form, "rtbLog")).Text);
                upd.Close();
                form.Close();
            }
        }

        /// <summary>
        /// A single hex file, not a zip, whose first line was altered. The node must answer with a
        /// checksum error, seen as one message box, UpdateStatus 4, and the error code in both the
        /// log and the list of updated nodes.
        /// </summary>
        [Fact]
        public void ANodeThatAnswersAnErrorEndsItsUpdate()
        {
            string dir = NewDir();
            // Only the last two characters of the first line change, 40 to 41.
            File.WriteAllText(dir + "/bad.000.hex", Hex.Replace("40\n", "41\n"));
            using (var standin = new StandIn("COM85"))
            {
                MultiFirmwareUpdate upd = OpenUpdate("COM85", out MainForm form);
                Call(upd, "SelectFile", dir + "/bad.000.hex");
                CheckNode(upd, "LightPortNode");
                BiDiBnode bn = Node(1);
                using (var d = new Dialogs())
                {
                    ((Button)Field(upd, "StartButton")).PerformClick();
                    Assert.True(StandIn.PumpUntil(() => !(bool)Global("GlobalFWUpdate", "FWMultiActive")));
                    Assert.Equal(1, d.MessageBoxes);
                }
                Assert.Equal(4, bn.UpdateStatus);
                Assert.Contains("%%FWUPDATEERR: BIDIB_FW_UPDATE_ERROR_CHECKSUM (0x04) on Node: V 0D P 79", ((RichTextBox)Field(form, "rtbLog")).Text);
                Assert.Equal("V 0D P 79, 0x04", ((RichTextBox)Field(upd, "RTB_UpdatedNodes")).Text.Trim());
                upd.Close();
                form.Close();
            }
        }
    }
}
