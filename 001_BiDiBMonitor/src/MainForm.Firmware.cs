using System;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    /// <summary>
    /// Firmware: the package editor (FirmWareZip) and the update of one or many nodes
    /// (MultiFirmwareUpdate with its controller MultiUpdate).
    /// </summary>
    public partial class MainForm
    {
        private MultiUpdate MU;

        private void firmwareZipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FirmWareZip fz = new FirmWareZip();
            fz.UpdateText += (s, a) => Log(a.Meldung, true, false);
            fz.Show();
        }

        private void firmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MU == null)
            {
                MU = new MultiUpdate();
                MU._LogOutput = (s, t, f) => Log(s, t, f);
                MU._OnOffElements = on => menuStripMain.Enabled = contextMenuTree.Enabled = on;
                MU._LogBox = rtbLog;
                MU.ReconnectInterface += (s, a) => { Disconnect(); Connect(); };
                MU.MFWUTimerInit(100, "Update");
                MU.MFWUTimeOutInit("Update");
                MU.MFWUTimerNextNode(3000, "Update");
            }
            MultiFirmwareUpdate f = new MultiFirmwareUpdate(MU);
            f.TopLevel = true;
            f.Show();
        }

        /// <summary>
        /// MSG_FW_UPDATE_STAT of the node in update: its UpdateStatus (MultiHandlerStatus) moves on
        /// to the step that the answer allows, and the controller takes that step.
        /// </summary>
        private void FwUpdateStat(BiDiBnode bn, byte state, byte timeout)
        {
            if (MU == null || bn != GlobalFWUpdate.FWNode || !GlobalFWUpdate.FWActive)
            {
                return;
            }
            if (state == (byte)UpdateStatus.BIDIB_MSG_FW_UPDATE_STAT_READY && bn.UpdateStatus == (byte)MultiHandlerStatus.MFW_UPDATE_START)
                bn.UpdateStatus = (byte)MultiHandlerStatus.MFW_UPDATE_FILETYPE;         // entered: set the destination
            else if (state == (byte)UpdateStatus.BIDIB_MSG_FW_UPDATE_STAT_DATA && bn.UpdateStatus == (byte)MultiHandlerStatus.MFW_UPDATE_FILETYPESET)
                bn.UpdateStatus = (byte)MultiHandlerStatus.MFW_UPDATE_SENDLINE;         // destination set: the lines
            else if (state == (byte)UpdateStatus.BIDIB_MSG_FW_UPDATE_STAT_READY && bn.UpdateStatus == (byte)MultiHandlerStatus.MFW_UPDATE_EOF)
                bn.UpdateStatus = (byte)MultiHandlerStatus.MFW_UPDATE_END;              // file done: next file or exit
            MU.HandleMultiSWUpdate(state, timeout, true);
            if (state == (byte)UpdateStatus.BIDIB_MSG_FW_UPDATE_STAT_EXIT && bn.UpdateStatus == (byte)MultiHandlerStatus.MFW_UPDATE_EXIT)
                bn.UpdateStatus = (byte)MultiHandlerStatus.MFW_UPDATE_DONE;
        }
    }
}
