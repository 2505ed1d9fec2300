/*
 * Writes POM (programming on main) traffic as timestamped text lines into a RichTextBox and can
 * also copy them to a log file. Three formatters build the lines: one for outgoing commands taken
 * from raw parameter bytes, one for CV answers and one for xPOM answers. Each line gets a
 * "[yyyyMMddHHmmssfff]" prefix, read when the method starts, and is passed to AppendPOMLogBox.
 * When POMLogFile is 1, AppendPOMLogBox opens the log file on the first line through CreateLogFile
 * and then writes and flushes every line. rtb_pomlog must be set before any log method is called.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    class POMLog
    {
        public RichTextBox rtb_pomlog;

        // methods for pom testing time diagram
        public void LogMSG_CS_POM(string MessageString, byte[] Param, int ParamCount)
        {
            string OutLine = "OUT : ";
            DateTime date1 = new DateTime();
            date1 = System.DateTime.Now;

            // The parameter bytes are read as follows: 0 to 3 are the address or DID, 4 is the
            // vendor byte, 5 is the opcode, 6 and 7 are the CV number in low/high order, and 9 is
            // the value. Param therefore needs at least 10 bytes. A non-zero vendor byte selects
            // the DID form, with the DID bytes printed from high to low.
            if (Param[4] > 0)
            {
                OutLine += "DID " + string.Format("{0:X2}", Param[4]) + " " + string.Format("{0:X2}", Param[3]) + "." + string.Format("{0:X2}", Param[2]) + "." + string.Format("{0:X2}", Param[1]) + "." + string.Format("{0:X2}", Param[0]);
            }
            else
            {
                // The loco address is little-endian. For example, Param[0]=0x2C and Param[1]=0x01
                // give 300.
                int add = (Param[1] * 256) + Param[0];
                OutLine += " Addr " + string.Format("{0,6}", System.Convert.ToString(add));
            }
            // The CV number is zero-based on the wire, so 0x1C in Param[6] with 0 in Param[7] is
            // shown as CV 29.
            int cvn = (Param[7] * 256) + Param[6];
            OutLine += ", CV " + string.Format("{0,5}", System.Convert.ToString(cvn + 1));
            // The value is shown in decimal, in hex and as 8 binary digits, so 5 becomes "0x05"
            // and "0b00000101".
            OutLine += ", Value " + string.Format("{0,6}", System.Convert.ToString(Param[9])) + ",  " +
                string.Format("{0,4}", "0x" + string.Format("{0:X2}", Param[9])) + ",  " + 
                string.Format("{0,10}", "0b" + Convert.ToString(System.Convert.ToByte(Param[9]), 2).PadLeft(8, Convert.ToChar("0")));

            OutLine += ", OPCODE : ";

            // An opcode not listed here leaves the text after "OPCODE : " empty.
            switch (Param[5])
            {
                case 0 : OutLine += "BIDIB_CS_POM_RD_BLOCK"; break;
                case 1: OutLine += "BIDIB_CS_POM_RD_BYTE"; break;
                case 2: OutLine += "BIDIB_CS_POM_WR_BIT"; break;
                case 3: OutLine += "BIDIB_CS_POM_WR_BYTE"; break;
                case 0x81: OutLine += "BIDIB_CS_xPOM_RD_BLOCK"; break;
                case 0x82: OutLine += "BIDIB_CS_xPOM_WR_BIT"; break;
                case 0x83: OutLine += "BIDIB_CS_xPOM_WR_BYTE1"; break;
                case 0x87: OutLine += "BIDIB_CS_xPOM_WR_BYTE2"; break;
                case 0x8B: OutLine += "BIDIB_CS_xPOM_WR_BYTE3"; break;
                case 0x8F: OutLine += "BIDIB_CS_xPOM_WR_BYTE4"; break;
            }
            OutLine += "\n";
            OutLine = "[" + date1.ToString("yyyyMMddHHmmssfff") + "] " + OutLine;
            AppendPOMLogBox(OutLine);
        }

        public void LogMSG_BM_CV(Boolean output, string msg, int cvval, byte adrh, byte adrl, int cv)
        {
            string OutLine;
            DateTime date1 = new DateTime();
            date1 = System.DateTime.Now;
            if (output == false)
                OutLine = "IN  : ";
            else
                OutLine = "OUT : ";
            // adrh and adrl are combined the same way, so adrh 0x01 and adrl 0x2C give Addr 300.
            // The CV is again shown one higher than passed.
            int add = (adrh * 256) + adrl;
            OutLine += " Addr " + string.Format("{0,6}", System.Convert.ToString(add));
            OutLine += ", CV " + string.Format("{0,5}", System.Convert.ToString(cv + 1));
            OutLine += ", Value " + string.Format("{0,6}", System.Convert.ToString(cvval)) + ",  " +
                string.Format("{0,4}", "0x" + string.Format("{0:X2}", cvval)) + ",  " +
                string.Format("{0,10}", "0b" + Convert.ToString(System.Convert.ToByte(cvval), 2).PadLeft(8, Convert.ToChar("0")));

            OutLine += "\n";
            OutLine = "[" + date1.ToString("yyyyMMddHHmmssfff") + "] " + OutLine;

            AppendPOMLogBox(OutLine);
        }

        public void LogMSG_BM_XPOM(Boolean output, string msg, byte[] data, byte decVID, byte[] decUID, int cv, byte OPCODE)
        {
            string OutLine = "";
            DateTime date1 = new DateTime();
            date1 = System.DateTime.Now;

            if (output == false)
                OutLine = "IN  : ";
            else
                OutLine = "OUT : ";


            // decUID needs at least 4 bytes, and they are printed from decUID[3] down to decUID[0]
            // after the vendor byte.
            OutLine += "DID " + string.Format("{0:X2}", decVID) + " " + string.Format("{0:X2}", decUID[3]) + "." + string.Format("{0:X2}", decUID[2]) + "." + string.Format("{0:X2}", decUID[1]) + "." + string.Format("{0:X2}", decUID[0]);
            
            // Unlike the other two formatters, this one prints the CV number as passed, with no
            // +1.
            OutLine += ", CV " + string.Format("{0,5}", System.Convert.ToString(cv));

            // data must hold at least 4 bytes, and they are shown as hex bytes in order.
            OutLine += ", Value " + string.Format("{0:X2}", data[0]) + " " + string.Format("{0:X2}", data[1]) + " " + string.Format("{0:X2}", data[2]) + " " + string.Format("{0:X2}", data[3]);

            OutLine += "\n";
            OutLine = "[" + date1.ToString("yyyyMMddHHmmssfff") + "] " + OutLine;
            AppendPOMLogBox(OutLine);
        }

        public void AppendPOMLogBox(string value)
        {
            rtb_pomlog.AppendText(value);
            // Moving the caret to the end before ScrollToCaret keeps the newest line visible.
            rtb_pomlog.SelectionStart = rtb_pomlog.TextLength;
            rtb_pomlog.ScrollToCaret();

            if (GlobalConfig.POMLogFile == 1)
            {
                // CreateLogFile sets POMLogFileActiv to 1, so while it stays 1 later lines reuse
                // the open stream and no new file is created.
                if (GlobalConfig.POMLogFileActiv == 0)
                {
                    CreateLogFile("POM");
                }
                if (GlobalConfig.POMLogFileActiv == 1)
                {
                    GlobalConfig.POMLogFileStream.Write(value);
                    // Flushing after each line keeps the file content current while the stream
                    // stays open.
                    GlobalConfig.POMLogFileStream.Flush();
                }
            }
        }

        private void CreateLogFile(string LogType)
        {
            string LogPath;
            // Only the "POM" type is handled, and any other value does nothing.
            if (LogType == "POM")
            {
                GlobalConfig.POMLogFileActiv = 1;
                LogPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString();
                // The file goes into the user's Personal folder and is named with its creation
                // time to the second.
                GlobalConfig.POMLogFileName = LogPath + @"/BiDiB-Monitor-POM-" + System.DateTime.Now.ToString("yyyyMMdd-HH.mm.ss") + ".log";
                GlobalConfig.POMLogFileStream = new System.IO.StreamWriter(GlobalConfig.POMLogFileName);
                lock (GlobalConfig.POMLogFileStream)
                {
                    GlobalConfig.POMLogFileStream.Write("BiDiB-Monitor Version : " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\n");
                    GlobalConfig.POMLogFileStream.WriteLine("BiDiB-Monitor-POMLog from " + System.DateTime.Now.ToString("yyyyMMdd-HH:mm:ss"));
                }
                // The header holds the program version, the start time and the file's own path.
                GlobalConfig.POMLogFileStream.Write(GlobalConfig.POMLogFileName + "\n");
            }
        }



    }
}
