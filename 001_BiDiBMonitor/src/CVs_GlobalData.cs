/*
 * Holds application-wide shared objects in static fields of GlobalData, each created once when the
 * class is first touched, plus BiDiBProductsXMLFile, a small record pairing a file path, a vendor
 * byte and its loaded XmlDocument. All members are public and mutable, so any code in the assembly
 * reads and replaces them directly, without locking. Replacing a list or document swaps the
 * reference, and holders of the old reference keep seeing the old object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using BiDiBLib;
using DecoderCVHandler;
using ConfigHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// Plain record with no constructor logic: _XmlFile and _XmlDoc start null and _VendorID starts
    /// at 0 until a caller fills them.
    /// </summary>
    public class BiDiBProductsXMLFile
    {
        public String _XmlFile;
        public byte _VendorID;
        public XmlDocument _XmlDoc;
    }

    static class GlobalData
    {
        public static List<BiDiBProductsXMLFile> ProductsXMLList = new List<BiDiBProductsXMLFile>();

        public static List<BiDiBnode> NodeList = new List<BiDiBnode>();
        public static List<BiDiBSimpleNode> SimpleNodeList = new List<BiDiBSimpleNode>();
        
        public static XmlDocument DeviceDS = new XmlDocument();
        public static DataSet MessageList = new DataSet();
        public static XmlDocument MessagesXML = new XmlDocument();
        public static XmlDocument FeatureXML = new XmlDocument();  
        
        public static XmlDocument ProduktXML = new XmlDocument();
        public static XmlDocument ProduktFetXML = new XmlDocument();
        public static DataSet DCCManufacturer = new DataSet();
        public static List<NodePlugIns> PlugInList = new List<NodePlugIns>();

        public static BindingList<UpdateNode> ulist = new BindingList<UpdateNode>();
        public static BindingSource MultiUpdateBdgSource = new BindingSource();
        public static BindingList<UpdateNode> FeatureChangeList = new BindingList<UpdateNode>();
        public static BindingSource FeatureChangeBdgSource = new BindingSource();

        public static ListOfBiDiBNodes BiDiBNodeFunc = new ListOfBiDiBNodes();

        public static TabPage CurrentTabPage;

        /// <summary>
        /// ProgNode and SelectedNode start as fresh BiDiBnode instances rather than null, so
        /// reading them before any assignment yields a default-constructed node.
        /// </summary>
        public static BiDiBnode ProgNode = new BiDiBnode();
        public static BiDiBnode SelectedNode = new BiDiBnode();

        public static UserDeviceHandler _UserDeviceHandler = new UserDeviceHandler();
        public static ConfigFileHandler cfh = new ConfigFileHandler();

    }
}
