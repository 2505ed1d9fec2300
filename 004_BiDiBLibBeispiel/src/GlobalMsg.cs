/*
 * Static, process-wide slots that hold the fields of the message ProcessMSG is currently parsing.
 * Each message overwrites MsgStart, MsgLen and the four address bytes, so the values describe only
 * the latest message until the next one is read. The values have no locking, and no reset happens
 * between buffers.
 */
namespace BiDiBLibBeispiel
{
    internal static class GlobalMsg
    {
        private static byte _msglen = 0;
        private static int _msgstart = 0;
        private static byte _msgclen = 0;
        private static byte _bflag = 0;
        private static byte _msgtype = 0;
        private static byte _msgnum = 0;
        private static byte _adr1 = 0;
        private static byte _adr2 = 0;
        private static byte _adr3 = 0;
        private static byte _adr4 = 0;
        private static byte _crc = 0;
        private static int _GodMsg = 0;
        /// <summary>
        /// A 256-byte buffer; the setter replaces the array reference, not its contents.
        /// </summary>
        private static byte[] _msg = new byte[256];

        public static byte[] Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// Index of the message's length byte within its FiFo buffer.
        /// </summary>
        public static int MsgStart
        {
            get { return _msgstart; }
            set { _msgstart = value; }
        }

        public static int MsgGod
        {
            get { return _GodMsg; }
            set { _GodMsg = value; }
        }

        public static byte MsgCrc
        {
            get { return _crc; }
            set { _crc = value; }
        }

        public static byte BFlag
        {
            get { return _bflag; }
            set { _bflag = value; }
        }

        public static byte MsgCLen
        {
            get { return _msgclen; }
            set { _msgclen = value; }
        }

        /// <summary>
        /// ProcessMSG uses it to find the next message: start plus MsgLen plus one.
        /// </summary>
        public static byte MsgLen
        {
            get { return _msglen; }
            set { _msglen = value; }
        }

        public static byte MsgType
        {
            get { return _msgtype; }
            set { _msgtype = value; }
        }

        public static byte MsgNum
        {
            get { return _msgnum; }
            set { _msgnum = value; }
        }

        /// <summary>
        /// Address levels not present in the stack stay 0, so an address like 0x01 is stored as 1,
        /// 0, 0, 0.
        /// </summary>
        public static byte MsgAdr1
        {
            get { return _adr1; }
            set { _adr1 = value; }
        }

        public static byte MsgAdr2
        {
            get { return _adr2; }
            set { _adr2 = value; }
        }

        public static byte MsgAdr3
        {
            get { return _adr3; }
            set { _adr3 = value; }
        }

        public static byte MsgAdr4
        {
            get { return _adr4; }
            set { _adr4 = value; }
        }
    }
}
