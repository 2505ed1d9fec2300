using System;
using System.Windows.Forms;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// RailCom-plus on the interface's command station: t_RCPlusHandler gets the answers from the
    /// dispatcher, its messages are sent and logged (main log and the RailCom+ tab), and a timer
    /// steps through TimerAction: unbind all, ping P0, ping P1, pause, ping P0 ...
    /// </summary>
    public partial class MainForm
    {
        private t_RCPlusHandler RCPlus = new t_RCPlusHandler();
        private Timer RCPlusTimer;
        private RichTextBox rtbRCPlus;
        private int RCPlusPause;
        // ticks of the pause between two rounds of pings
        private const int RCPlusPauseTicks = 10;

        private void InitRCPlus()
        {
            // SendRCPlusBind looks up known decoders (by DID) in the user's device list
            ReadUserDevices();
            rtbRCPlus = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, Font = rtbLog.Font, Name = "rtbRCPlus" };
            TabPage tp = new TabPage("RailCom+");
            tp.Controls.Add(rtbRCPlus);
            tabControlInfo.TabPages.Add(tp);
            RCPlus.rtb_RCPluslog = rtbRCPlus;
            RCPlus.NewMessage += (s, e) => RCPlusSend(e._adr, e._MsgNum != 0 ? e._MsgNum : GlobalMsg.BiDiBmh.GetMessageNum(e._newmessagestring), e._newmessageparam);
            RCPlus.NewMessageList += (s, e) =>
            {
                foreach (MessageParam mp in e.MessageList)
                {
                    byte[] p = new byte[mp.ParamCount];
                    Array.Copy(mp.Param, p, mp.ParamCount);
                    RCPlusSend(mp.adr, mp.MsgENUM, p);
                }
            };
            RCPlus.TxtMessage += (s, e) => RCPlusLog(e._newmessage, e._TimeStamp, e._LogToFileAndTextbox);
            RCPlusTimer = new Timer(components);
            RCPlusTimer.Interval = 1000;
            RCPlusTimer.Tick += RCPlusTimer_Tick;
        }

        private void RCPlusLog(string s, bool timestamp = true, bool tofile = true)
        {
            if (string.IsNullOrEmpty(s))
                return;
            Log(s, timestamp, tofile);
            RCPlus.rtb_RCPluslog.AppendText((timestamp ? DateTime.Now.ToString("HH:mm:ss.fff ") : "") + s);
        }

        private void RCPlusSend(byte[] adr, byte type, byte[] p)
        {
            RCPlusLog(GlobalMsg.BiDiBmh.SendMsgMultiParam(adr, type, p.Length, p, true, GlobalData.BiDiBNodeFunc.NextMsgNum(adr), GlobalStatus.simulation));
        }

        /// <summary>
        /// A command station as interface: asks its TID and starts the timer with unbinding all decoders.
        /// </summary>
        private void RCPlusStart(BiDiBnode bn)
        {
            if (bn.adr1 != 0 || (bn.ClassID1 & (byte)ClassID1.ClassID_DCCDriving) == 0)
                return;
            Array.Copy(Adr(bn), RCPlus._NodeAdr, 4);
            RCPlus.ResetCounter();
            RCPlusSend(RCPlus._NodeAdr, GlobalMsg.BiDiBmh.GetMessageNum("MSG_CS_RCPLUS"), new byte[] { (byte)RCPLUS.RC_GET_TID });
            RCPlus.TimerAction = (byte)RCPLusTimerAction.Send_BIND_Dummy;
            RCPlusPause = 0;
            RCPlusTimer.Start();
        }

        private void RCPlusAck(byte[] m, int pos)
        {
            RCPlus.DebugMSG_CS_RCPLUS_ACK(m[pos], m, pos + 1);
            if (m[pos] == (byte)RCPLUS.RC_TID)
                RCPlus.SetNewTID(m, pos + 1);
        }

        /// <summary>
        /// Send_Find_P0/P1 and Send_Next_Find need a DID to find, which the handler does not keep
        /// for a collision: for them (and Nothing) the timer sends nothing.
        /// </summary>
        private void RCPlusTimer_Tick(object sender, EventArgs e)
        {
            if (!GlobalStatus.BiDiBConnected)
                return;
            switch ((RCPLusTimerAction)RCPlus.TimerAction)
            {
                case RCPLusTimerAction.Send_BIND_Dummy:
                    RCPlus.SendRCPlusUnbindAll();
                    RCPlus.TimerAction = (byte)RCPLusTimerAction.Send_Ping_P0;
                    break;
                case RCPLusTimerAction.Send_Ping_P0:
                    RCPlus.RCPlusSendPingPhase((byte)RCPLUS.RC_PING_ONCE_P0);      // next: Send_Ping_P1
                    break;
                case RCPLusTimerAction.Send_Ping_P1:
                    RCPlus.RCPlusSendPingPhase((byte)RCPLUS.RC_PING_ONCE_P1);      // next: Send_Ping_Interval
                    break;
                case RCPLusTimerAction.Send_Ping_Interval:
                    if (++RCPlusPause >= RCPlusPauseTicks)
                    {
                        RCPlusPause = 0;
                        RCPlus.TimerAction = (byte)RCPLusTimerAction.Send_Ping_P0;
                    }
                    break;
            }
        }
    }
}
