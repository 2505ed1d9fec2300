/*
 * Holds firmware-update progress state in static fields: the file being read, the list of target
 * nodes with a current index, line counters and a percentage, and the progress bar and status
 * label to update. Every property passes values straight through; none reads the file, advances
 * the index or recomputes the percentage, so FWCurLines, FWTotalLines, FWPercent and FWListIndex
 * stay consistent only if callers keep them so. Reference fields start null and numbers at 0, so
 * FWUpdateList, FWFile, FWProgressBar and FWStatusLabel are null until assigned.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    static class GlobalFWUpdate
    {

        /// <summary>
        /// Being float, FWCurLines / FWTotalLines divides without integer truncation: 150 / 600
        /// gives 0.25, not 0, and a zero total gives infinity or NaN instead of throwing.
        /// </summary>
        private static float _FWTotalLines;
        /// <summary>
        /// These expression-bodied properties behave the same as the block-bodied ones below: plain
        /// pass-through with no null check.
        /// </summary>
        public static ProgressBar FWProgressBar { get => _FWProgressBar; set => _FWProgressBar = value; }
        public static StreamReader FWFile {
            get => _FWFile;
            set => _FWFile = value;
        }
        public static List<BiDiBnode> FWUpdateList {
            get => _FWUpdateList;
            set => _FWUpdateList = value;
        }
        public static Label FWStatusLabel {
            get => _FWStatusLabel;
            set => _FWStatusLabel = value;
        }

        private static float _FWCurLines;
        private static float _FWPercent;
        private static int _FWTimerOn;
        /// <summary>
        /// FWListIndex is a plain int with no bound check against FWUpdateList.Count, so a caller
        /// indexing the list must keep it below the count.
        /// </summary>
        private static int _FWListIndex;
        private static byte _FWFileType;
        private static string _FWLine;
        private static BiDiBnode _FWNode;
        /// <summary>
        /// Three separate activity flags are kept; setting FWActive does not set or clear
        /// FWActiveSingle or FWMultiActive.
        /// </summary>
        private static bool _FWActive;
        private static bool _FWActiveSingle;
        private static bool _FWMultiActive;
        private static bool _FWLog;
        private static bool _FWTabActive;
        private static string _FWUpdateFile;
        /// <summary>
        /// The FWFile setter swaps the reader reference only; an earlier reader is not closed here.
        /// </summary>
        private static StreamReader _FWFile;
        private static List<BiDiBnode> _FWUpdateList;
        private static ProgressBar _FWProgressBar;
        private static Label _FWStatusLabel;

        public static byte FWFileType
        {
            get
            {
                return _FWFileType;
            }
            set
            {
                _FWFileType = value;
            }
        }
        public static int FWListIndex
        {
            get
            {
                return _FWListIndex;
            }
            set
            {
                _FWListIndex = value;
            }
        }
        public static string FWUpdateFile
        {
            get
            {
                return _FWUpdateFile;
            }
            set
            {
                _FWUpdateFile = value;
            }
        }
        public static BiDiBnode FWNode
        {
            get
            {
                return _FWNode;
            }
            set
            {
                _FWNode = value;
            }
        }
        public static bool FWLog
        {
            get
            {
                return _FWLog;
            }
            set
            {
                _FWLog = value;
            }
        }
        public static bool FWTabActive
        {
            get
            {
                return _FWTabActive;
            }
            set
            {
                _FWTabActive = value;
            }
        }
        public static bool FWMultiActive
        {
            get
            {
                return _FWMultiActive;
            }
            set
            {
                _FWMultiActive = value;
            }
        }
        public static bool FWActiveSingle
        {
            get
            {
                return _FWActiveSingle;
            }
            set
            {
                _FWActiveSingle = value;
            }
        }
        public static bool FWActive
        {
            get
            {
                return _FWActive;
            }
            set
            {
                _FWActive = value;
            }
        }
        public static string FWLine
        {
            get
            {
                return _FWLine;
            }
            set
            {
                _FWLine = value;
            }
        }
        public static int FWTimerOn
        {
            get
            {
                return _FWTimerOn;
            }
            set
            {
                _FWTimerOn = value;
            }
        }
        public static float FWTotalLines
        {
            get
            {
                return _FWTotalLines;
            }
            set
            {
                _FWTotalLines = value;
            }
        }
        public static float FWCurLines
        {
            get
            {
                return _FWCurLines;
            }
            set
            {
                _FWCurLines = value;
            }
        }
        public static float FWPercent
        {
            get
            {
                return _FWPercent;
            }
            set
            {
                _FWPercent = value;
            }
        }
      }
}
