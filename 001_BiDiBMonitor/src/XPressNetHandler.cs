/*
 * Connects an XPressNet serial link to BiDiB messages: this class answers some incoming frames
 * itself and turns others into BiDiB message events. A background thread polls the port and hands
 * each chunk to XPExtractMsg on the window's thread. XPExtractMsg cuts the stream at 0xff 0xfe or
 * 0xff 0xfd markers into a 512-slot ring of frames with an XOR check flag, and keeps the raw
 * chunks in a second ring for the log. XPProceedMSG empties both rings, routing each valid frame
 * by its header byte to handlers that either reply through SendToPC, which appends the XOR byte,
 * or raise DefSendMsg with a message number, name, address and parameters. Init must run before
 * any data arrives, since it allocates the frame slots and resets the shared indices; InitSerPort
 * or InitSerialPortReg then sets up the port and starts the reader.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Data;
using System.Threading;
using Microsoft.Win32;

namespace BiDiBMonitor
{
    public class XPressNetHandler
    {
        // Variablen fuer die Queues beim XPressNet
        public int XPMsgTail;
        /// <summary>
        /// Head is the slot the open frame is being written into, and tail is the next finished
        /// frame to dispatch. Both wrap from 511 to 0, and head == tail means no finished frame is
        /// waiting.
        /// </summary>
        public int XPMsgHead;
        /// <summary>
        /// Init allocates every slot with msgsize bytes, and slots are not cleared on reuse, so
        /// only the indices below slot[0] belong to the current frame.
        /// </summary>
        public byte[][] XPMsgFiFo = new byte[512][];
        /// <summary>
        /// Per slot, true when the frame's payload bytes after its start marker XOR to 0.
        /// </summary>
        public bool[] XPMsgCRCok = new bool[512];
        public int XPInputTail;
        public int XPInputHead;
        /// <summary>
        /// Holds a raw copy of each non-empty chunk read from the port for the log; its tail moves
        /// only while GlobalConfig.LogFile is 1.
        /// </summary>
        public byte[][] XPInputFiFo = new byte[512][];
        /// <summary>
        /// Init fills this from the XML file and reports failure when the file yields no table.
        /// </summary>
        public DataSet XPMelder = new DataSet();

        /// <summary>
        /// Running XOR of the open frame's payload bytes.
        /// </summary>
        private int XPMsgXOR;
        /// <summary>
        /// Next write index in the open frame's slot; a start marker sets it to 1, and it ends one
        /// past the last byte written.
        /// </summary>
        private int XPMsgMi;

        // Declaration
        public System.Windows.Forms.Form MainForm;
        public ProceedMSGDe ProceedMSG;

        // Serial port variables 
        public XPSerialPort XPSerialPort = new XPSerialPort();
        /// <summary>
        /// InitSerPort starts this thread on its first successful call and never replaces it.
        /// </summary>
        private Thread ReadThread;

        /// <summary>
        /// Address bytes passed with every BiDiB message raised here; Init sets all four to 0.
        /// </summary>
        private byte[] ifadr = new byte[4];

        public BiDiBnode ifnode;

        /* ----- XPressNet --------------------------  */
        private bool i1_flag;

        public event EventHandler<MsgEventArgs> DefSendMsg;
        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed meanwhile
        /// on another thread cannot turn the call into a null call; handlers run on the caller's
        /// thread.
        /// </summary>
        protected virtual void SendMsg(MsgEventArgs e)
        {
            EventHandler<MsgEventArgs> handler = DefSendMsg;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<TextEventArgs> UpdateText;
        protected virtual void SendText(TextEventArgs e)
        {
            EventHandler<TextEventArgs> handler = UpdateText;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Carries one outgoing BiDiB message; the two arrays are stored by reference, so later
        /// changes to them show in anything a handler kept.
        /// </summary>
        public class MsgEventArgs : EventArgs
        {
            public MsgEventArgs(byte MessageNum, string msgtext, byte[] adr, byte[] param)
            {
                MsgNum = MessageNum;
                MsgText = msgtext;
                AAdr = adr;
                _Param = param;
            }
            public byte MsgNum { get; set; }
            public string  MsgText { get; set; }
            public byte[] AAdr { get; set; }
            public byte[] _Param { get; set; }
        }

        public class TextEventArgs : EventArgs
        {
            public TextEventArgs(string meldetext)
            {
                Meldung = meldetext;
            }
            public string Meldung { get; set; }
        }

        /// <summary>
        /// Reads the value "simulation" under the given HKCU key, creating the key if it is absent.
        /// When the text starts with x or X, the part between the first and last colon becomes the
        /// COM number and the rest the baud rate; for example, x:3:115200 gives COM3 at 115200.
        /// Without such a value, it returns the %%NO-InitSerialPortReg text and touches no port.
        /// </summary>
        public string InitSerialPortReg(string RegSubKey)
        {

            RegistryKey rkey;
            string myport = "%%NO-InitSerialPortReg";

            rkey = Registry.CurrentUser.OpenSubKey(RegSubKey, false);
            if (rkey == null)
            {
                rkey = Registry.CurrentUser.CreateSubKey(RegSubKey);
            }

            if (rkey.GetValue("simulation", null) != null)
            {
                string myset = Convert.ToString(rkey.GetValue("simulation"));
                rkey.Close();
                // An empty text throws at Substring, and a non-numeric baud part throws at
                // Convert.ToInt32; neither exception is caught here.
                if (myset.Substring(0, 1).Equals("x", StringComparison.InvariantCultureIgnoreCase))
                {
                    int spos = myset.IndexOf(":");
                    int epos = myset.LastIndexOf(":");
                    int len = epos - spos - 1;
                    string comport = "COM" + myset.Substring(spos + 1, len);
                    len = myset.Length - epos - 1;
                    int baud = Convert.ToInt32(myset.Substring(epos + 1, len));

                    myport = InitSerPort(comport, baud);
                }
            }
            return (myport);
        }

        /// <summary>
        /// Maps the rate to BaudRateIndex: 57600 → 0, 115200 → 1, 19200 → 2, any other → 3. Only a
        /// supported rate gets the 8N1 port settings and the reader thread, while index 3 returns
        /// an error text. The port is not opened here, and the returned text is the last one
        /// assigned.
        /// </summary>
        public string InitSerPort(string comport, int baud)
        {
            string myport;
            myport = "%%NO-InitSerPort";
            // BaudRateIndex ist ein falscher Index 
            // er muss im entsprechenden Comport-drop list gesetzt werden
            int bd;
            bd = baud;

            switch (bd)
            {
                case 19200:
                    XPSerialPort.BaudRateIndex = 2;
                    break;
                case 115200:
                    XPSerialPort.BaudRateIndex = 1;
                    break;
                case 57600:
                    XPSerialPort.BaudRateIndex = 0;
                    break;
                default:
                    XPSerialPort.BaudRateIndex = 3;
                    break;
            }
            // SerialPort refuses a new PortName while open, so an open port is closed before its
            // name and rate change.
            if (XPSerialPort.XPPort.IsOpen)
            {
                XPSerialPort.XPPort.Close();
                XPSerialPort.XPPort.Dispose();
                myport = "%%INFO : " + XPSerialPort.XPPort.PortName.ToString() + " was open and is closed now!!\n";
            }

            XPSerialPort.XPPort.PortName = comport;
            XPSerialPort.XPPort.BaudRate = baud;

            if (XPSerialPort.BaudRateIndex == 3)
            {
                myport = "%%ERROR: Please define COM-Port and Baudrate !!!\n";
            }
            else
            {
                XPSerialPort.XPPort.PortName = comport;
                XPSerialPort.XPPort.BaudRate = baud;
                XPSerialPort.XPPort.ReadBufferSize = 8192;
                XPSerialPort.XPPort.WriteBufferSize = 4096;
                XPSerialPort.XPPort.Parity = System.IO.Ports.Parity.None;
                XPSerialPort.XPPort.StopBits = System.IO.Ports.StopBits.One;
                XPSerialPort.XPPort.DataBits = 8; //Standard always 8 !!
                XPSerialPort.XPPort.Handshake = System.IO.Ports.Handshake.None;
                // Mono never raises DataReceived, so a thread of its own reads the port once it is open.
                if (ReadThread == null)
                {
                    // Because this runs only while ReadThread is null, repeated calls reuse one
                    // reader.
                    ReadThread = new Thread(ReadPort);
                    // As a background thread it does not keep the process alive after the window
                    // closes.
                    ReadThread.IsBackground = true;
                    ReadThread.Start();
                }

                myport = "BiDiB at " + comport + " with " + baud + " Baud (" + XPSerialPort.BaudRateIndex + ")\n";
            }
            return (myport);
        }

        /// <summary>
        /// Reads every byte waiting now into a fresh buffer and queues its parsing on MainForm's
        /// thread, so the frame rings are touched from that thread when data comes this way. The
        /// event arguments are not read, and ReadPort passes null. MainForm has to be set before
        /// data arrives, because the bytes are already taken from the port when BeginInvoke is
        /// called.
        /// </summary>
        private void DataReceviedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            int iCount = XPSerialPort.XPPort.BytesToRead;
            byte[] comBuffer = new byte[iCount];

            XPSerialPort.XPPort.Read(comBuffer, 0, iCount);
            MainForm.BeginInvoke(
                (EventHandler)delegate
                {
                    XPExtractMsg(comBuffer);
                });

        }

        /// <summary>
        /// Polls forever: while bytes are waiting it handles them and checks again at once;
        /// otherwise it sleeps 5 ms, which bounds the delay before new data is seen.
        /// </summary>
        private void ReadPort()
        {
            while (true)
            {
                try
                {
                    if (XPSerialPort.XPPort.IsOpen && XPSerialPort.XPPort.BytesToRead > 0)
                    {
                        DataReceviedHandler(XPSerialPort.XPPort, null);
                        continue;
                    }
                }
                catch (Exception)
                {
                    // the port was closed while reading, or the main window is gone
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// A 0xff byte arms i1_flag, a following 0xfe or 0xfd closes the open frame and opens a new
        /// one, and every other byte is payload of the open frame. A frame is therefore finished
        /// only when the next start marker arrives, and frames can span chunks because the open
        /// slot, XPMsgMi and XPMsgXOR live in fields.
        /// </summary>
        public void XPExtractMsg(byte[] msg)
        {
            // extrahiert die einzelnen Message aus 
            // dem das msg array wird zerhackt
            // alle bytes von FF *FE bis FF *FD werden extrahiert
            // und in die XPMsgFiFo gesteuert


            int inpcnt;
            byte startc = 0xff;


            // Each call fills this input slot, but the slot is kept only for a non-empty chunk,
            // because only then does the head move on.
            XPInputFiFo[XPInputHead] = new byte[msg.Length];
            byte ss;
            // Checksummenloop und Aufteilung in die verschiedenen Frames
            for (inpcnt = 0; inpcnt < msg.Length; inpcnt++)
            {
                // copy for Log
                XPInputFiFo[XPInputHead][inpcnt] = msg[inpcnt];
                ss = msg[inpcnt];
                // A 0xff byte is never stored as payload; instead, each new frame gets a 0xff
                // written with its marker.
                if (ss == startc)
                {
                    i1_flag = true; //first 0xff could be start of frame
                }
                else if (ss == 0xfe | ss == 0xfd)
                {
                    // neuer Start / Stop mit DCC
                    // Kennziffer in 1. Byte des Array-Elements: Anzahl der Frame-Bytes (incl. Length-Byte)
                    if (i1_flag)
                    {
                        // A 0xfe or 0xfd arriving with no armed flag is dropped, neither stored
                        // nor XORed, and payload bytes leave the flag armed until such a marker
                        // comes.
                        i1_flag = false;
                        // Closing a frame stores its byte count in slot 0 of the finished slot and
                        // whether its bytes XOR to 0 (the last one is the XOR of the others), then
                        // moves head on. That slot must already exist, so Init has to run before any
                        // data is parsed.
                        XPMsgFiFo[XPMsgHead][0] = Convert.ToByte(XPMsgMi);
                        // For example, ff fe 21 24 05 leaves XPMsgMi at 6 and XPMsgXOR at 0x21 ^
                        // 0x24 ^ 0x05 = 0, so when the next marker arrives the slot stores 6 at
                        // index 0 and counts as valid.
                        XPMsgCRCok[XPMsgHead] = XPMsgXOR == 0;
                        XPMsgMi = 1;
                        XPMsgHead++;
                        XPMsgXOR = 0;
                        // Wrapping reuses old arrays as they are, so their stale bytes stay beyond
                        // the new count.
                        if (XPMsgHead > 511)
                        {
                            XPMsgHead = 0;
                        }
                        XPMsgFiFo[XPMsgHead][XPMsgMi++] = 0xff;
                        XPMsgFiFo[XPMsgHead][XPMsgMi++] = ss;
                    }
                }
                // alle Bytes in den gerade aktuellen XPFrame kopieren
                else
                {
                    if (XPMsgMi == 1)
                    {
                        // (the XOR starts anew at each start marker)
                        XPMsgXOR = ss;
                    }
                    else
                    {
                        XPMsgXOR ^= ss;
                    }
                    // Payload goes into the slot of the open frame, behind its start marker.
                    // This bounds check drops payload bytes beyond msgsize (128 by default) so an
                    // over-long frame cannot overrun its slot.
                    if (XPMsgMi >= 0 && XPMsgMi < XPMsgFiFo[XPMsgHead].Length)
                    {
                        // With this bound XPMsgMi never exceeds msgsize, so the Convert.ToByte
                        // above stays in range only while msgsize is at most 255, as the default
                        // 128 is.
                        XPMsgFiFo[XPMsgHead][XPMsgMi++] = ss;
                    }
                }
            }

            if (msg.Length > 0)
            {
                XPInputHead++;
            }
            if (XPInputHead > 511)
            {
                XPInputHead = 0;
            }
            // Raw input is logged only in the same call as dispatch, so chunks that finish no
            // frame wait in the input ring until one does.
            if (XPMsgHead != XPMsgTail)
            {
                XPProceedMSG();
            }
        }

        public delegate void ProceedMSGDe();

        /// <summary>
        /// First drains the raw-input ring into the log when GlobalConfig.LogFile is 1. Then, while
        /// BiDiB is connected, it logs and dispatches each finished frame; with no connection the
        /// frames stay queued for a later call.
        /// </summary>
        private void XPProceedMSG()
        {
            int ml;

            // logfile
            if (GlobalConfig.LogFile == 1)
            {
                while (XPInputHead != XPInputTail)
                {
                    if (XPInputFiFo[XPInputTail].Length > 0)
                    {
                        ml = XPInputFiFo[XPInputTail].Length - 1;
                        // ml is the index of the chunk's last byte, passed on as the end of the
                        // range.
                        SendText(new TextEventArgs("Input XP:|" + GlobalMsg.BiDiBmh.HexByteToBoxSub(XPInputFiFo[XPInputTail], 0, ml) + "|\n"));
                    }
                    XPInputTail++;
                    if (XPInputTail > 511)
                    {
                        XPInputTail = 0;
                    }
                }
            }

            if (GlobalStatus.BiDiBConnected)
            {
                // The tail is read and advanced through GlobalMsg.XPmh while the slots come from
                // this instance, so the two line up only when GlobalMsg.XPmh is this handler.
                while (GlobalMsg.XPmh.XPMsgTail != GlobalMsg.XPmh.XPMsgHead)
                {
                    // Every frame is logged before the checks below, valid or not.
                    SendText(new TextEventArgs("XPIN - : " +
                        GlobalMsg.BiDiBmh.HexByteToBox(XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail], XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail][0]) + "\n"));


                    // Index 1 and 2 hold the start marker, index 3 the header byte, and index 4 on
                    // the sub command. A frame with a wrong XOR byte is left out.
                    if (XPMsgCRCok[GlobalMsg.XPmh.XPMsgTail] && XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail][1] == 0xff && XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail][2] == 0xfe)
                    {
                        // Frames opened by 0xfd or failing the XOR check never reach this switch,
                        // and any header other than these three is only logged.
                        switch (XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail][3])
                        {
                            case 0x21:
                                XPFromPCforSystem(XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail]);
                                break;
                            case 0xe3:
                                XPFromPCforLoco(XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail]);
                                break;
                            case 0xe4:
                                XPFromPCforLocoSpeed(XPMsgFiFo[GlobalMsg.XPmh.XPMsgTail]);
                                break;
                            default:
                                break;
                        }
                        }

                    // The tail moves on for every frame, so a skipped frame is dropped for good.
                    GlobalMsg.XPmh.XPMsgTail++;
                    if (GlobalMsg.XPmh.XPMsgTail > 511)
                    {
                        GlobalMsg.XPmh.XPMsgTail = 0;
                    }
                }
            }
        }

    
        /// <summary>
        /// Only sub command 0 at index 4 is answered, through XPSendLocoInfo; any other value is
        /// ignored.
        /// </summary>
        private void XPFromPCforLoco(byte[] msg)
        {
            byte[] xpmsg = new byte[30];
            int ml = 0;
            xpmsg[ml++] = 0xff;
            xpmsg[ml++] = 0xfe;

            int l = msg[4];
            switch (l)
            {
                case 0:
                    XPSendLocoInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only these four sub commands reach XPSendLocoSpeed, so its switch always sets para[2].
        /// </summary>
        private void XPFromPCforLocoSpeed(byte[] msg)
        {
            byte[] xpmsg = new byte[30];
            int ml = 0;
            xpmsg[ml++] = 0xff;
            xpmsg[ml++] = 0xfe;

            int l = msg[4];
            switch (l)
            {
                case 0x10:	// Command for 14 step
                    XPSendLocoSpeed(msg, 14);
                    break;
                case 0x11:	//	27 step Command 
                    XPSendLocoSpeed(msg, 27);
                    break;
                case 0x12:	//	28 step Command 
                    XPSendLocoSpeed(msg, 28);
                    break;
                case 0x13:	//	128 step Command 
                    XPSendLocoSpeed(msg, 128);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Builds the nine parameters of message 100, MSG_CS_DRIVE, from the address at index 5 and
        /// 6 and the speed byte at index 7: para[0] is the low address byte, para[1] the high one
        /// with its top two bits cleared, para[2] a step code, para[4] the speed byte unchanged,
        /// and para[5] to para[8] zero. For example, 0xC4 0xD2 gives para[1] = 0x04 and para[0] =
        /// 0xD2, which is address 1234.
        /// </summary>
        private void XPSendLocoSpeed(byte[] msg, int steps)
        {
            byte[] para = new byte[9];
            // A long address comes in with the top two bits of its high byte set, e.g. 0xC1 gives
            // 0x01; a short one (below 100) has the high byte 0x00.
            para[1] = Convert.ToByte(msg[5] & 0x3f);
            para[0] = msg[6];
            // 27 and 28 steps share step code 0x02.
            switch (steps)
            {

                case 14:
                    para[2] = 0x00;
                    break;
                case 27:
                    para[2] = 0x02;
                    break;
                case 28:
                    para[2] = 0x02;
                    break;
                case 128:
                    para[2] = 0x03;
                    break;
            }
            para[3] = 0x01; // FWD
            para[4] = msg[7];
            para[5] = 0x00;
            para[6] = 0x00;
            para[7] = 0x00;
            para[8] = 0x00;
            
            // The same zeroed ifadr array goes with every message this class raises.
            SendMsg(new MsgEventArgs(100, "MSG_CS_DRIVE", ifadr, para));
        }

        /// <summary>
        /// Takes no input, so every query gets the same bytes e4 02 80 02 00 framed as 0xfe,
        /// whatever address was asked for.
        /// </summary>
        private void XPSendLocoInfo()
        {
            byte[] xpmsg = new byte[30];
            int ml = 0;
            xpmsg[ml++] = 0xff;
            xpmsg[ml++] = 0xfe;

            xpmsg[ml++] = 0xe4;


            xpmsg[ml++] = 0x02;
            xpmsg[ml++] = 0x80;  // fwd , direction 14 , no function

            xpmsg[ml++] = 0x02;
            xpmsg[ml++] = 0x00;

            SendToPC(xpmsg, ml, 0xfe);


        }

        
        /// <summary>
        /// Reads the sub command at index 4: 0x21 gets a fixed four-byte reply, 0x24 followed by
        /// 0x05 gets a status reply, and 0x80 and 0x81 switch power off and on; other values are
        /// ignored.
        /// </summary>
        private void XPFromPCforSystem(byte[] msg)
        {
            byte[] xpmsg = new byte[30];
            int ml = 0;
            xpmsg[ml++] = 0xff;
            xpmsg[ml++] = 0xfe;

            int l = msg[4];
            switch (l)
            {
                case 0x21:
                    xpmsg[ml++] = 0x63;
                    xpmsg[ml++] = 0x21;
                    xpmsg[ml++] = 0x36;
                    xpmsg[ml++] = 0x00;
                    SendToPC(xpmsg, ml, 0xfe);
                    break;
                case 0x24:
                    if (msg[5] == 0x05)
                    {
                        // PowerON pruefen
                        byte l1 = 0x00;
                        // DCCOn 2 reports 0x01 and DCCOn 1 reports 0x02 in the third reply byte;
                        // any other value leaves 0x00.
                        if (GlobalConfig.DCCOn == 2){
                        l1 = 0x01;
                        }
                        if (GlobalConfig.DCCOn == 1)
                        {
                            l1 = 0x02;
                        }
                        

                        xpmsg[ml++] = 0x62;
                        xpmsg[ml++] = 0x22;
                        xpmsg[ml++] = l1;
                        SendToPC(xpmsg, ml, 0xfe);
                    }
                    break;
                case 0x80:
                    XPAllOff(msg);
                    break;
                case 0x81:
                    XPAllOn(msg);
                    break;
                default:
                    break;
            }
        }

        // Off is sent
        private void XPAllOff(byte[] msg)
        {
            byte[] xpmsg = new byte[30];
            int idx = 0;
            xpmsg[idx++] = 0xff;
            xpmsg[idx++] = 0xfe;
            // Acts only when the byte after 0x80 is 0xa1, which equals 0x21 ^ 0x80, the XOR byte
            // of a frame holding just those two bytes. It then raises MSG_BOOST_OFF (48) and
            // MSG_CS_SET_STATE (98) with 0, answers 01 05 as a 0xfe frame, and sends 61 00 twice
            // as 0xfd frames.
            if (msg[5] == 0xa1)
            {
                // AutomatOff
                byte[] a = new byte[1];
                // One parameter array serves both messages, so a handler that keeps it sees the
                // last value written.
                a[0] = 0;
                SendMsg(new MsgEventArgs(48, "MSG_BOOST_OFF", ifadr, a));
                a[0] = 0;
                SendMsg(new MsgEventArgs(98, "MSG_CS_SET_STATE", ifadr, a));
                xpmsg[idx++] = 0x01;   // PowerOff
                xpmsg[idx++] = 0x05;   // 
                SendToPC(xpmsg, idx, 0xfe);
                if (GlobalConfig.DCCOn == 3 && GlobalConfig.BoosterOn)
                {
                    // Resetting idx to 2 makes the new bytes overwrite the previous reply behind
                    // the two lead bytes.
                    idx = 2;
                    xpmsg[idx++] = 0x61;   // PowerOff
                    xpmsg[idx++] = 0x00;   // 
                    SendToPC(xpmsg, idx, 0xfd);
                    SendToPC(xpmsg, idx, 0xfd);
                }
                else
                {
                    idx = 2;
                    xpmsg[idx++] = 0x61;   // PowerOff
                    xpmsg[idx++] = 0x00;   // 
                    SendToPC(xpmsg, idx, 0xfd);
                    SendToPC(xpmsg, idx, 0xfd);
                }
            }
        }

        // On is sent
        private void XPAllOn(byte[] msg)
        {
            byte[] xpmsg = new byte[30];
            int idx = 0;
            xpmsg[idx++] = 0xff;
            xpmsg[idx++] = 0xfe;
            // Works like XPAllOff but for 0xa0 = 0x21 ^ 0x81: it raises MSG_BOOST_ON (49), sets
            // state 3, and its 0xfd replies carry 61 01.
            if (msg[5] == 0xa0)
            {
                // AutomatOn
                byte[] a = new byte[1];
                a[0] = 0;
                SendMsg(new MsgEventArgs(49, "MSG_BOOST_ON", ifadr, a));
                a[0] = 3;
                SendMsg(new MsgEventArgs(98, "MSG_CS_SET_STATE", ifadr, a));
                xpmsg[idx++] = 0x01;   // PowerOff
                xpmsg[idx++] = 0x05;   // 
                SendToPC(xpmsg, idx, 0xfe);
                if (GlobalConfig.DCCOn == 3 && GlobalConfig.BoosterOn)
                {
                    idx = 2;
                    xpmsg[idx++] = 0x61;   // PowerOn
                    xpmsg[idx++] = 0x01;   // 
                    SendToPC(xpmsg, idx, 0xfd);
                    SendToPC(xpmsg, idx, 0xfd);
                }
                else
                {
                    idx = 2;
                    xpmsg[idx++] = 0x61;   // PowerOn
                    xpmsg[idx++] = 0x01;   // 
                    SendToPC(xpmsg, idx, 0xfd);
                    SendToPC(xpmsg, idx, 0xfd);
                }
            }
        }

        /// <summary>
        /// Sends 0xff, msgtype, bytes 2 to ml-1 of xpmsg and their XOR, ml + 1 bytes in all; bytes
        /// 0 and 1 of xpmsg are replaced. For example, ff fe 01 05 with ml 4 goes out as ff fe 01
        /// 05 04, since 0x01 ^ 0x05 = 0x04.
        /// </summary>
        private void SendToPC(byte[] xpmsg, int ml, byte msgtype)
        {
            byte[] xpsend = new byte[ml + 2];
            int i;
            byte l = 0;
            bool first = true;
            xpsend[0] = 0xff;
            xpsend[1] = msgtype;
            for (i = 2; i < ml; i++)
            {
                if (first)
                {
                    first = false;
                    l = xpmsg[i];
                }
                else
                {
                    l = Convert.ToByte(l ^ xpmsg[i]);
                }

                xpsend[i] = xpmsg[i];
            }
            xpsend[i++] = l;
            // Nothing is written unless the port is open and GlobalConfig.XPressNet is set, and
            // either outcome is logged.
            if (XPSerialPort.XPPort.IsOpen && GlobalConfig.XPressNet)
            {
                // Port senden
                XPSerialPort.XPPort.Write(xpsend, 0, i);
                SendText(new TextEventArgs("XPOUT  : " +
                GlobalMsg.BiDiBmh.HexByteToBox(xpsend, i) + "\n"));
            }
            else
            {
                SendText(new TextEventArgs("%%ERROR: Serial Port for XP is NOT connected or open\n"));
            }


        }


        /// <summary>
        /// Returns 1 when MsgXML exists and reads into at least one table, else 2. On 2 it clears
        /// GlobalConfig.XPressNet and changes nothing else, so the frame slots stay null. On 1 it
        /// gives each of the 512 slots msgsize bytes and resets both rings, the open-frame state
        /// and ifadr.
        /// </summary>
        public byte Init(int msgsize, string MsgXML)
        {
            // MsgXML : XML with address
            byte l = 1;
            l = 2;
            if (File.Exists(MsgXML))
            {
                l = 1;
                // ReadXml adds to what XPMelder already holds, so the table count after a second
                // Init includes earlier tables.
                XPMelder.ReadXml(MsgXML);
                if (XPMelder.Tables.Count < 1)
                {
                    // no Table : wrong order of values
                    l = 2;
                }
            }
            if (l == 2)
            {
                GlobalConfig.XPressNet = false;
            }
            else
            {

                // FiFo initialsieren
                for (int i = 0; i < 512; i++)
                {
                    XPMsgFiFo[i] = new byte[msgsize];
                }
                XPMsgTail = 0;
                XPMsgHead = 0;
                XPInputTail = 0;
                XPInputHead = 0;
                XPMsgXOR = 0;
                // Starting at 0 makes the first start marker close slot 0 as a frame of count 0,
                // along with any bytes seen before it. Because 0xff is never stored as payload,
                // its index 1 cannot be 0xff, so dispatch logs that slot and skips it.
                XPMsgMi = 0;
                i1_flag = false;
                ifadr[0] = 0;
                ifadr[1] = 0;
                ifadr[2] = 0;
                ifadr[3] = 0;
            }
            return l;
        }

        /// <summary>
        /// Uses 128-byte slots and a relative path, which File.Exists resolves against the current
        /// directory.
        /// </summary>
        public byte Init()
        {
            byte l = 1;
            l = Init(128, "data/XPMelderAddress.xml");
            return l;
        }
        public byte Init(string MsgXML)
        {
            byte l = 1;
            l = Init(128, MsgXML);
            return l;
        }


    }
}
