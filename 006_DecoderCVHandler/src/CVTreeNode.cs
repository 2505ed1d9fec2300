/*
 * Represents one entry in a tree of CV settings. Every CV attribute is kept as a string (current
 * and new value, limits, bit ranges, value list), alongside state flags such as changed, saved,
 * answered and TimeOut. Each node links up through Parent and down through Children, and the
 * constructor fills every property from its arguments.
 */
using System;
using System.Collections.Generic;

namespace DecoderCVHandler
{
    public class CVTreeNode
    {
        
        public string CV { get; set; }
        public string Description { get; set; }
        public string ToolTip { get; set; }
        public string Value { get; set; }
        public string NewValue { get; set; }
        public string ReadWrite { get; set; }
        public string vtype { get; set; }
        public string min { get; set; }
        public string max { get; set; }
        public string low { get; set; }
        public string high { get; set; }
        public string lowbits { get; set; }
        public string highbits { get; set; }
        public string values { get; set; }
        public Boolean rebootneeded { get; set; }
        public Boolean changed { get; set; }
        public Boolean saved { get; set; }
        public Boolean TimeOut { get; set; }
        public string NodeName { get; set; }
        public string offset { get; set; }
        public string TemplateName { get; set; }
        public BitText bt { get; set; }

        public Boolean answered { get; set; }

        public CVTreeNode Parent { get; set; }

        public Int32 ReadCountSUSI { get; set; }
       
        /// <summary>
        /// The constructor creates this list empty, and only the class can replace it, so callers
        /// add and remove nodes in this list rather than swapping it out.
        /// </summary>
        public List<CVTreeNode> Children { get; private set; }

        /// <summary>
        /// Arguments are positional and do not follow the property order. col5 to col8 become min,
        /// max, low and high, col9 becomes values, and col11 to col13 become vtype, NodeName and
        /// offset. col14 becomes bt, and lowbits and highbits come near the end.
        /// </summary>
        public CVTreeNode(String _name, string _Description, string _ToolTip, string _Value, string _NewValue, string _ReadWrite, string col5, string col6, string col7, string col8, string col9, Boolean _rebootnedded, Boolean _changed, Boolean _saved, Boolean _timeout, string col11, string col12, string col13, string tname, BitText col14, Boolean _answered, CVTreeNode _Parent, string _lowbits, string _highbits,Int32 _ReadCountSUSI)
        {
            CV = _name;
            Description = _Description;
            ToolTip = _ToolTip;
            Value = _Value;
            NewValue = _NewValue;
            ReadWrite = _ReadWrite;
            min = col5;
            max = col6;
            low = col7;
            high = col8;
            lowbits = _lowbits;
            highbits = _highbits;
            values = col9;
            rebootneeded = _rebootnedded;
            changed = _changed;
            saved = _saved;
            TimeOut = _timeout;
            vtype = col11;
            NodeName = col12;
            offset = col13;
            bt = col14;
            TemplateName = tname;

            Children = new List<CVTreeNode>();

            answered = _answered;

            // Setting Parent does not add this node to the parent's Children; the caller has to
            // add it there as well.
            Parent = _Parent;

            ReadCountSUSI = _ReadCountSUSI;
        }
    }
}
