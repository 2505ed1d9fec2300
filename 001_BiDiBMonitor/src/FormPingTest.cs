using System;
using System.Windows.Forms;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// Ping test of one node: sends MSG_SYS_PING at the chosen interval and counts the answers
    /// (MSG_SYS_PONG with the same byte). While it runs the node's PingTestMode is set, and
    /// WaitForPongMSG stays set from a ping until its pong.
    /// </summary>
    public partial class FormPingTest : Form
    {
        private BiDiBnode bn;
        private byte PingByte;
        private int Sent, Received;
        private DateTime SentAt;

        public FormPingTest(BiDiBnode node)
        {
            InitializeComponent();
            bn = node;
            Text = "Ping-Test " + node.HexUID + " (" + node.PName + ")";
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            Sent = Received = 0;
            bn.PingTestMode = true;
            bn.WaitForPongMSG = false;
            timerPing.Interval = (int)numericInterval.Value;
            timerPing.Start();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            timerPing.Stop();
            bn.PingTestMode = false;
            bn.WaitForPongMSG = false;
        }

        private void timerPing_Tick(object sender, EventArgs e)
        {
            PingByte++;
            Sent++;
            SentAt = DateTime.Now;
            bn.WaitForPongMSG = true;
            OnNewMessage(new byte[] { bn.adr1, bn.adr2, bn.adr3, bn.adr4 }, GlobalMsg.BiDiBmh.GetMessageNum("MSG_SYS_PING"), "MSG_SYS_PING", new byte[] { PingByte });
            ShowCounts("");
        }

        /// <summary>
        /// MSG_SYS_PONG of the node; only the answer to the last ping counts.
        /// </summary>
        public void Pong(byte b)
        {
            if (bn.WaitForPongMSG && b == PingByte)
            {
                bn.WaitForPongMSG = false;
                Received++;
                ShowCounts(", " + (int)(DateTime.Now - SentAt).TotalMilliseconds + " ms");
            }
        }

        private void ShowCounts(string time)
        {
            labelResult.Text = "Ping: " + Sent + ", Pong: " + Received + ", lost: " + (Sent - Received - (bn.WaitForPongMSG ? 1 : 0)) + time;
        }

        private void FormPingTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            buttonStop_Click(sender, e);
            bn.PingTestForm = null;
        }

        public event EventHandler<MsgEventArgs> NewMessage;

        protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            MsgEventArgs Args = new MsgEventArgs();
            Args._newmessagestring = mname;
            Args._newmessageparam = nm;
            Args._MsgNum = MsgNum;
            Args._adr = adr;
            if (NewMessage != null)
                NewMessage(this, Args);
        }
    }
}
