using System;
using DecoderCVHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// The decoder CV plug-in (006): opened from the menu, told the track states and handed every
    /// received message.
    /// </summary>
    public partial class MainForm
    {
        private DecoderCVHandlerForm DecoderCVForm;

        private void decoderCVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DecoderCVForm != null)
            {
                DecoderCVForm.BringToFront();
                return;
            }
            DecoderCVHandlerForm f = new DecoderCVHandlerForm(GlobalConfig.UserDataDir, GlobalData.SimpleNodeList);
            // the node that generates the DCC signal of the main track, else the interface
            BiDiBnode cs = GlobalData.NodeList.Find(n => (n.ClassID1 & (byte)ClassID1.ClassID_DCCDriving) != 0);
            f.BiDiBmh = GlobalMsg.BiDiBmh;
            f.NodeAdr = cs != null ? Adr(cs) : new byte[4];
            f.BoosterStatus = GlobalStatus.Booster;
            f.DCCStatus = GlobalStatus.DCC;
            f.NewMessage += NewMessageHandler;
            f.NewMessageList += NewMessageListHandler;
            f.TxtMessage += TxtMessageHandler;
            f.FormClosed += delegate { DecoderCVForm = null; };
            DecoderCVForm = f;
            f.StartAddOn();
        }

        /// <summary>
        /// Keeps the track states (booster on from 0x80, command station state) for the plug-in
        /// and hands it the message.
        /// </summary>
        private void ForwardToDecoderCV(byte type, string name, byte[] m, int pos)
        {
            if (name == "MSG_BOOST_STAT")
                GlobalStatus.Booster = m[pos];
            else if (name == "MSG_CS_STATE")
                GlobalStatus.DCC = m[pos];
            if (DecoderCVForm != null)
            {
                DecoderCVForm.BoosterStatus = GlobalStatus.Booster;
                DecoderCVForm.ForwardMessageToPlugIn(m, type, pos);
            }
        }
    }
}
