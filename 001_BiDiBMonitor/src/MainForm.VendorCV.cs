using System;
using System.IO;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// "vendor CVs" of the node tree's context menu: FormVendorCV for the selected node with its
        /// CV definition BiDiBCV-VendorID-ProductID.xml from GlobalConfig.BaseAndCVXmlDir.
        /// </summary>
        private void vendorCVsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            if (bn.CVVendorForm == null || bn.CVVendorForm.IsDisposed)
            {
                bn.CVXmlFile = "BiDiBCV-" + bn.VendorID + "-" + bn.PID + ".xml";
                bn.CVXmlFound = File.Exists(GlobalConfig.BaseAndCVXmlDir + bn.CVXmlFile);
                if (!bn.CVXmlFound)
                {
                    Log("%%ERROR: no CV definition " + GlobalConfig.BaseAndCVXmlDir + bn.CVXmlFile + "\n");
                    return;
                }
                bn.CVVendorForm = new FormVendorCV(bn);
                bn.CVVendorForm.NewMessage += NewMessageHandler;
            }
            bn.CVVendorForm.Show();
            bn.CVVendorForm.BringToFront();
        }
    }
}
