/*
 * Moves BiDiB packets between the program and the interface. Init must run first: it allocates the
 * MsgFiFo slots that ExtractMsg writes into, resets the framing state and loads the message table
 * that maps names to type numbers. InitSerPort, or InitSerialPortReg from a registry value, sets
 * up the serial port and starts one background thread. That thread hands raw bytes to ExtractMsg,
 * on the main form's thread when MainForm is set. ExtractMsg unframes and CRC-checks them, queues
 * each good packet at MsgHead and calls ProceedMSG. Sending goes through the SendMsg overloads to
 * SendMsgMultiParam, which frames each packet and writes it to NetSend or the serial port.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Xml;
using Microsoft.Win32;

namespace BiDiBLib
{
    /// <summary>
    /// Owns the serial port to the BiDiB interface: frames and sends messages, splits the received
    /// bytes into packets and hands them to the main form through ProceedMSG.
    /// </summary>
    public class BiDiBMsgHandler
    {
        // Variablen fuer die Queues beim BiDiB
        public int MsgTail;
        public int MsgHead;
        /// <summary>
        /// 512 slots, each a 512-byte buffer allocated by Init; ExtractMsg stores a packet as
        /// [count][packet bytes including the CRC], where the count is the packet length plus one.
        /// </summary>
        public byte[][] MsgFiFo = new byte[512][];
        public int InputTail;
        /// <summary>
        /// InputFiFo keeps each received chunk as it came; InputHead moves on only for chunks that
        /// are not empty and wraps after 511.
        /// </summary>
        public int InputHead;
        public byte[][] InputFiFo = new byte[512][];
        public XmlDocument MessagesXML = new XmlDocument();

        /// <summary>
        /// The unescaped bytes since the last 0xFE, together with packetLen and escape; they
        /// persist between ExtractMsg calls, so a packet split over two reads is joined.
        /// </summary>
        private byte[] packet = new byte[512];
        private int packetLen;
        private bool escape;

        // Declaration
        public System.Windows.Forms.Form MainForm;
        public ProceedMSGDe ProceedMSG;
        /// <summary>
        /// ExtractMsg calls ProceedMSG only while this is false and sets it first; Init clears it,
        /// and otherwise only code outside this class can clear it.
        /// </summary>
        public bool ProceedMSGRunning;

        // Serial port variables 
        public BiDiBSerialPort BiDiBSerPort = new BiDiBSerialPort();
        /// <summary>
        /// Created at most once per handler; it reads BiDiBSerPort.BiDiBPort again on every pass,
        /// so a later InitSerPort with another port needs no new thread.
        /// </summary>
        private Thread ReadThread;
        // set while the interface is reached over the network: the framed packets go there instead of the serial port
        public Action<byte[], int> NetSend;

        public delegate void ProceedMSGDe();

        public void Init()
        {
            // FiFo initialsieren
            for (int i = 0; i < 512; i++)
            {
                MsgFiFo[i] = new byte[512];
            }
            MsgTail = 0;
            MsgHead = 0;
            InputTail = 0;
            InputHead = 0;
            packetLen = 0;
            escape = false;
            ProceedMSGRunning = false;

            // A missing table leaves MessagesXML empty: GetMessageNum then gives 0, so every send
            // by name returns the unknown-message error, and GetMsgString gives "-Not valid-".
            string xmlpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/Messages.bidib");
            if (File.Exists(xmlpath))
            {
                // With no resolver, nothing external (DTDs, entities) is fetched while the table
                // loads.
                MessagesXML.XmlResolver = null;
                MessagesXML.Load(xmlpath);
            }
        }

        /// <summary>
        /// Opens the HKCU subkey read-only and creates it when it is missing; without a simulation
        /// value starting with x, the port is left alone and "%%NO-InitSerialPortReg" is returned.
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

            // The simulation value reads like x:port:baud; the text between the first and last
            // colon becomes the COM number.
            if (rkey.GetValue("simulation", null) != null)
            {
                string myset = Convert.ToString(rkey.GetValue("simulation"));
                if (myset.Substring(0, 1).Equals("x", StringComparison.InvariantCultureIgnoreCase))
                {
                    int spos = myset.IndexOf(":");
                    int epos = myset.LastIndexOf(":");
                    // Example: "x:3:115200" gives spos 1 and epos 3, so Substring(2, 1) is "3",
                    // which makes COM3, and the text after the last colon gives the baud rate
                    // 115200.
                    string comport = "COM" + myset.Substring(spos + 1, epos - spos - 1);
                    int baud = Convert.ToInt32(myset.Substring(epos + 1));

                    myport = InitSerPort(comport, baud);
                }
            }
            rkey.Close();
            return (myport);
        }

        public string InitSerPort(string comport, int baud)
        {
            string myport;

            // Only 1000000, 115200 and 19200 Baud are known (index 0, 1, 2); any other rate gives
            // index 3, which leaves the port unconfigured and returns the error text.
            switch (baud)
            {
                case 19200:
                    BiDiBSerPort.BaudRateIndex = 2;
                    break;
                case 115200:
                    BiDiBSerPort.BaudRateIndex = 1;
                    break;
                case 1000000:
                    BiDiBSerPort.BaudRateIndex = 0;
                    break;
                default:
                    BiDiBSerPort.BaudRateIndex = 3;
                    break;
            }
            // Closed before its settings change; this method never opens the port, so the reader
            // thread sees no data until the port is opened elsewhere.
            if (BiDiBSerPort.BiDiBPort.IsOpen)
            {
                BiDiBSerPort.BiDiBPort.Close();
            }

            if (BiDiBSerPort.BaudRateIndex == 3)
            {
                myport = "%%ERROR: Please define COM-Port and Baudrate !!!\n";
            }
            else
            {
                BiDiBSerPort.ComPort = comport;
                BiDiBSerPort.BiDiBPort.PortName = comport;
                BiDiBSerPort.BiDiBPort.BaudRate = baud;
                BiDiBSerPort.BiDiBPort.ReadBufferSize = 8192;
                BiDiBSerPort.BiDiBPort.WriteBufferSize = 4096;
                BiDiBSerPort.BiDiBPort.Parity = Parity.None;
                BiDiBSerPort.BiDiBPort.StopBits = StopBits.One;
                BiDiBSerPort.BiDiBPort.DataBits = 8;
                BiDiBSerPort.BiDiBPort.Handshake = Handshake.None;
                // Mono never raises DataReceived, so a thread of its own reads the port once it is open.
                if (ReadThread == null)
                {
                    ReadThread = new Thread(ReadPort);
                    // A background thread does not keep the process alive after the main form
                    // closes.
                    ReadThread.IsBackground = true;
                    ReadThread.Start();
                }
                myport = "BiDiB at " + comport + " with " + baud + " Baud (" + BiDiBSerPort.BaudRateIndex + ")\n";
            }
            return (myport);
        }

        private void ReadPort()
        {
            while (true)
            {
                byte[] comBuffer = null;
                try
                {
                    SerialPort port = BiDiBSerPort.BiDiBPort;
                    // A closed port counts as no data, so the loop only polls it.
                    int iCount = port.IsOpen ? port.BytesToRead : 0;
                    if (iCount > 0)
                    {
                        comBuffer = new byte[iCount];
                        // Read may return fewer bytes than BytesToRead reported; the buffer is cut
                        // to the count actually read.
                        Array.Resize(ref comBuffer, port.Read(comBuffer, 0, iCount));
                    }
                }
                catch (Exception)
                {
                    // the port was closed while reading
                }
                if (comBuffer == null)
                {
                    // An empty poll or a failed read waits 5 ms, so the loop does not spin.
                    Thread.Sleep(5);
                }
                else if (MainForm != null)
                {
                    // The FIFOs are only touched from the form's thread.
                    MainForm.BeginInvoke((EventHandler)delegate { ExtractMsg(comBuffer); });
                }
                else
                {
                    // With no form set, the packets are queued on the reader thread itself.
                    ExtractMsg(comBuffer);
                }
            }
        }

        /// <summary>
        /// Splits received bytes into packets (framed by 0xFE, 0xFD escapes the next byte which
        /// comes XOR 0x20); each packet with a good CRC goes into MsgFiFo as [count][messages][crc].
        /// </summary>
        public void ExtractMsg(byte[] msg)
        {
            InputFiFo[InputHead] = msg;
            foreach (byte b in msg)
            {
                if (b == 0xFE)
                {
                    // A Dallas CRC over a packet together with its own CRC byte is 0. A packet
                    // with a bad CRC is dropped without notice. Two 0xFE in a row (packetLen 0)
                    // only reset the state.
                    if (packetLen > 0 && Crc8(packet, packetLen) == 0)
                    {
                        // Example: a packet of 4 message bytes plus its CRC has packetLen 5, so
                        // the slot holds 6 followed by those 5 bytes.
                        MsgFiFo[MsgHead][0] = (byte)(packetLen + 1);
                        Buffer.BlockCopy(packet, 0, MsgFiFo[MsgHead], 1, packetLen);
                        MsgHead++;
                        if (MsgHead > 511) MsgHead = 0;
                    }
                    packetLen = 0;
                    escape = false;
                }
                else if (b == 0xFD)
                {
                    escape = true;
                }
                else if (packetLen < packet.Length - 1)
                {
                    // Escaped bytes come back by XOR 0x20: 0xFD 0xDE gives 0xFE. Bytes past 511 in
                    // one packet are dropped.
                    packet[packetLen++] = escape ? (byte)(b ^ 0x20) : b;
                    escape = false;
                }
            }
            if (msg.Length > 0)
            {
                InputHead++;
                if (InputHead > 511) InputHead = 0;
            }
            // ProceedMSG runs once per burst; while the flag stays true, new packets only pile up
            // in MsgFiFo.
            if (!ProceedMSGRunning && ProceedMSG != null)
            {
                ProceedMSGRunning = true;
                ProceedMSG();
            }
        }

        /// <summary>
        /// CRC-8 Dallas/Maxim (polynomial 0x8C reflected); over a packet and its own CRC it gives 0.
        /// </summary>
        public static byte Crc8(byte[] data, int count)
        {
            // Example: Crc8 of {0x01} is 0x5E, and Crc8 of {0x01, 0x5E} is 0, which is the check
            // ExtractMsg makes.
            byte crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (byte)(((crc & 0x01) != 0) ? ((crc >> 1) ^ 0x8C) : (crc >> 1));
                }
            }
            return crc;
        }

        public string HexByteToBox(byte[] msg, int count)
        {
            // Shows bytes 0 to count-1; HexByteToBoxSub also stops at the end of the array, so a
            // count that is too large is harmless.
            return HexByteToBoxSub(msg, 0, count - 1);
        }

        public string HexByteToBoxSub(byte[] msg, int start, int end)
        {
            string s = "";
            for (int i = start; i <= end && i < msg.Length; i++)
            {
                s += string.Format("{0:X2} ", msg[i]);
            }
            return s;
        }

        public string GetMsgString(byte BN)
        {
            string msg;
            GetMsgString(BN, out msg);
            return msg;
        }

        public bool GetMsgString(byte BN, out string msg)
        {
            msg = "-Not valid-";
            // Looks the number up as two lowercase hex digits, e.g. 0x6F as '6f'; false and "-Not
            // valid-" when the table has no such entry.
            XmlNode NAMENODE = MessagesXML.SelectSingleNode("/Messages/Msg[@Messagenum='" + string.Format("{0:x2}", BN) + "']");
            if (NAMENODE != null && NAMENODE.Attributes["Message"] != null)
            {
                msg = NAMENODE.Attributes["Message"].Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The message type of a name from the message table, 0 (no message) for an unknown name.
        /// </summary>
        public byte GetMessageNum(string name)
        {
            // Linear scan with a case-sensitive name compare; the first match wins and its
            // Messagenum is parsed as hex.
            foreach (XmlNode n in MessagesXML.SelectNodes("/Messages/Msg"))
            {
                if (n.Attributes["Message"] != null && n.Attributes["Message"].Value == name)
                {
                    return Convert.ToByte(n.Attributes["Messagenum"].Value, 16);
                }
            }
            return 0;
        }

        public string SendMsgNoParam(byte[] adr, string name, bool log, byte msgnum, bool sim)
        {
            // Each name overload resolves the type from the table; an unknown name gives 0, which
            // SendMsgMultiParam refuses.
            return SendMsgMultiParam(adr, GetMessageNum(name), 0, new byte[0], log, msgnum, sim);
        }

        public string SendMsgOneParam(byte[] adr, string name, byte p1, bool log, byte msgnum, bool sim)
        {
            return SendMsgOneParam(adr, GetMessageNum(name), name, p1, log, msgnum, sim);
        }

        public string SendMsgOneParam(byte[] adr, byte type, string name, byte p1, bool log, byte msgnum, bool sim)
        {
            return SendMsgMultiParam(adr, type, 1, new byte[] { p1 }, log, msgnum, sim);
        }

        public string SendMsgTwoParam(byte[] adr, byte type, string name, byte p1, byte p2, bool log, byte msgnum, bool sim)
        {
            return SendMsgMultiParam(adr, type, 2, new byte[] { p1, p2 }, log, msgnum, sim);
        }

        /// <summary>
        /// Sends LENGTH, the address bytes up to their 0, MSG_NUM, type and len bytes of data as one
        /// packet; returns the log line, or "" when log is false.
        /// </summary>
        public string SendMsgMultiParam(byte[] adr, byte type, int len, byte[] data, bool log, byte msgnum, bool sim)
        {
            if (type == 0)
            {
                return "%%ERROR: unknown message\n";
            }
            byte[] msg = new byte[len + 8];
            int ml = 1;
            // The address ends at its first 0 byte or after 4 bytes, and a single 0 terminator
            // always follows it.
            for (int i = 0; i < 4 && adr[i] != 0; i++)
            {
                msg[ml++] = adr[i];
            }
            msg[ml++] = 0;
            msg[ml++] = msgnum;
            msg[ml++] = type;
            Buffer.BlockCopy(data, 0, msg, ml, len);
            ml += len;
            // The length byte counts everything after itself except the CRC. Example: address
            // {1,0,0,0}, type 0x40 and 2 data bytes give [len,1,0,msgnum,0x40,d1,d2], so ml is 7
            // and the length is 6.
            msg[0] = (byte)(ml - 1);

            // Worst case: every byte including the CRC escaped to two bytes, plus the leading and
            // trailing 0xFE.
            byte[] output = new byte[2 * ml + 4];
            int ol = 0;
            output[ol++] = 0xFE;
            // The CRC covers the length byte through the data; it is stored at msg[ml] and sent
            // with the packet, because the loop runs to i <= ml.
            msg[ml] = Crc8(msg, ml);
            for (int i = 0; i <= ml; i++)
            {
                // 0xFE and 0xFD inside a packet go out as 0xFD followed by the byte XOR 0x20, the
                // reverse of ExtractMsg.
                if (msg[i] == 0xFE || msg[i] == 0xFD)
                {
                    output[ol++] = 0xFD;
                    output[ol++] = (byte)(msg[i] ^ 0x20);
                }
                else
                {
                    output[ol++] = msg[i];
                }
            }
            output[ol++] = 0xFE;

            string logline = "";
            // With sim set nothing is sent; only the log line is built.
            if (!sim)
            {
                // A network connection takes precedence over the serial port.
                if (NetSend != null)
                {
                    NetSend(output, ol);
                }
                else if (BiDiBSerPort.BiDiBPort.IsOpen)
                {
                    BiDiBSerPort.BiDiBPort.Write(output, 0, ol);
                }
                else
                {
                    logline = "%%ERROR: Serial Port is NOT connected or open\n";
                }
            }
            if (log)
            {
                // The log shows the packet without its CRC and without the framing.
                logline += "OUT -- : " + GetMsgString(type) + " " + HexByteToBox(msg, ml) + "\n";
            }
            return logline;
        }
    }
}
