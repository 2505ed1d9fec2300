using System;
using System.ComponentModel;
using System.IO;
using StepControlPlugIn;

namespace BiDiBMonitor
{
    /// <summary>
    /// The stepper/turntable plug-in (007): opened from the node tree's context menu for a node
    /// whose vendor CV definition file names the turntable's settings; gets that node's messages.
    /// </summary>
    public partial class MainForm
    {
        private static string StepControlXml(BiDiBnode bn)
        {
            return GlobalConfig.BaseAndCVXmlDir + "BiDiBCV-" + bn.VendorID + "-" + bn.PID + ".xml";
        }

        private static bool IsStepControlNode(BiDiBnode bn)
        {
            string f = StepControlXml(bn);
            return bn.HexUID != null && File.Exists(f) && File.ReadAllText(f).Contains("Keyword=\"tabletype\"");
        }

        private void StepControlMenu_Opening(object sender, CancelEventArgs e)
        {
            stepControlToolStripMenuItem.Visible = IsStepControlNode(GlobalData.SelectedNode);
        }

        private void stepControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            if (bn.FormStepControlOK)
            {
                bn.StepControlForm.BringToFront();
                return;
            }
            StepControlForm f = new StepControlForm();
            f.VendorID = bn.VendorID;
            f.ProductID = bn.PID;
            f.DebugLevel = GlobalConfig.DebugLevel;
            byte[] uid = { bn.ClassID1, bn.ClassID2, bn.VendorID, bn.ProducerID1, bn.ProducerID2, bn.ProducerID3, bn.ProducerID4 };
            f.SetVars(GlobalMsg.BiDiBmh, Adr(bn), uid, bn.Fet, GlobalData.SimpleNodeList, bn.HexUID, true);
            f.NewMessage += NewMessageHandler;
            f.NewMessageList += NewMessageListHandler;
            f.TxtMessage += TxtMessageHandler;
            f.FormClosed += (s, a) => bn.FormStepControlOK = false;
            bn.StepControlForm = f;
            bn.FormStepControlOK = true;
            f.StartAddOn();
        }

        /// <summary>
        /// Hands a message of the node to its open plug-in: the message alone (m[0] up to end), its
        /// parameters from pos.
        /// </summary>
        private void StepControlMessage(BiDiBnode bn, byte type, byte[] m, int pos, int end)
        {
            if (bn.FormStepControlOK)
            {
                byte[] msg = new byte[end];
                Array.Copy(m, msg, end);
                bn.StepControlForm.ForwardMessageToPlugIn(msg, type, pos);
            }
        }
    }
}
