using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBMonitor
{
    /// <summary>
    /// The command station's jobs of the main window: track power (MSG_CS_SET_STATE) and boosters
    /// (MSG_BOOST_ON/OFF) with their state in the menu, the POM window and its log, the loco throttles.
    /// </summary>
    public partial class MainForm
    {
        private MSG_CS_POM_Direct PomForm;
        private List<DecoderOnTrack> Throttles = new List<DecoderOnTrack>();
        private ListOfStatus SpeedStatus = new ListOfStatus();
        private RichTextBox rtbPomLog = new RichTextBox();

        private void InitCommandStation()
        {
            // the booster table also shows voltage and temperature (BoosterNode.Voltage, .Temp)
            OLVColumn vol = new OLVColumn("Voltage", "Voltage"), temp = new OLVColumn("Temperature", "Temp");
            OLV_Booster.AllColumns.AddRange(new[] { vol, temp });
            OLV_Booster.Columns.AddRange(new ColumnHeader[] { vol, temp });
            rtbPomLog.Dock = DockStyle.Fill;
            rtbPomLog.ReadOnly = true;
            rtbPomLog.WordWrap = false;
            rtbPomLog.Font = rtbLog.Font;
            TabPage tp = new TabPage("POM log");
            tp.Controls.Add(rtbPomLog);
            tabControlInfo.TabPages.Add(tp);
            GlobalMsg.POMLogHandler.rtb_pomlog = rtbPomLog;
            GlobalStatus.DCC = 0xFF;    // not known until the command station answers
            ShowTrackState();
        }

        private static bool TrackGo
        {
            get { return GlobalStatus.DCC == 3 || GlobalStatus.DCC == 4; }     // GO, GO_IGN_WD
        }

        /// <summary>
        /// A command station (the interface that DCCCmdHandler addresses) tells its track state.
        /// </summary>
        private void QueryTrackState(BiDiBnode bn)
        {
            if (bn.adr1 == 0 && (bn.ClassID1 & (byte)ClassID1.ClassID_DCCDriving) != 0)
            {
                Send(bn, "MSG_CS_SET_STATE", 0xFF);
            }
        }

        private void TrackState(byte state)
        {
            GlobalStatus.DCC = GlobalConfig.DCCOn = state;
            ShowTrackState();
        }

        private void BoosterState(BiDiBnode bn)
        {
            GlobalStatus.Booster = bn.BoosterState.State;
            GlobalConfig.BoosterOn = bn.BoosterState.State >= (byte)BoosterStat.BIDIB_BST_STATE_ON;
            ShowTrackState();
        }

        private void ShowTrackState()
        {
            Image img;
            switch (GlobalStatus.DCC)
            {
                case 0: img = Properties.Resources.DCC_OFF_00; break;
                case 1: img = Properties.Resources.DCC_STOP_01; break;
                case 2: img = Properties.Resources.DCC_SOFTSTOP_02; break;
                case 3: img = Properties.Resources.DCC_GO_03; break;
                case 4: img = Properties.Resources.DCC_GO_IGN_WD_04; break;
                case 8: img = Properties.Resources.DCC_PROG_08; break;
                case 9: img = Properties.Resources.DCC_PROGBUSY_09; break;
                case 0x0D: img = Properties.Resources.DCC_BUSY_0D; break;
                default: img = Properties.Resources.DCC_QUERY_FF; break;
            }
            dccStateToolStripMenuItem.Image = img;
            dccStateToolStripMenuItem.Text = "DCC: " + (GlobalStatus.DCC == 0xFF ? "?" : TrackGo ? "on" : string.Format("off (0x{0:X2})", GlobalStatus.DCC));
            boosterStateToolStripMenuItem.Image = GlobalConfig.BoosterOn ? Properties.Resources.BoosterON : Properties.Resources.BoosterOFF_00;
            boosterStateToolStripMenuItem.Text = "Booster: " + (GlobalConfig.BoosterOn ? "on" : "off");
            if (PomForm != null)
            {
                PomForm.DCCOut = TrackGo;
                PomForm.SetSendButton(TrackGo);
            }
        }

        /// <summary>
        /// Switches the track of the command station on (GO) or off.
        /// </summary>
        private void dccStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Send(new byte[4], GlobalMsg.BiDiBmh.GetMessageNum("MSG_CS_SET_STATE"), (byte)(TrackGo ? 0 : 3));
        }

        /// <summary>
        /// Switches every booster on or off (each node only itself).
        /// </summary>
        private void boosterStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendToBoosters(GlobalConfig.BoosterOn ? "MSG_BOOST_OFF" : "MSG_BOOST_ON");
        }

        private void SendToBoosters(string name)
        {
            foreach (BiDiBnode bn in GlobalData.NodeList.ToArray())
            {
                if ((bn.ClassID1 & (byte)ClassID1.ClassID_Booster) != 0)
                    Send(bn, name, 0);
            }
        }

        private void pomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PomForm == null)
            {
                PomForm = new MSG_CS_POM_Direct();
                PomForm.UpdateText += (s, ev) => Log(ev.Meldung);
                PomForm.FormClosed += (s, ev) => PomForm = null;
                ShowTrackState();
            }
            PomForm.Show();
            PomForm.BringToFront();
        }

        /// <summary>
        /// A throttle for the device chosen in its list; at most NumberOfLokControls are open.
        /// </summary>
        private void driveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Throttles.Count >= Math.Max(1, (int)GlobalConfig.NumberOfLokControls))
            {
                Throttles[Throttles.Count - 1].BringToFront();
                return;
            }
            DecoderOnTrack t = new DecoderOnTrack(0);
            t.UpdateText += (s, ev) => Log(ev.Meldung);
            t.FormClosed += (s, ev) => Throttles.Remove(t);
            Throttles.Add(t);
            t.Show();
        }

        /// <summary>
        /// MSG_BM_CV: ADDR_L, ADDR_H (bits 7..6 the address kind, as in MSG_CS_POM), CV_L, CV_H (CV 1 = 0), DATA.
        /// </summary>
        private void PomCV(byte[] m, int pos)
        {
            byte adrl = m[pos], adrh = (byte)(m[pos + 1] & 0x3F);
            int cv = m[pos + 2] | m[pos + 3] << 8;
            GlobalMsg.POMLogHandler.LogMSG_BM_CV(false, "MSG_BM_CV", m[pos + 4], adrh, adrl, cv);
            if (PomForm != null)
                PomForm.SetCVValue(m[pos + 4], adrh, adrl, cv);
        }

        /// <summary>
        /// MSG_BM_XPOM: the address or decoder id (5 bytes), OPCODE, CV_L, CV_H, CV_X (CV 1 = 0), DATA[1..4].
        /// </summary>
        private void PomXPOM(byte[] m, int pos, int end)
        {
            byte[] uid = { m[pos], m[pos + 1], m[pos + 2], m[pos + 3] };
            byte[] data = new byte[4];
            Array.Copy(m, pos + 9, data, 0, Math.Max(0, Math.Min(4, end - pos - 9)));
            int cv = (m[pos + 6] | m[pos + 7] << 8 | m[pos + 8] << 16) + 1;
            GlobalMsg.POMLogHandler.LogMSG_BM_XPOM(false, "MSG_BM_XPOM", data, m[pos + 4], uid, cv, m[pos + 5]);
            if (PomForm != null)
                PomForm.SetCVBlockValue(data, m[pos + 4], uid, cv);
        }

        /// <summary>
        /// MSG_BM_SPEED: ADDR_L, ADDR_H, SPEED_L, SPEED_H (km/h).
        /// </summary>
        private void LocoSpeed(BiDiBnode bn, byte[] m, int pos)
        {
            int speed = m[pos + 2] | m[pos + 3] << 8;
            SpeedStatus.SetSpeed(bn.LOSM, m[pos + 1], m[pos], speed);
            foreach (DecoderOnTrack t in Throttles)
                t.SetSpeed(speed, m[pos + 1], m[pos]);
        }
    }
}
