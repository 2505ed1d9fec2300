/*
 * Builds a 4-byte buffer from the caller's opcode, the zero-based CV number as low and high byte,
 * and the value. Both builders produce the same layout, so only the opcode passed in tells them
 * apart.
 */
using System;

namespace DecoderCVHandler
{
    class BiDiBTRACK
    {
        public Byte[] MakeReadOneCVParameter(Byte opcode, string cv, string value)
        {
            Byte[] buf = new Byte[4];
            Int32 CV;
            CV = Convert.ToInt16(cv);
            // The CV is made zero-based with no clamp: cv 8 gives bytes 7 and 0. A cv of 0 becomes
            // -1, and the byte conversion then throws.
            CV--;

            buf[0] = opcode;
            buf[2] = Convert.ToByte(CV / 256);
            buf[1] = Convert.ToByte(CV - (buf[2] * 256));
            buf[3] = Convert.ToByte(value);

            return buf;
        }

        public Byte[] MakeWriteOneCVParameter(Byte opcode, string cv, string value)
        {
            Byte[] buf = new Byte[4];
            Int32 CV;
            CV = Convert.ToInt16(cv);
            CV--;

            buf[0] = opcode;
            buf[2] = Convert.ToByte( CV / 256);
            buf[1] = Convert.ToByte(CV - (buf[2] * 256));
            buf[3] = Convert.ToByte(value);
            
            return buf;
        }
    }
}
