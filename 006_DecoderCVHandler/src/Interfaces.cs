using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BiDiBLib;

namespace DecoderCVHandler
{
    /// <summary>
    /// A way to reach the decoder: id 0 is POM on the main track, id 1 the programming track of a
    /// BiDiB node. adr is the node address the messages go to.
    /// </summary>
    public class DigitalSystem
    {
        public int id;
        public string Name;
        public byte[] adr = new byte[4];
        public byte Status;
        public BiDiBSimpleNode BNode;
        // Milliseconds; 0 lets the form use its defaults (150 between batches, 350 for an answer).
        public int NextMsgTimer;
        public int TimeOut;
    }

    public enum DSStatus : byte { StatusNull = 0, BiDiBTrackProgOff = 1 }

    /// <summary>
    /// Programming-track candidate in the node combo box (bound by ShowString and id).
    /// </summary>
    public class BiDiBPTNode
    {
        public int id { get; set; }
        public string Name { get; set; }
        public string HexUID { get; set; }
        public string ShowString { get; set; }
    }

    /// <summary>
    /// The digital systems of the combo box and the node chosen for each, kept in Interfaces.bidib
    /// as /Interfaces/DigitalSystem with Id and HexUID.
    /// </summary>
    public class Interfaces
    {
        public enum ReverserState : byte { BOTH = 0, IN = 1, OUT = 2 }

        public bool delang;
        public ToolStripComboBox _TSCB_DigitalSystem;
        public string _InterfaceXMLFile;
        public XmlDocument InterfaceXML = new XmlDocument();
        // DCCQuery is set while the answer to a MSG_CS_SET_STATE query is awaited; DCCStatus keeps
        // that answer, the state to go back to when the programming track is left.
        public bool DCCQuery;
        public byte DCCStatus;
        public DigitalSystem DSystem;
        private List<DigitalSystem> DSList = new List<DigitalSystem>();

        public void InitInterfaceList(int selected, List<BiDiBSimpleNode> nodes)
        {
            if (File.Exists(_InterfaceXMLFile))
                InterfaceXML.Load(_InterfaceXMLFile);
            else
                InterfaceXML.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Interfaces></Interfaces>");
            DSList.Clear();
            DigitalSystem pom = new DigitalSystem { id = 0, Name = delang ? "POM (Hauptgleis)" : "POM (main track)" };
            // POM goes to the first node that generates the DCC signal of the main track (class bit 4).
            BiDiBSimpleNode cs = (nodes == null) ? null : nodes.Find(n => (n.ClassID1 & 0x10) == 0x10);
            if (cs != null)
            {
                pom.BNode = cs;
                pom.adr = NodeAddress(cs);
            }
            DSList.Add(pom);
            // Reading on the programming track takes longer than a POM answer.
            DSList.Add(new DigitalSystem { id = 1, Name = delang ? "Programmiergleis" : "Programming track", TimeOut = 2000 });
            _TSCB_DigitalSystem.Items.Clear();
            foreach (DigitalSystem ds in DSList)
                _TSCB_DigitalSystem.Items.Add(ds.Name);
            SetCurrentDSystem((selected < 0 || selected >= DSList.Count) ? 0 : selected);
        }

        /// <summary>
        /// 9999 takes the entry selected in the combo box; any other number selects that entry.
        /// Returns the name of the system now current.
        /// </summary>
        public string SetCurrentDSystem(int sel)
        {
            if (sel == 9999)
                sel = _TSCB_DigitalSystem.SelectedIndex;
            else if (_TSCB_DigitalSystem.SelectedIndex != sel)
                _TSCB_DigitalSystem.SelectedIndex = sel;
            if (sel < 0 || sel >= DSList.Count)
                sel = 0;
            DSystem = DSList[sel];
            return DSystem.Name;
        }

        /// <summary>
        /// Finds the node saved for this system among the nodes of the bus. Returns "OK" when it
        /// is there; the system then sends to it.
        /// </summary>
        public string ReadInterfaceSettings(XmlDocument xd, int id, List<BiDiBSimpleNode> nodes)
        {
            XmlElement xe = xd.SelectSingleNode("/Interfaces/DigitalSystem[@Id='" + id + "']") as XmlElement;
            if (xe == null || !xe.HasAttribute("HexUID"))
                return "no node defined";
            BiDiBSimpleNode bsn = (nodes == null) ? null : nodes.Find(n => n.HexUID == xe.GetAttribute("HexUID"));
            DigitalSystem ds = DSList.Find(d => d.id == id);
            if (bsn == null || ds == null)
                return "node " + xe.GetAttribute("HexUID") + " not found";
            ds.BNode = bsn;
            ds.adr = NodeAddress(bsn);
            return "OK";
        }

        /// <summary>
        /// Stores the node of ds in the document (the caller saves the file) and sends to it from now on.
        /// </summary>
        public void SaveInterfaceSettings(XmlDocument xd, DigitalSystem ds)
        {
            XmlElement xe = xd.SelectSingleNode("/Interfaces/DigitalSystem[@Id='" + ds.id + "']") as XmlElement;
            if (xe == null)
            {
                xe = xd.CreateElement("DigitalSystem");
                xe.SetAttribute("Id", ds.id.ToString());
                xd.DocumentElement.AppendChild(xe);
            }
            xe.SetAttribute("HexUID", ds.BNode.HexUID);
            ds.adr = NodeAddress(ds.BNode);
        }

        private static byte[] NodeAddress(BiDiBSimpleNode bsn)
        {
            return new byte[] { bsn.adr1, bsn.adr2, bsn.adr3, bsn.adr4 };
        }
    }
}
