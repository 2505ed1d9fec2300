/*
 * Packs a decoder address, a CV number and a value, all given as decimal strings, into a 13-byte
 * buffer. Bytes 0-1 hold the address, 6-7 the CV number and 9 the value, and bytes 2-4, 8 and
 * 10-12 are zero. The read and write builders fill the same layout and differ only in byte 5: it
 * is 1 for reading and 3 for writing.
 */
using System;

namespace DecoderCVHandler
{
    class BiDiBPOM
    {
        //--------------------
        //               ll = 15 clscrc dlc opc  |   adrl adrh mmfu mmfu mmfu 1ar 0iwl  cvl cvh 0cvh   val  rfu  rfu  rfu
        public Byte[] MakeReadOneCVParameter(string addr, string cv, string value)
        {

            Byte[] buf = new Byte[13];

            // The address is split low byte first: 1234 gives byte 1 = 4 and byte 0 = 1234 - 4*256
            // = 210. An address above 65535 makes Convert.ToByte throw OverflowException.
            buf[1] = Convert.ToByte(Convert.ToInt32(addr) / 256);
            buf[0] = Convert.ToByte(Convert.ToInt32(addr)-(buf[1]*256));
            buf[1] = Convert.ToByte(buf[1]);
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[5] = 1;
            int CV = Convert.ToInt32(cv);
            // CV numbers are clamped to 1024 and then made zero-based. CV 1 is sent as 0, while CV
            // 1024 and anything larger become 1023 (byte 6 = 255, byte 7 = 3). CV 0 stays 0.
            if(CV > 1024 )
            {
                CV = 1024;
            }
            if (CV > 0 )
            {
                CV--;
            }
            
            buf[8] = 0;
            buf[7] = Convert.ToByte(Convert.ToInt32(CV) / 256);
            buf[6] = Convert.ToByte(Convert.ToInt32(CV) - (buf[7] * 256));
            buf[9] = Convert.ToByte(value);
            buf[10] = 0;
            buf[11] = 0;
            buf[12] = 0;
            return buf;
        }

        public Byte[] MakeWriteOneCVParameter(string addr, string cv, string value)
        {

            Byte[] buf = new Byte[13];

            buf[1] = Convert.ToByte(Convert.ToInt32(addr) / 256);
            buf[0] = Convert.ToByte(Convert.ToInt32(addr) - (buf[1] * 256));
            buf[1] = Convert.ToByte(buf[1]);
            buf[2] = 0;
            buf[3] = 0;
            buf[4] = 0;
            buf[5] = 3;
            int CV = Convert.ToInt32(cv);
            if (CV > 1024)
            {
                CV = 1024;
            }
            if (CV > 0)
            {
                CV--;
            }
            buf[8] = 0;
            buf[7] = Convert.ToByte(Convert.ToInt32(CV) / 256);
            buf[6] = Convert.ToByte(Convert.ToInt32(CV) - (buf[7] * 256));
            buf[9] = Convert.ToByte(value);
            buf[10] = 0;
            buf[11] = 0;
            buf[12] = 0;
            return buf;
        }
    }
}
