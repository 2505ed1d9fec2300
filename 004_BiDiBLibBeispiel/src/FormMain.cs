/*
 * Runs a small BiDiB host window: at start it sets up the message handler, hooks ProcessMSG as its
 * callback and logs the serial-port text returned from the registry lookup. Connect opens the port
 * and sends MSG_SYS_GET_MAGIC to address 0. Each time the library calls ProcessMSG, the method
 * drains the raw-input ring (when logging is on) and then the message ring, splits each buffer
 * into messages and logs them. Only MSG_SYS_MAGIC is acted on: its first valid reply triggers a
 * one-time reset-and-enable sequence, guarded by GlobalStatus.ResetSend.
 */
using System;
using System.Windows.Forms;

namespace BiDiBLibBeispiel
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The one handler instance every method here reads queues from and sends through.
        /// </summary>
        BiDiBLib.BiDiBMsgHandler BiDiBMsg = new BiDiBLib.BiDiBMsgHandler();

        public FormMain()
        {
            InitializeComponent();
            BiDiBMsg.Init();
            BiDiBMsg.MainForm = this;
            BiDiBMsg.ProceedMSG = ProcessMSG;
            // Zero allows CallMSG_SYS_MAGIC to send its startup sequence once.
            GlobalStatus.ResetSend = 0;
            GlobalStatus.log = true;
            String _port = BiDiBMsg.InitSerialPortReg("Software\\BiDiBLib\\Beispiel");
            RTBLog.Text += _port + "\n";
        }

        // Routine, die von der BiDiBLibrary gerufen wird, um die Rückmeldungen auszuwerten
        public void ProcessMSG()
        {
            int pos, StartCopy, End;
            byte[] address = new byte[4];
            String MsgString;

            // This if governs the whole while loop below, so with logging off the input ring is
            // not drained here.
            if (GlobalStatus.log)
            // Rohdaten-Log vorhanden? Dann PI-String ausgeben
            while (BiDiBMsg.InputHead != BiDiBMsg.InputTail)
            {
                // Both arguments use the same slot, because InputTail++ only takes effect after
                // the third argument reads it, so the tail then advances by one.
                RTBLog.Text += "Input  : |" + BiDiBMsg.HexByteToBoxSub(BiDiBMsg.InputFiFo[BiDiBMsg.InputTail], 0, BiDiBMsg.InputFiFo[BiDiBMsg.InputTail++].Length - 1) + " |\n";
                // The ring has 512 slots, 0 to 511.
                if (BiDiBMsg.InputTail > 511) BiDiBMsg.InputTail = 0;
            }

            // Die Messages sind in einer FiFo - Schlange gepuffert
            while (BiDiBMsg.MsgTail != BiDiBMsg.MsgHead)                                                  // Nachricht vorhanden?
            {
                pos = 1;
                // Byte 0 of a buffer holds its length; parsing stops once pos reaches that value
                // minus 2, e.g. 10 gives End = 8.
                End = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][0] - 2;
                while (pos < End)                                                                       // Nachricht auswerten 
                {
                    StartCopy = pos;
                    GlobalMsg.MsgStart = pos;
                    byte StrucLen = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++];                                                        // Strukturlänge
                    GlobalMsg.MsgLen = StrucLen;
                    GlobalMsg.MsgAdr1 = address[0] = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++];                                          // Empfängeradresse (Zeiger auf Hostadresse)
                    GlobalMsg.MsgAdr2 = address[1] = 0;
                    GlobalMsg.MsgAdr3 = address[2] = 0;
                    GlobalMsg.MsgAdr4 = address[3] = 0;
                    // A nonzero first address byte starts a stack of up to four nonzero bytes; a
                    // zero ends it. With address 0 the zero byte itself ends the stack.
                    if ((GlobalMsg.MsgAdr1 > 0) && (BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos] > 0))
                    {
                        address[1] = GlobalMsg.MsgAdr2 = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++];
                        if (BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos] > 0)
                        {
                            address[2] = GlobalMsg.MsgAdr3 = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++];
                            if (BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos] > 0)
                            {
                                address[3] = GlobalMsg.MsgAdr4 = BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++];
                            }
                        }
                        // Steps over the zero that ends the stack.
                        pos++;
                    }
                    else if (GlobalMsg.MsgAdr1 > 0) pos++;
                    address[0] = GlobalMsg.MsgAdr1;
                    address[1] = GlobalMsg.MsgAdr2;
                    address[2] = GlobalMsg.MsgAdr3;
                    address[3] = GlobalMsg.MsgAdr4;
                    // Skips the one byte between the address and the type byte. Example: length at
                    // 1, address 0x01 at 2, zero at 3, type at 5.
                    pos++;
                    MsgString = BiDiBMsg.GetMsgString(BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos]);
                    RTBLog.Text += "IN --- : " + MsgString + " " + BiDiBMsg.HexByteToBoxSub(BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail], 1, GlobalMsg.MsgLen) + "\n";
                    // hier Nachricht auswerten und entsprechende Funktion rufen
                    ExecMessages(address, BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail][pos++], BiDiBMsg.MsgFiFo[BiDiBMsg.MsgTail], pos);
                    // Next message starts after the length byte and MsgLen bytes, e.g. StartCopy 1
                    // and MsgLen 5 give 7.
                    pos = StartCopy + GlobalMsg.MsgLen + 1;
                }
                BiDiBMsg.MsgTail++;
                if (BiDiBMsg.MsgTail > 511) BiDiBMsg.MsgTail = 0;
            }
            BiDiBMsg.ProceedMSGRunning = false;
            RTBLog.SelectionStart = RTBLog.TextLength;
            RTBLog.ScrollToCaret();
        }

        private void ExecMessages(byte[] adr, byte msg, byte[] param, int pos)
        {
            // Every other type is only logged.
            if (msg == BiDiBMsg.GetMessageNum("MSG_SYS_MAGIC")) CallMSG_SYS_MAGIC(adr, param, pos);
        }

        private void CallMSG_SYS_MAGIC(byte[] adr, byte[] param, int pos)
        {
            // Acts only when the first two data bytes are 0xFE then 0xAF.
            if ((param[pos] == 0xFE) && (param[pos + 1] == 0xAF))
            {
                if (GlobalStatus.ResetSend == 0)
                {
                    RTBLog.Text += BiDiBMsg.SendMsgNoParam(adr, "MSG_SYS_RESET", true, 0, false);
                    // Blocks the calling thread for one second after the reset before the next
                    // sends.
                    System.Threading.Thread.Sleep(1000);
                    RTBLog.Text += BiDiBMsg.SendMsgNoParam(adr, "MSG_SYS_GET_MAGIC", true, 1, false);
                    RTBLog.Text += BiDiBMsg.SendMsgOneParam(adr, "MSG_SYS_PING", 0xEE, true, 2, false);
                    RTBLog.Text += BiDiBMsg.SendMsgNoParam(adr, "MSG_SYS_GET_UNIQUE_ID", true, 3, false);
                    RTBLog.Text += BiDiBMsg.SendMsgNoParam(adr, "MSG_SYS_ENABLE", true, 4, false);
                    // Later magic replies no longer resend the sequence.
                    GlobalStatus.ResetSend = 1;
                }
            }
        }

        // Schaltfläche "Connect" gedrückt
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            byte[] address = new byte[4] { 0x00, 0x00, 0x00, 0x00 };
            BiDiBMsg.BiDiBSerPort.BiDiBPort.Open();
            // All-zero address; each send returns text that is appended to the log.
            RTBLog.Text += BiDiBMsg.SendMsgNoParam(address, "MSG_SYS_GET_MAGIC", true, 0, false);
            RTBLog.Text += BiDiBMsg.SendMsgNoParam(address, "MSG_SYS_GET_MAGIC", true, 0, false);
        }

        // Ende
        private void buttonExit_Click(object sender, EventArgs e)
        {
            BiDiBMsg.BiDiBSerPort.BiDiBPort.Close();
            BiDiBMsg.BiDiBSerPort.BiDiBPort.Dispose();
            Close();
        }
    }
}
