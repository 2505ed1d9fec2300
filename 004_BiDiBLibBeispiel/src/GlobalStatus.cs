/*
 * Static, process-wide settings and flags shared across the form. The constructor turns log on and
 * sets ResetSend to 0, ProcessMSG reads log, and CallMSG_SYS_MAGIC reads ResetSend and sets it to
 * 1.
 */
using System;

namespace BiDiBLibBeispiel
{
    internal static class GlobalStatus
    {
        private static bool _log = false;
        private static int _msgtail = 0;
        private static int _msghead = 0;
        private static int _msgfirst = 0;
        private static bool _escape_hot = false;
        private static bool _simulation = false;
        private static String _logFile = "";
        private static String _logActive = "";
        private static byte _resetSend = 0;

        /// <summary>
        /// When true, ProcessMSG dumps and drains the raw input ring.
        /// </summary>
        public static bool log
        {
            get { return _log; }
            set { _log = value; }
        }

        public static Boolean simulation
        {
            get { return _simulation; }
            set { _simulation = value; }
        }

        public static Boolean escape_hot
        {
            get { return _escape_hot; }
            set { _escape_hot = value; }
        }

        public static int MsgFirst
        {
            get { return _msgfirst; }
            set { _msgfirst = value; }
        }

        /// <summary>
        /// These indices are separate from the handler's own MsgTail and MsgHead, which ProcessMSG
        /// advances.
        /// </summary>
        public static int MsgTail
        {
            get { return _msgtail; }
            set { _msgtail = value; }
        }

        public static int MsgHead
        {
            get { return _msghead; }
            set { _msghead = value; }
        }

        /// <summary>
        /// 0 lets the startup sequence run; 1 blocks repeats.
        /// </summary>
        public static byte ResetSend
        {
            get { return _resetSend; }
            set { _resetSend = value; }
        }

        public static String LogActive
        {
            get { return _logActive; }
            set { _logActive = value; }
        }

        public static String LogFile
        {
            get { return _logFile; }
            set { _logFile = value; }
        }
    }
}
