/*
 * Converts one macro's step list to and from an XML file chosen through a Windows Forms file
 * dialog. Saving writes a BiDiB root holding a Macro element with the macro name and one Macrostep
 * element per step. Numeric port types, system functions and SPORT/LPORT states are turned into
 * names from the GlobalData lookup lists, and loading turns those names back into numbers with the
 * same lists. Both directions depend on those lists being filled first: a step whose type has no
 * list entry is dropped on saving and on loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace BiDiBAccessoryMacroPlugIn
{
    /// <summary>
    /// Holds no state. Each call creates its own XML document and dialog, so one instance can serve
    /// any number of saves and loads.
    /// </summary>
    class MacroImExport
    {
        #region Einzelmakro sichern

        /// <summary>
        /// Writes lms under the name MacroName. The path is appended to the application base
        /// directory to give the dialog's starting folder, so it is expected to be relative.
        /// Nothing is written when the dialog is cancelled.
        /// </summary>
        public void SaveSingleMacro(List<MacroSteps> lms, String MacroName, String path)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            XmlDocument xmlDoc = new XmlDocument();
            string fname;
            bool pxflag;
            XmlNode LocXmlNode;
            XmlNode LocSubXmlNode;
            XmlAttribute LocXmlAttribute_NO;    // Step-Number
            XmlAttribute LocXmlAttribute_DE;    // Delay
            XmlAttribute LocXmlAttribute_PT;    // Porttype
            XmlAttribute LocXmlAttribute_PN;    // Portnumber
            XmlAttribute LocXmlAttribute_PS;    // Portstatus

            // The root element also receives every Macrostep, so steps are siblings of the Macro
            // element rather than its children. ReadSingleMacro relies on this and selects them at
            // /BiDiB/Macrostep.
            LocXmlNode = xmlDoc.CreateElement("BiDiB");
            xmlDoc.AppendChild(LocXmlNode);
            XmlNode MacroXmlNode = xmlDoc.CreateElement("Macro");
            var LocXmlAttribute_Name = xmlDoc.CreateAttribute("Name");
            LocXmlAttribute_Name.Value = MacroName;
            MacroXmlNode.Attributes.Append(LocXmlAttribute_Name);
            LocXmlNode.AppendChild(MacroXmlNode);
            // Jetzt alle Steps...
            LocSubXmlNode = xmlDoc.CreateElement("Macrostep");
            LocXmlAttribute_NO = xmlDoc.CreateAttribute("Number");
            LocXmlAttribute_DE = xmlDoc.CreateAttribute("Delay");
            LocXmlAttribute_PT = xmlDoc.CreateAttribute("Porttype");
            LocXmlAttribute_PN = xmlDoc.CreateAttribute("Portnumber");
            LocXmlAttribute_PS = xmlDoc.CreateAttribute("Portstatus");
            foreach (MacroSteps mse in lms)
            {
                // Reset for each step. It stays false unless the port type or system function is
                // found in its lookup list, and only then is the step written.
                pxflag = false;
                // A fresh element and a fresh set of attributes are made for each step, so no two
                // steps share XML nodes.
                LocSubXmlNode = xmlDoc.CreateElement("Macrostep");
                LocXmlAttribute_NO = xmlDoc.CreateAttribute("Number");        // Step-Number
                LocXmlAttribute_DE = xmlDoc.CreateAttribute("Delay");         // Delay
                LocXmlAttribute_PT = xmlDoc.CreateAttribute("Porttype");      // Porttype
                LocXmlAttribute_PN = xmlDoc.CreateAttribute("Portnumber");    // Portnumber
                LocXmlAttribute_PS = xmlDoc.CreateAttribute("Portstatus");    // Portstatus
                // Number and Delay are written as the decimal text of the byte values, so a step
                // with index 3 and delay 10 gets Number="3" Delay="10".
                LocXmlAttribute_NO.Value = Convert.ToString(mse.StepIndex);
                LocXmlAttribute_DE.Value = Convert.ToString(mse.StepDelay);
                // A delay of 255 marks the general macro commands (macro or program control), as
                // on loading; their name comes from MacroSysFunctionList instead of
                // MacroPortTypeList, and their Portnumber is still written as a number.
                if (mse.StepDelay == 255)      // allgemeine Makrobefehle (Steuerung Makro/Programm)
                {
                    MacroSysFunction lmsf;
                    // Find returns the first entry whose PTValue matches, so if the list holds
                    // duplicate values the earlier entry's name is written.
                    lmsf = GlobalData.MacroSysFunctionList.Find(item => item.PTValue == mse.StepOutType);
                    if (lmsf != null)       // Übergebener Wert auch gefunden?
                    {
                        pxflag = true;      // Wert in Liste gefunden - abspeichern sinnvoll
                        LocXmlAttribute_PT.Value = lmsf.PTName;             // Abgespeicheter Wert für den ersten Parameter ist kein numerischer, sonder ein String
                    }
                }
                else                // Alle anderen Kommandos mit einem Parameter (Portnumber)
                {
                    MacroPortType lmpt;
                    lmpt = GlobalData.MacroPortTypeList.Find(item => item.PTValue == mse.StepOutType);
                    if (lmpt != null)       // Übergebener Wert auch gefunden?
                    {
                        pxflag = true;      // Wert in Liste gefunden - abspeichern sinnvoll
                        LocXmlAttribute_PT.Value = lmpt.PTName;             // Abgespeicheter Wert für den ersten Parameter ist kein numerischer, sonder ein String            
                    }
                }
                LocXmlAttribute_PN.Value = Convert.ToString(mse.StepPortNum);
                // The status mapping depends only on the type byte, not on the delay. Type 0 uses
                // the SPORT status names, type 1 the LPORT names, and any other type writes the
                // status byte as a number. If a SPORT or LPORT status has no list entry,
                // Portstatus is appended with no value set.
                switch (mse.StepOutType)
                {
                    case 0:     // SPORT
                        MacroPortStat mploSpe;
                        mploSpe = GlobalData.MacroSPORTStatusList.Find(item => item.PSValue == mse.StepPortStatus);                        
                        if (mploSpe != null)
                        {
                            LocXmlAttribute_PS.Value = mploSpe.PTName;
                        }
                        break;
                    case 1:     // LPORT
                        MacroPortStat mploLight;
                        mploLight = GlobalData.MacroLPORTStatusList.Find(item => item.PSValue == mse.StepPortStatus);                        
                        if (mploLight != null)
                        {
                            LocXmlAttribute_PS.Value = mploLight.PTName;
                        }
                        break;
                    default:
                        LocXmlAttribute_PS.Value = Convert.ToString(mse.StepPortStatus);
                        break;
                }
                // A step whose type has no name in either list is left out of the file, so saving
                // and reloading such a macro makes it shorter.
                if (pxflag)        // Befehle mit dem ersten Parameter ohne keinen 'kleinen' String nicht abspeichern
                {
                    LocSubXmlNode.Attributes.Append(LocXmlAttribute_NO);
                    LocSubXmlNode.Attributes.Append(LocXmlAttribute_DE);
                    LocSubXmlNode.Attributes.Append(LocXmlAttribute_PN);
                    LocSubXmlNode.Attributes.Append(LocXmlAttribute_PT);
                    LocSubXmlNode.Attributes.Append(LocXmlAttribute_PS);
                    LocXmlNode.AppendChild(LocSubXmlNode);
                }
            }
            saveFileDialog1.DefaultExt = "bidib";
            saveFileDialog1.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + path;
            saveFileDialog1.Filter = "BiDiB-Macro files (*.bidib)|*.bidib|All files (*.*)|*.*";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                fname = saveFileDialog1.FileName;
                // I/O errors from Save are not caught here and reach the caller.
                xmlDoc.Save(fname);
            }            
        }

        #endregion

        #region Einzelmakro laden

        /// <summary>
        /// Fills lms with the steps of a chosen file and sets mn's human name from that file.
        /// mn.MacroSteps is not assigned here, so the caller must pass in the list to be filled. As
        /// on saving, a step with an unknown port type or system function is dropped.
        /// </summary>
        public void ReadSingleMacro(List<MacroSteps> lms, MacroNode mn, String path)
        {
            bool pxflag;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string fname;

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            pxflag = false;                                         // Init

            openFileDialog1.DefaultExt = "bidib";
            openFileDialog1.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + path;
            openFileDialog1.Filter = "BiDiB-Macro files (*.bidib)|*.bidib|All files (*.*)|*.*";
            // If the dialog is cancelled the document stays empty, so both selections below find
            // nothing and the macro keeps its steps; a chosen file's steps replace them.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                lms.Clear();
                fname = openFileDialog1.FileName;
                xmlDoc.Load(fname);
            }
            #region Makroname
            XmlNode IonXmlNode;
            // The name is taken only when both the Macro element and its Name attribute exist;
            // otherwise mn keeps its previous name.
            IonXmlNode = xmlDoc.SelectSingleNode("/BiDiB/Macro");
            if ( IonXmlNode != null && IonXmlNode.Attributes["Name"] != null )
            {
                mn.MacroHumanName = IonXmlNode.Attributes["Name"].Value;
            }
            #endregion

            #region Schrittliste
            XmlNodeList SwXmlnode = xmlDoc.SelectNodes("/BiDiB/Macrostep");
            if (SwXmlnode != null)
            {
                MacroSteps mps;
                foreach (XmlNode xn in SwXmlnode)
                {
                    pxflag = false;
                    // These defaults cover attributes missing from the file: index, delay, port
                    // number and status are 0, and the text names are "-".
                    mps = new MacroSteps(0, 0, 0, "-", 0, "-", 0, "-", 0);
                    // Convert.ToByte throws for text that is not a number or lies outside 0 to
                    // 255. Such a file stops loading with lms already cleared.
                    if (xn.Attributes["Number"] != null) { mps.StepIndex = Convert.ToByte(xn.Attributes["Number"].Value); }       // Schrittnummer
                    if (xn.Attributes["Delay"] != null) { mps.StepDelay = Convert.ToByte(xn.Attributes["Delay"].Value); }         // Verzögerung in 100ms
                    if (xn.Attributes["Portnumber"] != null) { mps.StepPortNum = Convert.ToByte(xn.Attributes["Portnumber"].Value); } // Portnummer
                    // A delay of 255 selects the system-function list, as in SaveSingleMacro. Each
                    // step element must carry a Porttype attribute, because both branches read it
                    // without checking that it exists.
                    if (mps.StepDelay == 255)       // Einfache Kommandos ohne Parameter (Systembefehle, normale Kommandos)
                    {
                        MacroSysFunction mspt;  
                        mspt = GlobalData.MacroSysFunctionList.Find(item => item.PTName.Equals(xn.Attributes["Porttype"].Value));
                        if (mspt != null)
                        {
                            pxflag = true;
                            mps.StepOutType = mspt.PTValue;
                        }
                        // Portstatus is read only once the function has been found. Values above
                        // 255 are capped, so "300" becomes 255, while a negative value makes
                        // Convert.ToByte throw.
                        if (xn.Attributes["Portstatus"] != null && pxflag != false) {
                            int lpost = Convert.ToInt32(xn.Attributes["Portstatus"].Value);
                            if (lpost > 255) lpost = 255;
                            mps.StepPortStatus = Convert.ToByte(lpost);
                        }
                        else
                        {
                            mps.StepPortStatus = 0;
                        }                        
                    }
                    else        // Makroschritte, die den Port-Typ und den Port-Status noch angeben
                    {
                        MacroPortType mppt;
                        mppt = GlobalData.MacroPortTypeList.Find(item => item.PTName == xn.Attributes["Porttype"].Value);
                        if (mppt != null)
                        {
                            pxflag = true;
                            mps.StepOutType = mppt.PTValue;
                            // Without a Portstatus attribute, the status keeps its default of 0.
                            if (xn.Attributes["Portstatus"] != null)
                            {
                                switch (mps.StepOutType)
                                {
                                    case 0:     // SPORT
                                        MacroPortStat mpsSpecial;
                                        mpsSpecial = GlobalData.MacroSPORTStatusList.Find(item => item.PTName == xn.Attributes["Portstatus"].Value);
                                        if (mpsSpecial != null)
                                        {
                                            mps.StepPortStatus = mpsSpecial.PSValue;
                                        }
                                        else { mps.StepPortStatus = 255; }  // Falls neues Zeug egtroffen wird
                                        break;
                                    case 1:     // LPORT
                                        MacroPortStat mpsLight;
                                        mpsLight = GlobalData.MacroLPORTStatusList.Find(item => item.PTName == xn.Attributes["Portstatus"].Value);
                                        if (mpsLight != null)
                                        {
                                            mps.StepPortStatus = mpsLight.PSValue;
                                        } else { mps.StepPortStatus = 255; } // Falls neues Zeug egtroffen wird
                                        break;                                    
                                    default: // Bei Portstatus handelt es sich um eine Zahl
                                        int lps = Convert.ToInt32(xn.Attributes["Portstatus"].Value);
                                        // The same cap as above applies: "1000" is stored as 255.
                                        if (lps > 255) lps = 255;
                                        mps.StepPortStatus = Convert.ToByte(lps);
                                        break;
                                }
                            }
                        }
                    }
                    // Steps keep the Number read from the file and are added in document order;
                    // nothing here renumbers or sorts them.
                    if (pxflag) { lms.Add(mps); }        // Nur wenn PortTyp vorhanden ist überhaupt auch der Step abgespeichert
                }
            }
            #endregion

        }
        #endregion
    }    
}
