/*
 * Holds plain records for port types and parameters, with checks and byte encoding for parameter
 * values. The parameter number chooses the value width: below 64 is one byte, below 128 two bytes,
 * and anything else four. ConvertToByteArray also writes that width into paramtype as it encodes,
 * which later affects CheckType.
 */
using System; 
using System.Text; 
using System.Net.Sockets; 
using System.Windows.Forms;

namespace BiDiBLib
{
    public class PortTypeXMLItem
    {
        public byte portenum { get; set; }
        public string porttype { get; set; }
        public byte portfeature { get; set; }
        public string BiDiBName { get; set; }
    }
    public class ParameterItem
    {
        public string paramtext { get; set; }
        public string paramtype { get; set; }
        public string BiDiBName { get; set; }
        public byte paramenum { get; set; }
        public uint parammin { get; set; }
        public uint parammax { get; set; }

        /// <summary>
        /// Maps paramtype to the full range of its unsigned width and returns 0. Any other type
        /// string leaves min and max at 0 and returns 122.
        /// </summary>
        public byte CheckIfTypeIsValid(out uint min, out uint max)
        {
            byte result = 0;
            min = 0;
            max = 0;
            switch (paramtype)
            {
                case "uint8": min = 0;
                    max = 255;
                    break;
                case "uint32": min = 0;
                    max = 4294967295;
                    break;
                case "uint16": min = 0;
                    max = 65535;
                    break;
                default:
                    result = 122;
                    break;
            }
            return result;

        }

        /// <summary>
        /// Multi-byte results are big-endian. Example: paramenum 70 with 0x12345 gives uint16,
        /// clamped to 65535, so the bytes are FF FF. paramenum 200 with 0x01020304 gives 01 02 03
        /// 04. In the one-byte case only the low byte is kept.
        /// </summary>
        public byte[] ConvertToByteArray(uint var)
        {
            int length = 0;
            if (paramenum < 64)
            {
                paramtype = "uint8";
                length = 1;
            }
            else
            {
                if (paramenum < 128)
                {
                    paramtype = "uint16";
                    length = 2;
                }
                else
                {
                    paramtype = "uint32";
                    length = 4;
                }
            }
            byte[] ret = new byte[length];
            if (length == 1)
            {
                ret[0] = (byte)var;
            }
            if (length == 2)
            {
                if (var > 65535)
                {
                    var = 65535;
                }
                ret[0] = (byte)((var & 0xff00) >> 8);
                ret[1] = (byte)(var & 0x00ff);
            }
            if (length == 4)
            {
                // GetBytes follows the machine's byte order, so the result is reversed on
                // little-endian hosts to get big-endian output.
                ret = BitConverter.GetBytes(var);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Picks the width from the number passed in, not from paramenum. At four bytes every uint
        /// fits, so only the narrower widths can fail.
        /// </summary>
        public bool CheckValueByType(uint _checkvalue, byte param_enum)
        {
            bool result = true;
            uint min = 0;
            uint max = 0;

            if (param_enum < 64)
            {
                min = 0;
                max = 255;
            }
            else
            {
                if (param_enum < 128)
                {
                    min = 0;
                    max = 65535;
                }
                else
                {
                    min = 0;
                    max = 4294967295;
                }
            }

            if (_checkvalue < min || _checkvalue > max)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The int and uint operands are compared as long, so a negative value fails against any
        /// parammin.
        /// </summary>
        public bool CheckMinMax(int _checkvalue)
        {
            bool result = true;
            if (_checkvalue < parammin || _checkvalue > parammax)
            {
                result = false;
            }
            return result;
        }
        public bool CheckType(string _checktype)
        {
            bool result = true;
            if (_checktype != paramtype)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Returns the parsed number when it is 0 to 255. Text that doesn't parse, or a number out
        /// of range, also yields 0, so 0 can't be told apart from failure.
        /// </summary>
        public byte CheckPlace(string _checkplace)
        {
            int _place;
            byte result = 0;
            if (Int32.TryParse(_checkplace, out _place))
            {
                if (_place < 0 || _place > 255)
                {
                    result = 0;
                }
                else
                {
                    result = Convert.ToByte(_place);
                }
            }
            return result;
        }
    }
}
