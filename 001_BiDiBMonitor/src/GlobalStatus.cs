/*
 * Keeps runtime status in static fields behind pass-through properties: message head, tail and
 * first positions, connection and simulation flags, table-read state, booster and DCC bytes, and a
 * reset marker. Nothing here advances the head or tail, wraps them, or checks them against each
 * other, so any rules for them as positions belong to the callers. LogActive and LogFile share
 * names with those in GlobalLogging but use separate fields, so a value written through one class
 * is not seen through the other.
 */
namespace BiDiBMonitor
{
    static class GlobalStatus
    {
        /// <summary>
        /// MsgTail, MsgHead, MsgFirst and MsgMi are ints starting at 0, so head equals tail before
        /// any assignment.
        /// </summary>
        private static int _msgtail;
        private static int _msghead;
        private static int _msgfirst;
        private static int _msgmi;
        private static byte _tabversion;
        /// <summary>
        /// TabReadOngoing and NodeTabReRead are independent bools starting false; setting one never
        /// clears the other.
        /// </summary>
        private static bool _tabreadongoing;
        private static bool _escape_hot;
        /// <summary>
        /// simulation and escape_hot are plain bools starting false, and setting them has no effect
        /// on BiDiBConnected.
        /// </summary>
        private static bool _simulation;
        private static bool _BiDiBConnected;
        /// <summary>
        /// WaitForFirstMagicStatus is a byte, not a bool, and starts at 0.
        /// </summary>
        private static byte _WaitForFirstMagicStatus;
        private static bool _NodeTabReRead;
        /// <summary>
        /// Booster and DCC here are separate from GlobalConfig.BoosterOn and GlobalConfig.DCCOn;
        /// updating one class does not change the other.
        /// </summary>
        private static byte _Booster;
        private static byte _DCC;

        public static byte Booster
        {
            get
            {
                return _Booster;
            }
            set
            {
                _Booster = value;
            }
        }
        public static byte DCC
        {
            get
            {
                return _DCC;
            }
            set
            {
                _DCC = value;
            }
        }

        public static bool NodeTabReRead 
        {
            get
            {
                return _NodeTabReRead;
            }
            set
            {
                _NodeTabReRead = value;
            }
        }

        public static bool TabReadOngoing
        {
            get
            {
                return _tabreadongoing;
            }
            set
            {
                _tabreadongoing = value;
            }
        }
        public static byte WaitForFirstMagicStatus
        {
            get
            {
                return _WaitForFirstMagicStatus;
            }
            set
            {
                _WaitForFirstMagicStatus = value;
            }
        }
        public static byte TabVersion
        {
            get
            {
                return _tabversion;
            }
            set
            {
                _tabversion = value;
            }
        }
        public static int MsgMi
        {
            get
            {
                return _msgmi;
            }
            set
            {
                _msgmi = value;
            }
        }
        public static bool BiDiBConnected
        {
            get
            {
                return _BiDiBConnected;
            }
            set
            {
                _BiDiBConnected = value;
            }
        }
        public static bool simulation
        {
            get
            {
                return _simulation;
            }
            set
            {
                _simulation = value;
            }
        }
        public static bool escape_hot
        {
            get
            {
                return _escape_hot;
            }
            set
            {
                _escape_hot = value;
            }
        }

        public static int MsgFirst
        {
            get
            {
                return _msgfirst;
            }
            set
            {
                _msgfirst = value;
            }
        }

        public static int MsgTail
        {
            get
            {
                return _msgtail;
            }
            set
            {
                _msgtail = value;
            }
        }
        public static int MsgHead
        {
            get
            {
                return _msghead;
            }
            set
            {
                _msghead = value;
            }
        }

        /// <summary>
        /// These strings start empty rather than null, and _resetSend is set to 0, the same value
        /// it would have by default.
        /// </summary>
        private static string _logFile="";
        private static string _logActive="";
        private static byte _resetSend = 0;

        public static byte ResetSend
        {
            get
            {
                return _resetSend;
           }
            set
            {
                _resetSend = value;
            }
        }

        public static string LogActive
        {
                get
                {
                    return _logActive; 
                }
                set
                {
                    _logActive = value; 
                }
        }
        public static string LogFile
        {
                get
                {
                    return _logFile;
                }
                set
                {
                    _logFile = value;
                }
        }
    }

}
