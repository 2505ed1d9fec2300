/*
 * Plain data holders used across the library for serial port settings, per-node feature values,
 * parsed received messages, a vendor's product XML document and the identity and version data of a
 * discovered node. None has behaviour; other code fills in and reads their fields.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Collections.Generic;
using System.Xml;

namespace BiDiBLib
{
    public class BiDiBSerialPort
    {
        /// <summary>
        /// Each instance creates its own SerialPort; the port name and speed fields beside it are
        /// not applied to it here.
        /// </summary>
        public SerialPort BiDiBPort = new SerialPort();
        public string ComPort;
        public int BaudRateIndex;
    }

    public class NodeFeature
    {
        public byte FetID;
        public byte value;
    }

    /// Default class Type for the received message list
    public class MessageParam
    {
        public byte MsgNum;
        public byte MsgENUM;
        /// <summary>
        /// The four address bytes are allocated up front, while Param stays null until some code
        /// assigns it.
        /// </summary>
        public byte[] adr = new byte[4];
        // Length of extra parameters
        public byte ParamCount;
        // extra parameters
        public byte[] Param;
        // String of message and parameters in user-readable format
        public string MessageString;
    }

    public class BiDiBProductsXMLFile
    {
        public string _XmlFile;
        public byte _VendorID;
        public XmlDocument _XmlDoc;
    }

    public class BiDiBSimpleNode
    {
        public byte status;
        public byte adr1;
        public byte adr2;
        public byte adr3;
        public byte adr4;
        public byte ClassID1;
        public byte ClassID2;
        public byte VendorID;
        public byte ProducerID1;
        public byte ProducerID2;
        public byte ProducerID3;
        public byte ProducerID4;
        public uint PID;
        public string VPID;
        public string FreeName;
        public string HexUID;
        public byte sw1;
        public byte sw2;
        public byte sw3;
        public byte pw1;
        public byte pw2;
        public byte NumOfVendorPIDBit;
        /// <summary>
        /// Starts as an empty list, not null, so features can be added directly.
        /// </summary>
        public List<NodeFeature> FeatureList = new List<NodeFeature>();
    }
}
