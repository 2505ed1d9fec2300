/*
 * Runs a BiDiB session. The constructor reads the settings and hands ProcessMSG to the message
 * handler. Connect opens the port and sends MSG_SYS_GET_MAGIC. ProcessMSG splits every received
 * packet into single messages for ExecMessage. The interface's MSG_SYS_MAGIC starts ReadNodeTab.
 * Table entries create nodes through TabNode, and NodeTabDone drops nodes the table no longer
 * names and starts ReadNodeData. The answers to ReadNodeData chain through FeaturesDone to
 * NodeReadDone, which puts the node into the tree, the simple list and the booster table. Every
 * outgoing message passes through Send, which numbers it per address, and every line through Log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBMonitor
{
    /// <summary>
    /// Main window of the monitor: reads the settings, opens the interface's serial port, reads
    /// the node table and the data of every node into GlobalData.NodeList, shows the nodes in the
    /// tree and logs the traffic.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Keeps the tree view in step with the nodes that TabNode, NodeReadDone and RemoveNode
        /// add, update and drop.
        /// </summary>
        private BiDiBTreeHandler TreeHandler = new BiDiBTreeHandler();
        private SimpleNodeListHandler SimpleNodes = new SimpleNodeListHandler();
        /// <summary>
        /// Grid of node events such as new, lost and error, shown in DGV_EventLog; its table is the
        /// "EventLog" table of DS_EventLog.
        /// </summary>
        private EventLog Events = new EventLog();
        /// <summary>
        /// Booster table; a line is added in NodeReadDone for nodes of the booster class and
        /// removed in RemoveNode.
        /// </summary>
        private BoosterHandling Booster = new BoosterHandling();
        private DataSet DS_EventLog = new DataSet();

        public MainForm()
        {
            InitializeComponent();
            // True for every German UI culture such as "de-DE" or "de-AT", and picks the German
            // booster column headers further down.
            GlobalConfig.delang = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de");
            // Must come first, because the data directories used below, the port and the interface
            // technology all come from it.
            ReadConfig();
            ReadStoredSettings();
            // Only a size stored by an earlier FormClosing replaces the default start position.
            if (Properties.Settings.Default.frmSize.Width > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = Properties.Settings.Default.frmLoc;
                Size = Properties.Settings.Default.frmSize;
            }
            WindowState = Properties.Settings.Default.frmState;
            // The window starts with no known nodes; they appear only once the interface answers
            // with MSG_SYS_MAGIC.
            GlobalData.NodeList.Clear();
            GlobalData.SimpleNodeList.Clear();
            // Both files are optional: without them ShowNode prints vendor and feature numbers
            // instead of names.
            if (File.Exists(GlobalConfig.BaseDataDir + "DCCManufacturer.xml"))
            {
                GlobalData.DCCManufacturer.Clear();
                GlobalData.DCCManufacturer.ReadXml(GlobalConfig.BaseDataDir + "DCCManufacturer.xml");
            }
            if (File.Exists(GlobalConfig.BaseDataDir + "FeatureCodes.bidib"))
            {
                GlobalData.FeatureXML.Load(GlobalConfig.BaseDataDir + "FeatureCodes.bidib");
            }
            GlobalStatus.BiDiBConnected = false;
            GlobalMsg.BiDiBmh.Init();
            GlobalMsg.BiDiBmh.MainForm = this;
            // The handler calls ProcessMSG whenever received data is waiting in its rings.
            GlobalMsg.BiDiBmh.ProceedMSG = ProcessMSG;
            InitXpressNet();
            LoadAddOns();
            // The name column must be set before InitBiDiBTreeView.
            TreeHandler.nameCol = olvColumnNode;
            TreeHandler.InitBiDiBTreeView(DTLV_BiDiBTree);
            // The table has to exist before InitEventLog receives the DataSet.
            DS_EventLog.Tables.Add("EventLog");
            Events.InitEventLog(DS_EventLog, DGV_EventLog);
            // BoosterTableInit works on the list view and status column set just before it.
            Booster.BoosterOLV = OLV_Booster;
            Booster.StatusColumn = olvColumnBoosterStatus;
            Booster.BoosterTableInit();
            InitRCPlus();
            bool de = GlobalConfig.delang;
            olvColumnBoosterAdr.Text = de ? Properties.Resources.BoosterAddress1 : Resources_en_EN.BoosterAddress;
            olvColumnBoosterName.Text = de ? Properties.Resources.BoosterFreename1 : Resources_en_EN.BoosterFreename;
            olvColumnBoosterStatus.Text = de ? Properties.Resources.BoosterStatus1 : Resources_en_EN.BoosterStatus;
            olvColumnBoosterMaxCur.Text = de ? Properties.Resources.BoosterMaxCur1 : Resources_en_EN.BoosterMaxCur;
            olvColumnBoosterCur.Text = de ? Properties.Resources.BoosterCurrent1 : Resources_en_EN.BoosterCurrent;
            olvColumnBoosterCurBar.Text = de ? Properties.Resources.BoosterCurrentBar1 : Resources_en_EN.BoosterCurrentBar;
            InitCommandStation();
            // Only a serial interface gets its port set up here; a network interface is connected
            // later, in Connect through ConnectNet. InitSerPort's answer text is logged.
            if (GlobalConfig.Interface_Technology == (byte)InterfaceTechnology.BiDiB_Serial)
            {
                Log(GlobalMsg.BiDiBmh.InitSerPort(GlobalComPort.ComPort, GlobalComPort.Baudrate));
            }
        }

        /// <summary>
        /// The settings that ConfigurationForm writes, from UserConfig/GlobalConfig.bidibc.
        /// </summary>
        private void ReadConfig()
        {
            ConfigHandler.ConfigFileHandler cfh = GlobalData.cfh;
            // Gives the program folder exactly one trailing "/", whatever separator it ends with.
            string bd = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/";
            cfh.OpenXML(bd + "UserConfig/", "GlobalConfig.bidibc");
            GlobalComPort.ComPort = cfh.GetConfigStringValue("Comport", "COM1");
            // The baud rate is stored as text and converted here.
            GlobalComPort.Baudrate = Convert.ToInt32(cfh.GetConfigStringValue("Baudrate", "2400"));
            GlobalConfig.Interface_Technology = (byte)cfh.GetConfigIntValue("InterfaceTechnology", 1);
            GlobalConfig.Interface_IPAdress = cfh.GetConfigStringValue("Interface_IPAdress", "127.0.0.1");
            GlobalConfig.NumberOfLokControls = (byte)cfh.GetConfigIntValue("NumberOfLokControls", 1);
            GlobalConfig.NodeTreeDelete = cfh.GetConfigIntValue("NodeTreeDelete", 1);
            GlobalConfig.DirectConnect = cfh.GetConfigIntValue("DirectConnect", 0);
            GlobalConfig.LogWindow = cfh.GetConfigIntValue("LogWindow", 1);
            GlobalConfig.LogFile = cfh.GetConfigIntValue("LogFile", 0);
            GlobalConfig.POMLogFile = cfh.GetConfigIntValue("POMLogFile", 0);
            GlobalConfig.DevMode = (byte)cfh.GetConfigIntValue("DevMode", 0);
            GlobalConfig.TraceLevel = (byte)cfh.GetConfigIntValue("TraceLevel", 0);
            GlobalConfig.SendDCC = (byte)cfh.GetConfigIntValue("SendDCC", 0);
            GlobalConfig.TechnicalView = cfh.GetConfigIntValue("TechnicalView", 0);
            GlobalConfig.TechnicalFeatureView = cfh.GetConfigIntValue("TechnicalFeatureView", 0);
            GlobalConfig.InitSpeedToZero = (byte)cfh.GetConfigIntValue("InitSpeedToZero", 0);
            GlobalConfig.BoosterAndDccOFF = (byte)cfh.GetConfigIntValue("BoosterAndDccOFF", 1);
            // Any positive value switches the watchdog on.
            GlobalConfig.WatchdogActiv = cfh.GetConfigIntValue("WatchdogActive", 1) > 0;
            GlobalConfig.MenuAsBiDiBView = cfh.GetConfigIntValue("MenuAsBiDiBMsgView", 0);
            // "-" stands for the default folder below the program
            string udd = cfh.GetConfigStringValue("UserDataDir", "-");
            // A folder containing "%Userprofile%" is not expanded but replaced by the UserData
            // folder below the program. For any other folder the trailing separators are
            // normalised, so "D:\Bahn\" becomes "D:\Bahn/".
            GlobalConfig.UserDataDir = (udd == "-" || udd.Contains("%Userprofile%")) ? bd + "UserData/" : udd.TrimEnd('/', '\\') + "/";
            GlobalConfig.BaseDataDir = bd + "data/";
            // The vendor CV form looks here for files named BiDiB-CV-VendorID-ProductID.xml, which
            // is why the PID must be final before such a form opens.
            GlobalConfig.BaseAndCVXmlDir = GlobalConfig.BaseDataDir + "BiDiBNode/VendorData/";
            GlobalConfig.BaseAndPlugInDir = bd + "PlugIn/";
            GlobalConfig.BaseAndAddOnDir = bd + "AddOn/";
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // With DirectConnect the session starts as soon as the window loads, without using the
            // menu.
            if (GlobalConfig.DirectConnect > 0)
            {
                Connect();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A minimized window is stored as Normal, so the next start never opens minimized.
            Properties.Settings.Default.frmState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
            // Size and location are stored only in the Normal state; a maximized window keeps the
            // last normal bounds.
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.frmSize = Size;
                Properties.Settings.Default.frmLoc = Location;
            }
            Properties.Settings.Default.Save();
            // The switch-off messages are sent while the port is still open, because Disconnect
            // follows.
            if (GlobalConfig.BoosterAndDccOFF > 0 && GlobalStatus.BiDiBConnected)
            {
                // "Booster and DCC off at the end": as the menu bar's "Booster" and "DCC" switch them off
                SendToBoosters("MSG_BOOST_OFF");
                Send(new byte[4], GlobalMsg.BiDiBmh.GetMessageNum("MSG_CS_SET_STATE"), 0);
            }
            Disconnect();
            StopXpressNet();
            // Once the handles are cleared, the library can no longer call into the closing
            // window.
            GlobalMsg.BiDiBmh.ProceedMSG = null;
            GlobalMsg.BiDiBmh.MainForm = null;
            foreach (StreamWriter sw in new StreamWriter[] { GlobalConfig.LogFileStream, GlobalConfig.POMLogFileStream })
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            // Clearing the streams means a later Log call would open a new file instead of writing
            // to a closed one.
            GlobalConfig.LogFileStream = GlobalConfig.POMLogFileStream = null;
            GlobalConfig.LogFileActiv = GlobalConfig.POMLogFileActiv = 0;
        }

        private void Connect()
        {
            // && binds tighter than ||. The method returns when already connected, or when the
            // interface is not serial and ConnectNet fails, so a network link is attempted before
            // anything else.
            if (GlobalStatus.BiDiBConnected || GlobalConfig.Interface_Technology != (byte)InterfaceTechnology.BiDiB_Serial && !ConnectNet())
            {
                return;
            }
            try
            {
                // With NetSend set, messages go over the network and no serial port is opened.
                // Otherwise the port prepared by InitSerPort in the constructor is opened.
                if (GlobalMsg.BiDiBmh.NetSend == null)
                    GlobalMsg.BiDiBmh.BiDiBSerPort.BiDiBPort.Open();
            }
            catch (Exception ex)
            {
                Log("%%ERROR: " + GlobalComPort.ComPort + ": " + ex.Message + "\n");
                return;
            }
            // The connected flag is set only after the port opened. After a failure, Connect can
            // be chosen again from the menu.
            GlobalStatus.BiDiBConnected = true;
            // Stays set until ExecMessage sees MSG_SYS_MAGIC from address 0.
            GlobalStatus.WaitForFirstMagicStatus = (byte)WaitForMagic._WeWait;
            // MSG_NUM 0 starts the numbering of the interface anew
            Log(GlobalMsg.BiDiBmh.SendMsgNoParam(new byte[4], "MSG_SYS_GET_MAGIC", true, 0, GlobalStatus.simulation));
        }

        private void Disconnect()
        {
            // Closes whichever link is open; this runs from the menu and again on closing.
            if (GlobalMsg.BiDiBmh.BiDiBSerPort.BiDiBPort.IsOpen)
            {
                GlobalMsg.BiDiBmh.BiDiBSerPort.BiDiBPort.Close();
            }
            DisconnectNet();
            GlobalStatus.BiDiBConnected = false;
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Connect();
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Disconnect();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes a line to the log window (LogWindow 1) and to the log file (LogFile 1).
        /// </summary>
        private void Log(string s, bool timestamp = true, bool tofile = true, bool towindow = true)
        {
            // Null or empty text writes nothing, not even a time stamp.
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            if (timestamp)
            {
                // Prefixes a stamp such as "[14:03:07.125] ".
                s = DateTime.Now.ToString("[HH:mm:ss.fff] ") + s;
            }
            // The window is written only when LogWindow is exactly 1; other non-zero values count
            // as off here.
            if (GlobalConfig.LogWindow == 1 && towindow)
            {
                rtbLog.AppendText(s);
            }
            if (GlobalConfig.LogFile == 1 && tofile)
            {
                // The first line written opens the file in the user's documents folder, named
                // after the time of that write. It stays open until FormClosing.
                if (GlobalConfig.LogFileStream == null)
                {
                    GlobalConfig.LogFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/BiDiB-Monitor-" + DateTime.Now.ToString("yyyyMMdd-HH.mm.ss") + ".log";
                    GlobalConfig.LogFileStream = new StreamWriter(GlobalConfig.LogFileName);
                    GlobalConfig.LogFileActiv = 1;
                }
                GlobalConfig.LogFileStream.Write(s);
                // Flushing after every line keeps the file complete even when the program ends
                // without FormClosing.
                GlobalConfig.LogFileStream.Flush();
            }
        }

        // Handlers of the events that the monitor's classes raise; they may come from other threads.
        private void TxtMessageHandler(object sender, TxtEventArgs e)
        {
            // Events may come from other threads. BeginInvoke queues the same handler on the
            // window's thread and returns at once, so the raiser never waits for the UI.
            if (InvokeRequired)
            {
                BeginInvoke((EventHandler<TxtEventArgs>)TxtMessageHandler, sender, e);
                return;
            }
            // One flag controls the file; the window is always written.
            Log(e._newmessage, e._TimeStamp, e._LogToFileAndTextbox);
        }

        private void NewMessageHandler(object sender, MsgEventArgs e)
        {
            if (InvokeRequired)
            {
                // the raiser may change its array as soon as this returns: keep the bytes it has now
                if (e._newmessageparam != null) e._newmessageparam = (byte[])e._newmessageparam.Clone();
                BeginInvoke((EventHandler<MsgEventArgs>)NewMessageHandler, sender, e);
                return;
            }
            // A message number of 0 means the raiser gave the message by name only.
            byte type = e._MsgNum != 0 ? e._MsgNum : GlobalMsg.BiDiBmh.GetMessageNum(e._newmessagestring);
            // A missing parameter array is sent as a message without parameters.
            Send(e._adr, type, e._newmessageparam ?? new byte[0]);
        }

        private void NewMessageListHandler(object sender, MsgListEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((EventHandler<MsgListEventArgs>)NewMessageListHandler, sender, e);
                return;
            }
            foreach (MessageParam mp in e.MessageList)
            {
                // Param may be longer than ParamCount; only the first ParamCount bytes are sent.
                byte[] p = new byte[mp.ParamCount];
                Array.Copy(mp.Param, p, mp.ParamCount);
                Send(mp.adr, mp.MsgENUM, p);
            }
        }

        /// <summary>
        /// Sends with the node's next message number (ListOfBiDiBNodes.NextMsgNum) and logs it.
        /// </summary>
        private void Send(byte[] adr, byte type, params byte[] p)
        {
            // Each address gets its own running MSG_NUM from NextMsgNum. The library's returned
            // text is logged.
            Log(GlobalMsg.BiDiBmh.SendMsgMultiParam(adr, type, p.Length, p, true, GlobalData.BiDiBNodeFunc.NextMsgNum(adr), GlobalStatus.simulation));
        }

        private void Send(BiDiBnode bn, string name, params byte[] p)
        {
            Send(Adr(bn), GlobalMsg.BiDiBmh.GetMessageNum(name), p);
        }

        private static byte[] Adr(BiDiBnode bn)
        {
            // Address bytes in protocol order, adr1 first; unused levels are 0.
            return new byte[] { bn.adr1, bn.adr2, bn.adr3, bn.adr4 };
        }

        private static string AdrString(byte[] adr)
        {
            return adr[0] + "." + adr[1] + "." + adr[2] + "." + adr[3];
        }

        /// <summary>
        /// Called by the library for received data: logs it and hands each message of the rings
        /// to ExecMessage, as 004 FormMain.ProcessMSG parses them.
        /// </summary>
        public void ProcessMSG()
        {
            // Two rings of 512 slots each: InputFiFo holds the raw reads and MsgFiFo holds the
            // received packets. The library fills them at the heads and this method empties them
            // from the tails; equal head and tail means a ring is empty.
            BiDiBMsgHandler bmh = GlobalMsg.BiDiBmh;
            while (bmh.InputHead != bmh.InputTail)
            {
                // the log file carries the bytes as read, which the log replay's default format reads;
                // the window shows them only with DebugLevel > 0
                Log("Input  : |" + bmh.HexByteToBox(bmh.InputFiFo[bmh.InputTail], bmh.InputFiFo[bmh.InputTail].Length) + "|\n", true, true, GlobalConfig.DebugLevel > 0);
                // The tail wraps from 511 to 0.
                if (++bmh.InputTail > 511) bmh.InputTail = 0;
            }
            while (bmh.MsgTail != bmh.MsgHead)
            {
                byte[] m = bmh.MsgFiFo[bmh.MsgTail];
                // m[0] counts itself and the CRC
                int pos = 1, end = m[0] - 2;
                while (pos < end)
                {
                    int start = pos;
                    // The length byte counts the bytes that follow it in this message.
                    byte len = m[pos++];
                    byte[] adr = new byte[4];
                    for (int i = 0; i < 4 && m[pos] != 0; i++)
                    {
                        adr[i] = m[pos++];
                    }
                    pos += 2;   // the 0 that ends the address, MSG_NUM
                    byte type = m[pos++];
                    Log("IN --- : " + bmh.GetMsgString(type) + " " + bmh.HexByteToBoxSub(m, start, start + len) + "\n");
                    // The parameters run from pos up to start + len; end is exclusive.
                    ExecMessage(adr, type, m, pos, start + len + 1);
                    // The next message always starts len + 1 bytes after this one, however the
                    // address was read.
                    pos = start + len + 1;
                }
                if (++bmh.MsgTail > 511) bmh.MsgTail = 0;
            }
            // Cleared only once both rings are empty.
            bmh.ProceedMSGRunning = false;
            // Scrolls the log to its newest line.
            rtbLog.SelectionStart = rtbLog.TextLength;
            rtbLog.ScrollToCaret();
        }

        /// <summary>
        /// One received message by its name; its parameters are m[pos] up to m[end - 1].
        /// </summary>
        private void ExecMessage(byte[] adr, byte type, byte[] m, int pos, int end)
        {
            string name = GlobalMsg.BiDiBmh.GetMsgString(type);
            BiDiBnode bn = GlobalData.BiDiBNodeFunc.FindAdrNode(adr);
            if (name == "MSG_SYS_MAGIC" && adr[0] == 0)
            {
                // the interface started (again): everything behind it is read anew
                GlobalStatus.WaitForFirstMagicStatus = (byte)WaitForMagic._NoWait;
                if (GlobalConfig.NodeTreeDelete > 0)
                {
                    // Iterates over a copy, because RemoveNode removes from NodeList while the
                    // loop runs.
                    foreach (BiDiBnode n in GlobalData.NodeList.ToArray())
                    {
                        RemoveNode(n);
                    }
                    // The old interface object was removed with the rest, so a new one is created
                    // below.
                    bn = null;
                }
                if (bn == null)
                {
                    bn = NewNode(adr);
                }
                // Restarts the interface's message numbering, as after Connect's GET_MAGIC with
                // number 0.
                bn.MsgNum = 0;
                ReadNodeTab(bn);
                return;
            }
            if (bn == null)
            {
                // a node that the monitor does not know of: the node table of its interface is out of date
                Log("%%ERROR: " + name + " from unknown node " + AdrString(adr) + "\n");
                Events.AddEvent(DateTime.Now, 2, "Unknown node", name + " from " + AdrString(adr));
                for (int i = 3; i >= 0 && bn == null; i--)
                {
                    adr[i] = 0;
                    bn = GlobalData.BiDiBNodeFunc.FindAdrNode(adr);
                }
                if (bn != null && !bn.TabReadOngoing)
                {
                    ReadNodeTab(bn);
                }
                return;
            }
            // Every message from a known node passes these four handlers before the switch below.
            StepControlMessage(bn, type, m, pos, end);
            PortMessage(bn, name, type, m, pos, end);
            ForwardToPlugIn(bn, type, m, pos);
            ForwardToDecoderCV(type, name, m, pos);
            switch (name)
            {
                case "MSG_NODETAB_COUNT":
                    // A count is used only for a read started by ReadNodeTab. A count of 0 means
                    // the table is still being built, so GETALL is sent again.
                    if (bn.TabReadOngoing)
                    {
                        bn.ncount = m[pos];
                        bn.ncurrent = 0;
                        if (bn.ncount == 0)
                            ReadNodeTab(bn);    // the table is not ready yet
                        else
                            Send(bn, "MSG_NODETAB_GETNEXT");
                    }
                    break;
                case "MSG_NODETAB":
                    // entries before MSG_NODETAB_COUNT belong to an earlier read
                    if (!bn.TabReadOngoing || bn.ncount == 0)
                        break;
                    // The read restarts when a node change was announced during it, or when an
                    // entry after the first has another table version than the ones before.
                    if (GlobalStatus.NodeTabReRead || (bn.ncurrent > 0 && m[pos] != bn.TabVersion))
                    {
                        ReadNodeTab(bn);        // the table changed while it was read
                        break;
                    }
                    // The entry's bytes are: table version, local address, 7-byte unique id. Local
                    // address 0 is the interface's own entry. The version given to each named node
                    // lets NodeTabDone spot children that this table no longer lists.
                    bn.TabVersion = GlobalStatus.TabVersion = m[pos];
                    TabNode(bn, m[pos + 1], m, pos + 2).TabVersion = m[pos];
                    // Entries are requested one at a time until ncount have arrived.
                    if (++bn.ncurrent < bn.ncount)
                        Send(bn, "MSG_NODETAB_GETNEXT");
                    else
                        NodeTabDone(bn);
                    break;
                case "MSG_NODE_NEW":
                case "MSG_NODE_LOST":
                    // Every change is acknowledged with its table version.
                    Send(bn, "MSG_NODE_CHANGED_ACK", m[pos]);
                    if (bn.TabReadOngoing)
                    {
                        // During a table read the change is not applied: NodeTabDone sees the flag
                        // and reads the whole table again.
                        GlobalStatus.NodeTabReRead = true;
                        break;
                    }
                    bn.TabVersion = GlobalStatus.TabVersion = m[pos];
                    if (name == "MSG_NODE_NEW")
                    {
                        BiDiBnode nn = TabNode(bn, m[pos + 1], m, pos + 2);
                        nn.TabVersion = m[pos];
                        ReadNodeData(nn);
                    }
                    else
                    {
                        // Local address 0 maps back to the interface itself, and the ln != bn
                        // guard keeps the interface from being removed.
                        BiDiBnode ln = GlobalData.BiDiBNodeFunc.FindAdrNode(SubAdr(bn, m[pos + 1]));
                        if (ln != null && ln != bn)
                            RemoveNode(ln);
                    }
                    break;
                case "MSG_SYS_P_VERSION":
                    // The bytes arrive in reverse of field order, so ShowNode prints them as
                    // pw1.pw2 and sw1.sw2.sw3.
                    bn.pw2 = m[pos];
                    bn.pw1 = m[pos + 1];
                    break;
                case "MSG_SYS_SW_VERSION":
                    bn.sw3 = m[pos];
                    bn.sw2 = m[pos + 1];
                    bn.sw1 = m[pos + 2];
                    break;
                case "MSG_SYS_UNIQUE_ID":
                    SetUID(bn, m, pos);
                    break;
                case "MSG_SYS_PONG":
                    // Pongs reach the ping form only while its test runs; otherwise they are
                    // ignored.
                    if (bn.PingTestMode && bn.PingTestForm != null)
                        bn.PingTestForm.Pong(m[pos]);
                    break;
                case "MSG_SYS_ERROR":
                    bn.LastError = m[pos];
                    // The error code is shown in hex, for example "Error 0x0A".
                    Events.AddEvent(DateTime.Now, 2, "Error " + string.Format("0x{0:X2}", m[pos]), NodeText(bn));
                    TreeHandler.UpdateOrAddNode(bn, true);
                    break;
                case "MSG_SYS_IDENTIFY_STATE":
                    bn.ident = m[pos];
                    TreeHandler.UpdateOrAddNode(bn, true);
                    break;
                case "MSG_STALL":
                    bn.StallStatus = m[pos] != 0;
                    break;
                case "MSG_FEATURE_COUNT":
                    // A new count starts the feature list from scratch; with 0 features the read
                    // finishes at once.
                    bn.fcount = m[pos];
                    bn.fcurrent = 0;
                    bn.Fet.Clear();
                    bn.ReadFeatureDone = false;
                    if (bn.fcount > 0)
                        Send(bn, "MSG_FEATURE_GETNEXT");
                    else
                        FeaturesDone(bn);
                    break;
                case "MSG_FEATURE":
                    // An existing feature is updated in place, so later single answers replace its
                    // value without adding a duplicate.
                    NodeFeature nf = bn.Fet.Find(f => f.FetID == m[pos]);
                    if (nf == null)
                    {
                        nf = new NodeFeature();
                        nf.FetID = m[pos];
                        bn.Fet.Add(nf);
                    }
                    nf.value = m[pos + 1];
                    // Counting and GETNEXT requests happen only during the first full read.
                    if (!bn.ReadFeatureDone)
                    {
                        if (++bn.fcurrent < bn.fcount)
                            Send(bn, "MSG_FEATURE_GETNEXT");
                        else
                            FeaturesDone(bn);
                    }
                    break;
                case "MSG_FEATURE_NA":
                    // NA ends the read early, with the features gathered so far.
                    if (!bn.ReadFeatureDone && bn.fcount > 0)
                        FeaturesDone(bn);
                    break;
                case "MSG_STRING":
                    // Only namespace 0 is used; parameters are namespace, string id, length, then
                    // the characters.
                    if (m[pos] == 0)
                    {
                        // ISO-8859-1 maps each byte to exactly one character.
                        string s = Encoding.GetEncoding("ISO-8859-1").GetString(m, pos + 3, m[pos + 2]);
                        if (m[pos + 1] == 0)
                        {
                            bn.PName = s;
                        }
                        else if (m[pos + 1] == 1)
                        {
                            // An empty user name shows as "-". String id 1 is the last thing
                            // FeaturesDone asks for, so its answer finishes the node's read.
                            bn.FreeName = s.Length > 0 ? s : "-";
                            NodeReadDone(bn);
                        }
                    }
                    break;
                case "MSG_BOOST_STAT":
                    bn.BoosterState.State = m[pos];
                    Booster.SetBoosterStatus(bn);
                    BoosterState(bn);
                    break;
                case "MSG_BOOST_DIAGNOSTIC":
                    // pairs of kind (0 current, 1 voltage, 2 temperature) and value
                    for (int i = pos; i + 1 < end; i += 2)
                    {
                        if (m[i] == 0) { bn.BoosterState.CurrentValue = Current(m[i + 1]); Booster.SetBoosterCurValue(bn); }
                        if (m[i] == 1) { bn.BoosterState.VoltageValue = m[i + 1]; Booster.SetBoosterVolValue(bn); }
                        if (m[i] == 2) { bn.BoosterState.TempValue = m[i + 1]; Booster.SetBoosterTempValue(bn); }
                    }
                    break;
                case "MSG_CS_STATE": TrackState(m[pos]); break;
                case "MSG_BM_CV": PomCV(m, pos); break;
                case "MSG_BM_XPOM": PomXPOM(m, pos, end); break;
                case "MSG_BM_SPEED": LocoSpeed(bn, m, pos); break;
                case "MSG_VENDOR_ACK":
                    if (bn.CVVendorFormIsOpen)
                        bn.CVVendorForm.VendorAck(m[pos]);
                    break;
                case "MSG_VENDOR":
                    if (bn.CVVendorFormIsOpen)
                        bn.CVVendorForm.VendorAnswer(m, pos);
                    break;
                case "MSG_BM_RCPLUS":
                    RCPlus.HandleMSG_BM_RCPLUS(m[pos], m[pos + 1], m, pos + 2);
                    break;
                case "MSG_CS_RCPLUS_ACK":
                    RCPlusAck(m, pos);
                    break;
                case "MSG_FW_UPDATE_STAT":
                    FwUpdateStat(bn, m[pos], m[pos + 1]);
                    break;
            }
            // After any message from the selected node, its info panel is redrawn with the new
            // values.
            if (bn == GlobalData.SelectedNode)
            {
                ShowNode(bn);
            }
        }

        /// <summary>
        /// Current in mA from the coded byte of the protocol (exact to 15 mA, then coarser steps).
        /// </summary>
        private static int Current(byte c)
        {
            // Examples: 15 gives 15 mA; 16 gives 16; 63 gives 204; 64 gives 208; 127 gives 1216;
            // 128 gives 1280; 191 gives 5312; 192 gives 5376; 250 gives 20224.
            if (c < 16) return c;
            if (c < 64) return (c - 12) * 4;
            if (c < 128) return (c - 51) * 16;
            if (c < 192) return (c - 108) * 64;
            // Codes 251 to 255 give 0.
            return c < 251 ? (c - 171) * 256 : 0;
        }

        private void ReadNodeTab(BiDiBnode iface)
        {
            // Starts a fresh read. An earlier re-read request is settled by this read, and ncount
            // = 0 makes entries arriving before the new MSG_NODETAB_COUNT be ignored.
            iface.TabReadOngoing = GlobalStatus.TabReadOngoing = true;
            GlobalStatus.NodeTabReRead = false;
            iface.ncount = 0;
            Send(iface, "MSG_NODETAB_GETALL");
        }

        /// <summary>
        /// All entries are read: nodes of the interface that the table no longer names (another
        /// table version) go, new ones are read.
        /// </summary>
        private void NodeTabDone(BiDiBnode iface)
        {
            // Cleared before the re-read check; ReadNodeTab sets it again if the table has to be
            // read once more.
            iface.TabReadOngoing = GlobalStatus.TabReadOngoing = false;
            if (GlobalStatus.NodeTabReRead)
            {
                ReadNodeTab(iface);
                return;
            }
            // A copy again, because RemoveNode changes NodeList during the loop.
            foreach (BiDiBnode n in GlobalData.NodeList.ToArray())
            {
                // Only direct children are compared; deeper nodes belong to the tables of their
                // own interfaces.
                if (IsChild(iface, n) && n.TabVersion != iface.TabVersion)
                {
                    RemoveNode(n);
                }
                else if ((n == iface || IsChild(iface, n)) && !n.ReadNodeListDone && n.HexUID != null)
                {
                    ReadNodeData(n);
                }
            }
            // Only the top interface, whose address starts with 0, gets MSG_SYS_ENABLE, and only
            // after its table is complete.
            if (iface.adr1 == 0)
            {
                Send(iface, "MSG_SYS_ENABLE");
            }
        }

        /// <summary>
        /// Whether n hangs directly below the interface: same address up to its depth, one level more.
        /// </summary>
        private static bool IsChild(BiDiBnode iface, BiDiBnode n)
        {
            byte[] a = Adr(iface), b = Adr(n);
            // The interface's depth is the position of its first 0 byte. An address with no 0
            // cannot have children.
            int d = Array.IndexOf(a, (byte)0);
            if (d < 0 || b[d] == 0 || (d < 3 && b[d + 1] != 0))
            {
                return false;
            }
            for (int i = 0; i < d; i++)
            {
                if (a[i] != b[i]) return false;
            }
            return true;
        }

        private static byte[] SubAdr(BiDiBnode iface, byte local)
        {
            byte[] adr = Adr(iface);
            int depth = Array.IndexOf(adr, (byte)0);
            if (local != 0 && depth >= 0)
            {
                adr[depth] = local;
            }
            return adr;
        }

        /// <summary>
        /// The node that a node table entry (local address, unique id from m[p]) names.
        /// </summary>
        private BiDiBnode TabNode(BiDiBnode iface, byte local, byte[] m, int p)
        {
            byte[] adr = SubAdr(iface, local);
            BiDiBnode bn = GlobalData.BiDiBNodeFunc.FindAdrNode(adr);
            // The same address with a different unique id means the old node was replaced; it is
            // removed and a new node is created.
            if (bn != null && bn.HexUID != null && bn.HexUID != HexUID(m, p))
            {
                RemoveNode(bn);     // another node took this address
                bn = null;
            }
            if (bn == null)
            {
                bn = NewNode(adr);
            }
            // Only a node without a unique id yet gets one, together with its tree entry and a
            // "New node" event, so reading the table again adds no duplicate events.
            if (bn.HexUID == null)
            {
                SetUID(bn, m, p);
                TreeHandler.UpdateOrAddNode(bn, true);
                Events.AddEvent(DateTime.Now, 0, "New node", NodeText(bn));
            }
            return bn;
        }

        private BiDiBnode NewNode(byte[] adr)
        {
            BiDiBnode bn = new BiDiBnode();
            bn.adr1 = adr[0];
            bn.adr2 = adr[1];
            bn.adr3 = adr[2];
            bn.adr4 = adr[3];
            // The user name shows "-" until MSG_STRING delivers one.
            bn.FreeName = "-";
            // The accessory handler's messages and texts go through the same Send and Log as
            // everything else.
            bn._AccessoryHandler.NewMessage += NewMessageHandler;
            bn._AccessoryHandler.NewMessageList += NewMessageListHandler;
            bn._AccessoryHandler.TxtMessage += TxtMessageHandler;
            GlobalData.NodeList.Add(bn);
            return bn;
        }

        private static string HexUID(byte[] m, int p)
        {
            // The 7 id bytes become 14 upper-case hex digits without separators, the key compared
            // in TabNode.
            return BitConverter.ToString(m, p, 7).Replace("-", "");
        }

        private static void SetUID(BiDiBnode bn, byte[] m, int p)
        {
            // The unique id is 2 class bytes, 1 vendor byte and 4 product bytes.
            bn.ClassID1 = m[p];
            bn.ClassID2 = m[p + 1];
            bn.VendorID = m[p + 2];
            bn.ProducerID1 = m[p + 3];
            bn.ProducerID2 = m[p + 4];
            bn.ProducerID3 = m[p + 5];
            bn.ProducerID4 = m[p + 6];
            bn.HexUID = HexUID(m, p);
            // 16 relevant bits apply until FeaturesDone reads feature 253.
            if (bn.NumOfVendorPIDBit == 0)
            {
                bn.NumOfVendorPIDBit = 16;
            }
            SetPID(bn);
        }

        /// <summary>
        /// The product id is the low NumOfVendorPIDBit bits of the four product bytes (low byte first).
        /// </summary>
        private static void SetPID(BiDiBnode bn)
        {
            // Example: product bytes 34 12 78 56 give id 0x56781234. With 16 bits the PID is
            // 0x1234, and vendor 13 gives VPID "V 0D P 1234".
            uint id = (uint)(bn.ProducerID1 | bn.ProducerID2 << 8 | bn.ProducerID3 << 16 | bn.ProducerID4 << 24);
            // C# takes a uint shift count modulo 32, so 1u << 32 would be 1 and the mask 0. From
            // 32 bits on, the whole id is kept instead.
            bn.PID = bn.NumOfVendorPIDBit >= 32 ? id : id & ((1u << bn.NumOfVendorPIDBit) - 1);
            bn.VPID = string.Format("V {0:X2} P {1:X}", bn.VendorID, bn.PID);
        }

        /// <summary>
        /// Versions and features, then (in FeaturesDone) the strings.
        /// </summary>
        private void ReadNodeData(BiDiBnode bn)
        {
            // Stays false until NodeReadDone, which lets NodeTabDone read the node again later.
            bn.ReadNodeListDone = false;
            Send(bn, "MSG_SYS_GET_P_VERSION");
            Send(bn, "MSG_SYS_GET_SW_VERSION");
            // The three requests go out back to back. Their answers come through ProcessMSG, and
            // the feature answers lead on to FeaturesDone.
            Send(bn, "MSG_FEATURE_GETALL");
        }

        private void FeaturesDone(BiDiBnode bn)
        {
            bn.ReadFeatureDone = true;
            NodeFeature nf = bn.Fet.Find(f => f.FetID == 253);     // FEATURE_RELEVANT_PID_BITS
            if (nf != null)
            {
                // The PID is recomputed with the node's own bit count, so its product id and CV
                // file name follow it.
                bn.NumOfVendorPIDBit = nf.value;
                SetPID(bn);
            }
            nf = bn.Fet.Find(f => f.FetID == 22);                    // FEATURE_BST_AMPERE
            if (nf != null)
            {
                // The maximum current uses the same coding as the diagnostic current.
                bn.BoosterState.MaxCurrent = Current(nf.value);
            }
            nf = bn.Fet.Find(f => f.FetID == 252);                   // FEATURE_STRING_SIZE
            if (nf != null && nf.value > 0)
            {
                // Parameters are namespace 0 and string id 0 (product) or 1 (user); the answer to
                // id 1 ends the read.
                Send(bn, "MSG_STRING_GET", 0, 0);
                Send(bn, "MSG_STRING_GET", 0, 1);
            }
            else
            {
                // A node without strings is complete as soon as its features are.
                NodeReadDone(bn);
            }
        }

        private void NodeReadDone(BiDiBnode bn)
        {
            bn.ReadNodeListDone = true;
            TreeHandler.UpdateOrAddNode(bn, true);
            // Removing before adding keeps a node that is read again from appearing twice.
            SimpleNodes.RemoveNodeToSimpleList(GlobalData.SimpleNodeList, bn);
            SimpleNodes.AddNodeToSimpleList(GlobalData.SimpleNodeList, bn);
            FindPlugIn(bn);
            // Only nodes with the booster class bit get a booster line and a status query.
            if ((bn.ClassID1 & (byte)ClassID1.ClassID_Booster) != 0)
            {
                Booster.NewLine(bn);
                Send(bn, "MSG_BOOST_QUERY");
            }
            QueryTrackState(bn);
            StartPortRead(bn);
            RCPlusStart(bn);
        }

        private void RemoveNode(BiDiBnode bn)
        {
            // Every list that NodeReadDone and the port handling fill gives up this node.
            TreeHandler.RemoveNode(bn);
            SimpleNodes.RemoveNodeToSimpleList(GlobalData.SimpleNodeList, bn);
            Booster.DelOneLine(bn);
            PortNodeLost(bn);
            GlobalData.NodeList.Remove(bn);
            PlugInNodeLost(bn);
            // Only nodes that had been announced with a unique id log "Node lost".
            if (bn.HexUID != null)
            {
                Events.AddEvent(DateTime.Now, 1, "Node lost", NodeText(bn));
            }
            if (bn.PingTestForm != null)
            {
                bn.PingTestForm.Close();
            }
        }

        private static string NodeText(BiDiBnode bn)
        {
            return AdrString(Adr(bn)) + " " + bn.HexUID + " " + bn.PName;
        }

        private void ShowNode(BiDiBnode bn)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Address: " + AdrString(Adr(bn)));
            sb.AppendLine("Unique ID: " + bn.HexUID + string.Format(" (class {0:X2} {1:X2})", bn.ClassID1, bn.ClassID2));
            DataTable dt = GlobalData.DCCManufacturer.Tables["Manufacturer"];
            // The vendor name comes from the manufacturer table when DCCManufacturer.xml was
            // loaded and has a matching Id row; otherwise only the number is shown.
            DataRow[] v = dt != null ? dt.Select("Id = '" + bn.VendorID + "'") : new DataRow[0];
            sb.AppendLine("Vendor: " + bn.VendorID + (v.Length > 0 ? " (" + v[0]["Name"] + ")" : "") + ", product: " + bn.VPID);
            sb.AppendLine("Product name: " + bn.PName);
            sb.AppendLine("User name: " + bn.FreeName);
            sb.AppendLine("Software: " + bn.sw1 + "." + bn.sw2 + "." + bn.sw3 + ", protocol: " + bn.pw1 + "." + bn.pw2);
            sb.AppendLine("Features:");
            foreach (NodeFeature f in bn.Fet)
            {
                // TechnicalFeatureView shows the number, else the name of data/FeatureCodes.bidib
                System.Xml.XmlNode fn = GlobalConfig.TechnicalFeatureView > 0 ? null : GlobalData.FeatureXML.SelectSingleNode("/FeatureCodes/FeatureCode[@Id='" + f.FetID + "']/@Name");
                sb.AppendLine("  " + (fn != null ? fn.Value : f.FetID.ToString()) + " = " + f.value);
            }
            rtbNodeInfo.Text = sb.ToString() + PortText(bn);
        }

        private BiDiBnode TreeNodeToNode(object model)
        {
            BiDiBTreeNode tn = model as BiDiBTreeNode;
            // Tree rows carry only an address, so the node is looked up in NodeList; any other
            // model gives null.
            return tn == null ? null : GlobalData.BiDiBNodeFunc.FindAdrNode(new byte[] { tn.adr1, tn.adr2, tn.adr3, tn.adr4 });
        }

        private void DTLV_BiDiBTree_CellClick(object sender, CellClickEventArgs e)
        {
            BiDiBnode bn = TreeNodeToNode(e.Model);
            if (bn != null)
            {
                GlobalData.SelectedNode = bn;
                ShowNode(bn);
            }
        }

        private void DTLV_BiDiBTree_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            BiDiBnode bn = TreeNodeToNode(e.Model);
            if (bn != null)
            {
                // The right-clicked node becomes the selection, so the context menu items act on
                // it.
                GlobalData.SelectedNode = bn;
                ShowNode(bn);
                // The context menu appears only over a node row.
                e.MenuStrip = contextMenuTree;
            }
        }

        private void pingTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            // One ping form per node, created on first use and reused. RemoveNode closes it when
            // the node goes.
            if (bn.PingTestForm == null)
            {
                bn.PingTestForm = new FormPingTest(bn);
                bn.PingTestForm.NewMessage += NewMessageHandler;
            }
            bn.PingTestForm.Show();
            bn.PingTestForm.BringToFront();
        }
    }
}
