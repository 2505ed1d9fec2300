/*
 * Keeps the user's own decoder records and loads them from a user XML file. FillUserDeviceList
 * clears its lists, adds a "_New" placeholder with id 0, and copies an existing file to a
 * BiDiB-Monitor folder under the user's documents folder. It then turns each /UserDevice/Decoder
 * element into a UserDeviceInfo, keeping only entries that carry all required attributes. If the
 * file is missing, CreateEmptyXMLFile creates it empty and it is loaded, so after a successful
 * call the xd field holds the file's document. The records end up sorted by Name and, on request,
 * bound to a combo box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;


namespace DecoderCVHandler
{
    public class UserDeviceInfo
    {
        /// <summary>
        /// Set by FillUserDeviceList: 0 for the placeholder, then 1, 2, 3 and so on for accepted
        /// entries in file order.
        /// </summary>
        public int id { get; set; } //ID in der TreeList
        public string Name { get; set; }   //Ableitung vom Decoder
        public string Filename { get; set; }   //Ableitung vom Decoder

        public string VendorID { get; set; }

        public string DecoderName { get; set; } //Ableitung vom Decoder
        /// <summary>
        /// FillUserDeviceList stores "3" here when the PomAddress attribute is present but empty.
        /// </summary>
        public string POMAdr { get; set; } //Ableitung vom Decoder
        /// <summary>
        /// Set to 0 when the Speedsteps attribute is present but empty.
        /// </summary>
        public int SpeedSteps { get; set; }

        //Lok-Daten
        public bool LocoDecoder { get; set; }
        public string LocoManufacturer { get; set; }
        public string LocoArtNr { get; set; }
        public string LocoOwner { get; set; }
        public string LocoComment { get; set; }
        public string LocoPrice { get; set; }
        public string LocoEpoch { get; set; }
        /// <summary>
        /// Holds the current time when the file gives no BoughtDate.
        /// </summary>
        public DateTime LocoBoughtDate { get; set; }

        //Decoder
        public string Manufacturer { get; set; }
        public string DecoderModel { get; set; }
        public string FWVersion { get; set; }
      
        public string LocoImage { get; set; }
        public string DecoderImage { get; set; } //Ableitung vom Decoder
        public byte DecoderManufacturerID { get; set; }   //Ableitung vom Decoder

        public string MatNumber { get; set; }

        public Boolean POM { get; set; } //Ableitung vom Decoder

        public byte SID;
        public byte MID;

        /// <summary>
        /// Both arrays stay the same instances: SetDID and SetCID copy into them element by element
        /// and need a source of at least 5 bytes.
        /// </summary>
        public byte[] DID = new byte[5]; //NodeId
        public byte[] CID = new byte[5]; //NodeId

        public string DIDstr { get; set; }

        /// <summary>
        /// Formats byte 4 first, then a space, then bytes 0 to 3 run together.
        /// {0x01,0x02,0x03,0x04,0x05} gives "05 01020304", the same shape as the "00 00000000"
        /// default used when loading.
        /// </summary>
        public void SetDID(byte[] NewDID)
        {

            DID[4] = NewDID[4];
            DIDstr = string.Format("{0:X2}", DID[4]) + " ";
            DID[0] = NewDID[0];
            DIDstr += string.Format("{0:X2}", DID[0]);
            DID[1] = NewDID[1];
            DIDstr += string.Format("{0:X2}", DID[1]);
            DID[2] = NewDID[2];
            DIDstr += string.Format("{0:X2}", DID[2]);
            DID[3] = NewDID[3];
            DIDstr += string.Format("{0:X2}", DID[3]);

        }

        public string CIDstr { get; set; }

        /// <summary>
        /// Formats the bytes in order, separated by spaces: {0x01,0x02,0x03,0x04,0x05} gives "01 02
        /// 03 04 05".
        /// </summary>
        public void SetCID(byte[] NewCID)
        {

            CID[0] = NewCID[0];
            CIDstr = string.Format("{0:X2}", CID[0]) + " ";
            CID[1] = NewCID[1];
            CIDstr += string.Format("{0:X2}", CID[1]) + " ";
            CID[2] = NewCID[2];
            CIDstr += string.Format("{0:X2}", CID[2]) + " ";
            CID[3] = NewCID[3];
            CIDstr += string.Format("{0:X2}", CID[3]) + " ";
            CID[4] = NewCID[4];
            CIDstr += string.Format("{0:X2}", CID[4]);

        }
    }

    /// <summary>
    /// Holds timestamps and CV counters for a run of CV reads or writes; it computes nothing
    /// itself.
    /// </summary>
    public class CVReadWriteStatus
    {
        //StopWatch
        public DateTime DTStart { get; set; }
        public DateTime DTStop { get; set; }
        public DateTime DTCurrent { get; set; }

        public int NumberOfCVMax { get; set; }
        public int NumberOfCVCurrent { get; set; }

    }

    public class UserDeviceHandler
    {
        /// <summary>
        /// TempUDL collects entries in file order during FillUserDeviceList, and UserDeviceList is
        /// then replaced by a Name-sorted copy.
        /// </summary>
        public List<UserDeviceInfo> UserDeviceList = new List<UserDeviceInfo>();
        public List<UserDeviceInfo> TempUDL = new List<UserDeviceInfo>();

        public bool delang;
        public bool xdAlreadyRead = false;
        public bool xdReRead = false;
        
        /// <summary>
        /// Must be assigned before FillUserDeviceList is called with CB_Aktive true, because it is
        /// then used without a null check.
        /// </summary>
        public ComboBox _CB_UserDevice;

        public string _UserDeviceFile;
        
        /// <summary>
        /// Each FillUserDeviceList call reloads this document, replacing what it held before.
        /// </summary>
        public XmlDocument xd = new XmlDocument(); // Memberfeld für Speicherung des geladenen XML-Datei-Inhalts


        public void FillUserDeviceList(string Folder, string FileName, bool CB_Aktive)
         {
             

            // Folder and FileName are joined without a separator, so Folder needs a trailing one.
            _UserDeviceFile = Folder + FileName;

            UserDeviceList.Clear();
            TempUDL.Clear();

            XmlNodeList xandl;
            Int32 i = 0;

                        // The placeholder is added before the file is read, so after a successful
                        // call the list always has at least this entry, even when the file was
                        // missing.
                        UserDeviceInfo elang = new UserDeviceInfo();
                        elang.id = i++;
                        elang.Name = "_New";
                        elang.VendorID = "0";
                        elang.DecoderName = "NMRA Standard";
                        TempUDL.Add(elang);

            if (File.Exists(_UserDeviceFile)) 
            {
                //backup
                string userpath;

                // Before reading, the current file is copied over any earlier copy in the
                // BiDiB-Monitor folder of the user's documents folder, creating that folder when
                // needed.
                userpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/";
                if (!Directory.Exists(userpath + "BiDiB-Monitor"))
                {
                    Directory.CreateDirectory(userpath + "BiDiB-Monitor");
                }
                userpath = userpath + "BiDiB-Monitor/";
                File.Copy(_UserDeviceFile, userpath + FileName, true);



                xd.Load(_UserDeviceFile); //Xml-Datei einlesen
                // Only Decoder elements directly under the UserDevice root are read.
                xandl = xd.SelectNodes("/UserDevice/Decoder");

                if (xandl != null) 
                    {
                    Boolean AddIt;
                    UserDeviceInfo elang2;
                    XmlNode xn2,xn6;

                    foreach (XmlNode Decoder in xandl) 
                        {
                        
                        // An entry is kept only when Filename, VendorID, DecoderName, PomAddress,
                        // Speedsteps and DecoderType are all present; DID is optional and defaults
                        // to "00 00000000".
                        AddIt = true;

                        elang2 = new UserDeviceInfo();
                        // i advances only for kept entries, so a rejected element's id is reused:
                        // valid, invalid, valid gives ids 1 and 2.
                        elang2.id = i;
                        // InnerText also includes text inside child elements such as Info or Data.
                        elang2.Name = Decoder.InnerText;
                        if (Decoder.Attributes["Filename"] != null)
                        {
                            elang2.Filename = Decoder.Attributes["Filename"].Value;
                        }
                        else { AddIt = false; }
                        if (Decoder.Attributes["VendorID"] != null)
                        {
                            elang2.VendorID = Decoder.Attributes["VendorID"].Value;
                        }
                        else { AddIt = false; }
                        if (Decoder.Attributes["DID"] != null)
                         {
                            // Only DIDstr is loaded; the DID byte array is not filled from it.
                            elang2.DIDstr = Decoder.Attributes["DID"].Value;
                        }
                        else { elang2.DIDstr = "00 00000000"; }
                        if (Decoder.Attributes["DecoderName"] != null)
                        {
                            elang2.DecoderName = Decoder.Attributes["DecoderName"].Value;
                        }
                        else { AddIt = false; }
                        if (Decoder.Attributes["PomAddress"] != null)
                        {
                            if (Decoder.Attributes["PomAddress"].Value.Length > 0)
                            {
                                elang2.POMAdr = Decoder.Attributes["PomAddress"].Value;
                            }
                            else 
                            {
                                elang2.POMAdr = "3";
                            
                            }
                             
                        
                            
                        }
                        else { AddIt = false; }
                        if (Decoder.Attributes["Speedsteps"] != null)
                        {
                            if (Decoder.Attributes["Speedsteps"].Value.Length > 0)
                            {
                                // A non-numeric value throws FormatException, which ends the whole
                                // load with UserDeviceList still empty from the earlier Clear.
                                elang2.SpeedSteps = Convert.ToInt32(Decoder.Attributes["Speedsteps"].Value);
                            }
                            else
                            {
                                elang2.SpeedSteps = 0;

                            }
                        }
                        else { AddIt = false; }
                        if (Decoder.Attributes["DecoderType"] != null)
                        {
                            // Only the exact, case-sensitive text "Loco" marks a loco decoder.
                            if (Decoder.Attributes["DecoderType"].Value == "Loco")
                            {
                                elang2.LocoDecoder = true;
                            }
                            else
                            {
                                elang2.LocoDecoder = false;
                            }
                        }
                        else { AddIt = false; }

                        // Without an Info element, Manufacturer, FWVersion and DecoderModel stay
                        // null; with one, each missing attribute becomes "-".
                        xn2 = Decoder.SelectSingleNode("Info");
                        if (xn2 != null)
                        {
                            if (xn2.Attributes["Manufacturer"] != null)
                            {
                                elang2.Manufacturer = xn2.Attributes["Manufacturer"].Value;
                            }
                            else
                            {
                                elang2.Manufacturer = "-";
                            }
                            if (xn2.Attributes["Version"] != null)
                            {
                                elang2.FWVersion = xn2.Attributes["Version"].Value;
                            }
                            else
                            {
                                elang2.FWVersion = "-";
                            }
                            if (xn2.Attributes["Model"] != null)
                            {
                                elang2.DecoderModel = xn2.Attributes["Model"].Value;
                            }
                            else
                            {
                                elang2.DecoderModel = "-";
                            }
                        }
                        elang2.LocoBoughtDate = DateTime.Now;
                        elang2.LocoManufacturer = "-";
                        elang2.LocoComment = "-";
                        elang2.LocoArtNr = "-";
                        elang2.LocoPrice = "-";
                        elang2.LocoOwner = "-";
                        elang2.LocoEpoch = "-";
                        xn6 = Decoder.SelectSingleNode("Data");
                        elang2.LocoImage = "-";
                        if (xn6 != null)
                        {
                            if (xn6.Attributes["Image"] != null)
                            {
                                elang2.LocoImage = xn6.Attributes["Image"].Value;
                            }
                            // The image name DefaultLoco.png is stored as "-", the same as no
                            // image.
                            if (elang2.LocoImage == "DefaultLoco.png")
                            {
                                elang2.LocoImage= "-";

                            }
                            if (xn6.Attributes["Manufacturer"] != null)
                            {
                                elang2.LocoManufacturer = xn6.Attributes["Manufacturer"].Value;
                            }
                            if (xn6.Attributes["ArtNo"] != null)
                            {
                                elang2.LocoArtNr = xn6.Attributes["ArtNo"].Value;
                            }
                            if (xn6.Attributes["Comment"] != null)
                            {
                                elang2.LocoComment = xn6.Attributes["Comment"].Value;
                            }
                            if (xn6.Attributes["Price"] != null)
                            {
                                elang2.LocoPrice = xn6.Attributes["Price"].Value;
                            }
                            if (xn6.Attributes["Owner"] != null)
                            {
                                elang2.LocoOwner = xn6.Attributes["Owner"].Value;
                            }
                            if (xn6.Attributes["Epoch"] != null)
                            {
                                elang2.LocoEpoch = xn6.Attributes["Epoch"].Value;
                            }
                            if (xn6.Attributes["BoughtDate"] != null)
                            {
                               // 2015-02-10
                                elang2.LocoBoughtDate = DateTime.ParseExact(xn6.Attributes["BoughtDate"].Value, "yyyy-MM-dd", null);
                            }
                        }


                        // Entries missing a required attribute are dropped silently, without
                        // stopping the remaining elements.
                        if (AddIt)
                        {
                            TempUDL.Add(elang2);
                        i++;
                        }
                    }

                    }
 
            
 
                }
            else 
            {
                // A missing file is created with just an empty UserDevice root, leaving the list
                // with only the placeholder.
                CreateEmptyXMLFile(_UserDeviceFile, "<UserDevice></UserDevice>");
                xd.Load(_UserDeviceFile); //Xml-Datei einlesen

            }
            UserDeviceList = TempUDL.OrderBy(item => item.Name).ToList(); 

            // The binding shows Name and uses id as the value.
            if (CB_Aktive)
            {
                _CB_UserDevice.DataSource = new BindingSource(UserDeviceList, null);
                _CB_UserDevice.DisplayMember = "Name";
                _CB_UserDevice.ValueMember = "id";
            }
        }
         
         
         // --------------------
        //  Methode: CreateEmptyXMLFile
        // --------------------
        public void CreateEmptyXMLFile(String Filename, string xmlFrame) 
        {
            
            // Writes a fresh document made of an XML declaration followed by xmlFrame, overwriting
            // any file of that name and creating its folder first. It uses its own local document,
            // so the handler's xd field is not touched.
            XmlDocument xd = new XmlDocument();

            
            if (!Directory.Exists(Path.GetDirectoryName(Filename))) 
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Filename));
            }

            // LoadXml throws if xmlFrame is not well-formed with a single root element, before the
            // file is written.
            xd.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xmlFrame);
            xd.Save(Filename);
        }
    }
}
