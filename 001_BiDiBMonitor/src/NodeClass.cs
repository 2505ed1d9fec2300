using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using BiDiBLib;
using System.Xml;
using BiDiBAccessoryMacroPlugIn;
using StepControlPlugIn;
using System.Threading;

namespace BiDiBMonitor
{
    /// <summary>
    /// Holds all state for one bus node: its 4-byte address, identity, per-node flags, timers, UI
    /// forms and status lists. Next is a link field kept alongside the GlobalData.NodeList
    /// membership.
    /// </summary>
    public class BiDiBnode
    {
        // de facto EINE Node an sich, zusätzlich mit Timer-splus

        #region "Membervariablen"

        public byte status = 0;

        public byte adr1 = 0;
        public byte adr2 = 0;
        public byte adr3 = 0;
        public byte adr4 = 0;

        public byte ClassID1 = 0;
        public byte ClassID2 = 0;

        public byte VendorID = 0;
        public byte ProducerID1 = 0;
        public byte ProducerID2 = 0;
        public byte ProducerID3 = 0;
        public byte ProducerID4 = 0;

        public uint PID = 0;  // einmalige Zahl im Bereich PID
        public byte LastError = 0;
        public byte NumOfVendorPIDBit = 0; // wieviel Bit (Byte1)kann VendorPID enthalten? 0 = nicht, 1 2 3 4 = ja

        public byte sw1 = 0; // vendorspecific
        public byte sw2 = 0;
        public byte sw3 = 0;

        public byte pw1 = 0; // major
        public byte pw2 = 0; // minor

        public byte PkgCapacity = 0;
        public byte fcount = 0;
        public byte fcurrent = 0;
        public byte ncount = 0;
        public byte ncurrent = 0;
        public byte ident = 0;  // gibt Node auf t1-fähigen Systemen die Identifikationsmeldung? 0 = nicht, 255  = ja
        public byte UpdateStatus = 0;  // 0 = not started, 1 = wrong SW, 4 = NodeUpdate ready, 
        public byte TabVersion = 0; 
        public bool TabReadOngoing = false;  // Flag für Monitor, nicht für den Node. Lockt LC_NODE_TAB_GET_NEXT

        // Flags for the node

        // zentral vermerken ob die Node-Liste verändert wurde
        public bool mchanged = false;

        public bool minitmread = false; // initialisiert mit false, wird auf True gesetzt wenn die speed table ausgelesen wurde.
        public bool mTabSet = false; // Flag wird auf True gesetzt wenn der User in der tabControl1 zulässigerweise die Tab-Maske selected
        public bool minitsread = false; // initialisiert mit false, wird auf True gesetzt wenn die Weichenliste ausgelesen wurde
        public bool OK = false;

        public bool NodeTabWait = false; // node needs more time to deliver tab data, node-timer is triggered if true.
        public bool ReadSingleFeature = false; // flag wird gesetzt wenn das erkennen aller Features klappt
        // ReadSingleFeature = false, wenn man nur die features als liste durchhecheln, und die Featuresettings
        // einer einzelnen node erstmal nicht verteilen will.

        public bool ReadFeatureDone = false; // Flag wird gesetzt wenn alle Features gelesen wurden
        public bool ReadNodeListDone = false; // Flag bleibt solange FALSE, bis alle Nodes ausgelesen wurden.

        public bool MFUFlashOK = false;
        public bool MFUEEPROMOK = false;
        public bool MFUFlashNeeded = false;
        public bool MFUEEPROMNeeded = false;

        public bool NodeSelected = false; // Node mit Mause angewählt

        public int OccGridLineCount = 0;
        public int SwitchGridLineCount = 0;

        public byte MsgNum = 0;
        public bool FreeNameFromHost;
        public String FreeName; // lesbarer Name des Nodes; vom Anwender vergeben und auf dem Node gespeichert
        public String HexUID;  // einmalige Zahl für jedes Node
        public String VPID; // alphanumerische Form der PID
        public String PName; // von Node zurück gelesen, allerdings nur einmalig
        public String PDescription; // von Node zurück gelesen, allerdings nur einmalig
        public String PText;  // von Node zurück gelesen, allerdings nur einmalig
        public string ShortInfo;
        public string VendorString;

        public bool CVXmlFound = false;

        public bool VendorMode = false;
        public bool WaitForMSGVendor = false;
        public bool WaitForPongMSG = false;
        public bool VendorPlugInStarted = false;
        public bool PingTestMode = false;
        public bool WaitForMagic = false;
        public bool SimpleBootLoader = false;

        public String VendorDLL;
        public String VendorMenuText;
        public System.Drawing.Image VendorMenuImage;
        public Int32 VendorAss;
        public Boolean VendorDLLStatus;

        public String CVXmlFile;

        public XmlDocument CVxml = new XmlDocument();

        public FormVendorCV CVVendorForm;
        public NodePlugIns VendorAddOn = new NodePlugIns();
        
        // PIng und Boot Test
        public FormPingTest PingTestForm;

        public bool CVVendorFormIsOpen;

        public int PosX = 0; // Position im MDI
        public int PosY = 0;

        public int BitmapID = 0; // Nummer innerhalb der Bitmaplist
        public string HomePage;

        public NTWTimerEventArgs _NTWTimer = new NTWTimerEventArgs();
        public System.Windows.Forms.Timer _NodeTabWaitTimer;
        public System.Windows.Forms.Timer _MsgTimeOutTimer;

        public NodeWaitFor WaitFor = new NodeWaitFor();

        public BiDiBnode Next;

        // Node Setup / Funktions Daten
        public List<NodeFeature> Fet = new List<NodeFeature>(); // vom Node gemeldete Funktionssatz der Node als Liste
        public List<MelderSwitchStatus> LOSM = new List<MelderSwitchStatus>(); // Status aller Speed-Melder (master)
        public List<MelderSwitchStatus> LOSS = new List<MelderSwitchStatus>(); // Status der Weichen (master)

        public FormAccMac MacroAccessoryForm;
        public bool FormAccMacOK = false;

        public StepControlForm StepControlForm;
        public bool FormStepControlOK = false;

        public BoosterStatus BoosterState = new BoosterStatus();
        public AccessoryHandler _AccessoryHandler = new AccessoryHandler();

        public bool PortAlreadyRead = false; // Um zu entscheiden ob nochmals ungefragt ausgelesen wird.

        public List < PortListItem > PortList = new List < PortListItem >(); // port-Einträge dieses Nodes

        public LC_CONFIGX_Handler LC_CONFIGX_Thread;
        public bool LC_CONFIGX_Running = false;
        public bool LC_CONFIGX_Done = false;

        public byte DebugLevel = 0; // Bit0: INFO-MSG, Bit1: DEBUG Node ist stall!, Bit 2: Node in stall
        public bool StallStatus = false; // Node ist im STALL Zustand!
        /// <summary>
        /// This is 256 slots, so byte head and tail indices wrap naturally at 255 to 0 and can
        /// never index out of range.
        /// </summary>
        public byte[][] StallBuffer = new byte[256][];
        public byte StallQueueHead = 0;
        public byte StallQueueTail = 0;
        

        #endregion
    }

    /// <summary>
    /// Describes the reply a node is awaiting: the last message sent, its parameters, and timing
    /// and repeat settings. Active is the only field Waiting() reads.
    /// </summary>
    public class NodeWaitFor
    {
        public string LastMSG;
        public byte LastMSGHex;
        public byte[] param = new byte[64];
        public byte paramlength;

        public DateTime StartTime = new DateTime();
        public int WaitTime;
        
        public string WaitForMSG;
        public byte WaitForMSGHex;

        public byte RepeatCounter;
        public bool RepeatIfTimeout;
        public bool RepeatStart;
        public bool AskForRepeat;
        public bool Active;

        public void Init()
        {
            LastMSG = "";
            LastMSGHex = 0x00;
            WaitForMSG = "";
            WaitForMSGHex = 0x00;
            paramlength = 0x00;
            // StartTime is reset to now, so a later timeout check measures from Init and not from
            // default(DateTime).
            StartTime = System.DateTime.Now;
            WaitTime = 0;
            RepeatCounter = 0;
            RepeatIfTimeout = false;
            RepeatStart = false;
            AskForRepeat = false;
            Active = false;
        }

        public bool Waiting()
        {
            return Active;
        }

        public void SetWaitMSG(string msgtxt, byte msghex, byte[] msgparam, byte msgparamlen)
        {
            LastMSG = msgtxt;
            LastMSGHex = msghex;

            // At most 64 bytes are copied, the size of param. paramlength is stored as given,
            // however, so it can exceed what was actually copied. A null msgparam throws.
            int len = 64;
            if(msgparam.Length < 64)
            {
                len = msgparam.Length;
            }
            for (int c = 0; c < len;c++)
            {
                param[c] = msgparam[c];
            }
            paramlength = msgparamlen;
        }

    }

    /// <summary>
    /// Carries a node's 4-byte address together with its timer, so a timer event handler can
    /// identify which node it belongs to.
    /// </summary>
    public class NTWTimerEventArgs : EventArgs // Timer-Struktur für die Node
    {
        private byte _adr1;
        private byte _adr2;
        private byte _adr3;
        private byte _adr4;
        private System.Windows.Forms.Timer _CurrentTimer;
        public System.Windows.Forms.Timer CurrentTimer { get { return _CurrentTimer; } set { _CurrentTimer = value; } }

        public byte adr1 // Node-Adresse, ID für diesen Timer-Thread
        {
            get { return _adr1; }
            set { _adr1 = value; }
        }
        public byte adr2 // Node-Adresse, ID für diesen Timer-Thread
        {
            get { return _adr2; }
            set { _adr2 = value; }
        }
        public byte adr3 // Node-Adresse, ID für diesen Timer-Thread
        {
            get { return _adr3; }
            set { _adr3 = value; }
        }
        public byte adr4 // Node-Adresse, ID für diesen Timer-Thread
        {
            get { return _adr4; }
            set { _adr4 = value; }
        }
    }

    public class ListOfBiDiBNodes
    {
        /// <summary>
        /// Looks up a node by class, vendor and producer bytes. PID is not compared despite the
        /// method's own comment. When there is no match, byte 0 stays 99 and the other bytes stay
        /// 0, so callers must check for 99 because 0 is a valid address.
        /// </summary>
        public byte[] GetAdr(BiDiBnode NodeToFind) /* Funktion findet die Adresse der Node mit gleicher PID */
        {
            byte[] Adress = new byte[4];
            Adress[0] = 99; /* sperriger Rückgabewert, denn gültig ist 0x00 */
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                if ((Node.ClassID1 == NodeToFind.ClassID1) && (Node.ClassID2 == NodeToFind.ClassID2)
                        && (Node.VendorID == NodeToFind.VendorID) && (Node.ProducerID1 == NodeToFind.ProducerID1)
                        && (Node.ProducerID2 == NodeToFind.ProducerID2) && (Node.ProducerID3 == NodeToFind.ProducerID3)
                        && (Node.ProducerID4 == NodeToFind.ProducerID4))
                {
                    /* Node tatsächlich gefunden */
                    Adress[0] = Node.adr1;
                    Adress[1] = Node.adr2;
                    Adress[2] = Node.adr3;
                    Adress[3] = Node.adr4;
                    return Adress;
                }
            }
            return Adress;
        }

        /// <summary>
        /// This uses the same identity match as GetAdr and returns the first matching node or null.
        /// A null NodeToFind throws.
        /// </summary>
        public BiDiBnode FindUniqueID(BiDiBnode NodeToFind)
        {

            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                if ((Node.ClassID1 == NodeToFind.ClassID1) && (Node.ClassID2 == NodeToFind.ClassID2)
                        && (Node.VendorID == NodeToFind.VendorID) && (Node.ProducerID1 == NodeToFind.ProducerID1)
                        && (Node.ProducerID2 == NodeToFind.ProducerID2) && (Node.ProducerID3 == NodeToFind.ProducerID3)
                        && (Node.ProducerID4 == NodeToFind.ProducerID4))
                {
                    // gefunden falls übereinstimmt
                    return Node;
                }
            }
            // nicht gefunden
            return null;
        }

        public BiDiBnode FindAddress(BiDiBnode NodeToFind)
        {
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                if ((Node.adr1 == NodeToFind.adr1)
                        && (Node.adr2 == NodeToFind.adr2)
                        && (Node.adr3 == NodeToFind.adr3)
                        && (Node.adr4 == NodeToFind.adr4))
                {
                    // gefunden falls übereinstimmt
                    return Node;
                }
            }
            // nicht gefunden
            return null;
        }

        /// <summary>
        /// adr must have at least 4 bytes. Only the first four are compared.
        /// </summary>
        public BiDiBnode FindAdrNode(byte[] adr)
        {
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                if ((Node.adr1 == adr[0])
                        && (Node.adr2 == adr[1])
                        && (Node.adr3 == adr[2])
                        && (Node.adr4 == adr[3]))
                {
                    // gefunden falls übereinstimmt
                    return Node;
                }
            }
            // nicht gefunden
            return null;
        }


        
        public void FindAllNodesWithSamePIDandSW(BiDiBnode masterPID, List<BiDiBnode> NodeList)
        {
            NodeList.Clear();
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                /* glabal liste GlobalList durchgehen und alle Nodes einsammeln */
                if (Node.PID == masterPID.PID &&
                    Node.VendorID == masterPID.VendorID &&
                    Node.ClassID1 == masterPID.ClassID1 &&
                    Node.ClassID2 == masterPID.ClassID2 &&
                    Node.sw1 == masterPID.sw1 &&
                    Node.sw2 == masterPID.sw2 &&
                    Node.sw3 == masterPID.sw3)
                {
                    /* hinzufügen falls übereinstimmt */
                    NodeList.Add(Node);
                }
            }
        }

        public void FindAllNodesWithSamePID(BiDiBnode masterPID, List<BiDiBnode> NodeList)
        {
            NodeList.Clear();
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                if (Node.PID == masterPID.PID &&
                    Node.VendorID == masterPID.VendorID &&
                    Node.ClassID1 == masterPID.ClassID1 &&
                    Node.ClassID2 == masterPID.ClassID2)
                {
                    NodeList.Add(Node);
                }
            }
        }

        // Diese Funktion findet alle Subnodes unter adr, unterstützt Wildcards (255)
        public void FindAdrSubNode(byte[] adr, List<BiDiBnode> NodeList)
        {
            NodeList.Clear();
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {

                if (adr[0] == 255)
                {
                    NodeList.Add(Node);
                }
                else if (Node.adr1 == adr[0])
                {
                    if (adr[1] == 255 && Node.adr2 > 0)
                    {
                        NodeList.Add(Node);
                    }
                    else if (Node.adr2 == adr[1])
                    {
                        if (adr[2] == 255 && Node.adr3 > 0)
                        {
                            NodeList.Add(Node);
                        }
                        else if (Node.adr3 == adr[2])
                        {
                            if (adr[3] == 255 && Node.adr4 > 0)
                            {
                                NodeList.Add(Node);
                            }
                            else if (Node.adr4 == adr[3])
                            {
                                NodeList.Add(Node);
                            }
                        }
                    }
                }
            }
        }

        //Sucht eine wildcart Adresse
        public void FindAdrWildcartNode(byte[] adr, List<BiDiBnode> NodeList)
        {
            NodeList.Clear();
            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {

                if (adr[0] == 255)
                {
                    NodeList.Add(Node);
                }
                else if (Node.adr1 == adr[0])
                {
                    if (adr[1] == 255)
                    {
                        NodeList.Add(Node);
                    }
                    else if (Node.adr2 == adr[1])
                    {
                        if (adr[2] == 255)
                        {
                            NodeList.Add(Node);
                        }
                        else if (Node.adr3 == adr[2])
                        {
                            if (adr[3] == 255)
                            {
                                NodeList.Add(Node);
                            }
                            else if (Node.adr4 == adr[3])
                            {
                                NodeList.Add(Node);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next message number for the node at adr, cycling 1..255 and skipping 0, so
        /// the sequence goes 254 → 255 → 1. If no node matches, it returns 0 without storing
        /// anything.
        /// </summary>
        public byte NextMsgNum(byte[] adr)
        {
            byte retmn = 0;
            byte mn = 0;

            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                mn = 0;

                if ((Node.adr1 == adr[0]) && (Node.adr2 == adr[1]) && (Node.adr3 == adr[2]) && (Node.adr4 == adr[3]))
                {

                    // A byte is never above 255, so this checks for exactly 255. Because of that
                    // check, the increment below never wraps, and the branch that yields 0 is
                    // unreachable.
                    if (Node.MsgNum >= 255)
                    {
                        Node.MsgNum = 1;
                        mn = Node.MsgNum;
                    }
                    else
                    {
                        Node.MsgNum++;
                        if (Node.MsgNum == 0)
                        {
                            mn = 0;
                        }
                        else
                        {
                            mn = Node.MsgNum;
                        }
                    }

                    retmn = mn;
                    return retmn;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same numbering as NextMsgNum(adr). It also appends log lines to LogBox2 when DebugLevel
        /// is 7..29. LogBox2 is a WinForms control, so this overload belongs on the UI thread.
        /// </summary>
        public byte NextMsgNum(byte[] adr, RichTextBox LogBox2)
        {
            byte retmn = 0;
            byte mn = 0;

            // erzeugt eine nächste MsgNummer für eine Node
            // beim Start gibt es noch keine; Bei einer 0-Rückgabe ist die Nummer noch nicht vergeben.
            // Folgende Nummern sind 1-255; 255 hat den Überlauf
            // wenn NextMsgNummer = 0 ist, wird eine 1 ausgegeben und deab auch so in der Node-Liste geführt.

            if (GlobalConfig.DebugLevel > 6 && GlobalConfig.DebugLevel < 30)
            {
                LogBox2.Text += "%%INFO: Create new MsgNumber for '"
                                + Convert.ToString(adr[0]) + "."
                                + Convert.ToString(adr[1]) + "."
                                + Convert.ToString(adr[2]) + "."
                                + Convert.ToString(adr[3]) + "'"
                                +  "\n";
            }

            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {
                mn = 0;

                if ((Node.adr1 == adr[0]) && (Node.adr2 == adr[1]) && (Node.adr3 == adr[2]) && (Node.adr4 == adr[3]))
                {
                    if (GlobalConfig.DebugLevel > 6 && GlobalConfig.DebugLevel < 30)
                    {
                        LogBox2.Text += "%%INFO: Current MsgNum is " + Convert.ToString(Node.MsgNum)
                                + " for '" + Convert.ToString(adr[0]) + "." + Convert.ToString(adr[1]) + "."
                                + Convert.ToString(adr[2]) + "." + Convert.ToString(adr[3]) + "'\n";
                    }

                    if (Node.MsgNum >= 255)
                    {
                        Node.MsgNum = 1;
                        mn = Node.MsgNum;
                    }
                    else
                    {
                        Node.MsgNum++;
                        if (Node.MsgNum == 0)
                        {
                            mn = 0;
                        }
                        else
                        {
                            mn = Node.MsgNum;
                        }
                    }

                    if (GlobalConfig.DebugLevel > 6 && GlobalConfig.DebugLevel < 30)
                    {
                        LogBox2.Text += "%%INFO: " + "New MsgNumber '" + Convert.ToString(mn) + "'for '"
                                            + Convert.ToByte(adr[0]) + "."
                                            + Convert.ToByte(adr[1]) + "."
                                            + Convert.ToByte(adr[2]) + "."
                                            + Convert.ToByte(adr[3]) + "'\n";
                    }

                    retmn = mn;
                    return retmn;
                }
            }

            return 0;

        }

        /// <summary>
        /// Sets MsgNum to 0 for every node at adr, not just the first one, so the next NextMsgNum
        /// call returns 1.
        /// </summary>
        public void ResetMsgNum(byte[] adr)
        {

            foreach (BiDiBMonitor.BiDiBnode Node in GlobalData.NodeList)
            {

                if ((Node.adr1 == adr[0]) && (Node.adr2 == adr[1]) && (Node.adr3 == adr[2]) && (Node.adr4 == adr[3]))
                {

                    Node.MsgNum = 0;
                }
            }
        }

    }
}
