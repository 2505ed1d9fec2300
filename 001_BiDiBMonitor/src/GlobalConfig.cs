/*
 * Stores the program's configuration as static fields, each exposed through a property whose
 * getter returns the field and whose setter overwrites it with no checks, conversion or side
 * effects. Nothing here loads or saves values, and every field starts at its type default until a
 * caller assigns it: byte and int at 0, bool at false, string and StreamWriter at null. The fields
 * group into a clock schedule, booster and DCC state, view and log switches, log file targets,
 * data directories and interface settings. Because the class is static and unsynchronized, writes
 * from one thread are not coordinated with reads from another.
 */
using System.IO;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    static class GlobalConfig
    {
        /// <summary>
        /// Clock settings are plain bytes: any value from 0 to 255 is stored, with no check that an
        /// hour is 0 to 23 or a minute 0 to 59, and no order enforced between start and end times.
        /// </summary>
        private static byte _ClockStartHour;
        private static byte _ClockEndeHour;
        private static byte _ClockStartMin;
        private static byte _ClockEndeMin;
        private static byte _ClockWeekday;
        /// <summary>
        /// The current clock fields are separate storage from the start and end fields; setting
        /// ClockCurrentHour leaves ClockStartHour untouched and vice versa, so copying start values
        /// into current ones is left to the caller.
        /// </summary>
        private static byte _ClockCurrentHour;
        private static byte _ClockCurrentMin;
        private static byte _ClockCurrentWeekday;
        /// <summary>
        /// ClockFaktor is a byte, so it holds 0 to 255; a value of 0 is accepted like any other.
        /// </summary>
        private static byte _ClockFaktor;
        /// <summary>
        /// ClockEndless and ClockRepeat are bytes, not bools, so any value from 0 to 255 is kept as
        /// given; both start at 0.
        /// </summary>
        private static byte _ClockEndless;
        private static byte _ClockRepeat;

        /// <summary>
        /// BoosterCount is a byte: BoosterCount++ at 255 wraps to 0 in the default unchecked
        /// context, and counts above 255 cannot be stored.
        /// </summary>
        private static byte _BoosterCount;

        /// <summary>
        /// DebugLevel, TraceLevel and DevMode are bytes from 0 to 255 with no range limits applied
        /// here.
        /// </summary>
        private static byte _DebugLevel;
        private static byte _TraceLevel;
        private static byte _DevMode;
        /// <summary>
        /// NumberOfLokControls is a byte, so values above 255 cannot be represented; it starts at
        /// 0.
        /// </summary>
        private static byte _NumberOfLokControls;
        /// <summary>
        /// BoosterOn is a bool while DCCOn, InitSpeedToZero and BoosterAndDccOFF are bytes; code
        /// comparing them must use the matching type, and the byte flags start at 0.
        /// </summary>
        private static bool _BoosterOn;
        private static byte _DCCOn;
        private static bool _delang;
        private static byte _InitSpeedToZero;
        private static byte _BoosterAndDccOFF;

        /// <summary>
        /// WatchdogMSec is a signed int with no bounds check, so zero or negative values are stored
        /// as given; WatchdogActiv is a separate bool and is not derived from it.
        /// </summary>
        private static int _WatchdogMSec;
        private static bool _WatchdogActiv;

        /// <summary>
        /// NodeTabWait and NodeTreeDelete are ints that start at 0 and accept any int value.
        /// </summary>
        private static int _NodeTabWait;
        private static int _NodeTreeDelete;

        /// <summary>
        /// These view settings are ints rather than bools, and nothing here restricts them to 0 and
        /// 1.
        /// </summary>
        private static int _DirectConnect;
        private static int _TechnicalView;
        private static int _TechnicalFeatureView;
        private static int _MenuAsBiDiBView;

        /// <summary>
        /// Each log target has a pair of int settings, LogWindow with LogWindowActiv and LogFile
        /// with LogFileActiv, stored independently; changing one of a pair never updates the other.
        /// </summary>
        private static int _LogWindow;
        private static int _LogWindowActiv;

        private static int _LogFile;
        private static int _LogFileActiv;
        private static byte _SendDCC;

        /// <summary>
        /// LogFileName and LogFileStream are independent: assigning a new name does not open, close
        /// or reopen the stream, and the stream starts null.
        /// </summary>
        private static string _LogFileName;
        private static StreamWriter _LogFileStream;

        /// <summary>
        /// The POM log uses its own four fields, shaped like the general log fields but never
        /// sharing storage with them.
        /// </summary>
        private static int _POMLogFile;
        private static int _POMLogFileActiv;
        private static string _POMLogFileName;
        private static StreamWriter _POMLogFileStream;

        /// <summary>
        /// Directory paths start null and are stored exactly as given, with no check that the
        /// folder exists and no separator added.
        /// </summary>
        private static string _BaseAndPlugInDir;
        private static string _BaseAndAddOnDir;
        private static string _BaseAndCVXmlDir;
        private static string _BaseDataDir;
        private static string _UserDataDir;
        private static bool _ClockStatus;

        /// <summary>
        /// XPressNet is a bool switch and XPressNetConfig a string that starts null; setting one
        /// does not touch the other.
        /// </summary>
        private static bool _XPressNet;
        private static string _XPressNetConfig;
        private static byte _OpenTrackWindows;
        private static byte _OpenPOMWindow;
        /// <summary>
        /// POM0Allowed, OpenPOMWindow and OpenTrackWindows are bytes, not bools, so any nonzero
        /// value is kept as given; all start at 0 and no limit is applied.
        /// </summary>
        private static byte _POM0Allowed;

        /// <summary>
        /// Interface_Technology_old and Interface_Technology are two separate bytes; the setter of
        /// Interface_Technology does not copy the prior value into the old one, so keeping the
        /// previous value is left to callers.
        /// </summary>
        private static byte _Interface_Technology_old;
        private static byte _Interface_Technology;
        /// <summary>
        /// Interface_IPAdress is a plain string starting null; no parsing or format check is done.
        /// </summary>
        private static string _Interface_IPAdress;
 
        private static bool _reWriteUsername;
        
        public static bool reWriteUsername
        { 
            get
            {
                return _reWriteUsername;
            }
            set
            {
                _reWriteUsername = value;
            }
        }

        public static byte Interface_Technology
        {
            get
            {
                return _Interface_Technology;
            }
            set
            {
                _Interface_Technology = value;
            }
        }
        public static byte Interface_Technology_old
        {
            get
            {
                return _Interface_Technology_old;
            }
            set
            {
                _Interface_Technology_old = value;
            }
        }
        public static string Interface_IPAdress
        {
            get
            {
                return _Interface_IPAdress;
            }
            set
            {
                _Interface_IPAdress = value;
            }
        }
        public static string XPressNetConfig
        {
            get
            {
                return _XPressNetConfig;
            }
            set
            {
                _XPressNetConfig = value;
            }
        }
        public static bool XPressNet
        {
            get
            {
                return _XPressNet;
            }
            set
            {
                _XPressNet = value;
            }
        }

        /// <summary>
        /// UserDataDir and BaseDataDir are independent strings; setting a base directory does not
        /// update the combined BaseAnd... paths, which are set separately.
        /// </summary>
        public static string UserDataDir
        {
            get
            {
                return _UserDataDir;
            }
            set
            {
                _UserDataDir = value;
            }
        }
        public static string BaseDataDir
        {
            get
            {
                return _BaseDataDir;
            }
            set
            {
                _BaseDataDir = value;
            }
        }
        public static string BaseAndAddOnDir
        {
            get
            {
                return _BaseAndAddOnDir;
            }
            set
            {
                _BaseAndAddOnDir = value;
            }
        }
        public static string BaseAndPlugInDir
        {
            get
            {
                return _BaseAndPlugInDir;
            }
            set
            {
                _BaseAndPlugInDir = value;
            }
        }
        public static string BaseAndCVXmlDir
        {
            get
            {
                return _BaseAndCVXmlDir;
            }
            set
            {
                _BaseAndCVXmlDir = value;
            }
        }
        public static byte POM0Allowed
        {
            get
            {
                return _POM0Allowed;
            }
            set
            {
                _POM0Allowed = value;
            }
        }
        public static byte OpenPOMWindow
        {
            get
            {
                return _OpenPOMWindow;
            }
            set
            {
                _OpenPOMWindow = value;
            }
        }
        public static byte OpenTrackWindows
        {
            get
            {
                return _OpenTrackWindows;
            }
            set
            {
                _OpenTrackWindows = value;
            }
        }
        public static byte BoosterAndDccOFF
        {
            get
            {
                return _BoosterAndDccOFF;
            }
            set
            {
                _BoosterAndDccOFF = value;
            }
        }
        public static byte SendDCC
        {
            get
            {
                return _SendDCC;
            }
            set
            {
                _SendDCC = value;
            }
        }
        public static byte InitSpeedToZero
        {
            get
            {
                return _InitSpeedToZero;
            }
            set
            {
                _InitSpeedToZero = value;
            }
        }
        public static int WatchdogMSec
        {
            get
            {
                return _WatchdogMSec;
            }
            set
            {
                _WatchdogMSec = value;
            }
        }
        public static bool WatchdogActiv
        {
            get
            {
                return _WatchdogActiv;
            }
            set
            {
                _WatchdogActiv = value;
            }
        }
        public static bool delang
        {
            get
            {
                return _delang;
            }
            set
            {
                _delang = value;
            }
        }
        public static byte DCCOn
        {
            get
            {
                return _DCCOn;
            }
            set
            {
                _DCCOn = value;
            }
        }
        public static bool BoosterOn
        {
            get
            {
                return _BoosterOn;
            }
            set
            {
                _BoosterOn = value;
            }
        }
        public static byte BoosterCount
        {
            get
            {
                return _BoosterCount;
            }
            set
            {
                _BoosterCount = value;
            }
        }
        public static byte NumberOfLokControls
        {
            get
            {
                return _NumberOfLokControls;
            }
            set
            {
                _NumberOfLokControls = value;
            }
        }
        public static byte DebugLevel
        {
            get
            {
                return _DebugLevel;
            }
            set
            {
                _DebugLevel = value;
            }
        }
        public static byte TraceLevel
        {
            get
            {
                return _TraceLevel;
            }
            set
            {
                _TraceLevel = value;
            }
        }
        public static byte DevMode
        {
            get
            {
                return _DevMode;
            }
            set
            {
                _DevMode = value;
            }
        }
        public static byte ClockEndless
        {
            get
            {
                return _ClockEndless;
            }
            set
            {
                _ClockEndless = value;
            }
        }
        public static byte ClockRepeat
        {
            get
            {
                return _ClockRepeat;
            }
            set
            {
                _ClockRepeat = value;
            }
        }
        public static byte ClockCurrentMin
        {
            get
            {
                return _ClockCurrentMin;
            }
            set
            {
                _ClockCurrentMin = value;
            }
        }
        public static byte ClockCurrentHour
        {
            get
            {
                return _ClockCurrentHour;
            }
            set
            {
                _ClockCurrentHour = value;
            }
        }
        public static byte ClockCurrentWeekday
        {
            get
            {
                return _ClockCurrentWeekday;
            }
            set
            {
                _ClockCurrentWeekday = value;
            }
        }
        public static byte ClockWeekday
        {
            get
            {
                return _ClockWeekday;
            }
            set
            {
                _ClockWeekday = value;
            }
        }
        public static bool ClockStatus
        {
            get
            {
                return _ClockStatus;
            }
            set
            {
                _ClockStatus = value;
            }
        }
        public static byte ClockFaktor
        {
            get
            {
                return _ClockFaktor;
            }
            set
            {
                _ClockFaktor = value;
            }
        }
        public static byte ClockStartMin
        {
            get
            {
                return _ClockStartMin;
            }
            set
            {
                _ClockStartMin = value;
            }
        }
        public static byte ClockEndeMin
        {
            get
            {
                return _ClockEndeMin;
            }
            set
            {
                _ClockEndeMin = value;
            }
        }
        public static byte ClockStartHour
        {
            get
            {
                return _ClockStartHour;
            }
            set
            {
                _ClockStartHour = value;
            }
        }
        public static byte ClockEndeHour
        {
            get
            {
                return _ClockEndeHour;
            }
            set
            {
                _ClockEndeHour = value;
            }
        }
        public static int NodeTabWait
        {
            get
            {
                return _NodeTabWait;
            }
            set
            {
                _NodeTabWait = value;
            }
        }
        public static int TechnicalView
        {
            get
            {
                return _TechnicalView;
            }
            set
            {
                _TechnicalView = value;
            }
        }
        public static int TechnicalFeatureView
        {
            get
            {
                return _TechnicalFeatureView;
            }
            set
            {
                _TechnicalFeatureView = value;
            }
        }
        public static int MenuAsBiDiBView
        {
            get
            {
                return _MenuAsBiDiBView;
            }
            set
            {
                _MenuAsBiDiBView = value;
            }
        }

        public static int NodeTreeDelete
        {
            get
            {
                return _NodeTreeDelete;
            }
            set
            {
                _NodeTreeDelete = value;
            }
        }

        public static int DirectConnect
        {
            get
            {
                return _DirectConnect;
            }
            set
            {
                _DirectConnect = value;
            }
        }

        public static int LogWindow
        {
            get
            {
                return _LogWindow;
            }
            set
            {
                _LogWindow = value;
            }
        }

        public static int LogWindowActiv
        {
            get
            {
                return _LogWindowActiv;
            }
            set
            {
                _LogWindowActiv = value;
            }
        }

        public static int LogFile
        {
            get
            {
                return _LogFile;
            }
            set
            {
                _LogFile = value;
            }
        }

        public static int LogFileActiv
        {
            get
            {
                return _LogFileActiv;
            }
            set
            {
                _LogFileActiv = value;
            }
        }

        /// <summary>
        /// The setter replaces the reference only: a writer already held is neither flushed nor
        /// closed here, and setting null drops the reference without disposing it.
        /// </summary>
        public static StreamWriter LogFileStream
        {
            get
            {
                return _LogFileStream;
            }
            set
            {
                _LogFileStream = value;
            }
        }

        public static string LogFileName
        {
            get
            {
                return _LogFileName;
            }
            set
            {
                _LogFileName = value;
            }
        }

        public static int POMLogFile
        {
            get
            {
                return _POMLogFile;
            }
            set
            {
                _POMLogFile = value;
            }
        }

        public static int POMLogFileActiv
        {
            get
            {
                return _POMLogFileActiv;
            }
            set
            {
                _POMLogFileActiv = value;
            }
        }

        /// <summary>
        /// As with LogFileStream, assigning a new writer leaves any earlier writer open and
        /// unflushed from this class's side.
        /// </summary>
        public static StreamWriter POMLogFileStream
        {
            get
            {
                return _POMLogFileStream;
            }
            set
            {
                _POMLogFileStream = value;
            }
        }

        public static string POMLogFileName
        {
            get
            {
                return _POMLogFileName;
            }
            set
            {
                _POMLogFileName = value;
            }
        }

     }
}
