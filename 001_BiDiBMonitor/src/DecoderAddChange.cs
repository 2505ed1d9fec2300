/*
 * A dialog that adds a decoder entry to the user device XML or edits an existing one. The
 * constructor loads the vendor and decoder catalogue into the two combo boxes through
 * DecoderHandler, builds the speed step list and, in edit mode, fills the fields. The save button
 * checks the name and address and copies them and the vendor and decoder choices into private
 * fields. It then calls SaveToXML, which reads those fields to build a Decoder element, rejects a
 * name that another entry already uses, and writes the document to two files. _OldName ties an
 * edit to the element it replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using DecoderCVHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// Fenster zum Hinzufügen und Bearbeiten von Decodern.
    /// </summary>
    public partial class DecoderAddChange : Form
    {
        /// <summary>
        /// Dialog mode from the constructor's Action argument: 1 adds and 2 edits; any other value
        /// leaves the title unchanged and nothing filled in.
        /// </summary>
        private byte todo = 0;
        /// <summary>
        /// Set from the name box on save; SaveToXML writes it as the element text and compares it
        /// with the other entries.
        /// </summary>
        private string _DecName = "";
        private int _DecAddr = 0;
        private byte _DecSStep = 0;
        private byte _DecFunc = 0;
        private byte _ResultOK = 0;
        /// <summary>
        /// Set by ChangeDecoderList whenever the vendor changes, then reset and set again on save
        /// from the current vendor selection.
        /// </summary>
        private int _VendorID = 0;
        /// <summary>
        /// True while the locomotive box is checked; SaveToXML turns it into DecoderType "Loco",
        /// otherwise "Function".
        /// </summary>
        private bool _DecType = false;
        /// <summary>
        /// Name of the decoder model picked in CB_Decoder, or empty if none is picked; written to
        /// the DecoderName attribute.
        /// </summary>
        private string _DecoderName = "";
        /// <summary>
        /// Name of the entry being edited. It stays null in add mode, so no element text can match
        /// it in SaveToXML; after a successful edit it takes the new name.
        /// </summary>
        private string _OldName = null;

        public int VendorID 
        {
            get { return _VendorID; }
            set { _VendorID = value; }
        }

        public string DecoderName
        {
            get { return _DecoderName; }
            set { _DecoderName = value; }
        }

        
        /// <summary>
        /// Name des Decoders
        /// </summary>
        public string DecName
        {
            get { return _DecName; }  // the *get* defines the property value
            set { _DecName = value; } // the *set* defines the property value
        }

        /// <summary>
        /// Adresse des Decoders
        /// </summary>
        public int DecAddr
        {
            get { return _DecAddr; }  // the *get* defines the property value
            set { _DecAddr = value; } // the *set* defines the property value
        }

        /// <summary>
        /// Anzahl der SS des Decoders
        /// </summary>
        public byte DecSStep
        {
            get { return _DecSStep; }  // the *get* defines the property value
            set { _DecSStep = value; } // the *set* defines the property value
        }

        /// <summary>
        /// Funktionen des Decoders
        /// </summary>
        public byte DecFunc
        {
            get { return _DecFunc; }  // the *get* defines the property value
            set { _DecFunc = value; } // the *set* defines the property value
        }

        /// <summary>
        /// 0 = Fenster wurde abgebrochen oder Daten nicht gespeichert, 1 = Daten gültig und gespeichert 
        /// </summary>
        public byte ResultOK
        {
            get { return _ResultOK; }  // the *get* defines the property value
            set { _ResultOK = value; } // the *set* defines the property value
        }

        /// <summary>
        /// Handelt es sich um einen Decoder vom Typ Lok
        /// </summary>
        public bool DecType
        {
            get { return _DecType; }  // the *get* defines the property value
            set
            {
                _DecType = value;
            } // the *set* defines the property value
        }

        /// <summary>
        /// Vendor and decoder catalogue; the constructor hands it both combo boxes so that its Fill
        /// methods populate them directly.
        /// </summary>
        public DecoderHandler _dh = new DecoderHandler();
        public DecoderHandler dh
        {
            get { return _dh; }
            set { _dh = value; }
        }

        /// <summary>
        /// Dialog zum Hinzufügen und Verändern von Decodern
        /// </summary>
        /// <param name="Action">
        /// 1 = Add
        /// 2 = Edit
        /// </param>
        /// <param name="dec_name">
        /// Name des Decoders
        /// </param>
        /// <param name="dec_adr">
        /// Adresse des Decoders
        /// </param>
        /// <param name="dec_sstep">
        /// Anzahl der Speedsteps des Decoders
        /// </param>
        /// <param name="dec_func">
        /// Anzahl der Funktionsbits des Decoders
        /// </param>
        public DecoderAddChange(byte Action, string dec_name, int dec_adr, byte dec_sstep, byte dec_func)
        {
            InitializeComponent();

            // The designer has already subscribed this handler. It is held off while
            // FillVendorList runs, so selection changes made during the fill do not call
            // ChangeDecoderList.
            CB_Vendor.SelectedIndexChanged -= new EventHandler(CB_Vendor_SelectedIndexChanged);
            _dh._CB_Decoder = CB_Decoder;
            _dh._CB_Vendor = CB_Vendor;
            _dh.DecoderBaseDir = GlobalConfig.BaseDataDir + "decoder/";
            // Reads DecoderIndex.bidib in the decoder folder. On false the handler stays
            // unsubscribed, so picking another vendor does not reload the decoder list.
            Boolean bl = _dh.FillVendorList(_dh.DecoderBaseDir, "DecoderIndex.bidib", "Local");
            if(bl)
            {
                // Loads the decoders for the vendor that the fill left selected.
                ChangeDecoderList();
                CB_Vendor.SelectedIndexChanged += new EventHandler(CB_Vendor_SelectedIndexChanged);
            }

            // Keys are the stored byte values and values are the shown text.
            Dictionary<byte, string> speedsteps = new Dictionary<byte, string>();
            speedsteps.Add(0, "0"); // Wird auch für Artikeldecoder verwendet
            speedsteps.Add(14, "14");
            speedsteps.Add(28, "28");
            speedsteps.Add(128, "128");
            // Liste mit Speedsteps erstellen
            BindingSource inputSource = new BindingSource();
            inputSource.DataSource = speedsteps;
            // With ValueMember set to Key, SelectedValue yields the byte key; for example, picking
            // "28" gives 28, which the save handler reads with Convert.ToByte.
            comboBoxSpeedSteps.DataSource = inputSource;
            comboBoxSpeedSteps.DisplayMember = "Value";
            comboBoxSpeedSteps.ValueMember = "Key";

            Dictionary<byte, string> functions = new Dictionary<byte, string>();
            // Liste mit Funktionen erstellen
            for (byte f = 0; f < 29; f++)
            {
                functions.Add(f, Convert.ToString(f));
            }

            // Aktion
            todo = Action;
            // Stays disabled until the locomotive box is checked; in edit mode a nonzero speed
            // step count enables it.
            comboBoxSpeedSteps.Enabled = false;
            if (todo == 1)
            {
                this.Text += " - Add";
            }
            if (todo == 2)
            {
                this.Text += " - Edit";
                // Kept so SaveToXML can find and replace this entry instead of treating its own
                // name as a duplicate.
                _OldName = dec_name;
                textBoxDecoderName.Text = dec_name;
                textBoxDecoderAddress.Text = Convert.ToString(dec_adr);
                if (dec_sstep > 0)
                {
                    // Setting Checked raises checkBoxLocomotiv_CheckedChanged, which sets _DecType
                    // to true, so an edited entry with speed steps is saved as "Loco" again.
                    checkBoxLocomotiv.Checked = true;
                    comboBoxSpeedSteps.Enabled = true;
                    // Selection is by key, so a stored 28 shows "28".
                    comboBoxSpeedSteps.SelectedValue = dec_sstep;
                }
            }
        }

        /// <summary>
        /// Speichern aktivieren
        /// </summary>
        private void buttonSaveDecoder_Click(object sender, EventArgs e)
        {
            // saveok records a valid address and saveok2 a non-empty name. Both checks always run,
            // so the user can get two messages, and both must pass before SaveToXML runs.
            bool saveok = false;
            bool saveok2 = false;
            // Name prüfen
            if (textBoxDecoderName.Text.Length > 0)
            {
                _DecName = textBoxDecoderName.Text;
                saveok2 = true;
            }
            else
            {
                if (GlobalConfig.delang)
                    MessageBox.Show("Bitte geben Sie einen Namen für den Decoder ein.");
                else
                    MessageBox.Show("Insert a name for the decoder, please.");
            }
            // Adresse holen
            // Text that is no number in -32768..32767 is asked for again, as an empty box is.
            short addr;
            if ((textBoxDecoderAddress.Text.Length > 0) && Int16.TryParse(textBoxDecoderAddress.Text, out addr))
            {
                // For example, "0003" parses to 3 and is kept as 3.
                _DecAddr = addr;
                saveok = true;
            }
            else
            {
                if (GlobalConfig.delang)
                    MessageBox.Show("Bitte geben Sie die Adresse für den Decoder ein.");
                else
                    MessageBox.Show("Insert the Address for the decoder, please.");
            }
            // SpeedSteps
            _DecSStep = Convert.ToByte(comboBoxSpeedSteps.SelectedValue);

            // Reset first, so a save with no vendor picked writes VendorID 0 and an empty
            // DecoderName rather than values left over from an earlier selection.
            _VendorID = 0;
            _DecoderName = "";
            
            if (CB_Vendor.SelectedItem != null)
            {
                
                // The selected value is converted to an int and looked up in VendorList_local; if
                // no vendor has that id, _VendorID stays 0.
                int nValue = Convert.ToInt32(CB_Vendor.SelectedValue);
                VendorInfo va = dh.VendorList_local.Find(item => item.id == nValue);
                if (va != null)
                {
                    _VendorID = va.id;
                }
                if (CB_Decoder.SelectedItem != null)
                {
                    nValue = Convert.ToInt32(CB_Decoder.SelectedValue);
                    // The decoder id is looked up only in the selected vendor's own list.
                    DecoderInfo db = va.DecoderList.Find(item => item.id == nValue);
                    if (db != null)
                    {
                        _DecoderName = db.Name;
                    }
                }
                
            }
            
            // In XML Datei speichern (UserData)
            if (saveok)
            {
                // Nothing is written unless both the name and the address passed their checks.
                if (saveok2)
                {
                    SaveToXML();
                }
            }

        }

        /// <summary>
        /// Appends a new Decoder element under /UserDevice, or in edit mode replaces the edited
        /// entry, and writes the document to two places; another entry with the same name is never
        /// overwritten.
        /// </summary>
        private void SaveToXML()
        {
            XmlNode xn;
            string devicename = "DccDevices.bidib";
            // A copy of the document goes to a BiDiB-Monitor folder under the user's documents
            // folder, which is created here if it is missing.
            string tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/";
            if (!Directory.Exists(tmpPath + "BiDiB-Monitor"))
            {
                Directory.CreateDirectory(tmpPath + "BiDiB-Monitor");
            }
            tmpPath += "BiDiB-Monitor/";
            // The existence test and the first load use this folder; the saves further down use
            // the handler's own _UserDeviceFile field.
            string _UserDeviceFile = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/UserData/";
            // If this file is missing, nothing is written and no message is shown.
            if (File.Exists(_UserDeviceFile + devicename))
            {
                // The file is read only once; later saves work on the document already held in xd,
                // which also holds earlier saves.
                if (GlobalData._UserDeviceHandler.xdAlreadyRead == false)
                {
                    GlobalData._UserDeviceHandler.FillUserDeviceList(_UserDeviceFile, devicename, false);
                }
                if (GlobalData._UserDeviceHandler.xd != null)
                {
                    XmlNode _xn = null, _old = null;
                    // Checks every Decoder under /UserDevice by its element text. For example,
                    // editing "BR 01" to "BR 02" skips the first "BR 01" element as the edited one
                    // and stops at any element named "BR 02" as a duplicate.
                    foreach (XmlNode dn in GlobalData._UserDeviceHandler.xd.SelectNodes("/UserDevice/Decoder"))
                    {
                        // The entry being edited is not a duplicate of itself.
                        if (_old == null && dn.InnerText == _OldName)
                        {
                            // Only the first match counts as the edited entry. If the name is
                            // unchanged, a second element with the same name is found as a
                            // duplicate.
                            _old = dn;
                            continue;
                        }
                        if (dn.InnerText == _DecName)
                        {
                            _xn = dn;
                            break;
                        }
                    }
                    if (_xn == null)
                    {
                        // Neues Device hinzufügen
                        XmlElement xe = GlobalData._UserDeviceHandler.xd.CreateElement("Decoder");
                        xe.InnerText = _DecName;
                        
                        xn = GlobalData._UserDeviceHandler.xd.SelectSingleNode("/UserDevice");
                        if (xn != null)
                        {
                            XmlAttribute xa;
                            xa = GlobalData._UserDeviceHandler.xd.CreateAttribute("PomAddress");
                            // An address of 0 or below is stored as 3; for example, -5 gives
                            // PomAddress 3.
                            if (_DecAddr > 0)
                            {
                                xa.Value = Convert.ToString(_DecAddr);
                            }
                            else
                            {
                                xa.Value = "3";
                            }
                            xe.Attributes.Append(xa);

                            XmlAttribute xa2;
                            xa2 = GlobalData._UserDeviceHandler.xd.CreateAttribute("Filename");
                            // In edit mode, the old entry's Filename replaces this "-" below.
                            xa2.Value = "-";
                            xe.Attributes.Append(xa2);

                            XmlAttribute xa3;
                            xa3 = GlobalData._UserDeviceHandler.xd.CreateAttribute("Speedsteps");
                            // Saved as the speed step box shows it, even while the box is disabled
                            // for a non-locomotive decoder.
                            xa3.Value = Convert.ToString(_DecSStep);
                            xe.Attributes.Append(xa3);

                            XmlAttribute xa4;
                            xa4 = GlobalData._UserDeviceHandler.xd.CreateAttribute("DecoderType");
                            if (_DecType == true)
                            {
                                xa4.Value = "Loco";
                            }
                            else
                            {
                                xa4.Value = "Function";
                            }
                            xe.Attributes.Append(xa4);

                            XmlAttribute xa5;
                            xa5 = GlobalData._UserDeviceHandler.xd.CreateAttribute("VendorID");
                            xa5.Value = _VendorID.ToString();
                            xe.Attributes.Append(xa5);
                            XmlAttribute xa6;
                            xa6 = GlobalData._UserDeviceHandler.xd.CreateAttribute("DecoderName");
                            xa6.Value = _DecoderName;
                            xe.Attributes.Append(xa6);

                            // Attributes.Append removes an existing attribute with the same name
                            // before adding, which is how the old Filename overrides "-". The
                            // other old attributes are copied only when the new element lacks
                            // them.
                            if (_old != null)
                            {
                                // an edit keeps what it does not set (DID, Filename, Info, Data)
                                foreach (XmlAttribute oa in _old.Attributes)
                                    if (xe.Attributes[oa.Name] == null || oa.Name == "Filename") xe.Attributes.Append((XmlAttribute)oa.Clone());
                                // SelectNodes("*") returns element children only, so the old name
                                // text is not copied next to the new one.
                                foreach (XmlNode oc in _old.SelectNodes("*"))
                                    xe.AppendChild(oc.Clone());
                                // ReplaceChild keeps the entry at its old place among its
                                // siblings.
                                xn.ReplaceChild(xe, _old);
                                // A further save from this dialog then edits the entry just
                                // written instead of adding a second one.
                                _OldName = _DecName;
                            }
                            else
                                xn.AppendChild(xe);

                            // Writes the same document twice: once to the handler's user device
                            // file and once to the copy in the documents folder.
                            GlobalData._UserDeviceHandler.xd.Save(GlobalData._UserDeviceHandler._UserDeviceFile);
                            GlobalData._UserDeviceHandler.xd.Save(tmpPath + devicename);

                            string devsavestr = "";
                            if (GlobalConfig.delang)
                            {
                                devsavestr = "Neues Device: " + _DecName + ", Addr: " + _DecAddr + ", Speed Steps: " + _DecSStep + ", Functions: " + _DecFunc + ", Vendor: " + _VendorID + ", Decoder: " + _DecoderName + "\nwurde gespeichert."; 
                            }
                            else
                            {
                                devsavestr = "New Decoder: " + _DecName + ", Addr: " + _DecAddr + ", Speed Steps: " + _DecSStep + ", Functions: " + _DecFunc + ", Vendor: " + _VendorID + ", Decoder: " + _DecoderName + "\nhas been saved.";
                            }
                            MessageBox.Show(devsavestr);

                        }
                        else
                        {
                            // Reached when the document has no /UserDevice element; nothing is
                            // saved.
                            MessageBox.Show("XML-Error: Node not found");
                            return;
                        }
                    }
                    else
                    {
                        // For example, a second save in add mode with the same name ends here,
                        // because the first save has already added that name.
                        string namestr = "";
                        if (GlobalConfig.delang)
                        {
                            namestr = "Devicename '" + _DecName + "' wird bereits verwendet!";
                        }
                        else
                        {
                            namestr = "Devicename '" + _DecName + "' already used by another device!";
                        }
                        // A name that another entry already has is rejected.
                        MessageBox.Show("%%ERROR: " + namestr);
                    }
                }
            }
        }

        /// <summary>
        /// Checkbox wurde verändert, Combobox SpeedSteps auf enabled setzen
        /// </summary>
        private void checkBoxLocomotiv_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps _DecType in step with the box. Unchecking disables the speed step box but
            // keeps its selection.
            if (checkBoxLocomotiv.Checked)
            {
                this.comboBoxSpeedSteps.Enabled = true;
                _DecType = true;
            }
            else
            {
                this.comboBoxSpeedSteps.Enabled = false;
                _DecType = false;
            }
        }

        /// <summary>
        /// Abbruch des Fensters
        /// </summary>
        private void buttonCancelDecoder_Click(object sender, EventArgs e)
        {
            // Only resets the flag and closes the dialog; nothing is written.
            ResultOK = 0;
            this.Close();
        }

        private void CB_Vendor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing or refilling the vendor box can leave no selection; in that case the
            // decoder list is left as it is.
            if (CB_Vendor.SelectedItem != null)
            {
                ChangeDecoderList();
            }
            
        }
        private void ChangeDecoderList()
        {
            // A null SelectedValue converts to 0, so the lookup then searches for vendor id 0.
            int nValue = Convert.ToInt32(CB_Vendor.SelectedValue);
            VendorInfo va = dh.VendorList_local.Find(item => item.id == nValue);
            if (va != null)
            {
                _VendorID = va.id;
                // Fills CB_Decoder through the reference that the constructor handed to the
                // handler.
                _dh.FillDecoderList(va.DecoderList);
            }
            
        }


    }
}
