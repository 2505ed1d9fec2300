/*
 * Connects a node that has ports to three consumers of its messages: a port-list reader, the
 * accessory and macro form, and a script run on the node. StartPortRead starts one
 * LC_CONFIGX_Handler per switch-class node. PortMessage cuts each incoming node message out of the
 * receive buffer into its own array and hands that copy to whichever consumers are running; it
 * also records accessory states. PortNodeLost stops the reader and tells the form. RunScript
 * overwrites the single Script field, so only the most recently started script receives messages.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBAccessoryMacroPlugIn;

namespace BiDiBMonitor
{
    /// <summary>
    /// A node with ports: its port configuration (LC_CONFIGX_Handler), its accessories and macros
    /// (plug-in FormAccMac) and scripts run on it (ScriptLanguage).
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// The one script that PortMessage feeds. It is set by RunScript and replaced by the next
        /// run.
        /// </summary>
        private ScriptLanguage Script;

        /// <summary>
        /// Finds the feature by its id in the node's feature list and returns its value, or 0 when
        /// the node did not report that feature.
        /// </summary>
        private static byte Feature(BiDiBnode bn, byte id)
        {
            NodeFeature nf = bn.Fet.Find(f => f.FetID == id);
            return nf == null ? (byte)0 : nf.value;
        }

        /// <summary>
        /// Seven bytes: both class bytes, the vendor, then the four producer bytes, in this order.
        /// </summary>
        private static byte[] UID(BiDiBnode bn)
        {
            return new byte[] { bn.ClassID1, bn.ClassID2, bn.VendorID, bn.ProducerID1, bn.ProducerID2, bn.ProducerID3, bn.ProducerID4 };
        }

        /// <summary>
        /// Once the data of a node with ports (class switch) are read, its port list is read.
        /// </summary>
        private void StartPortRead(BiDiBnode bn)
        {
            // Nodes without the switch class bit, and nodes already read, start nothing.
            if ((bn.ClassID1 & (byte)ClassID1.ClassID_Switch) == 0 || bn.PortAlreadyRead)
            {
                return;
            }
            // The flag is set before Start, so a second call for the same node cannot start a
            // second handler.
            bn.PortAlreadyRead = true;
            bn.LC_CONFIGX_Thread = new LC_CONFIGX_Handler();
            bn.LC_CONFIGX_Thread.NodeToAsk = bn;
            bn.LC_CONFIGX_Thread.NewMessage += NewMessageHandler;
            bn.LC_CONFIGX_Thread.NewMessageList += NewMessageListHandler;
            bn.LC_CONFIGX_Thread.TxtMessage += TxtMessageHandler;
            bn.LC_CONFIGX_Thread.Start();
        }

        private static void PortNodeLost(BiDiBnode bn)
        {
            // Abort is called only on a thread that is still alive.
            if (bn.LC_CONFIGX_Thread != null && bn.LC_CONFIGX_Thread.IsAlive())
                bn.LC_CONFIGX_Thread.Abort();
            if (bn.MacroAccessoryForm != null && bn.MacroAccessoryForm.Running)
                bn.MacroAccessoryForm.NodeLost();
        }

        /// <summary>
        /// Every message of a node (type m[pos - 1], parameters m[pos] up to m[end - 1]): the port
        /// answers go to the running LC_CONFIGX_Handler, all of them to the node's FormAccMac and to
        /// a script running on the node. They get the message alone with its LENGTH at [1].
        /// </summary>
        private void PortMessage(BiDiBnode bn, string name, byte type, byte[] m, int pos, int end)
        {
            int off = pos - 5 - Array.FindAll(Adr(bn), a => a != 0).Length;    // the byte before LENGTH
            // Copies m[off] up to m[end - 1], so the copy holds LENGTH at nm[1] and the parameters
            // from pos - off.
            byte[] nm = new byte[end - off];
            Array.Copy(m, off, nm, 0, nm.Length);
            // Port answers go to the reader only while it runs; other message names never reach
            // it.
            if (bn.LC_CONFIGX_Running && (name == "MSG_LC_CONFIGX" || name == "MSG_LC_NA"))
            {
                MessageQueueItem mqi = new MessageQueueItem();
                mqi.AllowedAnswers[0] = (byte)MSG.BIDIB_MSG_LC_CONFIGX;
                mqi.AllowedAnswers[1] = GlobalMsg.BiDiBmh.GetMessageNum("MSG_LC_NA");
                mqi.msgnenum = type;
                mqi.message = nm;
                mqi.position = pos - off;
                mqi.MsgStart = 1;
                mqi.MsgLen = nm[1];
                bn.LC_CONFIGX_Thread.PostMessage(mqi);
            }
            if (bn.MacroAccessoryForm != null && bn.MacroAccessoryForm.Running)
                bn.MacroAccessoryForm.ForwardMessageToPlugIn(nm, type, pos - off - 1);
            if (Script != null && Script.ScriptNode == bn)
                Script.ForwardMessageToPlugIn(nm, type, pos - off);
            if (name == "MSG_ACCESSORY_STATE")
                bn._AccessoryHandler.addset(m[pos], m[pos + 1], m[pos + 2], m[pos + 3], m[pos + 4], false);
        }

        private static string PortText(BiDiBnode bn)
        {
            // An empty port list gives an empty string, with no heading.
            StringBuilder sb = new StringBuilder(bn.PortList.Count > 0 ? "Ports:\n" : "");
            foreach (PortListItem p in bn.PortList.ToArray())
            {
                // Each line shows the port type name with its leading underscores removed, the
                // port number, and then every parameter as a hex id and its value.
                sb.Append("  " + ((PortType)p.Enum).ToString().TrimStart('_') + " " + p.Number + (p.ValidPort ? ":" : ": not available"));
                foreach (PortParamItem pp in p.PortParameterList)
                    sb.Append(string.Format(" {0:X2}={1}", pp.Enum, pp.Value));
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private void accessoryMacroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            // A form is created only when none exists or the old one was closed; otherwise the
            // existing one is brought to the front.
            if (bn.MacroAccessoryForm == null || bn.MacroAccessoryForm.IsDisposed)
            {
                FormAccMac f = bn.MacroAccessoryForm = new FormAccMac();
                f.NewMessage += NewMessageHandler;
                f.NewMessageList += NewMessageListHandler;
                f.TxtMessage += TxtMessageHandler;
                f.SetVars(GlobalMsg.BiDiBmh, Adr(bn), UID(bn), bn.Fet, GlobalData.SimpleNodeList, bn.HexUID, GlobalStatus.BiDiBConnected,
                          GlobalConfig.UserDataDir, bn.PortList, bn.pw1 > 0 || bn.pw2 >= 6);
                f.StartAddOn();
                bn.FormAccMacOK = true;
            }
            bn.MacroAccessoryForm.BringToFront();
        }

        private void runScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "BiDiB scripts (*.bidibs;*.txt)|*.bidibs;*.txt|All files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                RunScript(GlobalData.SelectedNode, ofd.FileName);
            }
        }

        /// <summary>
        /// Checks the script file's syntax and, if it has no error, runs it on the node; the run
        /// goes on with the node's answers. Returns the code of ScriptParserStart.
        /// </summary>
        private byte RunScript(BiDiBnode bn, string file)
        {
            ScriptLanguage s = Script = new ScriptLanguage();
            s._NodeAdr = Adr(bn);
            s._HexUID = bn.HexUID;
            s._UID = UID(bn);
            s.ScriptNode = bn;
            s._bmh = GlobalMsg.BiDiBmh;
            s._NodeFeatureList = bn.Fet;
            s.MaxMacros = Feature(bn, 62);           // FEATURE_CTRL_MAC_COUNT
            s.MaxAccessories = Feature(bn, 40);      // FEATURE_ACCESSORY_COUNT
            s.DebugLevel = bn.DebugLevel;
            s.NewMessage += NewMessageHandler;
            s.NewMessageList += NewMessageListHandler;
            s.TxtMessage += TxtMessageHandler;
            // Asks the node for its accessories again, with the count taken from feature 40.
            s.AccessoryReRead += (o, a) => bn._AccessoryHandler.AskNode_MSG_ACCESSORY_GET(bn.adr1, bn.adr2, bn.adr3, bn.adr4, Feature(bn, 40));
            s.WaitTimerInit();
            s.WaitVendorTimerInit();
            s.Wait_MSG_ACCESSORY_PARA_TimerInit();
            s.Wait_MSG_LC_MACRO_STATE_TimerInit();
            s.Wait_MSG_LC_MACRO_TimerInit();
            s.ScriptFileName = file;
            string text = File.ReadAllText(file);
            // The first pass only checks the syntax; a nonzero code is returned without running.
            // Script has already been replaced at this point, even when the check fails.
            byte rc = s.ScriptParserStart(text, true);
            return rc == 0 ? s.ScriptParserStart(text, false) : rc;
        }
    }
}
