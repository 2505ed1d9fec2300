/*
 * Builds the catalog of decoder vendors and their decoders from XML files and binds it to combo
 * boxes. FillVendorList passes each vendor element of a vendor file to AddVendorToList. That
 * method creates one DecoderInfo per usable Decoder child and calls ReadDecoderFileInfo to read
 * version, author and date details from that decoder's own file. A pass with ComesFrom set to
 * "User" merges into VendorList_local as left by an earlier pass, so the other file must be loaded
 * first; user decoders get ids from 10000 and a " (U)" name suffix. FillDCCVendorList separately
 * loads a flat, name-sorted list of DCC manufacturers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;


namespace DecoderCVHandler
{
    /// <summary>
    /// One decoder as listed under a vendor. Filename, Name, DecoderImage and Value come from the
    /// vendor file. FileVersion, Author, DecoderName, URL, VendorID and Lastchange are filled by
    /// ReadDecoderFileInfo from the decoder file.
    /// </summary>
    public class DecoderInfo
    {
        public int id { get; set; }

        public string Name { get; set; }
        public string DecoderName { get; set; }
        public string Filename { get; set; }
        public bool POM { get; set; }
        public string DefinedBy { get; set; }
        public byte VendorID { get; set; }
        public string VendorName { get; set; }

        public string Lastchange { get; set; }
        public string Author { get; set; }
        public string URL { get; set; }
        public string FileVersion { get; set; }

        public string DecoderImage { get; set; }

        public string Value { get; set; }

        public XmlDocument xdoc { get; set; }
        public Boolean WaitForMSGVendor { get; set; }
    }

    public class DecoderTreeNode
    {
        public Int32 id { get; set; }
        public String Name { get; set; }
        public String DecoderName { get; set; }
        public String Filename { get; set; }
        public Boolean POM { get; set; }

       

        public string DefinedBy { get; set; }

        public Boolean Vendor { get; set; }
        public byte VendorID { get; set; }
        public string VendorName { get; set; }

        public string Lastchange { get; set; }
        public string Author { get; set; }
        public string URL { get; set; }
        public string FileVersion { get; set; }

        public List<DecoderTreeNode> Children { get; private set; }

        /// <summary>
        /// Takes _Lastchange before _VendorName, unlike the property order; Children starts as an
        /// empty list.
        /// </summary>
        public DecoderTreeNode(Int32 _id,String _Name, String _DecoderName,String _filename,bool _POM,string _DefinedBy, bool _Vendor,byte _VendorID, string _Lastchange, string _VendorName, string _Author, string _URL, string _FileVersion)
        {
            id = _id;
            Name = _Name;
            DecoderName = _DecoderName;
            Filename = _filename;
            POM = _POM;
            DefinedBy = _DefinedBy;

            Vendor = _Vendor;
            VendorID = _VendorID;

            VendorName = _VendorName;
            Lastchange = _Lastchange;
            Author = _Author;
            URL = _URL;
            FileVersion = _FileVersion;

            Children = new List<DecoderTreeNode>();
        }
    }

    public class VendorInfo
    {
        public int id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Re-sorted by Name at the end of each AddVendorToList call that processes this vendor.
        /// </summary>
        public List<DecoderInfo> DecoderList { get; set; }
    }

    public class DCCVendorInfo
    {
        public int id { get; set; }
        public string Name { get; set; }

    }

    public class DecoderHandler
    {

        /// <summary>
        /// ReadDecoderFileInfo reads this for each decoder as it loads, so it must be set before
        /// FillVendorList to affect the dates shown.
        /// </summary>
        public bool delang;

        /// <summary>
        /// Holds every vendor, including those merged in by a User pass. It is both the base that a
        /// User pass extends and the list bound to the vendor combo box.
        /// </summary>
        public List<VendorInfo> VendorList_local = new List<VendorInfo>();
        /// <summary>
        /// Holds only the vendors named in the user file; its entries are the same objects found in
        /// VendorList_local.
        /// </summary>
        public List<VendorInfo> VendorList_user = new List<VendorInfo>();
        /// <summary>
        /// Working lists filled by AddVendorToList during one FillVendorList call: TempVL gathers
        /// all vendors, and TempUVL gathers those seen in a User pass.
        /// </summary>
        private List<VendorInfo> TempVL = new List<VendorInfo>();
        private List<VendorInfo> TempUVL = new List<VendorInfo>();

        public List<DCCVendorInfo> DCCVendorList = new List<DCCVendorInfo>();
        private List<DCCVendorInfo> DCCTempVL = new List<DCCVendorInfo>();


        /// <summary>
        /// _CB_Decoder must be assigned before FillDecoderList, which uses it without a null check.
        /// _CB_Vendor may stay null, in which case no binding happens.
        /// </summary>
        public ComboBox _CB_Decoder;
        public ComboBox _CB_Vendor;

        /// <summary>
        /// These prefixes are concatenated as they are, so they need a trailing separator. A base
        /// "dir/" with vendor Id 13 and file "a.xml" gives "dir/13/a.xml", and images are looked up
        /// under its "Images/" subfolder.
        /// </summary>
        public string DecoderBaseDir;
        public string DecoderUserBaseDir;
     
        

        /// <summary>
        /// True only while FillDecoderList replaces the decoder combo box data source.
        /// </summary>
        public Boolean ChangeDecoderListActive = false;

      
        /// <summary>
        /// Returns true when the file exists and its root children were read. Both lists are
        /// cleared first, so a missing file leaves DCCVendorList empty and returns false. Folder
        /// and FileName are joined without a separator.
        /// </summary>
        public Boolean FillDCCVendorList(String Folder, String FileName)
        {
            XmlDocument xd = new XmlDocument();

            Boolean FromXML = false;

            DCCVendorList.Clear();
            DCCTempVL.Clear();


            if (File.Exists(Folder + FileName))
            {
                String FDECConfigXMLFile = Folder + FileName;

                // Load throws on malformed XML, after both lists have already been cleared.
                xd.Load(FDECConfigXMLFile); //Xml-Datei einlesen

                if (xd != null)
                {

                    XmlNodeList xandl = xd.SelectNodes("/DCCManufacturer/*");

                    if (xandl != null) // definierter Vendor gefunden
                    {

                        foreach (XmlNode item in xandl)
                        {
                            AddDCCVendorToList(item, xd);
                        }
                        // DCCVendorList receives a name-sorted copy; DCCTempVL keeps the unsorted
                        // entries until the next call clears it.
                        DCCVendorList = DCCTempVL.OrderBy(item => item.Name).ToList();
                        FromXML = true;
                    }
                }
            }

            return FromXML;
        }

        /// <summary>
        /// Elements without an Id attribute are skipped. A missing Name leaves Name null, and an Id
        /// outside the Int16 range makes Convert.ToInt16 throw.
        /// </summary>
        public void AddDCCVendorToList(XmlNode axn, XmlDocument axd)
        {

            DCCVendorInfo vi = new DCCVendorInfo();

            if (axn.Attributes["Id"] != null) //der DCCVendor ist definiert
            {
                vi.id = Convert.ToInt16(axn.Attributes["Id"].Value);
                if (axn.Attributes["Name"] != null)
                {
                    vi.Name = axn.Attributes["Name"].Value;
                }
                DCCTempVL.Add(vi);

            }



        }
        //-------------------
        //  Methode: LoadVendors(Decoder)
        //-------------------                              
        public Boolean FillVendorList(String Folder, String FileName, String ComesFrom)
        {
            // A call with ComesFrom other than "User" rebuilds VendorList_local from scratch. A
            // "User" call keeps that list as the starting point, extends it and fills
            // VendorList_user. Returns true only when the file exists and was read.
            XmlDocument xd = new XmlDocument();

            Boolean FromXML = false;

            TempVL.Clear();
            TempUVL.Clear();

            if (ComesFrom != "User")
            {
                VendorList_local.Clear();
            }
            else
            {
                VendorList_user.Clear();
                // Seeding TempVL with the existing vendors keeps them in the result, because later
                // only vendors not already present are appended to it.
                TempVL = VendorList_local.OrderBy(item => item.Name).ToList();
            }


            if (File.Exists(Folder + FileName))
            {
                String FDECConfigXMLFile = Folder + FileName;

                xd.Load(FDECConfigXMLFile); //Xml-Datei einlesen

                if (xd != null)
                {

                    XmlNodeList xandl = xd.SelectNodes("/DecoderVendor/*");
                    if (xandl != null)
                    {
                        foreach (XmlNode item in xandl)
                        {
                            AddVendorToList(item, xd, ComesFrom);
                        }
                        // Replaces the list with a sorted copy of TempVL and rebinds the vendor
                        // box to it. If the file is missing none of this runs: a non-User call
                        // then leaves VendorList_local empty, and a User call leaves it unchanged
                        // but VendorList_user empty.
                        VendorList_local = TempVL.OrderBy(item => item.Name).ToList();
                        if (ComesFrom == "User")
                        {
                            VendorList_user = TempUVL.OrderBy(item => item.Name).ToList();
                        }
                        if (_CB_Vendor != null)
                        {
                            _CB_Vendor.DataSource = new BindingSource(VendorList_local, null);
                            _CB_Vendor.DisplayMember = "Name";
                            _CB_Vendor.ValueMember = "id";
                        }


                        FromXML = true;
                    }
                }
            }

            return FromXML;

        }

        public void AddVendorToList(XmlNode axn, XmlDocument axd, String ComesFrom)
        {

            VendorInfo vi;
            List<DecoderInfo> DList;
            // The counter restarts for each vendor element: local decoders get ids 0, 1, 2 and so
            // on, user ones 10000, 10001 and so on. Ids therefore stay distinct within a merged
            // list as long as a vendor has fewer than 10000 local decoders.
            Int32 DecoderListCounter = 0;

            vi = new VendorInfo();
            DList = new List<DecoderInfo>();


            Boolean NewVendor = false;

            if (ComesFrom == "User")
            {
                DecoderListCounter = 10000; //default 10000
            }

            if (axn.Attributes["Id"] != null) //der Vendor ist definiert
            {
                // The lookup uses VendorList_local, not TempVL. In a non-User pass that list was
                // just cleared, so every vendor element, even one repeating an Id, becomes a new
                // VendorInfo. In a User pass, an Id already loaded extends that vendor instead.
                vi = VendorList_local.Find((Item) => Item.id == Convert.ToInt32(axn.Attributes["Id"].Value));
                if (vi == null)
                {
                    vi = new VendorInfo();
                    vi.DecoderList = new List<DecoderInfo>();
                    vi.id = Convert.ToInt32(axn.Attributes["Id"].Value);

                    if (axn.Attributes["Name"] != null)
                    {
                        vi.Name = axn.Attributes["Name"].Value;
                    }
                    else
                    {
                        vi.Name = "N.N.";
                    }
                    DList.Clear();
                    vi.DecoderList.Clear();
                    NewVendor = true;

                }
                else
                {
                    // DList is the existing vendor's own list, so user decoders are appended to it
                    // and the local ones are kept.
                    DList = vi.DecoderList;

                }

                XmlNodeList dl1 = axn.ChildNodes;
                if (dl1 != null)
                {

                    vi.DecoderList = new List<DecoderInfo>();
                    foreach (XmlNode xn in dl1)
                    {
                        // Only child elements named Decoder count; comments and other elements are
                        // ignored.
                        if (xn.Name == "Decoder")
                        {
                            DecoderInfo d = new DecoderInfo();

                            d.id = DecoderListCounter;

                            // A decoder enters the list only when it has both File and Name
                            // attributes, and only then does the id counter advance.
                            if (xn.Attributes["File"] != null)
                            {
                                if (ComesFrom == "User")
                                {
                                    d.Filename = DecoderUserBaseDir + axn.Attributes["Id"].Value + "/" + xn.Attributes["File"].Value;
                                }
                                else
                                {
                                    d.Filename = DecoderBaseDir + axn.Attributes["Id"].Value + "/" + xn.Attributes["File"].Value;
                                }
                                if (xn.Attributes["Name"] != null)
                                {
                                    d.DefinedBy = ComesFrom;
                                        d.Name = xn.Attributes["Name"].Value;

                                        if (ComesFrom == "User")
                                        {
                                            d.Name = d.Name + " (U)";
                                        }

                                        ReadDecoderFileInfo(d,ComesFrom, true);
                                    DList.Add(d);
                                    DecoderListCounter++;
                                }
                            }

                            d.DecoderImage = "-";

                            if (xn.Attributes["Image"] != null)
                            {
                                if (ComesFrom == "User")
                                {
                                    d.DecoderImage = DecoderUserBaseDir + "Images/" + xn.Attributes["Image"].Value;
                                }
                                else
                                {
                                    d.DecoderImage = DecoderBaseDir + "Images/" + xn.Attributes["Image"].Value;
                                }
                                // An image path whose file does not exist falls back to "-", as
                                // does a missing Image attribute.
                                if (!File.Exists(d.DecoderImage))
                                {
                                    d.DecoderImage = "-";
                                }
                            }
                            d.Value = "-";
                            if (xn.Attributes["Value"] != null)
                            {
                                d.Value = xn.Attributes["Value"].Value;
                            }
                        }

                    }

                    // Because the " (U)" suffix was added before sorting, a user decoder sorts
                    // after a local one with the same base name.
                    vi.DecoderList = DList.OrderBy(item => item.Name).ToList();

                }

                // In a User pass every vendor element with an Id goes into TempUVL, whether new or
                // extended, while TempVL only receives vendors not found before.
                if (NewVendor)
                {
                    TempVL.Add(vi);
                }
                if (ComesFrom == "User")
                {
                    TempUVL.Add(vi);
                }

            }


        }

        /// <summary>
        /// Reads attributes from the Version element under the namespaced VendorCV root. Each
        /// attribute is copied only when present, so earlier values on the DecoderInfo stay
        /// otherwise. A missing file shows a message box and changes nothing, and a Vendor value
        /// above 255 makes Convert.ToByte throw.
        /// </summary>
        public void ReadDecoderFileInfo(DecoderInfo di, String ComesFrom,Boolean addusermark)
        {

            XmlDocument xd = new XmlDocument();

            if (File.Exists(di.Filename))
            {
                xd.Load(di.Filename); //Xml-Datei einlesen

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xd.NameTable);
                nsmgr.AddNamespace("VendorCV", "http://www.bidib.org/jbidibc/vendorcv");

                if (xd != null)
                {
                    // Without a matching Version element, the DecoderInfo is left as it was.
                    XmlNode xn = xd.SelectSingleNode("/VendorCV:VendorCV/VendorCV:Version", nsmgr);

                    if (xn != null)
                    {
                        if (xn.Attributes["Version"] != null)
                        {
                            di.FileVersion = xn.Attributes["Version"].Value;
                        }
                        if (xn.Attributes["Author"] != null)
                        {
                            di.Author = xn.Attributes["Author"].Value;
                        }
                        if (xn.Attributes["Description"] != null)
                        {
                            di.DecoderName = xn.Attributes["Description"].Value;

                            if (ComesFrom == "User")
                            {
                                // The " (U)" mark is added to DecoderName only for a User pass
                                // with addusermark set.
                                if (addusermark)
                                {
                                    di.DecoderName = di.DecoderName + " (U)";
                                }
                            }

                        }
                        if (xn.Attributes["Url"] != null)
                        {
                            di.URL = xn.Attributes["Url"].Value;
                        }
                        if (xn.Attributes["Vendor"] != null)
                        {
                            di.VendorID = Convert.ToByte(xn.Attributes["Vendor"].Value);
                        }
                        if (xn.Attributes["Lastupdate"] != null)
                        {
                            di.Lastchange = xn.Attributes["Lastupdate"].Value;
                        }

                        // Lastupdate is expected as yyyyMMdd, e.g. 20150210 becomes 10.02.2015, or
                        // 10-02-2015 when delang is false. A missing or shorter value is left
                        // as it is.
                        if (di.Lastchange != null && di.Lastchange.Length >= 8 && delang)
                        {
                            di.Lastchange = di.Lastchange.Substring(6, 2) + "." + di.Lastchange.Substring(4, 2) + "." + di.Lastchange.Substring(0, 4);
                        }
                        else if (di.Lastchange != null && di.Lastchange.Length >= 8)
                        {
                            di.Lastchange = di.Lastchange.Substring(6, 2) + "-" + di.Lastchange.Substring(4, 2) + "-" + di.Lastchange.Substring(0, 4);
                        }

                    }
                }
            }
            else
            {
                MessageBox.Show("%%ERROR: File not found\n" + di.Filename);
            }
        }

        public void FillDecoderList(List<DecoderInfo> dl)
        {
            ChangeDecoderListActive = true;
            _CB_Decoder.DataSource = new BindingSource(dl, null);
            _CB_Decoder.DisplayMember = "Name";
            _CB_Decoder.ValueMember = "id";
            ChangeDecoderListActive = false;
        }
        
    }
}
