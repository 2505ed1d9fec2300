/*
 * Keeps two strings, a log file name and a log-active value, in static fields that start empty
 * rather than null, so reading them before assignment returns an empty string and string calls on
 * them do not throw.
 */
namespace BiDiBMonitor
{
    static class GlobalLogging
    {
        private static string _logFile="";
        private static string _logActive="";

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
