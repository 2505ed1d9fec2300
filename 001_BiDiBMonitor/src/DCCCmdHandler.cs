/*
 * Builds DCC command payloads and passes them to GlobalMsg.BiDiBmh.SendMsgMultiParam, returning
 * the string that call returns. Each method starts from a zeroed four-byte message number and
 * passes it along with GlobalData.BiDiBNodeFunc.NextMsgNum of it and the GlobalStatus.simulation
 * flag, so the methods keep no state of their own. SendLocoSpeedCMD and SendLocoFuncCMD fill the
 * same nine-byte layout under message type 100: address low, address high, speed-step code, a mask
 * of active fields, speed, then four function-group bytes.
 */
using System;

namespace BiDiBMonitor
{
    public class DCCCmdHandler
    {  
        // Send DCC POM Command
        public string SendPOMCMD(byte[] msg)
        {
            byte[] MsgNum = new byte[4];

            MsgNum[0] = 0;
            MsgNum[1] = 0;
            MsgNum[2] = 0;
            MsgNum[3] = 0;

            // The 13-byte msg is logged first and then sent unchanged as message type 103 with
            // length 13.
            GlobalMsg.POMLogHandler.LogMSG_CS_POM("MSG_CS_POM", msg, 13);
            return GlobalMsg.BiDiBmh.SendMsgMultiParam(MsgNum, (byte)103, 13, msg, true , GlobalData.BiDiBNodeFunc.NextMsgNum(MsgNum),GlobalStatus.simulation);
        }

        // Send DCC Binary State Command
        public string SendBinaryState(int state, byte bsdata, int addr) {

            byte CMDLenght;
            byte AddrL, AddrH;
            byte[] cmd = new byte[20];

            byte[] MsgNum = new byte[4];

            MsgNum[0] = 0;
            MsgNum[1] = 0;
            MsgNum[2] = 0;
            MsgNum[3] = 0;

            CMDLenght = 0;

            if (state > 32767) {
                state = 32767;
            }
            else
            {
                // The address is split into low and high bytes: addr 1000 gives HByte 3 and AddrL
                // 1000 - 768 = 232; an addr above 65535 or below 0 makes Convert.ToByte throw
                // OverflowException.
                int HByte = (int)Convert.ToInt32(addr / 256);
                AddrL = (byte)Convert.ToByte(addr - (HByte * 256));
                AddrH = Convert.ToByte(HByte);

                cmd[0] = 0x01;
                cmd[CMDLenght++] = AddrL;
                cmd[CMDLenght++] = AddrH;
                // State is written low byte first, so state 300 gives 44 then 1, followed by
                // bsdata, which leaves CMDLenght at 5.
                cmd[CMDLenght++] = Convert.ToByte(state - ((Int32)(state / 256) * 256));
                cmd[CMDLenght++] = Convert.ToByte((int)(state / 256));
                cmd[CMDLenght++] = (byte)bsdata;
                return GlobalMsg.BiDiBmh.SendMsgMultiParam(MsgNum, (byte)102, (int)CMDLenght, cmd, true, GlobalData.BiDiBNodeFunc.NextMsgNum(MsgNum),GlobalStatus.simulation);
            }
            return "Binary State out of range : " + Convert.ToString(state);
        }
        // Send DCC Loco Speed Command
        public string SendLocoSpeedCMD(byte speed, int addr, int Func, byte spst)
        {

            byte CMDLenght;
            int DiCS;
            byte AddrL, AddrH;
            byte[] cmd = new byte[20];
            byte[] MsgNum = new byte[4];

            MsgNum[0] = 0;
            MsgNum[1] = 0;
            MsgNum[2] = 0;
            MsgNum[3] = 0;

            CMDLenght = 0;

            // Same low/high address split as in SendBinaryState, e.g. addr 3 gives AddrL 3 and
            // AddrH 0.
            DiCS = addr / 256;
            AddrL = (byte)Convert.ToByte(addr - (DiCS * 256));
            AddrH = Convert.ToByte(DiCS);
            //send command
            cmd[0] = 0x01;
            cmd[CMDLenght++] = AddrL;
            cmd[CMDLenght++] = AddrH;
            // The speed-step byte: 14, 28 and 128 steps; any other spst is sent as 14 steps, as in
            // SendLocoFuncCMD, so the frame is always 9 bytes.
            switch (spst)
            {
                case 14:
                    cmd[CMDLenght++] = 0x00;
                    break;
                case 28:
                    cmd[CMDLenght++] = 0x02;
                    break;
                case 128:
                    cmd[CMDLenght++] = 0x03;
                    break;
                default:
                    cmd[CMDLenght++] = 0x00;
                    break;
            }
            // Mask 0x01 marks the speed field as valid, speed follows at index 4, and the four
            // function-group bytes are sent as zero.
            cmd[CMDLenght++] = 0x01;
            cmd[CMDLenght++] = speed;
            cmd[CMDLenght++] = 0x00;
            cmd[CMDLenght++] = 0x00;
            cmd[CMDLenght++] = 0x00;
            cmd[CMDLenght++] = 0x00;

            return GlobalMsg.BiDiBmh.SendMsgMultiParam(MsgNum, (byte)100, (int)CMDLenght, cmd, true, GlobalData.BiDiBNodeFunc.NextMsgNum(MsgNum), GlobalStatus.simulation);
        }


        // Send DCC Loco Function Command
        public string SendLocoFuncCMD(byte speed, int addr, int Func, byte spst, byte[] FuncA, bool Unscribe)
        {
 
            int DiCS;
            byte AddrL, AddrH;
            byte[] cmd = new byte[20];
            byte[] MsgNum = new byte[4];

            MsgNum[0] = 0;
            MsgNum[1] = 0;
            MsgNum[2] = 0;
            MsgNum[3] = 0;

            DiCS = addr / 256;
            AddrL = (byte)Convert.ToByte(addr - (DiCS * 256));
            AddrH = Convert.ToByte(DiCS);


            //send command
            cmd[0] = AddrL;
            cmd[1] = AddrH;
            // With Unscribe set, every byte after the address is zero, so the mask names no field
            // and only the address is meaningful.
            if (!Unscribe)
            {
                switch (spst)
                {
                    case 14:
                        cmd[2] = 0x00;
                        break;
                    case 28:
                        cmd[2] = 0x02;
                        break;
                    case 128:
                        cmd[2] = 0x03;
                        break;
                    default:
                        break;
                }
                // The speed byte stays zero and cmd[3] gets one group bit; because the Func ranges
                // below do not overlap, at most one group byte is filled per call.
                cmd[4] = 0x00;
                // Group F0-F4 puts F0 in bit 4 and F1-F4 in bits 0-3, so FuncA[0]=1 and FuncA[1]=1
                // with the rest 0 gives 0x11; a FuncA entry above 1 can push the packed value past
                // 255 and make Convert.ToByte throw.
                if (Func >= 0 && Func < 5) {
                    cmd[3] = 0x02;
                    cmd[5] = Convert.ToByte((FuncA[0] << 4) | (FuncA[4] << 3) |(FuncA[3] << 2) | (FuncA[2] << 1) | FuncA[1]); 
                } else {
                    cmd[5] = 0x00;
                }
                // F5-F12 share byte 6, F5 in bit 0 up to F12 in bit 7, yet the mask is 0x04 for
                // Func 5-8 and 0x08 for 9-12; a Func outside 0-28 leaves the mask at zero.
                if (Func > 4 && Func < 13) {
                    if (Func < 9) cmd[3] = 0x04;
                    else cmd[3] = 0x08;
                    cmd[6] = Convert.ToByte((FuncA[12] << 7) | (FuncA[11] <<  6) | (FuncA[10] << 5) | (FuncA[9] << 4) | (FuncA[8] << 3) | (FuncA[7] << 2) |(FuncA[6] << 1) | FuncA[5]);
                } else {cmd[6] = 0x00;}
                if (Func > 12 && Func < 21) {
                    cmd[3] = 0x10;
                    cmd[7] = Convert.ToByte((FuncA[20] << 7) | (FuncA[19] << 6) | (FuncA[18] << 5) | (FuncA[17] << 4) | (FuncA[16] << 3) | (FuncA[15] << 2) | (FuncA[14] << 1) | FuncA[13]);
                } else { cmd[7] = 0x00; }
                if (Func > 20 && Func < 29) {
                    cmd[3] = 0x20;
                    cmd[8] = Convert.ToByte((FuncA[28] << 7) | (FuncA[27] << 6) | (FuncA[26] << 5) | (FuncA[25] << 4) | (FuncA[24] << 3) | (FuncA[23] << 2) | (FuncA[22] << 1) | FuncA[21]);
                } else { cmd[8] = 0x00; }
            }
            else
            {
                cmd[2] = 0x00;
                cmd[3] = 0x00;
                cmd[4] = 0x00;
                cmd[5] = 0x00;
                cmd[6] = 0x00;
                cmd[7] = 0x00;
                cmd[8] = 0x00;
            }

            return GlobalMsg.BiDiBmh.SendMsgMultiParam(MsgNum, (byte)100, 9, cmd, true, GlobalData.BiDiBNodeFunc.NextMsgNum(MsgNum), GlobalStatus.simulation);
       }
    }
}
