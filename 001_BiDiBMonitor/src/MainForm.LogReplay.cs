using System;
using System.Globalization;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// Log replay: LogAnalyseForm hands each replayed line (UpdateText) to the parser as if received.
    /// </summary>
    public partial class MainForm
    {
        private LogAnalyseForm LogAnalyseWindow;

        private void logAnalyseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (LogAnalyseWindow == null || LogAnalyseWindow.IsDisposed)
            {
                LogAnalyseWindow = new LogAnalyseForm();
                LogAnalyseWindow.UpdateText += LogReplayLine;
            }
            LogAnalyseWindow.Show();
            LogAnalyseWindow.BringToFront();
        }

        /// <summary>
        /// Hex bytes: with a leading "-" (the monitor's window) one message without frame and CRC,
        /// which goes straight into the message ring; else bytes as read from the port.
        /// </summary>
        private void LogReplayLine(object sender, LogAnalyseForm.TextEventArgs e)
        {
            byte[] b;
            try
            {
                b = Array.ConvertAll(e.Meldung.TrimStart('-').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), h => byte.Parse(h, NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                Log("%%ERROR: replay: " + e.Meldung + "\n");
                return;
            }
            BiDiBMsgHandler bmh = GlobalMsg.BiDiBmh;
            if (!e.Meldung.StartsWith("-"))
            {
                bmh.ExtractMsg(b);
                return;
            }
            byte[] slot = bmh.MsgFiFo[bmh.MsgHead];
            slot[0] = (byte)(b.Length + 2);     // counts itself and the CRC, which ProcessMSG does not read
            Buffer.BlockCopy(b, 0, slot, 1, b.Length);
            if (++bmh.MsgHead > 511) bmh.MsgHead = 0;
            ProcessMSG();
        }
    }
}
