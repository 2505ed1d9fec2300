/*
 * Keeps serial-port settings and the latest received text in static fields behind plain get/set
 * properties that store values unchanged, with no validation and no locking. ComPort and InData
 * start as empty strings, Baudrate at 2400, and MyBaudrate and BaudRateIndex at 0.
 */
namespace BiDiBMonitor
{
    static class GlobalComPort
    {
        private static string _comPort = "";
        private static int _baudrate = 2400;
        /// <summary>
        /// MyBaudrate is separate storage from Baudrate; setting one never changes the other.
        /// </summary>
        private static int _mybaudrate = 0;
        private static int _baudRateIndex = 0;
        private static string _inData = "";
        /// <summary>
        /// InFlag has no initializer, so it starts as the char '\0', value 0.
        /// </summary>
        private static char _inFlag;
        
        public static int Baudrate
        {
            get
            {
                return _baudrate;
            }
            set
            {
                _baudrate = value;
            }
        }

        public static int MyBaudrate
        {
            get
            {
                return _mybaudrate;
            }
            set
            {
                _mybaudrate = value;
            }
        }
        public static string ComPort
        {
            get
            {
                return _comPort;
            }
            set
            {
                _comPort = value;
            }
        }
        public static int BaudRateIndex
        {
            get
            {
                return _baudRateIndex;
            }
            set
            {
                _baudRateIndex = value;
            }
        }
        public static string InData
        {
            get
            {
                return _inData;
            }
            set
            {
                _inData = value;
            }
        }
        public static char InFlag
        {
            get
            {
                return _inFlag;
            }
            set
            {
                _inFlag = value;
            }
        }

    }
}
