/*
 * Holds message fields as separate static values, such as length, type, number, four address bytes
 * and CRC, alongside a 256-byte buffer and shared handler objects created once when the class is
 * first used. Properties pass values straight through, so writing a field never updates the buffer
 * or recomputes the CRC, and changing the buffer never updates the fields.
 */
using BiDiBLib;


namespace BiDiBMonitor
{
    static class GlobalMsg
    {
        private static byte _msglen;
        /// <summary>
        /// MsgStart and MsgGod are ints while the other message fields are bytes, so only these two
        /// can exceed 255.
        /// </summary>
        private static int _msgstart;
        private static byte _msgclen;
        private static byte _bflag;
        private static byte _msgtype;
        private static byte _msgnum;
        private static byte _adr1;
        private static byte _adr2;
        private static byte _adr3;
        private static byte _adr4;
        private static byte _crc;
        private static int _GodMsg;
        /// <summary>
        /// 256 bytes covers every index a byte-sized length can reach, 0 to 255; the Msg setter
        /// replaces the whole array, so a caller keeping the old reference keeps writing to the old
        /// buffer.
        /// </summary>
        private static byte[] _msg = new byte[256];
        public static BiDiBMsgHandler BiDiBmh = new BiDiBMsgHandler();
        public static BiDiBNetUDPClientHandler BiDiBUdpClient = new BiDiBNetUDPClientHandler();

        public static XPressNetHandler XPmh = new XPressNetHandler();

        public static POMLog POMLogHandler = new POMLog();

        public static byte[] Msg
        {
            get => _msg;
            set => _msg = value;
        }
        public static int MsgStart
        {
            get => _msgstart;
            set => _msgstart = value;
        }
        public static int MsgGod
        {
            get => _GodMsg;
            set => _GodMsg = value;
        }
        public static byte MsgCrc
        {
            get => _crc;
            set => _crc = value;
        }
        public static byte BFlag
        {
            get => _bflag;
            set => _bflag = value;
        }
        public static byte MsgCLen
        {
            get => _msgclen;
            set => _msgclen = value;
        }
        public static byte MsgLen
        {
            get => _msglen;
            set => _msglen = value;
        }
        public static byte MsgType
        {
            get => _msgtype;
            set => _msgtype = value;
        }
        public static byte MsgNum
        {
            get => _msgnum;
            set => _msgnum = value;
        }
        public static byte MsgAdr1
        {
            get => _adr1;
            set => _adr1 = value;
        }
        public static byte MsgAdr2
        {
            get => _adr2;
            set => _adr2 = value;
        }
        public static byte MsgAdr3
        {
            get => _adr3;
            set => _adr3 = value;
        }
        public static byte MsgAdr4
        {
            get => _adr4;
            set => _adr4 = value;
        }
    }
}
