/*
 * Runs a UDP client that exchanges framed messages with a server at Interface_IPAdress and
 * _udp_port. Start runs BiDiBNetClientHandler on its own thread, which loads the message-name XML,
 * resets the reorder buffer, connects the socket and arms the first asynchronous receive; after
 * that, OnReceiveClient re-arms itself for each datagram. Incoming datagrams carry a four-byte
 * header of session key and sequence number, are held by sequence in MsgBuffer and handed out in
 * order through NewMessage. Outgoing messages go through MsgToQueue into the queue, whose Enqueued
 * event, once SetEnqueuedEventRoutine has hooked it, drains the queue, adds the same header and
 * sends each datagram. Text diagnostics leave through TxtMessage.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace BiDiBLib
{
    public class BiDiBNetUDPClientHandler
    {
        Thread BiDiBNetUDPClient_Thread;
        /// <summary>
        /// Key written big-endian into bytes 0 and 1 of each outgoing datagram; while it is 0 the
        /// outgoing sequence stays 0. Only values 0 to 65535 fit the two header bytes.
        /// </summary>
        public int session_key_main = 0;
        /// <summary>
        /// Filled from bytes 0 and 1 of each received datagram while SessionNumberOK is false.
        /// </summary>
        public int session_key_actual = 0;
        /// <summary>
        /// Sequence number of the latest received datagram, taken from its bytes 2 and 3.
        /// </summary>
        public int sequence_in = 0;
        /// <summary>
        /// Counter for outgoing datagrams; it is incremented before each keyed send and wraps from
        /// 65535 back to 0.
        /// </summary>
        public int sequence_out = 0;
        /// <summary>
        /// Sequence that arrival distance is measured against; a datagram whose sequence exceeds it
        /// by 2 to 9 waits in MsgBuffer.
        /// </summary>
        public int LastGoodSequence = 0;
        /// <summary>
        /// Only the value 55 turns on hex traces of sent datagrams and per-datagram receive state.
        /// </summary>
        public UInt32 debuglevel = 0;

        public int _udp_port = 62875;
        /// <summary>
        /// Four address bytes passed unchanged with every NewMessage and TxtMessage event.
        /// </summary>
        public byte[] adr = new byte[4];
        public IPEndPoint BiDiBClient;
        public string Interface_IPAdress = "127.0.0.1";
        /// <summary>
        /// Cleared by Abort before the socket closes, so the final receive callback returns without
        /// starting another receive.
        /// </summary>
        public bool StillReading = false;
        public bool BiDiBClientHandler = false;
        public bool ClientConected = false;
        public bool SessionNumberOK = false;
        /// <summary>
        /// Reorder buffer of ten 512-byte slots: byte 0 holds the stored frame's length, or 254
        /// when the slot is empty, and the frame bytes follow from index 1.
        /// </summary>
        public byte[][] MsgBuffer = new byte[10][];
        /// <summary>
        /// Sequence number of the datagram held in the MsgBuffer slot with the same index.
        /// </summary>
        public int[] SequenceBuffer = new int[10];
        private string myTxtMessage;
        public UdpClient newsock;
        public Socket ServerSocket = null;
        public Socket ClientSocket = null;
        public IPEndPoint ServerIPEP;
        public IPEndPoint ClientIPEP;
        public EndPoint ClientEP;
        public EndPoint ServerEP;
        public IPEndPoint newsockEP;
        public XmlDocument MessagesXML = new XmlDocument();

        /// <summary>
        /// Wrapper over NewMsgEvent; subscribing to either adds to the same handler list.
        /// </summary>
        public event EventHandler<MsgEventArgs> NewMessage
        {
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }
        public event EventHandler<MsgEventArgs> NewMsgEvent;
        /// <summary>
        /// Raised synchronously on the calling thread, which for received data is a socket callback
        /// thread, so handlers run off the UI thread.
        /// </summary>
        protected virtual void OnNewMessage(byte[] adr, string mname, byte[] nm)
        {
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._adr = adr;
            if (NewMsgEvent != null) NewMsgEvent(this, e);
        }
        /// <summary>
        /// Lets outside code raise NewMessage as if this handler had received the message.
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
                TxtMsgEvent(this, e);
        }
        /// <summary>
        /// Lets outside code write to the same text log as this handler.
        /// </summary>
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }
        /// <summary>
        /// The default constructor makes it blocking, so GetMessage waits on the queue's wait
        /// handle until something has been submitted.
        /// </summary>
        NetOutClientMessageQueue<NetOutClientMessageQueueItem> MessageQueueClientNetOut = new NetOutClientMessageQueue<NetOutClientMessageQueueItem>();

        /// <summary>
        /// Target of the pending receive; OnReceiveClient replaces it with a fresh array before
        /// each new receive.
        /// </summary>
        public byte[] clientdata = new byte[512];

        public BiDiBNetUDPClientHandler()
        {
            // The thread only performs setup and arms the first receive, then ends; later receives
            // run on socket callback threads.
            BiDiBNetUDPClient_Thread = new Thread(new ThreadStart(BiDiBNetClientHandler));
        }

        public void Start()
        {
            BiDiBNetUDPClient_Thread.Start();
        }

        /// <summary>
        /// Order matters: StillReading is cleared first so the callback fired by closing the socket
        /// sees it and stops, and closing the queue then releases any thread blocked in GetMessage.
        /// </summary>
        public void Abort()
        {
            StillReading = false;
            if ((ClientSocket != null) && (ClientSocket.Connected))
            {
                ClientSocket.Close();
            }
            MessageQueueClientNetOut.Close();
            BiDiBNetUDPClient_Thread.Abort();
        }

        public bool IsAlive()
        {
            return BiDiBNetUDPClient_Thread.IsAlive;
        }

        /// <summary>
        /// Submit raises Enqueued on this thread, so once SetEnqueuedEventRoutine has run, the
        /// message is framed and handed to the socket before this returns.
        /// </summary>
        public void PostMessage(NetOutClientMessageQueueItem message)
        {
            MessageQueueClientNetOut.Submit(message);
        }

        /// <summary>
        /// Must run after Interface_IPAdress and _udp_port are set; IPAddress.Parse throws on a
        /// malformed address, and the UDP Connect only fixes the remote endpoint without exchanging
        /// any packet.
        /// </summary>
        public void BiDiBNetClientHandler()
        {
            IPEndPoint ipep = new IPEndPoint(IPAddress.Any, 0);
            IPAddress ServerIPAdress;

            // parse ipaddress
            ServerIPAdress = IPAddress.Parse(Interface_IPAdress);

            // read messageXML
            ReadMsgXML();

            // create lookup32, for converting bytes to hexstr more fast
            CreateLookup32();

            // make MsgBuffer
            MakeMsgBuffer();

            // set stillreading true
            StillReading = true;

            // Starts the reorder window at the current inbound sequence, 0 on a fresh instance, so
            // a first datagram numbered 0 or 1 is delivered at once.
            LastGoodSequence = sequence_in;

            SessionNumberOK = false;

            myTxtMessage = "%%INFO: BiDiBNetClient started.\n";
            OnTxtMessage(myTxtMessage, adr, true, true);

            ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            ServerIPEP = new IPEndPoint(ServerIPAdress, _udp_port);
            ServerEP = ServerIPEP;

            ClientSocket.Connect(ServerEP);

            // Arms the first asynchronous receive; OnReceiveClient handles the datagram and
            // re-arms itself.
            ClientSocket.BeginReceiveFrom(clientdata, 0, clientdata.Length, SocketFlags.None, ref ServerEP, new AsyncCallback(OnReceiveClient), null);    
        }

        /// <summary>
        /// Must be called before messages are posted; without it queued messages are never sent,
        /// because nothing else here drains the queue.
        /// </summary>
        public void SetEnqueuedEventRoutine()
        {
            MessageQueueClientNetOut.Enqueued += new EventHandler(MessageQueue_Enqueued_client);
        }

        /// <summary>
        /// len is cast to a byte, so only lengths 0 to 255 survive, and 0 makes the sender log a
        /// note and drop the item. The item keeps a reference to msgb, whose bytes are copied only
        /// when the queue is drained.
        /// </summary>
        public void MsgToQueue(byte[] msgb, int len)
        {
            NetOutClientMessageQueueItem NetOutQI = new NetOutClientMessageQueueItem();
            NetOutQI.len = (byte)len;
            NetOutQI.msg = msgb;
            PostMessage(NetOutQI);
        }

        /// <summary>
        /// Builds a readable listing of the messages in a frame. Scanning starts after the first
        /// 254; each message begins with a length byte L and is L+1 bytes long, and each gets a
        /// line with a running number, its name padded to 25 characters and its hex bytes. Example:
        /// after 254, the bytes 03 00 01 82 become one line ending in "03 00 01 82 ".
        /// </summary>
        public string MakeMsgOutInStr(byte[] msg, string startstr)
        {
            string str = startstr;
            bool lastmsg = false;
            bool msgstart = false;
            bool msgstarted = false;
            byte lg;
            byte[] msgp=new byte[64];
            int x=0;
            int j=0;
            int msgnum=1;

            for (x = 0; ((lastmsg == false) && (x < msg.Length)); x++)
            { 
                if ((msgstart == true) && (msg[x] != 254))
                {
                    if (msgstarted == false)
                    {
                        j = 0;
                        // One byte more than the message needs: the length byte plus L data bytes
                        // fit with a spare.
                        lg = (byte)(msg[x] + 2);
                        msgp = new byte[lg];
                        msgstarted = true;
                        msgp[j] = msg[x];
                    }

                    // j counts the bytes stored so far; when it reaches the length byte's value,
                    // this byte is the last of the message and its line is written.
                    if (j >= msgp[0])
                    {
                        msgstarted = false;
                        msgp[j++] = msg[x];
                        str = str + Convert.ToString(msgnum++) + " "+ string.Format("{0,-25}", GetMSGStringFromMSG(msgp)) + " " + ByteArrayToHexViaLookup32(msgp, j) + "\n";
                    }
                    else
                    {
                        msgp[j++] = msg[x];
                    }
                }
                // A 254 after the frame has begun ends the scan; that byte itself is not
                // processed.
                if (msg[x + 1] == 254)
                {
                    if (msgstart == true)
                    {
                        lastmsg = true;
                    }
                }
                if ((msg[x] == 254) && (msgstart == false))
                {
                    msgstart = true;
                }
            }
            return str;
        }

        /// <summary>
        /// Finds the message type by taking the first zero byte from index 1 up to, but not
        /// including, index msgp[0], then the byte two places after it. Example: 04 00 05 83 yields
        /// the name for 83. With no zero byte the result is empty.
        /// </summary>
        private string GetMSGStringFromMSG(byte[] msgp)
        {
            string msgstr = "";
            int i = 1;

            for (i = 1; i < msgp[0]; i++)
            {
                if (msgp[i] == (byte)0)
                {
                    msgstr = GetMsgString(msgp[(i + 2)]);
                    i = msgp[0];
                }
            }
            return msgstr;
        }

        /// <summary>
        /// Runs on whichever thread called Submit and drains the whole queue, sending one datagram
        /// per item with the 4-byte header prepended.
        /// </summary>
        void MessageQueue_Enqueued_client(object sender, EventArgs e)
        {
            string msgout;
            NetOutClientMessageQueueItem NetOutQI = new NetOutClientMessageQueueItem();

            while (MessageQueueClientNetOut.Count() > 0)
            {
                // get it
                NetOutQI = MessageQueueClientNetOut.GetMessage();

                if (NetOutQI.len == 0)
                {
                    msgout = "%%INFO: NetOutQI.len = 0.\n";
                    OnTxtMessage(msgout, this.adr, true, true);
                }
                else
                {
                    // Header order is key high, key low, sequence high, sequence low. Example: key
                    // 4660 gives bytes 18 and 52 (0x12, 0x34), and sequence 300 gives 1 and 44.
                    int newlen = NetOutQI.len + 4;
                    byte[] NetOutData = new byte[newlen];

                    // insert KEY from MC !

                    NetOutData[0] = (byte)(session_key_main / 256);
                    NetOutData[1] = (byte)(session_key_main - (256 * NetOutData[0]));
                    NetOutData[2] = 0;
                    NetOutData[3] = 0;

                    // Sequence numbering only runs once a session key is set; while the key is 0
                    // every datagram carries sequence 0 and the counter restarts, so the first
                    // keyed datagram after that carries 1.
                    if (session_key_main != 0)
                    {
                        sequence_out++;
                        if (sequence_out > 65535) sequence_out = 0;
                        NetOutData[2] = (byte)(sequence_out / 256);
                        NetOutData[3] = (byte)(sequence_out - (256 * NetOutData[2]));
                    }
                    else
                    {
                        sequence_out = 0;
                    }

                    // copy it
                    System.Buffer.BlockCopy(NetOutQI.msg, 0, NetOutData, 4, NetOutQI.len);

                    // send it
                    if (ClientSocket != null)
                    {
                        // The send completes in ClientOnSend; NetOutData is a new array for each
                        // item, so the next loop pass cannot overwrite bytes still being sent.
                        ClientSocket.BeginSendTo(NetOutData, 0, newlen, SocketFlags.None, ServerEP, new AsyncCallback(ClientOnSend), null);
                        if (debuglevel == 55)
                        {
                            // Traces the whole datagram, header included, followed by the
                            // per-message listing from MakeMsgOutInStr.
                            msgout = "OUT(N) : " + ByteArrayToHexViaLookup32(NetOutData, newlen) + "\n" + MakeMsgOutInStr(NetOutData, "");
                            OnTxtMessage(msgout, this.adr, true, true);
                        }
                    }
                    else
                    {
                        msgout = "%%ERROR: Socket not connected or open\n";
                        OnTxtMessage(msgout, this.adr, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Completes a send; any failure is shown in a modal message box on the callback thread
        /// rather than rethrown.
        /// </summary>
        void ClientOnSend(IAsyncResult ar)
        {
            try
            {
                ClientSocket.EndSend(ar);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BiDiB-UDPClient (send)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles one received datagram and then, unless it was the close marker, arms the next
        /// receive with this same callback.
        /// </summary>
        void OnReceiveClient(IAsyncResult ar)
        {
            bool OneMoreTime = true;

            // Abort closed the socket: nothing more to read
            if (!StillReading) return;

            // get
            if ((ClientSocket != null) && (ClientSocket.Connected))
            {
                ClientSocket.EndReceive(ar);
            }
            else
            {
                return;
            }

            // break off when close send
            if ((clientdata[4] == 254) && (clientdata[5] == 254) && (clientdata[6] == 254))
            {
                OneMoreTime = false;
            }
            else
            {
                string txtstr;

                if (debuglevel == 55)
                {
                    txtstr = "%%INFO: S-Key: " + session_key_main + ", sequence_in = " + sequence_in + ", lg_sequence = " + LastGoodSequence;
                    OnTxtMessage(txtstr + "\n", this.adr, true, true);
                }

                // Header bytes are big-endian: bytes 0 and 1 give the session key, bytes 2 and 3
                // the sequence.
                if (SessionNumberOK == false) session_key_actual = (clientdata[0] * 256) + clientdata[1];
                sequence_in = (clientdata[2] * 256) + clientdata[3];

                // The distance from the last delivered sequence picks the case. Example with
                // LastGoodSequence 5: sequence 6, 5 or lower, including a wrap back to 0, is
                // stored in slot 0 and the buffer is flushed; sequence 8 (distance 3) waits in
                // slot 3; sequence 20 (distance 15) clears every slot and is stored in slot 0 and
                // delivered.
                int bufferindex = sequence_in - LastGoodSequence;

                if (bufferindex <= 1)
                {
                    bufferindex = 0;
                    PutToMsgBuffer(bufferindex, clientdata);
                    SendMsgBuffer(this.adr);
                    // Overrides the value SendMsgBuffer left, so the window restarts at this
                    // datagram's sequence.
                    LastGoodSequence = sequence_in;
                }
                else if (bufferindex < MsgBuffer.Length)
                {
                    PutToMsgBuffer(bufferindex, clientdata);
                }
                else
                {
                    // A jump of ten or more cannot be held, so waiting datagrams are discarded and
                    // this one is delivered alone.
                    MakeMsgBuffer();
                    PutToMsgBuffer(0, clientdata);
                    SendMsgBuffer(this.adr);
                    LastGoodSequence = sequence_in;
                }
            }

            // receive more
            if (OneMoreTime == true)
            {
                // A fresh zeroed array keeps bytes from a longer earlier datagram from being
                // scanned as part of the next one.
                clientdata = new byte[512];
                ClientSocket.BeginReceiveFrom(clientdata, 0, clientdata.Length, SocketFlags.None, ref ServerEP, new AsyncCallback(OnReceiveClient), null);
            }

        }

        /// <summary>
        /// Built once at type initialisation and shared by every instance.
        /// </summary>
        static readonly uint[] _lookup32 = CreateLookup32();

        // lookup table
        private static uint[] CreateLookup32()
        {
            // Each entry packs the two uppercase hex digits of its index, the first in the low 16
            // bits and the second in the high 16 bits; for 0xAB that is 'A' (0x41) low and 'B'
            // (0x42) high, giving 0x00420041.
            var result = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                string s = i.ToString("X2");
                result[i] = ((uint)s[0]) + ((uint)s[1] << 16);
            }
            return result;
        }

        /// <summary>
        /// Writes len bytes as two hex digits plus a space each, trailing space included; len must
        /// not exceed bytes.Length. Example: bytes 0F A0 with len 2 give "0F A0 ".
        /// </summary>
        public string ByteArrayToHexViaLookup32(byte[] bytes, int len)
        {
            uint[] lookup32 = _lookup32;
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
        /// Delivers stored frames in slot order from slot 0 and stops at the first empty slot, so a
        /// frame behind an empty slot is not delivered in this pass. Each delivered slot is marked
        /// empty again, and LastGoodSequence follows the delivered sequence.
        /// </summary>
        private void SendMsgBuffer(byte[] _adr)
        {
            int i;
            string procname = "IN --- : Net > Client";

            for (i = 0; ((i < 10) && (MsgBuffer[i][0] != 254)); i++)
            {
                // The event receives a new array, so handlers may keep it after the slot is
                // reused.
                byte[] msg = new byte[MsgBuffer[i][0]];

                LastGoodSequence = SequenceBuffer[i];
                System.Buffer.BlockCopy(MsgBuffer[i], 1, msg, 0, MsgBuffer[i][0]);
                OnNewMessage(this.adr, procname, msg);
                MsgBuffer[i][0] = (byte)254;
            }
        }

        /// <summary>
        /// Copies one frame from the datagram payload: it skips to the first 254 at index 4 or
        /// later, copies that byte and every byte up to and including the next 254, and writes the
        /// copied count into slot byte 0. Example: payload FE 03 00 01 FE stores [5, FE, 03, 00,
        /// 01, FE]. With no 254 in the payload the slot records length 0.
        /// </summary>
        private void PutToMsgBuffer(int bufferindex, byte[] msg)
        {
            bool msgstart = false;
            int i = 1;

            SequenceBuffer[bufferindex] = (msg[2] * 256) + msg[3];

            for (int x = 4; x < msg.Length; x++)
            {
                if (msg[x] == 254)
                {
                    if (msgstart == true)
                    {
                        MsgBuffer[bufferindex][i++] = msg[x];
                        break;
                    }
                }
                if ((msg[x] == 254) && (msgstart == false))
                {
                    msgstart = true;
                }
                if (msgstart == true)
                {
                    MsgBuffer[bufferindex][i++] = msg[x];
                }
            }
            MsgBuffer[bufferindex][0] = (byte)(i - 1);
        }

        /// <summary>
        /// Fresh arrays for all ten slots, each marked empty with 254 in byte 0; called at start-up
        /// and when a sequence jump exceeds the buffer.
        /// </summary>
        private void MakeMsgBuffer()
        {
            for (int i = 0; i < 10; i++)
            {
                MsgBuffer[i] = new byte[512];
                MsgBuffer[i][0] = (byte)254;
            }
        }

        /// <summary>
        /// Looks up the display name by matching two lowercase hex digits against the Messagenum
        /// attribute, so 130 is matched as '82'. A missing node logs the XPath as an error and
        /// gives "-Not valid-"; a node without a Message attribute gives "-Not valid-" without
        /// logging.
        /// </summary>
        private string GetMsgString(byte BN)
        {
            string msgout;
            string msg;
            string xpath;

            msg = "-Not valid-";

            xpath = "/Messages/Msg[@Messagenum='" + string.Format("{0:x2}", BN) + "']";
            XmlNode NAMENODE = MessagesXML.SelectSingleNode(xpath);
            if (NAMENODE != null)
            {
                if (NAMENODE.Attributes["Message"] != null)
                {
                    msg = Convert.ToString(NAMENODE.Attributes["Message"].Value);
                }
            }
            else
            {
                // errorhandling
                msgout = "%%ERR: " + xpath + "\n";
                OnTxtMessage(msgout, this.adr, true, true);
            }
            return msg;
        }

        /// <summary>
        /// Loads data/Messages.bidib below the application's base directory if it exists; when the
        /// file is absent, MessagesXML stays empty and every name lookup logs an error.
        /// </summary>
        private void ReadMsgXML()
        {
            // get my path
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string xmlpath = path + "data/" + "Messages.bidib";

            if (File.Exists(xmlpath))
            {
                // With no resolver set, external entities and DTDs referenced by the file are not
                // fetched.
                MessagesXML.XmlResolver = null;
                MessagesXML.Load(xmlpath);
            }
        }
    }
}
