/*
 * Reads two XML lists, DCC manufacturers and decoder vendors with their decoder files, into lists
 * sorted by name, and binds the vendor and decoder lists to combo boxes. Each Fill method clears
 * its public list and a private staging list. It then hands every child element of the document
 * root to an Add method that appends to the staging list, and finally replaces the public list
 * with a sorted copy. The combo boxes are assigned from outside, and FillDecoderList needs
 * _CB_Decoder to be set.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


namespace BiDiBMonitor
{
    /// <summary>
    /// Only id, Name and Filename are set in this code; id is the decoder's position among the kept
    /// entries of its vendor.
    /// </summary>
    public class DecoderInfo
    {
        public int id { get; set; }
        public string Name { get; set; }
        public string Filename { get; set; }
        public bool POM { get; set; }
        public byte VendorID { get; set; }
        public string VendorName { get; set; }
        public string Lastchange { get; set; }
        public string Author { get; set; }
        public string URL { get; set; }
        public string FileVersion { get; set; }
    }

    public class VendorInfo
    {
        public int id { get; set; }
        public string Name { get; set; }
        public List<DecoderInfo> DecoderList { get; set; }
    }

    public class DCCVendorInfo
    {
        public int id { get; set; }
        public string Name { get; set; }
    }


    public class DecoderHandler
    {

        public List<VendorInfo> VendorList = new List<VendorInfo>();
        List<VendorInfo> TempVL = new List<VendorInfo>();
        public List<DCCVendorInfo> DCCVendorList = new List<DCCVendorInfo>();
        List<DCCVendorInfo> DCCTempVL = new List<DCCVendorInfo>();
        public bool delang = false;
        public ComboBox _CB_Decoder, _CB_Vendor;

        /// <summary>
        /// Folder and FileName are joined by plain concatenation, so Folder needs its trailing
        /// separator. A missing file leaves the list empty and returns false; with XmlResolver
        /// null, external resources named in the file are not resolved.
        /// </summary>
        public bool FillDCCVendorList(string Folder, string FileName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            bool result = false;

            DCCVendorList.Clear();
            DCCTempVL.Clear();
            if (File.Exists(Folder + FileName))
            {
                string path = Folder + FileName;
                xdoc.Load(path);
                if (xdoc != null)
                {
                    XmlNodeList _xnl = xdoc.SelectNodes("/DCCManufacturer/*");
                    if (_xnl != null)
                    {
                        foreach (XmlNode _xn in _xnl)
                        {
                            AddDCCVendorToList(_xn, xdoc);
                        }

                        DCCVendorList = DCCTempVL.OrderBy(item => item.Name).ToList();
                        result = true;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// A missing file is first created, together with its folder, as an empty DecoderVendor
        /// document, so the load that follows succeeds and returns true with an empty list.
        /// </summary>
        public bool FillVendorList(string Folder, string FileName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            bool result = false;

            VendorList.Clear();
            TempVL.Clear();
            string path = Folder + FileName;
            if (!File.Exists(path))
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }

                xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><DecoderVendor></DecoderVendor>");
                xmlDoc.Save(path);
            }

            if (File.Exists(path))
            {
                xdoc.Load(path);
                if (xdoc != null)
                {

                    XmlNodeList _xnl = xdoc.SelectNodes("/DecoderVendor/*");
                    if (_xnl != null)
                    {
                        foreach (XmlNode _xn in _xnl)
                        {
                            AddVendorToList(_xn, xdoc);
                        }

                        // The vendor combo is bound only when _CB_Decoder is assigned, and the
                        // binding uses _CB_Vendor, so both need to be set.
                        VendorList = TempVL.OrderBy(item => item.Name).ToList();
                        if (_CB_Decoder != null)
                        {

                            _CB_Vendor.DataSource = new BindingSource(VendorList, null);
                            _CB_Vendor.DisplayMember = "Name";
                            _CB_Vendor.ValueMember = "id";
                        }
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Elements without an Id attribute are skipped. Convert.ToInt16 throws FormatException for
        /// a non-number and OverflowException outside -32768..32767, and a missing Name stays null.
        /// </summary>
        public void AddDCCVendorToList(XmlNode axn, XmlDocument axd)
        {
            DCCVendorInfo vi = new DCCVendorInfo();
            List<DecoderInfo> dl = new List<DecoderInfo>();
            
            if (axn.Attributes["Id"] != null)
            {
                vi.id = Convert.ToInt16(axn.Attributes["Id"].Value);
                if (axn.Attributes["Name"] != null)
                {
                    vi.Name = axn.Attributes["Name"].Value;
                }
                DCCTempVL.Add(vi);
            }
        }

        /// <summary>
        /// A vendor needs an Id to be added; without a Name it is still added, with a null name and
        /// a null DecoderList. Only child elements named Decoder that carry both File and Name are
        /// kept.
        /// </summary>
        public void AddVendorToList(XmlNode axn, XmlDocument axd)
        {
            VendorInfo vi = new VendorInfo();
            List<DecoderInfo> dl = new List<DecoderInfo>();
            DecoderInfo di;
            int index = 0;
            if (axn.Attributes["Id"] != null)
            {
                vi.id = Convert.ToInt32(axn.Attributes["Id"].Value);
                if (axn.Attributes["Name"] != null)
                {
                    vi.Name = axn.Attributes["Name"].Value;
                    XmlNodeList _xnl = axn.ChildNodes;
                    if (_xnl != null)
                    {
                        vi.DecoderList = new List<DecoderInfo>();
                        foreach (XmlNode _xn in _xnl)
                        {
                            if (_xn.Name == "Decoder")
                            {
                                di = new DecoderInfo();
                                // index advances only for kept decoders, so ids run 0, 1, 2 in
                                // file order; after the sort by name they no longer equal list
                                // positions.
                                di.id = index;
                                if (_xn.Attributes["File"] != null)
                                {
                                    di.Filename = _xn.Attributes["File"].Value;
                                    if (_xn.Attributes["Name"] != null)
                                    {
                                        di.Name = _xn.Attributes["Name"].Value;
                                        dl.Add(di);
                                        index++;
                                    }
                                }
                            }
                        }
                        vi.DecoderList = dl.OrderBy(item => item.Name).ToList();

                    }
                    else
                    {
                        vi.DecoderList = null;
                    }
                }
                TempVL.Add(vi);
            }
        }

        /// <summary>
        /// Binds the given list to the decoder combo, showing Name and giving the file-order id as
        /// the selected value.
        /// </summary>
        public void FillDecoderList(List<DecoderInfo>dl)
        {
            _CB_Decoder.DataSource = new BindingSource(dl, null);
            _CB_Decoder.DisplayMember = "Name";
            _CB_Decoder.ValueMember = "id";
        }

    }
}
