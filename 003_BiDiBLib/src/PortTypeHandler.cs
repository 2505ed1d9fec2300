/*
 * Loads the script-language definition file and fills two public lists from it: port types come
 * from Portname children of Config/Port elements, and port parameters come from Enum children of
 * Config/Parameter elements. Each public Generate method clears its own list, reloads the file
 * through ReadPortTypeXML, and hands every matching element to its reader. It stops at the first
 * nonzero byte status. Zero means success and any other value is an error code; entries added
 * before an error stay in the list.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

namespace BiDiBLib
{
    public class PortTypeHandler
    {
        /// <summary>
        /// Filled by GeneratePortTypeList with one entry per valid Portname element, in document
        /// order.
        /// </summary>
        public List<PortTypeXMLItem> PortTypeList = new List<PortTypeXMLItem>();
        public List<ParameterItem> PortParameterList = new List<ParameterItem>();  // parameters of port

        /// <summary>
        /// Returns 0 on success, 113 when the file is missing, or the first nonzero code from
        /// ReadPortList; clearing the list first keeps repeated calls from accumulating entries.
        /// </summary>
        public byte GeneratePortTypeList()
        {
            byte retval = 0;
            XmlDocument XmlPTypeDoc = new XmlDocument();

            PortTypeList.Clear();

            retval = ReadPortTypeXML(XmlPTypeDoc);
            if (retval == 0)
            {
                // read port enum
                XmlNodeList nl = XmlPTypeDoc.SelectNodes("/BiDiBScript/Config/Port");
                // Several Port elements may exist, and their entries are appended to the same
                // list; the first one that returns a nonzero status ends the loop.
                foreach (XmlNode n in nl)
                {
                    if (n.Name == "Port")
                    {
                        retval = ReadPortList(n);
                    }
                    if (retval != 0)
                    {
                        break;
                    }
                }
             }

            return retval;
        }

        /// <summary>
        /// Mirrors GeneratePortTypeList for Parameter elements, using the same file and the same
        /// early stop on a nonzero status.
        /// </summary>
        public byte GeneratePortParameterList()
        {
            byte retval = 0;
            XmlDocument XmlPTypeDoc = new XmlDocument();

            PortParameterList.Clear();

            retval = ReadPortTypeXML(XmlPTypeDoc);
            if (retval == 0)
            {
                // read parameter enum
                XmlNodeList nl = XmlPTypeDoc.SelectNodes("/BiDiBScript/Config/Parameter");
                foreach (XmlNode n in nl)
                {
                    if (n.Name == "Parameter")
                    {
                        retval = ReadPortParameterList(n);
                    }
                    if (retval != 0)
                    {
                        break;
                    }
                }
             }

            return retval;
        }

        /// <summary>
        /// The path is relative, so it is resolved against the process's current working directory
        /// rather than the assembly location.
        /// </summary>
        private byte ReadPortTypeXML(XmlDocument XmlPTypeDoc)
        {
            byte retval;
            string DataFilesDirectory = "data/ScriptLanguage.bidib";

            retval = 0;
            if (File.Exists(DataFilesDirectory))
            {
                // With no resolver set, loading does not fetch external DTDs or entities that the
                // file references.
                XmlPTypeDoc.XmlResolver = null;
                XmlPTypeDoc.Load(DataFilesDirectory);
            }
            else
            {
                // Only a missing file produces a status code here; an existing but malformed file
                // makes Load throw, and that exception is not caught in this class.
                retval = 113;
            }

            return retval;
        }


        /// <summary>
        /// Reads the Enum children of one Parameter element into PortParameterList. Each item needs
        /// a parameter_enum attribute in 0..255, plus text and bidibname attributes. An element
        /// that fails a check is not added, and it stops the loop.
        /// </summary>
        private byte ReadPortParameterList(XmlNode _xn)
        {
            byte retval;
            int Cnt = 0;
            retval = 0;

            XmlNodeList n = _xn.ChildNodes;
            if (n.Count > 0)
            {
                ParameterItem pi;
                int tmp;
                foreach (XmlNode c in n)
                {
                    if (c.Name == "Enum")
                    {
                        pi = new ParameterItem();
                        if ((c.Attributes["parameter_enum"] != null) && (retval == 0))
                        {
                            if (Int32.TryParse(c.Attributes["parameter_enum"].Value, out tmp))
                            {
                                // This range check keeps the later Convert.ToByte from throwing
                                // OverflowException; for example, "300" parses to 300 and is
                                // rejected here with 121.
                                if ((tmp < 0) || (tmp > 255))
                                { retval = 121; }
                                else
                                {
                                    pi.paramenum = Convert.ToByte(c.Attributes["parameter_enum"].Value);
                                }
                            }
                        }
                        else
                        {
                            retval = 115;
                        }

                        if ((c.Attributes["text"] != null) && (retval == 0))
                        {
                            pi.paramtext = c.Attributes["text"].Value;
                        }
                        else
                        {
                            retval = 116;
                        }
                        if ((c.Attributes["bidibname"] != null) && (retval == 0))
                        {
                            pi.BiDiBName = c.Attributes["bidibname"].Value;
                        }
                        else
                        {
                            retval = 129;
                        }
                        if (retval == 0)
                        {
                            PortParameterList.Add(pi);
                        }
                        // Counts every Enum element seen, valid or not, so Cnt stays 0 only when
                        // the Parameter element has no Enum child at all.
                        Cnt++;
                    }
                    if (retval != 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                retval = 120;
            }

            // Catches a Parameter element whose children include none named Enum, such as one
            // holding only comments or other tags.
            if (Cnt == 0)
            {
                retval = 120;
            }
            return retval;
        }

        /// <summary>
        /// Port-type counterpart of ReadPortParameterList for Portname children, which additionally
        /// requires a feature attribute. Both port_enum and feature must lie in 0..255, and an
        /// out-of-range value of either sets status 134.
        /// </summary>
        private byte ReadPortList(XmlNode _xn)
        {
            byte retval;
            int Cnt = 0;
            retval = 0;

            XmlNodeList n = _xn.ChildNodes;
            if (n.Count > 0)
            {
                PortTypeXMLItem pi;
                int tmp;
                int tmp2;
                foreach (XmlNode c in n)
                {
                    if (c.Name == "Portname")
                    {
                        pi = new PortTypeXMLItem();
                        if ((c.Attributes["port_enum"] != null) && (retval == 0))
                        {
                            if (Int32.TryParse(c.Attributes["port_enum"].Value, out tmp))
                            {
                                // For example, port_enum "-1" parses successfully but fails this
                                // check, so the byte conversion below never sees it.
                                if ((tmp < 0) || (tmp > 255))
                                { retval = 134; }
                                else
                                {
                                    pi.portenum = Convert.ToByte(c.Attributes["port_enum"].Value);
                                }
                            }
                        }
                        else
                        {
                            retval = 130;
                        }

                        if ((c.Attributes["text"] != null) && (retval == 0))
                        {
                            pi.porttype = c.Attributes["text"].Value;
                        }
                        else
                        {
                            retval = 131;
                        }
                        if ((c.Attributes["feature"] != null) && (retval == 0))
                        {
                            if (Int32.TryParse(c.Attributes["feature"].Value, out tmp2))
                            {
                                if ((tmp2 < 0) || (tmp2 > 255))
                                { retval = 134; }
                                else
                                {
                                    pi.portfeature = Convert.ToByte(c.Attributes["feature"].Value);
                                }
                            }

                        }
                        else
                        {
                            retval = 135;
                        }
                        if ((c.Attributes["bidibname"] != null) && (retval == 0))
                        {
                            pi.BiDiBName = c.Attributes["bidibname"].Value;
                        }
                        else
                        {
                            retval = 132;
                        }
                        if (retval == 0)
                        {
                            PortTypeList.Add(pi);
                        }
                        // Counts every Portname element, valid or not, so the check after the loop
                        // fires only when none was present.
                        Cnt++;
                    }
                    if (retval != 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                retval = 133;
            }

            // Status 133 covers both a Port element with no child nodes and one whose children
            // include no Portname element.
            if (Cnt == 0)
            {
                retval = 133;
            }
            return retval;
        }

    }
}
