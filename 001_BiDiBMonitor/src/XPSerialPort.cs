/*
 * Groups a port name, a baud-rate index and a new SerialPort per instance; the port starts closed
 * and ComPort starts null.
 */
using System.IO.Ports;


namespace BiDiBMonitor
{
        public class XPSerialPort
    {
        public string ComPort;
        public int BaudRateIndex = 0;
        public SerialPort XPPort = new SerialPort();
    }
}
