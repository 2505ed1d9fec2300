/*
 * Runs a UDP server that takes BiDiB frames from one remote client, restores their order by
 * sequence number and passes them on as events, and sends outgoing messages back to that client.
 * Start runs a thread that binds the socket and arms an asynchronous receive. From then on
 * OnReceive rearms itself for each datagram, so reception continues on callback threads. Incoming
 * frames pass through the ten-slot MsgBuffer and leave by the NewMessage event, while log text
 * leaves by TxtMessage. Outgoing messages are submitted with PostMessage, drained by
 * MessageQueue_Enqueued and framed by SendMessageToNet using session_key_main and sequence_out.
 */
using System; 
using System.Net; 
using System.Net.Sockets; 
using System.Windows.Forms; 
using System.Xml;
using System.Threading;


namespace BiDiBLib
{
    public class BiDiBNetUDPServerHandler
    {
        private Thread BiDiBNetUDPServer_Thread;

        /// <summary>
        /// Static, so every instance shares it. It has ten 512-byte slots, and byte 0 of a slot
        /// holds the stored frame length, or 0xfe when the slot is empty.
        /// </summary>
        public static byte[][] MsgBuffer = new byte[10][];
        // port 62875

        public int session_key_main;
        /// <summary>
        /// Session key and sequence number read big-endian from bytes 0-1 and 2-3 of the last
        /// received datagram.
        /// </summary>
        public int session_key_current;
        public int sequence_in;
        public int sequence_out;
        /// <summary>
        /// Sequence number of the last datagram passed on in order. Each arrival is measured
        /// against it to choose a slot.
        /// </summary>
        public int LastGoodSequence;

        public int debuglevel;

        public int _udp_port = 62875;
        /// <summary>
        /// Passed unchanged as the address in every event this class raises.
        /// </summary>
        public byte[] adr = new byte[4];

        public IPEndPoint BiDiBClient;

        public bool StillReading = false;
        public bool BiDiBClientHandler = false;

        // UDP!!!
        public bool ClientConected = false;
        public bool SessionNumberOK = false;
        public UdpClient newsock = null;
        public Socket ServerSocket = null;
        public Socket ClientSocket = null;
        public IPEndPoint ServerIPEP = null;
        public IPEndPoint ClientIPEP = null;
        public EndPoint ClientEP = null;
        public EndPoint ServerEP = null;
        public IPEndPoint newsockEP = null;

        public string Interface_IPAdress = "127.0.0.1";

        public XmlDocument MessagesXML = new XmlDocument();
        private NetOutMessageQueue<NetOutMessageQueueItem> MessageQueueNetOut = new NetOutMessageQueue<NetOutMessageQueueItem>();

        public byte[] serverdata = new byte[512];

        public BiDiBNetUDPServerHandler()
        {
            BiDiBNetUDPServer_Thread = new Thread(BiDiBNetServerHandler);
        }

        public void Start()
        {
            BiDiBNetUDPServer_Thread.Start();
        }

        /// <summary>
        /// Closing the socket makes the pending receive callback end with ObjectDisposedException,
        /// which stops the receive loop before the thread is aborted.
        /// </summary>
        public void Abort()
        {
            StillReading = false;
            if (ServerSocket != null)
            {
                ServerSocket.Close();
            }
            MessageQueueNetOut.Close();
            BiDiBNetUDPServer_Thread.Abort();
        }

        public Boolean IsAlive()
        {
            return BiDiBNetUDPServer_Thread.IsAlive;
        }

        public void PostMessage(NetOutMessageQueueItem message)
        {
            MessageQueueNetOut.Submit(message);
        }

        /// <summary>
        /// Runs once on the worker thread. After arming the first receive it returns, and all later
        /// reception happens in OnReceive. The message names and slots must exist before the first
        /// datagram can arrive, which is why they are set up first.
        /// </summary>
        public void BiDiBNetServerHandler()
        {
            string _txtstr;

            EndPoint Remote = (EndPoint)(new IPEndPoint(IPAddress.Any, 0));
            IPAddress ipAddress = IPAddress.Parse(Interface_IPAdress);
            ReadMsgXML();

            ClientConected = false;

            CreateLookup32();

            MakeMsgBuffer();

            StillReading = true;
            // sequence_in defaults to 0, so unless it was set before Start the first in-order
            // number expected is 1.
            LastGoodSequence = sequence_in;

            MessageQueueNetOut.Enqueued += MessageQueue_Enqueued;

            // Create socket and bind to local endpoint 
            ServerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Binds on all interfaces at _udp_port, not on Interface_IPAdress.
            ServerIPEP = new IPEndPoint(IPAddress.Any, _udp_port);

            ServerSocket.Bind(ServerIPEP);

            _txtstr = "%%INFO: BiDiBNetServer started.\n";
            OnTxtMessage(_txtstr, adr, true, true);
            _txtstr = "%%INFO: Waiting for a client...\n";
            OnTxtMessage(_txtstr, adr, true, true);

            ServerSocket.BeginReceiveFrom(serverdata, 0, serverdata.Length, SocketFlags.None, ref Remote, new AsyncCallback(OnReceive), Remote);
        }

        /// <summary>
        /// Completes one receive and starts the next. The first sender becomes the client for the
        /// rest of the run. Datagrams from any other endpoint are ignored, but they still rearm the
        /// receive.
        /// </summary>
        private void OnReceive(IAsyncResult ar)
        {
            bool startagain = true;
            string _txt;

            IPEndPoint iep = new IPEndPoint(IPAddress.Any, 0);
            EndPoint iep1 = (EndPoint)iep;
            try
            {
                ServerSocket.EndReceiveFrom(ar, ref iep1);
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed by Abort, so the loop ends without rearming.
                return;
            }
            catch (SocketException)
            {
                // A failed receive is dropped and the loop is rearmed, so one bad datagram doesn't
                // stop the server.
                try
                {
                    ServerSocket.BeginReceiveFrom(serverdata, 0, serverdata.Length, SocketFlags.None, ref iep1, new AsyncCallback(OnReceive), iep1);
                }
                catch (ObjectDisposedException)
                {
                }
                return;
            }

            if (!ClientConected)
            {
                ClientEP = iep1;
                ClientConected = true;
                _txt = "%%INFO: Client connected " + ClientEP.ToString() +"\n";
                OnTxtMessage(_txt, adr, true, true);
            }
            
            if (ClientConected)
            {
                if (ClientEP.ToString() == iep1.ToString())
                {
                    // Bytes 4 to 6 all being 0xfe means a frame with no content. It only keeps the
                    // connection open and is never buffered.
                    if ((serverdata[4] == 254) && (serverdata[5] == 254) && (serverdata[6] == 254))
                    {
                        startagain = true; // Empty message to hold connection open;
                    }
                    else
                    {
                        session_key_current = serverdata[0] * 256 + serverdata[1];
                        sequence_in = serverdata[2] * 256 + serverdata[3];

                        _txt = MakeMsgOutStr(serverdata, "IN(N)  : ");
                        OnTxtMessage(_txt, adr, true, true);

                        // Gap to the last in-order number. Example: with LastGoodSequence 5,
                        // sequence 6 gives 1 and is passed on at once, and 8 gives 3 and waits in
                        // slot 3. Sequence 20 gives 15 and resets the buffer. Repeated or older
                        // numbers give 1 or less and are also treated as in order.
                        int x = sequence_in - LastGoodSequence;

                        if (x <= 1)
                        {
                            x = 0;
                            PutToMsgBuffer(x, serverdata);
                            SendMsgBuffer(adr);

                            LastGoodSequence = sequence_in;
                        }
                        else if (x < MsgBuffer.Length)
                        {
                            PutToMsgBuffer(x, serverdata);
                        }
                        else
                        {
                            // A gap too wide for ten slots discards all waiting frames and
                            // restarts from this one.
                            MakeMsgBuffer();
                            PutToMsgBuffer(0, serverdata);
                            SendMsgBuffer(adr);

                            LastGoodSequence = sequence_in;
                        }
                    }
                }
            }
            if (startagain == true)
            {
                // A fresh buffer for each datagram stops bytes of a longer earlier datagram from
                // lingering past the end of a shorter one. PutToMsgBuffer would otherwise see them
                // when it searches for the last 0xfe.
                serverdata = new byte[512];
                ServerSocket.BeginReceiveFrom(serverdata, 0, serverdata.Length, SocketFlags.None, ref iep1, new AsyncCallback(OnReceive), iep1);
            }
        }
        /// <summary>
        /// Builds one log line per message in the frame. It skips up to the first 0xfe, reads each
        /// message as a length byte plus that many bytes, and stops at the byte before the next
        /// 0xfe. Example: after 0xfe, the bytes 03 00 00 81 form one four-byte message, numbered 1
        /// and printed with its name and hex.
        /// </summary>
        public string MakeMsgOutStr(byte[] msg, string startstr)
        {
            string returnstr = startstr;
            bool endofmessage = false;
            bool startofmessage = false;
            bool enteringmessage = false;
            byte msglen = 0;
            byte[] workmsg = new byte[64];
            int i = 0;
            int j = 0;
            int nr = 1;

            while ((!endofmessage) && (i < msg.Length))
            {
                if ((startofmessage) && (msg[i] != 0xfe))
                {
                    if (!enteringmessage)
                    {
                        j = 0;
                        msglen = (byte)(msg[i] + 2);
                        workmsg = new byte[msg[i] + 2];
                        enteringmessage = true;
                        workmsg[j] = msg[i];
                    }
                    if (j >= workmsg[0])
                    {
                        enteringmessage = false;
                        workmsg[j++] = msg[i];
                        returnstr = returnstr + Convert.ToString(nr++) + " " + string.Format("{0,-25}", GetMSGStringFromMSG(workmsg)) + " " + ByteArrayToHexViaLookup32(workmsg, j) + "\n";
                    }
                    else
                    {
                        workmsg[j++] = msg[i];
                    }
                }
                if ((i + 1 < msg.Length) && (msg[i + 1] == 0xfe))
                {
                    if (startofmessage)
                    {
                        endofmessage = true;
                    }
                }
                if ((msg[i] == 0xfe) && (!startofmessage))
                {
                    startofmessage = true;
                }
                i++;
            }
            return returnstr;
        }
        /// <summary>
        /// Finds the first zero byte after the length byte and takes the byte two places later as
        /// the message number. SendMessageToNet uses the same rule.
        /// </summary>
        private string GetMSGStringFromMSG(byte[] msgp)
        {
            string _str = "";
            int i = 1;

            i = 1;

            while (i < msgp[0])
            {
                if (msgp[i] == 0x00)
                {
                    _str = GetMsgString(msgp[i + 2]);
                    i = msgp[0];
                }
                i++;
            }
            return _str;
        }
        /// <summary>
        /// Raises NewMessage for each slot from 0 up to the first empty one and marks each of them
        /// empty. Slots after a gap keep waiting.
        /// </summary>
        private void SendMsgBuffer(byte[] _adr)
        {
            int i;
            string _str = "OUT(S) : ";

            for (i = 0; i < 10; i++)
            {
                if (MsgBuffer[i][0] == 0xfe)
                {
                    i = 10;
                }
                else
                {
                    OnNewMessage(adr, _str, MsgBuffer[i]);
                    MsgBuffer[i][0] = 0xfe;
                }
            }
        }
        /// <summary>
        /// Copies the datagram from its first 0xfe onward into the slot, with byte 0 set to the
        /// span from the first to the last 0xfe inclusive. Example: 0xfe at 4 and 10 gives length
        /// 7, and 8 bytes are copied into slot bytes 1 to 8. The copy is capped to fit both arrays.
        /// </summary>
        private void PutToMsgBuffer(int bufferindex, byte[] msg)
        {
            bool startofmessage = false;
            StillReading = false;
            int start;
            int lastpoint;
            int lenm = 0;

            start = 0;
            lastpoint = 0;
            for (int i = 0; i < msg.Length; i++)
            {
                if ((msg[i] == 0xfe) && (!startofmessage))
                {
                    start = i;
                    startofmessage = true;
                }
                if (msg[i] == 0xfe)
                {
                    if (startofmessage)
                    {
                        lastpoint = i;
                    }
                }
            }
            lenm = lastpoint - start + 1;
            MsgBuffer[bufferindex][0] = (byte)lenm;
            int count = Math.Min(lenm + 1, Math.Min(msg.Length - start, MsgBuffer[bufferindex].Length - 1));
            Buffer.BlockCopy(msg, start, MsgBuffer[bufferindex], 1, count);
        }
        private void MakeMsgBuffer()
        {
            for (int i = 0; i < 10; i++)
            {
                MsgBuffer[i] = new byte[512];
                MsgBuffer[i][0] = 0xfe;
            }
        }
        /// <summary>
        /// Wraps the public NewMsgEvent field, so handlers added under either name land in the same
        /// delegate.
        /// </summary>
        public event EventHandler<MsgEventArgs> NewMessage
        {
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }
        public event EventHandler<MsgEventArgs> NewMsgEvent;

        protected virtual void OnNewMessage(byte[] adr, string mname, byte[] nm)
        {
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._adr = adr;
            if (NewMsgEvent != null)
            {
                NewMsgEvent(this, e);
            }
        }
        /// <summary>
        /// Lets outside code raise NewMessage through this handler.
        /// </summary>
        public void OnRemoteNewMessage(byte[] adr, string mname, byte[] nm)
        {
            OnNewMessage(adr, mname, nm);
        }
        public event EventHandler<TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }
        public event EventHandler<TxtEventArgs> TxtMsgEvent;
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm;
            e._adr = adr;
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;
            if (TxtMsgEvent != null)
            {
                TxtMsgEvent(this, e);
            }
        }
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }

        private static readonly uint[] _lookup32 = CreateLookup32();

        /// <summary>
        /// Each entry packs the two uppercase hex digits of its index, the first in the low 16 bits
        /// and the second in the high 16. Example: 0xAB stores 'A' plus 'B' shifted left by 16.
        /// </summary>
        private static uint[] CreateLookup32()
        {
            var result = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                string s = i.ToString("X2");
                result[i] = ((uint)s[0]) + ((uint)s[1] << 16);
            }
            return result;
        }

        /// <summary>
        /// Writes three characters per byte (two hex digits and a space) for the first len bytes
        /// only, so the result ends with a space.
        /// </summary>
        public string ByteArrayToHexViaLookup32(byte[] bytes, int len)
        {
            var lookup32 = _lookup32;
            var result = new char[len * 3];
            for (int i = 0; i < len; i++)
            {
                var val = lookup32[bytes[i]];
                result[3 * i] = (char)val;
                result[3 * i + 1] = (char)(val >> 16);
                result[3 * i + 2] = ' ';
            }
            return new string(result);
        }

        /// <summary>
        /// Runs on each enqueue and drains every waiting item in order. An item with length 0 sends
        /// nothing and clears StillReading. debuglevel 55 turns on count logging.
        /// </summary>
        private void MessageQueue_Enqueued(object sender, EventArgs e)
        {
            string _str;
            if (debuglevel == 55)
            {
                _str="%%INFO: MessageQueue_Enqueued(object sender, EventArgs e). Count: " + MessageQueueNetOut.Count() + "\n";
                OnTxtMessage(_str, adr, true, true);
            }
            NetOutMessageQueueItem NetOutQI=new NetOutMessageQueueItem();
            while (MessageQueueNetOut.Count() > 0)
            {
                NetOutQI = MessageQueueNetOut.GetMessage();
                if (debuglevel == 55)
                {
                    _str = "%%INFO: Count: " + MessageQueueNetOut.Count() + "\n";
                    OnTxtMessage(_str, adr, true, true);
                }
                if (NetOutQI.len == 0)
                {
                    _str= "%%INFO: NetOutQI.len.\n";
                    OnTxtMessage(_str, adr, true, true);
                    StillReading = false;
                }
                else
                {
                    SendMessageToNet(NetOutQI.len, NetOutQI.msg, true, false);
                }
            }
        }

        /// <summary>
        /// Frames one message as a four-byte header of session_key_main and sequence_out, both
        /// big-endian, then 0xfe, the len payload bytes with 0xfe and 0xfd escaped, and a closing
        /// 0xfe.
        /// </summary>
        public void SendMessageToNet(byte len, byte[] msgb, bool log, bool sim)
        {
            int i = 0;
            int j;
            int n = 0;
            byte MessageNum = 0;
            string _str = "-";

            byte[] work = new byte[128];
            work[n++] = (byte)(session_key_main / 256);
            work[n++] = (byte)(session_key_main - 256 * work[n - 1]);
            work[n++] = (byte)(sequence_out / 256);
            work[n++] = (byte)(sequence_out - 256 * work[n - 1]);

            sequence_out++;
            // The outgoing sequence is 16 bits and wraps from 0xffff to 0.
            if (sequence_out > 0xffff)
            {
                sequence_out = 0;
            }

            MessageNum = 0;
            byte msglen = msgb[0];
            work[n++] = 0xfe;

            for (j = 0; j < len; j++)
            {
                if (msgb[j] == 00 && MessageNum == 0)
                {
                    MessageNum = msgb[j + 2];
                }
                // Escaping writes 0xfd and then the byte XOR 0x20, so 0xfe becomes FD DE and 0xfd
                // becomes FD DD. A bare 0xfe in the datagram therefore only marks the frame's
                // ends.
                if ((msgb[i] == 0xfe) || (msgb[i] == 0xfd))
                {
                    work[n++] = 0xfd;
                    work[n++] = Convert.ToByte(msgb[i++] ^ 0x20);
                }
                else
                {
                    work[n++] = msgb[i++];
                }
            }
            work[n++] = 0xfe;
            byte[] netbuf = new byte[n];
            Buffer.BlockCopy(work, 0, netbuf, 0, n);
            // With sim set nothing goes on the wire, but the log line is still built, so framing
            // can be checked without a client.
            if (ClientEP != null || sim)
            {
                if (!sim)
                {
                    ServerSocket.BeginSendTo(netbuf, 0, netbuf.Length, SocketFlags.None, ClientEP, new AsyncCallback(OnSend), ClientEP);
                }
                // At debuglevel 55 the log shows the message name, frame length and hex. At any
                // other level it shows only "OK".
                if (debuglevel == 55)
                {
                    _str = "OUT(N) : ";
                    if (MessageNum != 0)
                    {
                        _str = _str + string.Format("{0,-25}", GetMsgString(MessageNum) + " - " + Convert.ToString(n) + " - ");
                    }
                    _str = _str + ByteArrayToHexViaLookup32(netbuf, n) + "\n";
                }
                else
                {
                    _str = "OK";
                }
            }
            else
            {
                _str = "%%ERROR: Socket not connected or open\n";
            }
            OnTxtMessage(_str, adr, true, true);
        }
        /// <summary>
        /// Send errors are not rethrown. They are shown in a message box on the callback thread.
        /// </summary>
        public void OnSend(IAsyncResult ar)
        {
            try
            {
                ServerSocket.EndSend(ar);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BiDIB-UDPServer (send)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Looks up the name by a two-digit lowercase hex attribute, so 129 becomes '81'. An
        /// unknown number logs the XPath and returns "-Not valid-".
        /// </summary>
        private string GetMsgString(byte BN)
        {
            string _str;
            string _msgstr = "-Not valid-";
            string _xmlpath;

            _xmlpath = "/Messages/Msg[@Messagenum='" + string.Format("{0:x2}", BN) + "']";

            XmlNode node = MessagesXML.SelectSingleNode(_xmlpath);
            if (node != null)
            {
                if (node.Attributes["Message"] != null)
                {
                    _msgstr = Convert.ToString(node.Attributes["Message"].Value);
                }
            }
            else
            {
                _str ="%%ERR: " + _xmlpath + "\n";
                OnTxtMessage(_str, adr, true, true);
            }
            return _msgstr;
        }
        /// <summary>
        /// Loads data/Messages.bidib from the application's base directory if it exists. Without
        /// it, every name lookup falls back to "-Not valid-".
        /// </summary>
        private void ReadMsgXML()
        {
            string _path;
            _path = AppDomain.CurrentDomain.BaseDirectory;
            _path += "data/Messages.bidib";
            if (System.IO.File.Exists(_path))
            {
                MessagesXML.Load(_path);
            }
        }
    }
}
