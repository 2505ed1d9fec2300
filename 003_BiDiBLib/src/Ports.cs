/*
 * Data holders describing one port of a node and its parameter entries; a new item is marked not
 * valid and has an empty parameter list until it is filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace BiDiBLib
{
    public class PortListItem
    {
        public ushort key { get; set; }
        public byte Number { get; set; }
        public byte FlatIndex { get; set; }
        public string Description { get; set; }
        public byte Enum { get; set; }
        public bool ValidPort = false;
        public List<PortParamItem> PortParameterList = new List<PortParamItem>();
    }

    public class PortParamItem
    {
        public byte Enum = 0;
        public uint Value = 0;
        public byte[] values = new byte[4];
    }
}
