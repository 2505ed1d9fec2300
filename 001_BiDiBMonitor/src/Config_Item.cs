/*
 * Plain property containers for configuration data: a parameter enum with its value bytes,
 * name/value pairs for variables and typed translations, port-type descriptions with a pattern
 * string and delay, and one macro step (macro number, step index, delay, port type, port number,
 * state, target).
 */
using System;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class ConfigX_ParamterItem
    {
        public byte ParamEnum { get; set; }
        /// <summary>
        /// A byte array lets a parameter value take any byte length.
        /// </summary>
        public byte[] ParamValue { get; set; }
    }

    public class VariableListItem
    {
        public string value { get; set; }
        public string name { get; set; }
    }

    public class TranslationListItem
    {
        public string type { get; set; }
        public UInt32 value { get; set; }
        public string name { get; set; }
    }

    public class PortTypeItem
    {
        public string script_ptype { get; set; }
        public byte ptype { get; set; }
        public string regexstr { get; set; }
        public byte delay { get; set; }
    }


    public class MacroStep
    {
        public byte macronum { get; set; }
        public byte macrostep { get; set; }
        public byte delay { get; set; }
        public byte ptype { get; set; }
        public byte pnum { get; set; }
        public byte pstat { get; set; }
        public byte target { get; set; }
    }
}
