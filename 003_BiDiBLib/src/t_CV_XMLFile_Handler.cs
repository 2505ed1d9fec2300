/*
 * Turns a vendor CV XML file into a tree of decoder CV nodes, plus a flat list of the same CVs
 * sorted by number. InitTreeData loads the file, adds one titled base node to TreeData and walks
 * the children of CVDefinition. CV elements become leaves, Repeater elements go to HandleRepeater,
 * and other elements become group nodes whose children, or the rows of a named Template, are
 * parsed by the recursive CheckForSubNodes. Multi-byte values are gathered under father nodes,
 * whose value SetParentValues builds from partner CVs found in CVList. The loaded document,
 * namespace map, delang and SetTemplateTimeOut are shared, so InitTreeData must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Xml;

namespace BiDiBLib
{
    /// <summary>
    /// Holds the parsed CV tree, the flat lists derived from it, and the XML document and namespace
    /// map that the parsing methods share. delang and _NodeAdr are read during parsing, so they
    /// only take effect if they are set before InitTreeData runs.
    /// </summary>
    public class t_CV_XMLFile_Handler
    {
        /// <summary>
        /// One node of the CV tree. It is either a group node (vtype "treenode", CV ""), a father
        /// node that combines several CVs (vtype "LONGPARENT", "adrparent" or "intparent",
        /// ReadWrite "gt"), or a CV leaf whose vtype is the XML Type attribute. Most fields hold
        /// attribute text as read, with "-" where the attribute was absent.
        /// </summary>
        public class CVTreeNode
        {
            /// <summary>
            /// Created empty by the constructor and filled by the parsing methods. InitListSubCV
            /// treats any node with no children as a leaf, so an empty group node also counts as
            /// one.
            /// </summary>
            public List<CVTreeNode> Children { get; private set; }

            /// <summary>
            /// CV number as text, already shifted by template offsets and repeater steps. It is ""
            /// for group nodes and for DccLongAddr or Int fathers. SearchCV and SetCVPlain match on
            /// this exact string.
            /// </summary>
            public string CV { get; set; }
            /// <summary>
            /// Numeric copy of CV, 0 for group and father nodes; InitTreeData sorts CVList by it.
            /// </summary>
            public int CVint { get; set; }
            public string Description { get; set; }
            public string ToolTip { get; set; }
            /// <summary>
            /// Value is the value taken as current, NewValue the pending one, and both start at the
            /// CV's start value. SetCVPlain and SetParentValues change NewValue, and Value too
            /// unless told OnlyNewValue. InitListSubCV in write mode picks leaves where the two
            /// strings differ, and SetParentValues reads "---" in Value as 0.
            /// </summary>
            public string Value { get; set; }
            public string NewValue { get; set; }
            /// <summary>
            /// The XML Mode text such as ro, wo or rw, "-" if absent, or "gt" for father nodes.
            /// </summary>
            public string ReadWrite { get; set; }
            /// <summary>
            /// XML Type text for CVs, "treenode" for groups, or the father kind; SetParentValues
            /// branches on "DccLongAddr" and "Int".
            /// </summary>
            public string vtype { get; set; }
            public string min { get; set; }
            public string max { get; set; }
            /// <summary>
            /// CV numbers, as text, of the two bytes that a DccLongAddr or Int value is built from.
            /// CheckForSubNodes shifts them by the same offset and repeater step as the CV number,
            /// and SetParentValues finds the partner CV through them.
            /// </summary>
            public string low { get; set; }
            public string high { get; set; }
            /// <summary>
            /// Decimal byte masks that GetOnlyValidBits applies to the low and high byte of an Int
            /// value; "-" means all eight bits count.
            /// </summary>
            public string lowbits { get; set; }
            public string highbits { get; set; }
            public string values { get; set; }
            /// <summary>
            /// XML Keyword text, "-" if absent; inside a template row "%%d" is replaced with the
            /// zero-based row index.
            /// </summary>
            public string CVKeyword { get; set; }
            /// <summary>
            /// True when the Rebootneeded attribute is exactly "Yes" or "true".
            /// </summary>
            public bool rebootneeded { get; set; }
            public bool changed { get; set; }
            public bool saved { get; set; }
            /// <summary>
            /// Copied from the ReadTimeOut flag of CheckForSubNodes, which is true under a template
            /// whose SkipOnTimeout contains "true"; row and plain group nodes carry it too.
            /// </summary>
            public bool TimeOut { get; set; }
            /// <summary>
            /// Element name of the XML node: "CV" for nested CVs, the element's own name for group
            /// nodes, and "-" for top-level CVs and fathers.
            /// </summary>
            public string NodeName { get; set; }
            /// <summary>
            /// Offset, as text, that was added to the XML Number to give CV.
            /// </summary>
            public string offset { get; set; }
            /// <summary>
            /// For nested CVs this is the template-row caption passed down as TemplateN, or "-" or
            /// "" when there is none. Top-level CVs get their element name, and row group nodes get
            /// the row caption.
            /// </summary>
            public string TemplateName { get; set; }
            /// <summary>
            /// Bit texts and values, set only for Bit and Radio CVs and otherwise null; the three
            /// extra Long CVs share the first one's object.
            /// </summary>
            public BitText bt { get; set; }
            /// <summary>
            /// Bits of a Radio CV that fall in its radio group, each held as a name/value item
            /// instead of a BitText slot. The list is empty for other nested CVs and null for
            /// top-level CVs and groups.
            /// </summary>
            public List<RadioGroupTwoItem> RadioGroupTwo { get; set; }
            /// <summary>
            /// True only when GetRadioGroup parsed a RadioGroups attribute for a Radio CV.
            /// </summary>
            public bool RadioGroupExist { get; set; }

            /// <summary>
            /// Reset to false for every leaf by InitListSubCV.
            /// </summary>
            public bool answered { get; set; }
            /// <summary>
            /// Set only for CVs placed under a father node, and SetParentValues writes the combined
            /// value into it; all other nodes keep null.
            /// </summary>
            public CVTreeNode Parent { get; set; }
            /// <summary>
            /// Reset to 0 for every leaf by InitListSubCV, while the constructor calls here pass 1.
            /// </summary>
            public int ReadCountSUSI { get; set; }

            /// <summary>
            /// Copies each argument into the matching property. The argument order does not follow
            /// the property order: lowbits, highbits, ReadCountSUSI and CVKeyword come after
            /// Parent, so positional calls need care. Children always starts as a new empty list.
            /// </summary>
            public CVTreeNode(string _cv, int _cvint, string _Description, string _ToolTip, string _Value, string _NewValue,
                              string _ReadWrite, string _min, string _max, string _low, string _high, string _values,
                              bool _rebootnedded, bool _changed, bool _saved, bool _timeout, string _vtype, string _NodeName, string _offset, string tname, BitText _bittext,
                              bool _answered, CVTreeNode _Parent, string _lowbits, string _highbits, int _ReadCountSUSI, string _CVKeyword,
                              List<RadioGroupTwoItem> _RadioGroups, bool _RadioGroupExist)
            {
                CV = _cv;
                CVint = _cvint;
                Description = _Description;
                ToolTip = _ToolTip;
                Value = _Value;
                NewValue = _NewValue;
                ReadWrite = _ReadWrite;
                min = _min;
                max = _max;
                low = _low;
                high = _high;
                lowbits = _lowbits;
                highbits = _highbits;
                values = _values;
                rebootneeded = _rebootnedded;
                changed = _changed;
                saved = _saved;
                TimeOut = _timeout;
                vtype = _vtype;
                NodeName = _NodeName;
                offset = _offset;
                bt = _bittext;
                TemplateName = tname;
                Children = new List<CVTreeNode>();
                answered = _answered;
                Parent = _Parent;
                ReadCountSUSI = _ReadCountSUSI;
                CVKeyword = _CVKeyword;
                RadioGroupTwo = _RadioGroups;
                RadioGroupExist = _RadioGroupExist;
            }

            /// <summary>
            /// An empty node (no parent, no bit texts) for a CV that is read outside the tree.
            /// </summary>
            public CVTreeNode() : this("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-", null, false)
            {
            }
        }

        /// <summary>
        /// One entry of a radio group. Name is the bit text followed by its value in parentheses,
        /// and id is that value, as built in CheckForSubNodes.
        /// </summary>
        public class RadioGroupTwoItem
        {
            public string Name { get; set; }
            public int id { get; set; }
        }

        /// <summary>
        /// Texts and values for up to sixteen bits of a Bit or Radio CV. Slot k is filled from the
        /// Bitdescription whose Bitnum is k + 1, and InitBitStructur sets every text and tool tip
        /// before any slot is filled.
        /// </summary>
        public class BitText
        {
            /// <summary>
            /// Text for slot 0; it stays "" until a Bitdescription with Bitnum 1 fills it.
            /// </summary>
            public string bit0 { get; set; }
            public string bit1 { get; set; }
            public string bit2 { get; set; }
            public string bit3 { get; set; }
            public string bit4 { get; set; }
            public string bit5 { get; set; }
            public string bit6 { get; set; }
            public string bit7 { get; set; }
            public string bit8 { get; set; }
            public string bit9 { get; set; }
            public string bit10 { get; set; }
            public string bit11 { get; set; }
            public string bit12 { get; set; }
            public string bit13 { get; set; }
            public string bit14 { get; set; }
            public string bit15 { get; set; }
            /// <summary>
            /// Value for slot 0. It is taken from the CV's value list at the position of this bit's
            /// entry among the slots and group items created so far, so it depends on entry order
            /// rather than on Bitnum.
            /// </summary>
            public byte value0 { get; set; }
            public byte value1 { get; set; }
            public byte value2 { get; set; }
            public byte value3 { get; set; }
            public byte value4 { get; set; }
            public byte value5 { get; set; }
            public byte value6 { get; set; }
            public byte value7 { get; set; }
            public byte value8 { get; set; }
            public byte value9 { get; set; }
            public byte value10 { get; set; }
            public byte value11 { get; set; }
            public byte value12 { get; set; }
            public byte value13 { get; set; }
            public byte value14 { get; set; }
            public byte value15 { get; set; }
            /// <summary>
            /// Radiobits attribute as a byte, 0 if absent.
            /// </summary>
            public byte rbits { get; set; }
            /// <summary>
            /// Help text for slot 0, "-" if the entry had none.
            /// </summary>
            public string ToolTipText0 { get; set; }
            public string ToolTipText1 { get; set; }
            public string ToolTipText2 { get; set; }
            public string ToolTipText3 { get; set; }
            public string ToolTipText4 { get; set; }
            public string ToolTipText5 { get; set; }
            public string ToolTipText6 { get; set; }
            public string ToolTipText7 { get; set; }
            public string ToolTipText8 { get; set; }
            public string ToolTipText9 { get; set; }
            public string ToolTipText10 { get; set; }
            public string ToolTipText11 { get; set; }
            public string ToolTipText12 { get; set; }
            public string ToolTipText13 { get; set; }
            public string ToolTipText14 { get; set; }
            public string ToolTipText15 { get; set; }
            /// <summary>
            /// Tool tip component for slot 0, created and timed by InitBitStructur.
            /// </summary>
            public ToolTip ToolTip0 { get; set; }
            public ToolTip ToolTip1 { get; set; }
            public ToolTip ToolTip2 { get; set; }
            public ToolTip ToolTip3 { get; set; }
            public ToolTip ToolTip4 { get; set; }
            public ToolTip ToolTip5 { get; set; }
            public ToolTip ToolTip6 { get; set; }
            public ToolTip ToolTip7 { get; set; }
            public ToolTip ToolTip8 { get; set; }
            public ToolTip ToolTip9 { get; set; }
            public ToolTip ToolTip10 { get; set; }
            public ToolTip ToolTip11 { get; set; }
            public ToolTip ToolTip12 { get; set; }
            public ToolTip ToolTip13 { get; set; }
            public ToolTip ToolTip14 { get; set; }
            public ToolTip ToolTip15 { get; set; }
        }

        /// <summary>
        /// Chooses which language's texts are taken: true picks de-DE entries, false picks en-EN
        /// entries. Texts are copied at parse time, so a later change only shows after InitTreeData
        /// runs again.
        /// </summary>
        public bool delang;
        /// <summary>
        /// Root list; after InitTreeData it holds exactly one base node carrying TreeTitle.
        /// </summary>
        public List<CVTreeNode> TreeData = new List<CVTreeNode>();
        /// <summary>
        /// Every CV node created by parsing, including the three extra CVs of each Long entry. It
        /// is sorted by CVint at the end of InitTreeData but is in creation order while parsing,
        /// which is when SetParentValues searches it.
        /// </summary>
        public List<CVTreeNode> CVList = new List<CVTreeNode>();
        /// <summary>
        /// Leaves collected by InitListSubCV. InitTreeData clears TreeData and CVList but only
        /// appends to this list.
        /// </summary>
        public List<CVTreeNode> PlainNodeList = new List<CVTreeNode>();
        /// <summary>
        /// Four-byte address attached to every text message; nothing in this class writes into it.
        /// </summary>
        public byte[] _NodeAdr = new byte[4];

        private enum DBLevel : byte { Five = 0x50, One = 0x50 };
        /// <summary>
        /// Values kept in the radioexist byte of CheckForSubNodes to mark how the current CV
        /// relates to its father node.
        /// </summary>
        private enum FatherNodeMode : byte { nofather = 0, adrlongfather = 1, longfather = 2, intfather = 3 };
        /// <summary>
        /// Loaded by InitTreeData; CheckForSubNodes looks up templates in it, so it cannot run
        /// first.
        /// </summary>
        private XmlDocument CVXMLDoc;
        /// <summary>
        /// Binds the VendorCV prefix that every XPath here uses.
        /// </summary>
        private XmlNamespaceManager nsmgr;
        /// <summary>
        /// Set for each templated group in CheckForSubNodes from SkipOnTimeout and passed on as the
        /// ReadTimeOut flag. Being a field, it keeps its last value between groups, and
        /// InitTreeData passes whatever value that is.
        /// </summary>
        private bool SetTemplateTimeOut;

        /// <summary>
        /// Rebuilds TreeData and CVList from XMLFile under a base node named TreeTitle, then fills
        /// PlainNodeList and sorts CVList. Top-level children are handled in document order, which
        /// matters because a top-level CV adds whatever offset the last group element before it
        /// left.
        /// </summary>
        public void InitTreeData(string XMLFile, string TreeTitle)
        {
            string SelStrCVDef = "/VendorCV:VendorCV/VendorCV:CVDefinition";
            string SelStrTemplates = "/VendorCV:VendorCV/VendorCV:Templates";
            // Path text passed to CheckForSubNodes for its log lines. It is set only by
            // untemplated groups, so a templated group passes the last one set.
            string SubNode = String.Empty;
            // Reset to 0 before the loop and by each group element, then set from a template's
            // Offset; top-level CVs add its current value to their Number.
            int offset = 0;
            bool nodefound = false;

            TreeData.Clear();
            CVList.Clear();

            XmlNode xtempnode = null;
            nodefound = false;
            CVTreeNode basenode = null;

            OnRemoteTxtMessage("%%DecoderCVHandler: XMLFilename '" + XMLFile + "'\n", _NodeAdr, true, true);
            CVXMLDoc = new XmlDocument();
            // A missing file leaves the document empty, so the queries find no elements and only
            // the base node is built. A malformed file makes Load throw, and nothing here catches
            // it.
            if (File.Exists(XMLFile))
            {
                CVXMLDoc.Load(XMLFile);
            }
            // Each XPath below uses the VendorCV prefix, so elements outside this namespace are
            // not matched.
            nsmgr = new XmlNamespaceManager(CVXMLDoc.NameTable);
            nsmgr.AddNamespace("VendorCV", "http://www.bidib.org/jbidibc/vendorcv");

            // Base node: groups and top-level CVs become its children, and its Description shows
            // TreeTitle.
            basenode = new CVTreeNode("", 0, TreeTitle, "", "", "", "", "", "", "", "", "", false, false, false, false, "treenode", "-", "", "-", null, false, null, "", "", 1, "-",null, false );
            TreeData.Add(basenode);

            // Every element child of CVDefinition, in document order.
            XmlNodeList cvlist = CVXMLDoc.SelectNodes(SelStrCVDef + "/*", nsmgr);
            if (cvlist != null)
            {
                offset = 0;
                OnRemoteTxtMessage("%%DecoderCVHandler: Count of nodes in XML file: '" + cvlist.Count + "'\n", _NodeAdr, true, true);
                foreach (XmlNode xnode in cvlist)
                {
                    if (xnode.Name == "CV")
                    {
                        // only first level CVs
                        if (basenode != null)
                        {
                            // Top-level CVs read Mode as an attribute. A CV without one throws
                            // NullReferenceException. Once one CV qualifies, nodefound stays true
                            // for the rest of the file.
                            if ((Convert.ToString(xnode.Attributes["Mode"].InnerText).CompareTo("ro") == 0) ||
                                 (Convert.ToString(xnode.Attributes["Mode"].InnerText).CompareTo("wo") == 0) ||
                                 (Convert.ToString(xnode.Attributes["Mode"].InnerText).CompareTo("rw") == 0))
                            {
                                nodefound = true;
                            }
                            if (nodefound)
                            {
                                // Defaults kept when there is no Description in the selected
                                // language.
                                string dedes = "-";
                                string detoolt = "-";
                                XmlNodeList xmldesl = xnode.ChildNodes;
                                // Every Description child must carry Lang, and a matching one must
                                // carry Text, or this throws; when several match, the last one
                                // wins.
                                foreach (XmlNode nxnode in xmldesl)
                                {
                                    if (nxnode.Name == "Description")
                                    {
                                        if ((nxnode.Attributes["Lang"].InnerText.CompareTo("de-DE") == 0) && delang)
                                        {
                                            dedes = nxnode.Attributes["Text"].InnerText;
                                            if (nxnode.Attributes["Help"] != null)
                                            {
                                                detoolt = nxnode.Attributes["Help"].Value;
                                            }
                                        }
                                        if ((nxnode.Attributes["Lang"].InnerText.CompareTo("en-EN") == 0) && !delang)
                                        {
                                            dedes = nxnode.Attributes["Text"].InnerText;
                                            if (nxnode.Attributes["Help"] != null)
                                            {
                                                detoolt = nxnode.Attributes["Help"].Value;
                                            }
                                        }
                                    }
                                }
                                // Example: Number 5 after a templated group with Offset 100 gives
                                // CV 105.
                                int cvnum = Convert.ToInt32(xnode.Attributes["Number"].InnerText) + offset;
                                CVTreeNode newnode = NewTreeNode(cvnum, dedes, detoolt, xnode, offset);
                                // Top-level CVs get no Parent and go straight under the base node
                                // as well as into CVList.
                                basenode.Children.Add(newnode);
                                CVList.Add(newnode);
                            }
                            // A CV that does not qualify is skipped rather than treated as a
                            // group.
                            continue;
                        }
                    }
                    // Nodetext holds a group's caption, which CheckForDescription reads from the
                    // parent element.
                    if (xnode.Name == "Nodetext")
                        continue;
                    if (xnode.Name == "Repeater")   // only first level
                    {
                        // The repeated CVs go directly under the base node; no node is made for
                        // the Repeater itself.
                        HandleRepeater(basenode, xnode);
                        continue;
                    }
                    // Any other element is a group, either plain or expanded from a named
                    // Template.
                    int repeatrows = 1;
                    int nextnum = 0;
                    bool withtemplate = false;
                    // Caption from the Nodetext in the selected language, otherwise the element
                    // name.
                    string descri = CheckForDescription(xnode);
                    OnRemoteTxtMessage("%%DecoderCVHandler: Description: '" + descri + "'\n", _NodeAdr, true, true);
                    // Non-element nodes such as comments give null and are skipped.
                    XmlElement xel = xnode as XmlElement;
                    if (xel != null)
                    {
                        if (xel.HasAttribute("Template"))
                        {
                            withtemplate = true;
                        }
                        // Per-group defaults are one row, step 1 and no offset; Count, Next and
                        // Offset below apply only with a template.
                        nextnum = 1;
                        repeatrows = 1;
                        offset = 0;
                        if (withtemplate)
                        {
                            //Get the Template 
                            string selstr = SelStrTemplates + "/VendorCV:Template[@Name='" + xel.GetAttribute("Template") + "']";
                            OnRemoteTxtMessage("%%DecoderCVHandler: SelStr : '" + selstr + "'\n", _NodeAdr, true, true);
                            xtempnode = CVXMLDoc.SelectSingleNode(selstr, nsmgr);
                            // A missing template is only logged. The element then falls through to
                            // the plain-group branch below and is parsed from its own children
                            // instead.
                            if (xtempnode == null)
                            {
                                OnRemoteTxtMessage("%%ERROR-DecoderCVHandler: xtempnode not found: '" + selstr + "'\n", _NodeAdr, true, true);
                            }
                            else
                            {
                                OnRemoteTxtMessage("%%INFO-DecoderCVHandler: xtempnode: '" + xtempnode.Name + "'\n", _NodeAdr, true, true);
                            }
                            if (xel.HasAttribute("Count"))
                            {
                                // Count, Next and Offset must be integer text or Convert.ToInt32
                                // throws.
                                repeatrows = Convert.ToInt32(xel.GetAttribute("Count"));
                            }
                            if (xel.HasAttribute("Next"))
                            {
                                nextnum = Convert.ToInt32(xel.GetAttribute("Next"));
                            }
                            if (xel.HasAttribute("Offset"))
                            {
                                offset = Convert.ToInt32(xel.GetAttribute("Offset"));
                            }
                        }
                        if (withtemplate && (xtempnode != null))
                        {
                            CVTreeNode parentnewnode = null;
                            XmlNodeList xnl = xtempnode.ChildNodes;
                            OnRemoteTxtMessage("%%DecoderCVHandler: xtempnode.ChildNodes: '" + xnl.Count + "'\n", _NodeAdr, true, true);
                            // One group node is made per row, and row r parses the template's
                            // children with offset + Next × r. Example: Offset 100, Next 10, Count
                            // 3 puts a template CV with Number 2 at CVs 102, 112 and 122.
                            for (int rows = 0; rows < repeatrows; rows++)
                            {
                                string tempdesc;
                                // Placeholders are filled only when Next is positive: %%d is the
                                // zero-based row, %%p the one-based row, %%o the Offset and %%c
                                // the Count. Example: "Output %%p" gives "Output 1", "Output 2"
                                // and so on.
                                if (nextnum > 0)
                                {
                                    tempdesc = descri.Replace("%%d", Convert.ToString(rows));
                                    tempdesc = tempdesc.Replace("%%p", Convert.ToString(rows + 1));
                                    tempdesc = tempdesc.Replace("%%o", Convert.ToString(offset));
                                    tempdesc = tempdesc.Replace("%%c", Convert.ToString(repeatrows));
                                }
                                else
                                {
                                    tempdesc = descri;
                                }
                                // The row node's TemplateName is the row caption, and its TimeOut
                                // stays false.
                                CVTreeNode newnode1 = new CVTreeNode("", 0, tempdesc, "-", "", "", "", "", "", "", "", "", false, false, false, false, "treenode", Convert.ToString(xnode.Name), "", tempdesc, null, false, null, "", "", 1, "-",null, false);
                                basenode.Children.Add(newnode1);
                                // rows is passed as CurrentTemplateCount, which replaces %%d in
                                // the Keyword attributes of this row's CVs.
                                CheckForSubNodes(SubNode, xnl, newnode1, offset + (nextnum * rows), withtemplate, SetTemplateTimeOut, tempdesc, rows, false, 0);
                                parentnewnode = newnode1;
                            }
                            // The element's own children, beside the template reference, are
                            // parsed once into the last row node with the plain Offset. Example:
                            // with Count 3 they land under the third row.
                            xnl = xnode.ChildNodes;
                            if ((xnl != null) && (parentnewnode != null))
                            {
                                if (xnl.Count > 0)
                                {
                                    CheckForSubNodes(SubNode, xnl, parentnewnode, offset, withtemplate, SetTemplateTimeOut, "-", 0, false, 0);
                                }
                            }
                        }
                        else
                        {
                            // Path text used only in the log lines of CheckForSubNodes.
                            SubNode = SelStrCVDef + Convert.ToString(xnode.Name);
                            CVTreeNode newnode1 = new CVTreeNode("", 0, descri, "-", "", "", "", "", "", "", "", "", false, false, false, false, "treenode", Convert.ToString(xnode.Name), "", "-", null, false, null, "", "", 1, "-",null, false);
                            basenode.Children.Add(newnode1);
                            XmlNodeList xnl1 = xnode.ChildNodes;
                            // A plain group has no template context, so its CVs get TimeOut only
                            // if SetTemplateTimeOut is still true from an earlier group.
                            CheckForSubNodes(SubNode, xnl1, newnode1, offset, withtemplate, SetTemplateTimeOut, "-", 0, false, 0);
                        }
                    }
                }
                // Flattens all leaves into PlainNodeList and resets their answered and
                // ReadCountSUSI flags. write is false, so every leaf is added whatever its values.
                int ccount = InitListSubCV(TreeData, PlainNodeList, false, 0);
                // OrderBy is a stable sort, so CVs with the same number keep their parse order.
                List<CVTreeNode> lst = CVList.OrderBy(x => x.CVint).ToList();
                CVList = lst;

                OnRemoteTxtMessage("%%DecoderCVHandler: InitTreeData - Count of nodes in PlainNodeList: '" + PlainNodeList.Count + "', Overall = " + ccount + "\n", _NodeAdr, true, true);
                return;
            }
            // Reached only if SelectNodes returned null; a missing or empty file takes the path
            // above.
            MessageBox.Show(XMLFile + ": No XML-Nodes found!!");
        }

        /// <summary>
        /// Builds a top-level CV node. Attributes are tested on and read from the node's attribute
        /// list, and "-" means absent. The start value is Min if it
        /// parses as nonzero, otherwise "0".
        /// </summary>
        private CVTreeNode NewTreeNode(int cvnum, string des, string CVToolTip, XmlNode xn, int offset)
        {
            string modestr = "-";
            string minstr = "-";
            string maxstr = "-";
            string lowstr = "-";
            string highstr = "-";
            string lowbitsstr = "-";
            string highbitsstr = "-";
            string valuesstr = "-";
            string typestr = "-";
            string bmin;
            string csv = "-";
            bmin = "0";
            if (xn.Attributes["Mode"] != null)
            {
                modestr = Convert.ToString(xn.Attributes["Mode"].InnerText);
            }
            if (xn.Attributes["Min"] != null)
            {
                minstr = Convert.ToString(xn.Attributes["Min"].InnerText);
                int ntemp;
                // A failed parse leaves ntemp at 0, so non-numeric Min text is still stored as min
                // but does not become the start value.
                Int32.TryParse(minstr, out ntemp);
                if (ntemp != 0)
                {
                    bmin = minstr;
                }
            }
            if (xn.Attributes["Max"] != null)
            {
                maxstr = Convert.ToString(xn.Attributes["Max"].InnerText);
            }
            if (xn.Attributes["Low"] != null)
            {
                lowstr = Convert.ToString(xn.Attributes["Low"].InnerText);
            }
            if (xn.Attributes["High"] != null)
            {
                highstr = Convert.ToString(xn.Attributes["High"].InnerText);
            }
            if (xn.Attributes["Lowbits"] != null)
            {
                lowbitsstr = Convert.ToString(xn.Attributes["Lowbits"].InnerText);
            }
            if (xn.Attributes["Highbits"] != null)
            {
                highbitsstr = Convert.ToString(xn.Attributes["Highbits"].InnerText);
            }
            if (xn.Attributes["Values"] != null)
            {
                valuesstr = Convert.ToString(xn.Attributes["Values"].InnerText);
            }
            // Type is optional for top-level CVs and stays "-" when absent.
            if (xn.Attributes["Type"] != null)
            {
                typestr = Convert.ToString(xn.Attributes["Type"].InnerText);
            }
            if (xn.Attributes["Keyword"] != null)
            {
                csv = Convert.ToString(xn.Attributes["Keyword"].InnerText);
            }
            OnRemoteTxtMessage("%%NewTreeNode: '" + xn.Name + ", " + Convert.ToString(cvnum) + ", " + des + ", " + bmin + ", " + modestr + ", " + minstr + ", " + maxstr + ", " + lowstr + ", " + highstr + ", " + lowbitsstr + ", " + highbitsstr + ", " + valuesstr + "'\n", _NodeAdr, true, true);
            // Value and NewValue both start at bmin. NodeName is "-" and TemplateName is the
            // element name, and no bit texts, radio items or Parent are set.
            CVTreeNode newnode = new CVTreeNode(Convert.ToString(cvnum), cvnum, des, CVToolTip, bmin, bmin, modestr, minstr, maxstr, lowstr, highstr, valuesstr, false, false, false, false, typestr, "-", Convert.ToString(offset), xn.Name, null, false, null,lowbitsstr,highbitsstr, 1, csv,null, false);                
            return newnode;
        }

        /// <summary>
        /// Parses one XML child list into children of Parent, recursing into groups and templates.
        /// offset is added to each CV Number, and AlreadyTemplate makes nested template offsets
        /// build on it. ReadTimeOut becomes the CVs' TimeOut, and TemplateN names their template
        /// row. CurrentTemplateCount fills %%d in keywords, and AlreadyRepeater with RepeaterNum
        /// shifts CV numbers and fills %%d in descriptions.
        /// </summary>
        private void CheckForSubNodes(string SubNode, XmlNodeList XNList, CVTreeNode Parent, int offset, bool AlreadyTemplate, bool ReadTimeOut, string TemplateN, int CurrentTemplateCount, bool AlreadyRepeater, int RepeaterNum)
        {
            string selstrcv = "/VendorCV:VendorCV/VendorCV:Templates";
            XmlNode xtempnode = null;
            // Becomes true at the first ro or rw CV in this list and stays true for the rest of
            // it. A wo CV is therefore taken only after such a CV in the same call; unlike the top
            // level, wo alone does not set it.
            bool nodefound = false;
            // Offset base for template rows, rebuilt for each group element.
            int tempoffset = 0;
            int rnum, nextnum;
            string nextnodename = String.Empty;
            string defaultbiton;
            string defaultbitoff;
            XmlElement xel;
            XmlElement xtempel;
            BitText CurrentBitText = null;
            // FatherNodeMode of the current CV; 0 means a newly made father still has to be
            // attached to Parent.
            byte radioexist = 0;
            // Genericterm of the current CV's Description; when set, it names the father node the
            // CV joins.
            string FatherCVKeyword = null;

            tempoffset = 0;
            CVTreeNode newnode = null;

            foreach (XmlNode xnode in XNList)
            {
                if (xnode.Name == "CV")
                {
                    string _mode = "-";
                    if (xnode.Attributes["Mode"] != null)
                    {
                        _mode = Convert.ToString(xnode.Attributes["Mode"].InnerText);
                    }
                    if (_mode.CompareTo("ro") == 0 || _mode.CompareTo("rw") == 0)
                    {
                        nodefound = true;
                    }
                    
                    // A CV with no Mode attribute is skipped even after nodefound is set.
                    if (nodefound && (xnode.Attributes["Mode"] != null))
                    {
                        List<RadioGroupTwoItem> radioGroupTwo = new List<RadioGroupTwoItem>();
                        bool rebootneeded;
                        bool changed;
                        bool saved;
                        string des, min, cv_csv;
                        bool RadioGroupUsed = false;
                        string CVToolTip = "";
                        des = "-";
                        // Start value for Value and NewValue unless a positive Min replaces it.
                        min = "0";
                        cv_csv = "-";
                        byte[] RadioGroupBytes;

                        rebootneeded = false;
                        changed = false;
                        saved = false;
                        CVToolTip = "-";
                        // Per-CV state is reset here because these locals live across the whole
                        // loop.
                        FatherCVKeyword = null;
                        radioGroupTwo.Clear();

                        XmlNodeList xnl = xnode.ChildNodes;
                        // Description children in the selected language set the texts, and the
                        // last match wins; each Description must carry Lang.
                        foreach (XmlNode xn in xnl)
                        {
                            if (xn.Name == "Description")
                            {
                                if ((xn.Attributes["Lang"].InnerText.CompareTo("de-DE") == 0) && delang)
                                {
                                    if (xn.Attributes["Genericterm"] != null) { FatherCVKeyword = xn.Attributes["Genericterm"].Value; }
                                    if (xn.Attributes["Help"] != null) { CVToolTip = xn.Attributes["Help"].Value; }
                                    des = xn.Attributes["Text"].InnerText;
                                }
                                if ((xn.Attributes["Lang"].InnerText.CompareTo("en-EN") == 0) && !delang)
                                {
                                    if (xn.Attributes["Genericterm"] != null) { FatherCVKeyword = xn.Attributes["Genericterm"].Value; }
                                    if (xn.Attributes["Help"] != null) { CVToolTip = xn.Attributes["Help"].Value; }
                                    des = xn.Attributes["Text"].InnerText;
                                }
                                // Inside a repeater %%d becomes the repeater number; for example
                                // "Servo %%d" with RepeaterNum 3 gives "Servo 3".
                                if (AlreadyRepeater)
                                {
                                    des = des.Replace("%%d", Convert.ToString(RepeaterNum));
                                }
                            }
                        }
                        int cvnum = Convert.ToInt32(xnode.Attributes["Number"].InnerText) + offset;
                        // HandleRepeater keeps offset fixed and steps RepeaterNum by Next,
                        // starting at 1. Example: Number 10, Offset 0, Next 2, Count 3 gives CVs
                        // 10, 12 and 14.
                        if (AlreadyRepeater)
                        {
                            cvnum = cvnum + (RepeaterNum - 1);
                        }
						string cv = Convert.ToString(cvnum);
                        string modestr = "-";
                        if (xnode.Attributes["Mode"] != null)
                        {
                            modestr = Convert.ToString(xnode.Attributes["Mode"].InnerText);
                        }
                        string minstr = "-";
                        if (xnode.Attributes["Min"] != null)
                        {
                            minstr = Convert.ToString(xnode.Attributes["Min"].InnerText);
                            int ntemp;
                            Int32.TryParse(minstr, out ntemp);
                            // Only positive Min text becomes the start value; a Min of "0", a
                            // negative Min or non-numeric Min leaves "0".
                            if ((ntemp != 0) && (ntemp > 0))
                            {
                                min = minstr;
                            }
                        }
                        string maxstr = "-";
                        if (xnode.Attributes["Max"] != null)
                        {
                            maxstr = Convert.ToString(xnode.Attributes["Max"].InnerText);
                        }
                        string lowstr = "-";
                        if (xnode.Attributes["Low"] != null)
                        {
                            lowstr = Convert.ToString(xnode.Attributes["Low"].InnerText);
                        }
                        string highstr = "-";
                        if (xnode.Attributes["High"] != null)
                        {
                            highstr = Convert.ToString(xnode.Attributes["High"].InnerText);
                        }
                        string lowbitsstr = "-";
                        if (xnode.Attributes["Lowbits"] != null)
                        {
                            lowbitsstr = Convert.ToString(xnode.Attributes["Lowbits"].InnerText);
                        }
                        string highbitsstr = "-";
                        if (xnode.Attributes["Highbits"] != null)
                        {
                            highbitsstr = Convert.ToString(xnode.Attributes["Highbits"].InnerText);
                        }
                        string valuesstr = "-";
                        if (xnode.Attributes["Values"] != null)
                        {
                            valuesstr = Convert.ToString(xnode.Attributes["Values"].InnerText);
                        }
                        if (xnode.Attributes["Keyword"] != null)
                        {
                            cv_csv = Convert.ToString(xnode.Attributes["Keyword"].InnerText);
                            // Example: Keyword "out%%d" in template row 2 becomes "out2". Outside
                            // a template, the callers pass CurrentTemplateCount 0.
                            cv_csv = cv_csv.Replace("%%d", Convert.ToString(CurrentTemplateCount));
                        }
                        // Type is required for nested CVs; without it this line throws
                        // NullReferenceException.
                        string typestr = Convert.ToString(xnode.Attributes["Type"].InnerText);
                        if (xnode.Attributes["Rebootneeded"] != null)
                        {
                            if ((xnode.Attributes["Rebootneeded"].InnerText.CompareTo("Yes") == 0) || (xnode.Attributes["Rebootneeded"].InnerText.CompareTo("true") == 0))
                            {
                                rebootneeded = true;
                            }
                            else
                            {
                                rebootneeded = false;
                            }
                        }
                        changed = false;
                        CurrentBitText = null;
                        CVTreeNode newparent = null;
                        // True when a Long CV joins a father that already exists, so that father
                        // is not attached to Parent a second time.
                        bool longfatherfound = false;

                        radioexist = 0;
                        OnRemoteTxtMessage("%%INFO CV " + cv + " has xtype = '" + typestr + "' \n", _NodeAdr, true, true);
                        #region Long
                        // Long: the father is looked up by Genericterm, or else by description,
                        // anywhere in Parent's subtree. SearchCVNode matches any node with that
                        // Description, not only fathers. A new father takes this CV's number and
                        // its Min, Max and Values.
                        if (typestr.CompareTo("Long") == 0)
                        {
                            OnRemoteTxtMessage("%%INFO xtype = 'Long' ----------------------------------- \n", _NodeAdr, true, true);
                            string SearchStr;
                            if (FatherCVKeyword != null) { SearchStr = FatherCVKeyword; } else { SearchStr = des; }
                            newparent = SearchCVNode(null, SearchStr, null, Parent.Children, false);
                            if (newparent == null)
                            {
                                newparent = MakeLongParentNode(cv, SearchStr, "LONGPARENT");
                                newparent.min = minstr;
                                newparent.max = maxstr;
                                newparent.values = valuesstr;
                                OnRemoteTxtMessage("%%INFO xtype = 'Long' new FatherNode \n", _NodeAdr, true, true);
                            }
                            else
                            {
                                OnRemoteTxtMessage("%%INFO xtype = 'Long' FatherNode exist \n", _NodeAdr, true, true);
                                longfatherfound = true;
                            }
                            // longfather mode is set whether the father was found or made. Below,
                            // this adds CVs +1..+3 and attaches a newly made father to Parent.
                            radioexist = (byte)FatherNodeMode.longfather;
                        }
                        #endregion
                        #region DccLongAddr
                        // DccLongAddr: Low and High are shifted like the CV number, so Low 17 and
                        // High 18 in repeater step 3 with Next 1 become 19 and 20. Both must be
                        // numeric, since "-" makes Convert.ToInt32 throw FormatException.
                        if (typestr.CompareTo("DccLongAddr") == 0)
                        {
                            OnRemoteTxtMessage("%%INFO xtype = 'DccLongAddr' ----------------------------------- \n", _NodeAdr, true, true);
                            int nlow = Convert.ToInt32(lowstr) + offset + (AlreadyRepeater ? RepeaterNum - 1 : 0);
                            int nhigh = Convert.ToInt32(highstr) + offset + (AlreadyRepeater ? RepeaterNum - 1 : 0);
                            lowstr = Convert.ToString(nlow);
                            highstr = Convert.ToString(nhigh);
                            // Without a Genericterm no father is made, and the CV goes directly
                            // under Parent.
                            string flowhighdes = lowstr + " / " + highstr;
                            if (FatherCVKeyword != null)
                            {
                                flowhighdes = FatherCVKeyword;
                                newparent = SearchCVNode(null, flowhighdes, null, Parent.Children, false);
                                // A new father leaves radioexist at 0 so that it is attached
                                // below. An existing one sets adrlongfather, so only the CV is
                                // added to it.
                                if (newparent == null)
                                {
                                    newparent = MakeLowHighParentNode(flowhighdes, "adrparent");
                                    OnRemoteTxtMessage("%%INFO xtype = 'DccLongAddr' new FatherNode \n", _NodeAdr, true, true);
                                }
                                else
                                {
                                    radioexist = (byte)FatherNodeMode.adrlongfather;
                                    OnRemoteTxtMessage("%%INFO xtype = 'DccLongAddr' FatherNode exist \n", _NodeAdr, true, true);
                                }
                            }
                        }
                        #endregion
						#region Int
						// Int works like DccLongAddr, with "intparent" fathers and intfather
						// marking an existing one.
						if (typestr.CompareTo("Int") == 0)
                        {
                            OnRemoteTxtMessage("%%INFO xtype = 'Int' ----------------------------------- \n", _NodeAdr, true, true);
                            int nlow = Convert.ToInt32(lowstr) + offset + (AlreadyRepeater ? RepeaterNum - 1 : 0);
                            int nhigh = Convert.ToInt32(highstr) + offset + (AlreadyRepeater ? RepeaterNum - 1 : 0);
                            lowstr = Convert.ToString(nlow);
                            highstr = Convert.ToString(nhigh);
                            if (FatherCVKeyword != null)
                            {
                                string flowhighdes = FatherCVKeyword;
                                newparent = SearchCVNode(null, flowhighdes, null, Parent.Children, false);
                                if (newparent == null)
                                {
                                    newparent = MakeLowHighParentNode(flowhighdes, "intparent");
                                    OnRemoteTxtMessage("%%INFO xtype = 'Int' new FatherNode \n", _NodeAdr, true, true);
                                }
                                else
                                {
                                    radioexist = (byte)FatherNodeMode.intfather;
                                    OnRemoteTxtMessage("%%INFO xtype = 'Int' FatherNode exist \n", _NodeAdr, true, true);
                                }
                            }
                        }
                        #endregion
                        // Bit and Radio CVs get a BitText, and each created slot or group item
                        // takes the next value from RadioValueBytes.
                        if ((typestr.CompareTo("Bit") == 0) || (typestr.CompareTo("Radio") == 0))
                        {
                            byte[] RadioValueBytes = new byte[16];
                            // Replaced by the result of GetRadioGroup when a RadioGroups attribute
                            // is read.
                            RadioGroupBytes = new byte[32];
                            RadioGroupUsed = false;
                            CurrentBitText = new BitText();
                            InitBitStructur(CurrentBitText);

                            #region radiogroups
                            // RadioGroups is read only for Radio CVs; without a ';' in it, no
                            // group is used.
                            if (xnode.Attributes["RadioGroups"] != null && typestr.CompareTo("Radio") == 0)
                            {
                                RadioGroupUsed = GetRadioGroup(xnode.Attributes["RadioGroups"].Value, out RadioGroupBytes);
                                int bytenum = (RadioGroupBytes != null) ? RadioGroupBytes.Count() : 0;
                            }
                            #endregion

                            // Radiovalues gives the values in entry order. It needs at least one
                            // value per created slot or group item, or indexing RadioValueBytes
                            // throws IndexOutOfRangeException.
                            if (xnode.Attributes["Radiovalues"] != null && typestr.CompareTo("Radio") == 0)
                            {
                                RadioValueBytes = GetListOfValues(xnode.Attributes["Radiovalues"].Value, typestr.CompareTo("Bit"));
                            }
                            else
                            {
                                // Defaults: a Bit CV's first eight entries take 1, 2, 4 up to 128
                                // and any further ones 0, while a Radio CV's entries take 0 to 15.
                                if (typestr.CompareTo("Bit") == 0)
                                {
                                    int valcount = 0;
                                    for (int vcount = 0; vcount < 8; vcount++)
                                    {
                                        RadioValueBytes[valcount++] = (byte)(1 << vcount);
                                    }
                                }
                                else
                                {
                                    for (int vcount = 0; vcount < 16; vcount++)
                                    {
                                        RadioValueBytes[vcount] = (byte)vcount;
                                    }
                                }
                            }
                            if (xnode.Attributes["Radiobits"] != null)
                            {
                                // Radiobits must be integer text from 0 to 255, or Convert.ToByte
                                // throws.
                                CurrentBitText.rbits = Convert.ToByte(xnode.Attributes["Radiobits"].Value);
                            }
                            // cvbanz indexes RadioValueBytes and advances once per created slot or
                            // group item. cvbitno holds the last Bitnum seen, so a run of entries
                            // with the same Bitnum uses one value.
                            int cvbanz = 0;
                            int cvbitno = -1;

                            #region Bits und RG-Bits
                            defaultbiton = "-";
                            defaultbitoff = "-";
                            foreach (XmlNode xn in xnl)
                            {
                                if (xn.Name == "Bitdescription")
                                {
                                    // An entry missing Bitnum, Lang or Text raises a message box
                                    // showing a sample entry and is skipped.
                                    if (xn.Attributes["Bitnum"] == null || xn.Attributes["Lang"] == null || xn.Attributes["Text"] == null)
                                    {
                                        string mm1;
                                        if (delang) { mm1 = "Bitdescription gefunden, es sind aber Attribute fehlerhaft\n"; } else { mm1 = "Bitdescription found. But some Attributes are not correct,\n"; }
                                        mm1 = mm1 + "<Bitdescription Bitnum=\"1\" Lang=\"de-DE\" Text=\"Messstrecke aktiv\"/>\n";
                                        mm1 = mm1 + "<Bitdescription Bitnum=\"1\" Lang=\"en-EN\" Text=\"measuring track aktive\"/>";
                                        MessageBox.Show(mm1);
                                    }
                                    else
                                    {
                                        int bitnum = Convert.ToInt16(xn.Attributes["Bitnum"].InnerText);
                                        // Help goes to the slot's tool tip text, "-" if absent.
                                        if ((xn.Attributes["Lang"].InnerText.CompareTo("de-DE") == 0) && delang)
                                        {
                                            defaultbiton = xn.Attributes["Text"].InnerText;
                                            if (xn.Attributes["Help"] != null)
                                            {
                                                defaultbitoff = xn.Attributes["Help"].Value;
                                            }
                                            else
                                            {
                                                defaultbitoff = "-";
                                            }
                                        }

                                        if ((xn.Attributes["Lang"].InnerText.CompareTo("en-EN") == 0) && !delang)
                                        {
                                            defaultbiton = xn.Attributes["Text"].InnerText;
                                            if (xn.Attributes["Help"] != null)
                                            {
                                                defaultbitoff = xn.Attributes["Help"].Value;
                                            }
                                            else
                                            {
                                                defaultbitoff = "-";
                                            }
                                        }

                                        // Only the first entry of each run of equal Bitnum fills a
                                        // slot, using whatever text was current then. A later
                                        // entry with the same Bitnum is ignored, even in the
                                        // selected language, so that entry has to come first.
                                        // Example with delang true: en-EN then de-DE for Bitnum 2
                                        // gives slot 1 the text left from the entry before.
                                        if (cvbitno != bitnum)
                                        {
                                            bool CreateBit = true;

                                            if (RadioGroupUsed)
                                            {
                                                // Example: text "Slow" with value 4 becomes the item
                                                // "Slow (4)" with id 4, and no BitText slot is
                                                // filled.
                                                bool isbitInGroup = IsBitInGroupTwo(bitnum, RadioGroupBytes);
                                                if (isbitInGroup)
                                                {
                                                    RadioGroupTwoItem item = new RadioGroupTwoItem();
                                                    item.Name = defaultbiton + " (" + Convert.ToString(RadioValueBytes[cvbanz]) + ")";
                                                    item.id = RadioValueBytes[cvbanz++];
                                                    radioGroupTwo.Add(item);
                                                    CreateBit = false;
                                                }
                                            }
                                            if (CreateBit)
                                            {
                                                // Bitnum 1 to 16 fill slots 0 to 15; any other
                                                // number fills nothing and uses no value.
                                                switch (bitnum)
                                                {
                                                    case 1:
                                                        CurrentBitText.bit0 = defaultbiton;
                                                        CurrentBitText.ToolTipText0 = defaultbitoff;
                                                        CurrentBitText.value0 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 2:
                                                        CurrentBitText.bit1 = defaultbiton;
                                                        CurrentBitText.ToolTipText1 = defaultbitoff;
                                                        CurrentBitText.value1 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 3:
                                                        CurrentBitText.bit2 = defaultbiton;
                                                        CurrentBitText.ToolTipText2 = defaultbitoff;
                                                        CurrentBitText.value2 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 4:
                                                        CurrentBitText.bit3 = defaultbiton;
                                                        CurrentBitText.ToolTipText3 = defaultbitoff;
                                                        CurrentBitText.value3 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 5:
                                                        CurrentBitText.bit4 = defaultbiton;
                                                        CurrentBitText.ToolTipText4 = defaultbitoff;
                                                        CurrentBitText.value4 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 6:
                                                        CurrentBitText.bit5 = defaultbiton;
                                                        CurrentBitText.ToolTipText5 = defaultbitoff;
                                                        CurrentBitText.value5 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 7:
                                                        CurrentBitText.bit6 = defaultbiton;
                                                        CurrentBitText.ToolTipText6 = defaultbitoff;
                                                        CurrentBitText.value6 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 8:
                                                        CurrentBitText.bit7 = defaultbiton;
                                                        CurrentBitText.ToolTipText7 = defaultbitoff;
                                                        CurrentBitText.value7 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 9:
                                                        CurrentBitText.bit8 = defaultbiton;
                                                        CurrentBitText.ToolTipText8 = defaultbitoff;
                                                        CurrentBitText.value8 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 10:
                                                        CurrentBitText.bit9 = defaultbiton;
                                                        CurrentBitText.ToolTipText9 = defaultbitoff;
                                                        CurrentBitText.value9 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 11:
                                                        CurrentBitText.bit10 = defaultbiton;
                                                        CurrentBitText.ToolTipText10 = defaultbitoff;
                                                        CurrentBitText.value10 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 12:
                                                        CurrentBitText.bit11 = defaultbiton;
                                                        CurrentBitText.ToolTipText11 = defaultbitoff;
                                                        CurrentBitText.value11 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 13:
                                                        CurrentBitText.bit12 = defaultbiton;
                                                        CurrentBitText.ToolTipText12 = defaultbitoff;
                                                        CurrentBitText.value12 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 14:
                                                        CurrentBitText.bit13 = defaultbiton;
                                                        CurrentBitText.ToolTipText13 = defaultbitoff;
                                                        CurrentBitText.value13 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 15:
                                                        CurrentBitText.bit14 = defaultbiton;
                                                        CurrentBitText.ToolTipText14 = defaultbitoff;
                                                        CurrentBitText.value14 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    case 16:
                                                        CurrentBitText.bit15 = defaultbiton;
                                                        CurrentBitText.ToolTipText15 = defaultbitoff;
                                                        CurrentBitText.value15 = RadioValueBytes[cvbanz++];
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        cvbitno = bitnum;
                                    }
                                }
                            }
                            #endregion
                        }
                        // The first CV of a Long value gets the suffix "-0", and
                        // MakeAdditionalLongCVs adds "-1" to "-3".
                        if (radioexist == (byte)FatherNodeMode.longfather)
                        {
                            newnode = new CVTreeNode(cv, Convert.ToInt32(cv), des + "-0", CVToolTip, min, min, modestr,
                                    minstr, maxstr, lowstr, highstr, valuesstr, rebootneeded, changed, saved, ReadTimeOut, typestr,
                                    Convert.ToString(xnode.Name), Convert.ToString(offset), TemplateN, CurrentBitText, false, null, lowbitsstr, highbitsstr, 1, cv_csv, radioGroupTwo, RadioGroupUsed);
                        }
                        else
                        {
                            newnode = new CVTreeNode(cv, Convert.ToInt32(cv), des, CVToolTip, min, min, modestr,
                                minstr, maxstr, lowstr, highstr, valuesstr, rebootneeded, changed, saved, ReadTimeOut, typestr,
                                Convert.ToString(xnode.Name), Convert.ToString(offset), TemplateN, CurrentBitText, false, null, lowbitsstr, highbitsstr, 1, cv_csv, radioGroupTwo, RadioGroupUsed);
                        }
                                               
                        // The father collects the CV, then SetParentValues recomputes the father's
                        // value from CVs already in CVList. The second CV of a pair therefore sees
                        // the first, while the first sees 0 for its missing partner.
                        if (newparent != null)
                        {
                            newnode.Parent = newparent;
                            newparent.Children.Add(newnode);
                            SetParentValues(newnode, false);
                            // Each Long CV element yields four CVs; for example, a Long at CV 30
                            // described "Speed" gives CVs 30 to 33 named "Speed-0" to "Speed-3".
                            // This also runs when the father was found, adding three more CVs to
                            // it.
                            if (radioexist == (byte)FatherNodeMode.longfather)
                            {
                                MakeAdditionalLongCVs(newparent, newnode, des);
                                radioexist = 0;
                            }
                            // radioexist is 0 here for a new father, and for every Long after its
                            // extra CVs are made. In the Long case a father that was found rather
                            // than made is not added again.
                            if ((radioexist == 0) && !longfatherfound)
                            {
                                Parent.Children.Add(newparent);
                            }
                        }
                        else
                        {
                            // Without a father, the CV sits directly under Parent.
                            Parent.Children.Add(newnode);
                        }

                        // The node joins CVList only after its own SetParentValues call, so
                        // partners parsed later find it, not the other way round.
                        CVList.Add(newnode);
                    }
                }
                else if (xnode.Name == "Repeater")
                {
                    // A nested Repeater adds its CVs straight into Parent, without the template
                    // context or offset of this call.
                    HandleRepeater(Parent, xnode);
                }
                else if (xnode.Name != "Nodetext")
                {
                    rnum = 1;
                    nextnum = 0;
                    bool withtemplate = false;
                    OnRemoteTxtMessage("%%DecoderCVHandler: xnode.Name '" + xnode.Name + " @ " + SubNode + "'\n", _NodeAdr, true, true);
                    string descri = CheckForDescription(xnode);
                    xtempel = null;
                    xel = xnode as XmlElement;
                    if (xel != null)
                    {
                        if (xel.HasAttribute("Template"))
                        {
                            withtemplate = true;
                        }
                        // tempoffset is rebuilt for each element, and only inside a template does
                        // it start from this call's offset. A template in a plain group or
                        // repeater therefore starts from its own Offset. Example: inside a row at
                        // offset 20, Offset 5 gives 25.
                        tempoffset = 0;
                        nextnum = 1;
                        rnum = 1;
                        if (withtemplate)
                        {
                            if (AlreadyTemplate)
                            {
                                tempoffset += offset;
                            }
                            string selstr = selstrcv + "/VendorCV:Template[@Name='" + xel.GetAttribute("Template") + "']";
                            xtempnode = CVXMLDoc.SelectSingleNode(selstr, nsmgr);
                            xtempel = xtempnode as XmlElement;
                            if (xel.HasAttribute("Count"))
                            {
                                rnum = Convert.ToInt32(xel.GetAttribute("Count"));
                            }
                            if (xel.HasAttribute("Next"))
                            {
                                nextnum = Convert.ToInt32(xel.GetAttribute("Next"));
                            }
                            if (xel.HasAttribute("Offset"))
                            {
                                tempoffset += Convert.ToInt32(xel.GetAttribute("Offset"));
                            }
                        }
                        if (withtemplate && (xtempnode != null))
                        {
                            CVTreeNode parentnewnode = null;
                            // SetTemplateTimeOut is a field, so the value set here is also seen by
                            // later groups and by InitTreeData until it is set again.
                            SetTemplateTimeOut = false;
                            if ((xtempel != null) && xtempel.HasAttribute("SkipOnTimeout") && xtempel.GetAttribute("SkipOnTimeout").Contains("true"))
                            {
                                SetTemplateTimeOut = true;
                            }
                            XmlNodeList xnl = xtempnode.ChildNodes;
                            for (int rows = 0; rows < rnum; rows++)
                            {
                                string tempdesc = "-";
                                if (nextnum > 0)
                                {
                                    tempdesc = descri.Replace("%%d", Convert.ToString(rows));
                                    tempdesc = tempdesc.Replace("%%p", Convert.ToString(rows + 1));
                                    // %%o uses this call's offset, not tempoffset.
                                    tempdesc = tempdesc.Replace("%%o", Convert.ToString(offset));
                                    tempdesc = tempdesc.Replace("%%c", Convert.ToString(rnum));
                                }
                                else
                                {
                                    tempdesc = descri;
                                }
                                CVTreeNode newnode1 = new CVTreeNode("", 0, tempdesc, "-", "", "", "", "", "", "", "", "", false, false, false, SetTemplateTimeOut, "treenode", Convert.ToString(xnode.Name), "", tempdesc, null, false, null, "", "", 1, "-", null, false);
                                Parent.Children.Add(newnode1);
                                // nextnodename is only log text: empty, or the path of the last
                                // plain group handled in this loop.
                                CheckForSubNodes(nextnodename, xnl, newnode1, tempoffset + (nextnum * rows), withtemplate, SetTemplateTimeOut, tempdesc, rows, false, 0);
                                parentnewnode = newnode1;
                            }
                            xnl = xnode.ChildNodes;
                            if ((xnl != null) && (parentnewnode != null))
                            {
                                if (xnl.Count > 0)
                                {
                                    // The element's extra children go into the last row with this
                                    // call's offset. SetTemplateTimeOut may already have been
                                    // changed by a nested template parsed in the rows.
                                    CheckForSubNodes(nextnodename, xnl, parentnewnode, offset, withtemplate, SetTemplateTimeOut, "-", 0, false, 0);
                                }
                            }
                        }
                        else
                        {
                            // A plain group inherits the template context: ReadTimeOut, TemplateN
                            // and AlreadyTemplate pass through, while CurrentTemplateCount drops
                            // to 0.
                            CVTreeNode newnode1 = new CVTreeNode("", 0, descri, "-", "", "", "", "", "", "", "", "", false, false, false, ReadTimeOut, "treenode", Convert.ToString(xnode.Name), "", TemplateN, null, false, null, "", "", 1, "-", null, false);
                            nextnodename = SubNode + "/" + Convert.ToString(xnode.Name);
                            Parent.Children.Add(newnode1);
                            OnRemoteTxtMessage("%%DecoderCVHandler: Parent.Children.Add '" + nextnodename + "'\n", _NodeAdr, true, true);
                            XmlNodeList xnl1 = xnode.ChildNodes;
                            CheckForSubNodes(nextnodename, xnl1, newnode1, offset, AlreadyTemplate, ReadTimeOut, TemplateN, 0, false, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds CVs at FirstCV's number +1, +2 and +3 under Father and to CVList, copying FirstCV's
        /// settings; the copies share its BitText and radio item list. FirstCV.CV must fit in
        /// Int16, or Convert.ToInt16 throws OverflowException.
        /// </summary>
        private void MakeAdditionalLongCVs(CVTreeNode Father, CVTreeNode FirstCV, string firstdes)
        {
            int cvvalue = Convert.ToInt16(FirstCV.CV);
            cvvalue++;
            CVTreeNode cv1 = new CVTreeNode(Convert.ToString(cvvalue), cvvalue, firstdes + "-1", FirstCV.ToolTip, FirstCV.min, FirstCV.min, FirstCV.ReadWrite,
                FirstCV.min, FirstCV.max, FirstCV.low, FirstCV.high, FirstCV.values, FirstCV.rebootneeded,
                FirstCV.changed, FirstCV.saved, FirstCV.TimeOut, FirstCV.vtype, FirstCV.NodeName, FirstCV.offset,
                FirstCV.TemplateName, FirstCV.bt, false, null, FirstCV.lowbits, FirstCV.highbits, 1, FirstCV.CVKeyword,FirstCV.RadioGroupTwo, FirstCV.RadioGroupExist);
            cv1.Parent = Father;
            // The constructor set both Value and NewValue to FirstCV.min; Value is then
            // overwritten with FirstCV.Value.
            cv1.Value = FirstCV.Value;
            CVList.Add(cv1);
            Father.Children.Add(cv1);
            cvvalue++;
            CVTreeNode cv2 = new CVTreeNode(Convert.ToString(cvvalue), cvvalue, firstdes + "-2", FirstCV.ToolTip, FirstCV.min, FirstCV.min, FirstCV.ReadWrite,
                FirstCV.min, FirstCV.max, FirstCV.low, FirstCV.high, FirstCV.values, FirstCV.rebootneeded,
                FirstCV.changed, FirstCV.saved, FirstCV.TimeOut, FirstCV.vtype, FirstCV.NodeName, FirstCV.offset,
                FirstCV.TemplateName, FirstCV.bt, false, null, FirstCV.lowbits, FirstCV.highbits, 1, FirstCV.CVKeyword, FirstCV.RadioGroupTwo, FirstCV.RadioGroupExist);
            cv2.Parent = Father;
            cv2.Value = FirstCV.Value;
            CVList.Add(cv2);
            Father.Children.Add(cv2);
            cvvalue++;
            CVTreeNode cv3 = new CVTreeNode(Convert.ToString(cvvalue), cvvalue, firstdes + "-3", FirstCV.ToolTip, FirstCV.min, FirstCV.min, FirstCV.ReadWrite,
                FirstCV.min, FirstCV.max, FirstCV.low, FirstCV.high, FirstCV.values, FirstCV.rebootneeded,
                FirstCV.changed, FirstCV.saved, FirstCV.TimeOut, FirstCV.vtype, FirstCV.NodeName, FirstCV.offset,
                FirstCV.TemplateName, FirstCV.bt, false, null, FirstCV.lowbits, FirstCV.highbits, 1, FirstCV.CVKeyword, FirstCV.RadioGroupTwo, FirstCV.RadioGroupExist);
            cv3.Parent = Father;
            cv3.Value = FirstCV.Value;
            CVList.Add(cv3);
            Father.Children.Add(cv3);
        }

        /// <summary>
        /// Father node for a Long value, holding the first CV's number, Value and NewValue "0",
        /// ReadWrite "gt" and vtype typestr.
        /// </summary>
        private CVTreeNode MakeLongParentNode(string cvnum, string cvdes, string typestr)               
        {
            CVTreeNode dependnode1 = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, typestr, "-", "", "-", null, false, null, "", "",1, "-",null, false);
            dependnode1.CV = cvnum;
            dependnode1.Description = cvdes;
            dependnode1.Value = "0";
            dependnode1.NewValue = "0";
            dependnode1.ReadWrite = "gt";
            return dependnode1;
        }

        /// <summary>
        /// Runs CheckForSubNodes over the Repeater's children Count times, always into Parent.
        /// Offset stays fixed for each pass while RepeaterNum starts at 1 and grows by Next.
        /// Missing attributes default to Count 1, Offset 0 and Next 1, and a Count of 0 or less
        /// adds nothing.
        /// </summary>
        private void HandleRepeater(CVTreeNode Parent, XmlNode xnode)
        {
            int repeatcount;
            int offset;
            int repeatnext;
            int step = 0;

            int repnum = 1;
            step = 0;
            if (xnode.Attributes["Count"] == null)
            {
                repeatcount = 1;
            }
            else
            {
                repeatcount = Convert.ToInt32(xnode.Attributes["Count"].Value);
            }
            if (xnode.Attributes["Offset"] == null)
            {
                offset = 0;
            }
            else
            {
                offset = Convert.ToInt32(xnode.Attributes["Offset"].Value);
            }
            if (xnode.Attributes["Next"] == null)
            {
                repeatnext = 1;
            }
            else
            {
                repeatnext = Convert.ToInt32(xnode.Attributes["Next"].Value);
            }
            while (step < repeatcount)
            {
                // AlreadyRepeater is true, so CVs shift by RepeaterNum - 1; template context is
                // dropped.
                CheckForSubNodes("", xnode.ChildNodes, Parent, offset, false, false, "", 0, true, repnum);
                repnum = repnum + repeatnext;
                step++;
            }
        }
        /// <summary>
        /// Splits a comma list into bytes in order. With ifbit nonzero the array has one byte per
        /// entry; with ifbit 0 it has eight, so a longer list throws. Example: "0,2,4,6" gives {0,
        /// 2, 4, 6}. Each entry must be integer text from 0 to 255, or byte.Parse throws.
        /// </summary>
        private byte[] GetListOfValues(string vstr, int ifbit)
        {
            string[] values = vstr.Split(',');
            byte[] HCVBytes = new byte[8];

            if (ifbit != 0)
            {
                HCVBytes = new byte[values.Length];
            }
            int i = 0;

            for (i = 0; i < values.Length; i++)
            {
                HCVBytes[i] = byte.Parse(values[i]);
            }
            for (int j = i; j < values.Length; j++)
            {
                HCVBytes[j] = (byte)(1 << j);
            }
            return HCVBytes;
        }

        /// <summary>
        /// True when bitn, cut to a byte, equals any entry. Bitnum values are 1-based, so a group
        /// {3, 4} matches Bitnum 3 and 4.
        /// </summary>
        private bool IsBitInGroupTwo(int bitn, byte[] RadioGroupTwo)
        {
            bool rbit = false;

            for (int num = 0; num < RadioGroupTwo.Length; num++)
            {
                if ((byte)bitn == RadioGroupTwo[num])
                {
                    rbit = true;
                    break;
                }
            }
            return rbit;
        }
        /// <summary>
        /// Reads the comma-separated bytes between the first and second ';' and returns true; text
        /// before the first ';' and after the second is ignored. Without a ';' it returns false and
        /// sets RadioGroupBytes to null. Example: "a;3,4" gives {3, 4}. An empty list after the ';'
        /// makes byte.Parse throw.
        /// </summary>
        private bool GetRadioGroup(string vstr, out byte[] RadioGroupBytes)
        {
            bool ret = false;
            RadioGroupBytes = null;
            if (vstr.Contains(";"))
            {
                string[] values = vstr.Split(';');
                if (values.Count() > 0)
                {
                    string[] sradiogroup = values[1].Split(',');
                    RadioGroupBytes = new byte[sradiogroup.Length];
                    int i = 0;
                    while (i < sradiogroup.Length)
                    {
                        RadioGroupBytes[i] = byte.Parse(sradiogroup[i++]);
                    }
                    for (int j = i; j < sradiogroup.Length; j++)
                    {
                        RadioGroupBytes[j] = 0;
                    }
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same as the Long father above, but without a CV number.
        /// </summary>
        private CVTreeNode MakeLongParentNode(string cvdes, string typestr)
        {
            CVTreeNode dependnode1 = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, typestr, "-", "", "-", null, false, null, "", "", 1, "-", null, false);
            dependnode1.Description = cvdes;
            dependnode1.Value = "0";
            dependnode1.NewValue = "0";
            dependnode1.ReadWrite = "gt";
            return dependnode1;
        }

        /// <summary>
        /// Father for DccLongAddr and Int values: CV stays "", Value and NewValue start at "0" and
        /// ReadWrite is "gt". SetParentValues later fills the values.
        /// </summary>
        private CVTreeNode MakeLowHighParentNode(string cvdes, string typestr)
        {
            CVTreeNode dependnode1 = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, typestr, "-", "", "-", null, false, null, "", "", 1, "-", null, false);
            dependnode1.Description = cvdes;
            dependnode1.Value = "0";
            dependnode1.NewValue = "0";
            dependnode1.ReadWrite = "gt";
            return dependnode1;
        }

        /// <summary>
        /// Caption of a group element: the Text of a Nodetext child in the selected language, with
        /// the last match winning, otherwise the element name. Every Nodetext must carry Lang.
        /// </summary>
        private string CheckForDescription(XmlNode xn)
        {
            string des;
            des = xn.Name;
            XmlNodeList xnl = xn.ChildNodes;
            foreach (XmlNode xm in xnl)
            {
                if (xm.Name == "Nodetext")
                {
                    if ((xm.Attributes["Lang"].InnerText.CompareTo("de-DE") == 0) && delang)
                    {
                        des = xm.Attributes["Text"].InnerText;
                    }
                    if ((xm.Attributes["Lang"].InnerText.CompareTo("en-EN") == 0) && !delang)
                    {
                        des = xm.Attributes["Text"].InnerText;
                    }
                }
            }
            return (des);
        }

        /// <summary>
        /// Resets a BitText to empty bit texts, "-" tool tip texts and rbits 0. Each slot gets a
        /// new tool tip with AutoPopDelay 5000 ms, InitialDelay 1000 ms and ReshowDelay 500 ms. The
        /// value fields are left as they are.
        /// </summary>
        private void InitBitStructur(BitText newbt)
        {
            int initialdelay = 5000;
            int autopopdelay = 1000;
            int reshowdelay = 500;
            newbt.rbits = 0;
            newbt.bit0 = "";
            newbt.bit1 = "";
            newbt.bit2 = "";
            newbt.bit3 = "";
            newbt.bit4 = "";
            newbt.bit5 = "";
            newbt.bit6 = "";
            newbt.bit7 = "";
            newbt.bit8 = "";
            newbt.bit9 = "";
            newbt.bit10 = "";
            newbt.bit11 = "";
            newbt.bit12 = "";
            newbt.bit13 = "";
            newbt.bit14 = "";
            newbt.bit15 = "";
            newbt.ToolTip0 = new ToolTip();
            newbt.ToolTip1 = new ToolTip();
            newbt.ToolTip2 = new ToolTip();
            newbt.ToolTip3 = new ToolTip();
            newbt.ToolTip4 = new ToolTip();
            newbt.ToolTip5 = new ToolTip();
            newbt.ToolTip6 = new ToolTip();
            newbt.ToolTip7 = new ToolTip();
            newbt.ToolTip8 = new ToolTip();
            newbt.ToolTip9 = new ToolTip();
            newbt.ToolTip10 = new ToolTip();
            newbt.ToolTip11 = new ToolTip();
            newbt.ToolTip12 = new ToolTip();
            newbt.ToolTip13 = new ToolTip();
            newbt.ToolTip14 = new ToolTip();
            newbt.ToolTip15 = new ToolTip();
            newbt.ToolTipText0 = "-";
            newbt.ToolTipText1 = "-";
            newbt.ToolTipText2 = "-";
            newbt.ToolTipText3 = "-";
            newbt.ToolTipText4 = "-";
            newbt.ToolTipText5 = "-";
            newbt.ToolTipText6 = "-";
            newbt.ToolTipText7 = "-";
            newbt.ToolTipText8 = "-";
            newbt.ToolTipText9 = "-";
            newbt.ToolTipText10 = "-";
            newbt.ToolTipText11 = "-";
            newbt.ToolTipText12 = "-";
            newbt.ToolTipText13 = "-";
            newbt.ToolTipText14 = "-";
            newbt.ToolTipText15 = "-";
            newbt.ToolTip0.AutoPopDelay = initialdelay;
            newbt.ToolTip0.InitialDelay = autopopdelay;
            newbt.ToolTip0.ReshowDelay = reshowdelay;
            newbt.ToolTip1.AutoPopDelay = initialdelay;
            newbt.ToolTip1.InitialDelay = autopopdelay;
            newbt.ToolTip1.ReshowDelay = reshowdelay;
            newbt.ToolTip2.AutoPopDelay = initialdelay;
            newbt.ToolTip2.InitialDelay = autopopdelay;
            newbt.ToolTip2.ReshowDelay = reshowdelay;
            newbt.ToolTip3.AutoPopDelay = initialdelay;
            newbt.ToolTip3.InitialDelay = autopopdelay;
            newbt.ToolTip3.ReshowDelay = reshowdelay;
            newbt.ToolTip4.AutoPopDelay = initialdelay;
            newbt.ToolTip4.InitialDelay = autopopdelay;
            newbt.ToolTip4.ReshowDelay = reshowdelay;
            newbt.ToolTip5.AutoPopDelay = initialdelay;
            newbt.ToolTip5.InitialDelay = autopopdelay;
            newbt.ToolTip5.ReshowDelay = reshowdelay;
            newbt.ToolTip6.AutoPopDelay = initialdelay;
            newbt.ToolTip6.InitialDelay = autopopdelay;
            newbt.ToolTip6.ReshowDelay = reshowdelay;
            newbt.ToolTip7.AutoPopDelay = initialdelay;
            newbt.ToolTip7.InitialDelay = autopopdelay;
            newbt.ToolTip7.ReshowDelay = reshowdelay;
            newbt.ToolTip8.AutoPopDelay = initialdelay;
            newbt.ToolTip8.InitialDelay = autopopdelay;
            newbt.ToolTip8.ReshowDelay = reshowdelay;
            newbt.ToolTip9.AutoPopDelay = initialdelay;
            newbt.ToolTip9.InitialDelay = autopopdelay;
            newbt.ToolTip9.ReshowDelay = reshowdelay;
            newbt.ToolTip10.AutoPopDelay = initialdelay;
            newbt.ToolTip10.InitialDelay = autopopdelay;
            newbt.ToolTip10.ReshowDelay = reshowdelay;
            newbt.ToolTip11.AutoPopDelay = initialdelay;
            newbt.ToolTip11.InitialDelay = autopopdelay;
            newbt.ToolTip11.ReshowDelay = reshowdelay;
            newbt.ToolTip12.AutoPopDelay = initialdelay;
            newbt.ToolTip12.InitialDelay = autopopdelay;
            newbt.ToolTip12.ReshowDelay = reshowdelay;
            newbt.ToolTip13.AutoPopDelay = initialdelay;
            newbt.ToolTip13.InitialDelay = autopopdelay;
            newbt.ToolTip13.ReshowDelay = reshowdelay;
            newbt.ToolTip14.AutoPopDelay = initialdelay;
            newbt.ToolTip14.InitialDelay = autopopdelay;
            newbt.ToolTip14.ReshowDelay = reshowdelay;
            newbt.ToolTip15.AutoPopDelay = initialdelay;
            newbt.ToolTip15.InitialDelay = autopopdelay;
            newbt.ToolTip15.ReshowDelay = reshowdelay;
        }

        /// <summary>
        /// Walks SubList depth first and adds leaves to NewList; nodes with children are descended
        /// into, not added. Every leaf is counted and gets answered false and ReadCountSUSI 0. With
        /// write true, only leaves whose Value differs from NewValue are added. Returns the running
        /// count, so a group of 3 CVs beside a father with 4 gives 7.
        /// </summary>
        private int InitListSubCV(List<CVTreeNode> SubList, List<CVTreeNode> NewList, bool write, int ccount)
        {
            OnRemoteTxtMessage("%%DecoderCVHandler: InitListSubCV - Count of nodes in NewList: '" + NewList.Count + "'\n", _NodeAdr, true, true);

            foreach (CVTreeNode trnode in SubList)
            {
                if (trnode.Children.Count > 0)
                {
                    ccount = InitListSubCV(trnode.Children, NewList, write, ccount);
                    continue;
                }
                ccount++;
                trnode.answered = false;
                trnode.ReadCountSUSI = 0;
                if (trnode.Value != trnode.NewValue || !write)
                {
                    NewList.Add(trnode);
                }
            }
            return ccount;
        }

        /// <summary>
        /// First CVList node whose CV text equals CV, or null. Matching is exact, so "017" does not
        /// find "17".
        /// </summary>
        private CVTreeNode SearchCV(string CV)
        {
            CVTreeNode cvtreenode = null;
            cvtreenode = CVList.Find(Item => Item.CV == CV);
            return cvtreenode;
        }

        /// <summary>
        /// Computes a father's combined value from a CV and its partner and stores it in
        /// curtn.Parent.NewValue, and in Value unless OnlyNewValue is set; a null Parent throws. If
        /// curtn's CV equals its low attribute, cht is curtn and clt is looked up at high;
        /// otherwise the roles swap. A partner not yet in CVList counts as 0.
        /// </summary>
        public void SetParentValues(CVTreeNode curtn, bool OnlyNewValue)
        {
            string serchcvstr;
            CVTreeNode def_cht = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-",null, false);
            CVTreeNode def_clt = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-",null, false);
            CVTreeNode cht, clt;
            byte hv, lv;

            cht = def_cht;
            clt = def_clt;
            cht = null;
            clt = null;

            if (curtn.CV == curtn.low)
            {
                serchcvstr = curtn.high;
                cht = curtn;
                clt = SearchCV(serchcvstr);
            }
            else
            {
                serchcvstr = curtn.low;
                clt = curtn;
                cht = SearchCV(serchcvstr);
            }
            // A Value of "---" counts as 0; any other Value must be integer text from 0 to 255, or
            // Convert.ToByte throws.
            hv = 0;
            lv = 0;
            if (cht != null)
            {
                if (cht.Value != "---")
                {
                    hv = Convert.ToByte(cht.Value);
                }
            }
            if (clt != null)
            {
                if (clt.Value != "---")
                {
                    lv = Convert.ToByte(clt.Value);
                }
            }
            // Example: a clt value of 195 and a cht value of 232 give (195 - 0xC0) × 256 + 232 =
            // 1000.
            if (curtn.vtype == "DccLongAddr")
            {
                curtn.Parent.NewValue = Convert.ToString(((lv - 0xc0) * 256) + hv);
            }
            else
            {
                // Example: a clt value of 3 and a cht value of 232 give 3 × 256 + 232 = 1000.
                curtn.Parent.NewValue = Convert.ToString((lv * 256) + hv);
            }

            // For Int, masks on cht replace that sum with the masked bits packed by
            // GetOnlyValidBits. A mask that is not byte text shows a message box and keeps the
            // sum.
            if (curtn.vtype == "Int")
            {
                if ((cht != null) && ((cht.lowbits != "-") || (cht.highbits != "-")))
                {
                    int intVal = 0;
                    if (GetOnlyValidBits(hv, lv, cht.lowbits, cht.highbits, out intVal))
                    {
                        curtn.Parent.NewValue = Convert.ToString(intVal);
                    }
                    else
                    {
                        MessageBox.Show("Invalid format for attribute 'highbits' or 'lowbits' at CV " + cht.CV + ".\n Please Check XML-File");
                    }
                }
            }
            if (!OnlyNewValue)
            {
                curtn.Parent.Value = curtn.Parent.NewValue;
            }
        }

        /// <summary>
        /// Packs the value bits selected by the 16-bit mask into the low bits of valint, keeping
        /// their order. Masks are decimal byte text, "-" means 255, and an unparsable mask returns
        /// false with valint 0. Example: low 182, high 3 and masks 240 and 3 give value 0x03B6 and
        /// mask 0x03F0; bits 4 to 9 read 1,1,0,1,1,1, so valint is 59.
        /// </summary>
        private bool GetOnlyValidBits(int allbitslow, int allbitshigh, string bitmasklow, string bitmaskhigh, out int valint)
        {
            bool ret = true;
            valint = 0;
            byte bmaskhigh, bmasklow;
            int bitcountlow = 0;

            if (bitmasklow == "-")
            {
                bmasklow = 0xff;
            }
            else
            {
                if (!byte.TryParse(bitmasklow, out bmasklow))
                {
                    ret = false;
                }
            }
            if (bitmaskhigh == "-")
            {
                bmaskhigh = 0xff;
            }
            else
            {
                if (!byte.TryParse(bitmaskhigh, out bmaskhigh))
                {
                    ret = false;
                }
            }
            if (ret)
            {
                OnRemoteTxtMessage("%%GetOnlyValidBits: INT (valid bist) low: " + allbitslow + ", hight: " + allbitshigh + ",  bmasklow: '" + Convert.ToString(bmasklow) + "', bmaskhigh: '" + Convert.ToString(bmaskhigh) + "'\n", _NodeAdr, true, true);

                // The high byte goes into bits 8 to 15 and the low byte into bits 0 to 7, for both
                // the value and the mask.
                int b_allvaluebits = (allbitshigh << 8) | (allbitslow);
                int b_allmaskbits = (bmaskhigh << 8) | (bmasklow);
                
                OnRemoteTxtMessage("%%GetOnlyValidBits: b_allvaluebits: " + Convert.ToString(b_allvaluebits, 2).PadLeft(16, '0') + ", b_allmaskbits: " + Convert.ToString(b_allmaskbits, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);

                int ntempp = 0;
                int bitnump0 = 0;
                for (bitnump0 = 0; bitnump0 < 16; bitnump0++)
                {
                    ntempp = b_allvaluebits & (1 << bitnump0);
                    if ((b_allmaskbits & (1 << bitnump0)) > 0)
                    {
                        if (ntempp > 0)
                        {
                            valint = valint | 1 << bitcountlow;
                        }
                        bitcountlow++;
                    }
                }
                OnRemoteTxtMessage("%%GetOnlyValidBits: valint: " + Convert.ToString(valint, 2).PadLeft(16, '0') + "'\n", _NodeAdr, true, true);
            }

            return ret;
        }

        /// <summary>
        /// Sets NewValue, and Value unless OnlyNewValue is set, on every node in TreeNodeList whose
        /// CV text equals cv, so duplicates all change. Returns whether any node matched.
        /// </summary>
        private bool SetCVPlain(string cv, string cvval, List<CVTreeNode> TreeNodeList, bool OnlyNewValue)
        {
            bool ret = false;

            List<CVTreeNode> tnl = new List<CVTreeNode>();

            tnl.Clear();
            tnl = TreeNodeList.FindAll(Item => Item.CV == cv);
            OnRemoteTxtMessage("%%INFO: SetCVPlain SetCV : " + TreeNodeList.Count + "  CV's in TreeNodeList\n", _NodeAdr, true, true);
            if (tnl.Count > 0)
            {
                OnRemoteTxtMessage("%%INFO: SetCVPlain SetCV : 'CV" + cv + "' (" + tnl.Count + " times) in CVListTemp, set value :" + Convert.ToString(cvval) + "\n", _NodeAdr, true, true);
                foreach (CVTreeNode trnode in tnl)
                {
                    if (!OnlyNewValue)
                    {
                        trnode.Value = cvval;
                    }
                    trnode.NewValue = cvval;
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Depth-first search, parents before their children, for the first node matching any
        /// non-null criterion: CV text, Description or Value. Null criteria are ignored; with all
        /// three null nothing matches and null is returned. Each visited node is logged.
        /// </summary>
        private CVTreeNode SearchCVNode(string cv, string cvdes, string cvval, List<CVTreeNode> TreeNodeList, bool OnlyNewValue)
        {
            CVTreeNode def_node = new CVTreeNode("", 0, "", "", "", "", "", "", "", "", "", "", false, false, false, false, "", "", "", "", null, false, null, "", "", 1, "-",null, false);

            CVTreeNode RetNode;
            RetNode = def_node;
            RetNode = null;
            foreach (CVTreeNode node in TreeNodeList)
            {
                OnRemoteTxtMessage("%%INFO: check CV " + node.CV + "\n", _NodeAdr, true, true);
                if (cv != null)
                {
                    if (node.CV == cv)
                    {
                        RetNode = node;
                        OnRemoteTxtMessage("%%INFO: SearchCVNode found by CV: TreeNode.CV " + node.CV + ", TreeNode.Value = " + node.Value + ", TreeNode.Description = " + node.Description + "\n", _NodeAdr, true, true);
                    }
                }
                if (cvdes != null)
                {
                    if (node.Description == cvdes)
                    {
                        RetNode = node;
                        OnRemoteTxtMessage("%%INFO: SearchCVNode found by Description: TreeNode.CV " + node.CV + ", TreeNode.Value = " + node.Value + ", TreeNode.Description = " + node.Description + "\n", _NodeAdr, true, true);
                    }
                }
                if (cvval != null)
                {
                    if (node.Value == cvval)
                    {
                        RetNode = node;
                        OnRemoteTxtMessage("%%INFO: SearchCVNode found by Value: TreeNode.CV " + node.CV + ", TreeNode.Value = " + node.Value + ", TreeNode.Description = " + node.Description + "\n", _NodeAdr, true, true);
                    }
                }
                if (node.Children != null)
                {
                    if (RetNode == null)
                    {
                        RetNode = SearchCVNode(cv, cvdes, cvval, node.Children, OnlyNewValue);
                    }
                }
                if (RetNode != null)
                {
                    return RetNode;
                }
            }
            if (RetNode == null)
            {
                OnRemoteTxtMessage("%%INFO: SearchCVNode not found\n", _NodeAdr, true, true);
            }
            return RetNode;
        }
        #region TextMessage
        /// <summary>
        /// Adding or removing a handler here does the same to TxtMsgEvent, so both names reach the
        /// same subscribers.
        /// </summary>
        public event EventHandler<TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }

        public event EventHandler<TxtEventArgs> TxtMsgEvent;

        /// <summary>
        /// Packs the message, address and two flags into TxtEventArgs and raises TxtMsgEvent on the
        /// calling thread; with no subscriber, the message is dropped.
        /// </summary>
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm;
            e._adr = adr;
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;
            if (TxtMsgEvent != null)
            {
                TxtMsgEvent(this, e);
            }
        }

        /// <summary>
        /// Public entry point that the parsing methods use for every log line; it only forwards to
        /// OnTxtMessage.
        /// </summary>
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }
        #endregion
    }
}
