/*
 * Runs as a host-loaded add-on that shows one node's light ports, switch ports, servo ports and
 * macros in tabs, and turns user actions into node messages. The host first calls SetVars with the
 * message handler, node address, feature list and port list, then StartAddOn. InitAll removes
 * every tab and adds one back for each table whose setup succeeds, in the order light, switch,
 * servo, macro. Outgoing messages leave through OnNewMessage, which raises NewMsgEvent; incoming
 * ones arrive through ForwardMessageToPlugIn, which updates light port rows itself and hands macro
 * messages to bm, while PushMacroMessage feeds bm.GotMacroMessage. Light port rows live in the
 * shared GlobalData.LO_ListData list, which is bound to OLV_LightOutput, and _SelModel marks the
 * row that the editor panel acts on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBAccessoryMacroPlugIn
{
    public partial class FormAccMac : Form, IBiDiBAddOn
    {
        /// <summary>
        /// Suffix appended to _HexUID to form the light port config file name. TSB_Save_Click and
        /// LoadConfigXML both build the name this way, so changing it makes earlier saved files
        /// unreachable.
        /// </summary>
        private string AccessoryMacroFile = "_AMPI.xml";
        /// <summary>
        /// Set by SetVars and passed on to so, Servo_Ports and bm in their init methods. It also
        /// supplies readable message names for the log in ForwardMessageToPlugIn.
        /// </summary>
        public BiDiBMsgHandler _BiDiBmh;
        
        /// <summary>
        /// Searched with Find in SetVars and SetupLightOutputTable, so it must be assigned before
        /// StartAddOn runs; a null list makes those calls throw.
        /// </summary>
        public List<NodeFeature> _NodeFeatureList; // new list for the read features of the node
        public List<BiDiBSimpleNode> _BiDiBSimpleNodeList; // gets all node from the welcome message

        public string _UserDataDir;
        /// <summary>
        /// Destination address put into every outgoing message and log event raised by this form,
        /// and handed to the switch, servo and macro helpers.
        /// </summary>
        public byte[] _NodeAdr;
        public byte[] _UID;
        public string _HexUID;
        /// <summary>
        /// Set true by StartAddOn and back to false when the form is exited or closed; exposed to
        /// the host through Running.
        /// </summary>
        private bool _Running = false;
        /// <summary>
        /// Public field that starts false; the read-only property SetDCCStatusAvailable reports it.
        /// </summary>
        public bool _SetDCCStatusAvailable = false;
        /// <summary>
        /// Public field that starts false; the read-only property SetBoosterStatusAvailable reports
        /// it.
        /// </summary>
        public bool _SetBoosterStatusAvailable = false;

        public PortTypeHandler _PortTypeH;
        /// <summary>
        /// Port descriptions supplied by the host in SetVars and shared with bm. The CONFIGX
        /// handling and SendLightPortConfigToNode search it by Enum, Number and FlatIndex.
        /// </summary>
        public List<PortListItem> PortList;
        /// <summary>
        /// Copied from SetVars. When true, light port config goes through the CONFIGX message
        /// formats even if the node does not use the flat port model.
        /// </summary>
        private bool versionsix = false;

        /// <summary>
        /// Fixed in the constructor from the UI culture and returned by MenuName.
        /// </summary>
        private string MenuNameAnswer;
        
        /// <summary>
        /// Chosen once in the constructor from the UI culture. It selects the German or English
        /// column headers, message boxes and status names; the header text chosen here must match
        /// what the cell edit handlers compare against.
        /// </summary>
        public bool delang = false;
        /// <summary>
        /// Number of light ports read from feature 0x35. It sizes the rows created in
        /// SetupLightOutputTable and bounds the config request loop in SendMsgWorker_DoWork; it
        /// stays 0 when the node reports no light ports, so that loop sends nothing.
        /// </summary>
        private byte LPortNumber = 0;
        /// <summary>
        /// Status names indexed by LO_Status. The ten entries are parallel to _LPortStatusEN, and
        /// the index positions match the action bytes the light port buttons send, for example 0
        /// for off and 1 for on.
        /// </summary>
        private string[] _LPortStatusDE = { "ausschalten", "einschalten", "aufdimmen", "herunterdimmen", "Neonflacken", "blinken A", "blinken B", "blitzen A", "blitzen B", "doppelt blitzen" };
        /// <summary>
        /// English counterpart of _LPortStatusDE; both arrays must keep the same length and order
        /// because the same status byte indexes either one.
        /// </summary>
        private string[] _LPortStatusEN = { "turn OFF", "tun ON", "dim to brightness OFF", "dim to brightness ON", "Neon flickering", "blink A", "blink B", "flash A", "flash B", "double flash" };


        /// <summary>
        /// Used to push a changed light port name into the matching entries of OLV_MacroSteps, so
        /// macro steps show the new name.
        /// </summary>
        Tools MacroTools = new Tools();
        /// <summary>
        /// Background worker that sends a config request for every light port off the UI thread;
        /// GetLPortStatus starts it.
        /// </summary>
        BackgroundWorker SendMsgWorker = new BackgroundWorker();

        /// <summary>
        /// Macro engine. InitMacro hands it the macro controls and buttons, and InitBGW is called
        /// on it in the constructor. Its PortModelFlat flag, set in SetVars, also steers the light
        /// port message formats here.
        /// </summary>
        BiDiBMacro bm = new BiDiBMacro();
        /// <summary>
        /// Switch port table handler; InitSwitchOutput gives it its list view, the macro step list
        /// and the message handler.
        /// </summary>
        SwitchOutput so = new SwitchOutput();
        /// <summary>
        /// Servo port table handler; InitServoOutput wires it the same way as the switch handler.
        /// </summary>
        ServoPorts Servo_Ports = new ServoPorts();


        /// <summary>
        /// Reset in InitAll before InitMacro and set true only after SetupMacroTable returns 0.
        /// </summary>
        private bool Macro_ListView_Active = false;
        private bool SwitchOutput_ListView_Active = false;
        private bool ServoPorts_ListView_Active = false;
        bool LO_ListView_Active = false;

        /// <summary>
        /// Light port row last clicked or edited in OLV_LightOutput. It stays null until the first
        /// click, and while it is null the single-port buttons, the value text boxes and the save
        /// button do nothing.
        /// </summary>
        private ListNode _SelModel = null;

        #region Localisation of DLL

        /// <summary>
        /// Read-only view of _SetBoosterStatusAvailable for the host.
        /// </summary>
        public bool SetBoosterStatusAvailable
        {
            get
            {
                return (_SetBoosterStatusAvailable);
            }
        }
        /// <summary>
        /// Read-only view of _SetDCCStatusAvailable for the host.
        /// </summary>
        public bool SetDCCStatusAvailable
        {
            get
            {
                return (_SetDCCStatusAvailable);
            }
        }

        public BiDiBMsgHandler BiDiBmh
        {
            get
            { return _BiDiBmh; }
            set
            { _BiDiBmh = value; }
        }


        public byte[] NodeAdr
        {
            get
            { return _NodeAdr; }
            set
            { _NodeAdr = value; }
        }

        public byte[] UID
        {
            get
            { return _UID; }
            set
            { _UID = value; }
        }
        public bool Running
        {
            get
            { return _Running; }
            set
            { _Running = value; }
        }

        /// <summary>
        /// Besides identifying the node, it names the config file, and it must equal the Masterdata
        /// text of a loaded file, otherwise the light port data in that file is ignored.
        /// </summary>
        public string HexUID // wird von der Anwendung beim öffnen gesetzt !!!
        {
            get
            { return _HexUID; }
            set
            { _HexUID = value; }
        }

        /// <summary>
        /// Text fixed in the constructor by UI culture; NodeLost also embeds it in its message.
        /// </summary>
        public string MenuName
        {
            get
            {
                return (MenuNameAnswer);
            }
        }

        // Menupicture has to sized 7, 32x32
        public Image MenuImage
        {
            get { return (BiDiBAccessoryMacroPlugIn.Properties.Resources.MacroAssesoryPlugin); }
        }

        /// <summary>
        /// The host may replace this list at any time; the form only stores it.
        /// </summary>
        public List<BiDiBSimpleNode> BiDiBSimpleNodeList // the newly read node list from the welcome message
        {
            get { return _BiDiBSimpleNodeList; }
            set { _BiDiBSimpleNodeList = value; }
        }

        public List<NodeFeature> NodeFeatureList
        {
            get { return _NodeFeatureList; }
            set { _NodeFeatureList = value; }
        }

        /// <summary>
        /// Custom accessors forward to NewMsgEvent, so subscribing through either name adds to the
        /// same handler list, which OnNewMessage raises.
        /// </summary>
        public event EventHandler<MsgEventArgs> NewMessage // event for new bidibmessages from PlugIn to mainapplication
        {
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }
        public event EventHandler<MsgEventArgs> NewMsgEvent;

        /// <summary>
        /// Packs the node address, message number, readable name and raw payload into MsgEventArgs
        /// and raises NewMsgEvent synchronously on the calling thread. Every light port command in
        /// this form goes through here, including those sent from SendMsgWorker's thread. With no
        /// subscriber the message is silently dropped.
        /// </summary>
        protected virtual void OnNewMessage(byte[] adr, byte MSGEnum, String mname, byte[] nm)
        {
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname; // message as human readable string
            e._newmessageparam = nm; // message with bytes as transmitted
            e._MsgNum = MSGEnum; // message enum
            e._adr = adr;  // dedicated node

            if (NewMsgEvent != null) NewMsgEvent(this, e);
        }

        /// <summary>
        /// Public wrapper that InitMacro hands to bm as OnNewMSG, so macro messages reach the host
        /// through the same event.
        /// </summary>
        public void OnRemoteNewMessage(byte[] adr, byte MSGEnum, String mname, byte[] nm)
        {
            OnNewMessage(adr, MSGEnum, mname, nm); // raise event OnNewMessage
        }


        public event EventHandler<MsgListEventArgs> NewMessageList
        {
            add { NewMsgListEvent += value; }
            remove { NewMsgListEvent -= value; }
        }

        public event EventHandler<MsgListEventArgs> NewMsgListEvent;

        /// <summary>
        /// Raises NewMsgListEvent with a whole list of messages; nothing happens when no handler is
        /// attached.
        /// </summary>
        protected virtual void OnNewMessageList(List<BiDiBLib.MessageParam> ml)
        {
            MsgListEventArgs e = new MsgListEventArgs();
            e.MessageList = ml;
            if (NewMsgListEvent != null) NewMsgListEvent(this, e);
        }


        /// <summary>
        /// Entry point for sending several messages at once; it only raises the list event.
        /// </summary>
        public void SendMessageList(List<BiDiBLib.MessageParam> ml)
        { // from plugin to server
            OnNewMessageList(ml);
        }

        /// <summary>
        /// Forwards subscriptions to TxtMsgEvent, which OnTxtMessage raises with log text.
        /// </summary>
        public event EventHandler<TxtEventArgs> TxtMessage // event for new bidibmessages from PlugIn to mainapplication
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }

        public event EventHandler<TxtEventArgs> TxtMsgEvent;

        /// <summary>
        /// Builds TxtEventArgs with the text, node address, a time stamp flag and a flag that asks
        /// for both the file and the text box log, then raises TxtMsgEvent if anyone listens.
        /// </summary>
        protected virtual void OnTxtMessage(System.String nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm; // message as human readable string
            e._adr = adr;  // dedicated node
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;

            if (TxtMsgEvent != null) TxtMsgEvent(this, e);
        }

        /// <summary>
        /// Used for every "%%INFO" and "%%XmlInfo" log line here and handed to bm as OnNewLOG.
        /// </summary>
        public void OnRemoteTxtMessage(System.String nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs); // raise event OnTxtMessage
        }


        #endregion


        /// <summary>
        /// InitializeComponent must run first because everything after it, and the later init
        /// methods, use the designer-created controls.
        /// </summary>
        public FormAccMac()
        {
            InitializeComponent();

            // Any UI culture whose name starts with "de" selects German, so "de", "de-DE" and
            // "de-AT" all set delang; every other culture gets English.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
            {
                delang = true;
                MenuNameAnswer = "Accessory und Macros";
            }
            else
            {
                delang = false;
                MenuNameAnswer = "Accessory and macros";                
            }
            LPortNumber = 0;

            // Prepares the macro engine's background worker before any macro command can be
            // issued.
            bm.InitBGW();
        }

        /// <summary>
        /// Receives the host's context and must be called before StartAddOn, because InitAll reads
        /// the feature list, address, port list and user data folder stored here. It also decides
        /// the port model: PortModelFlat is cleared first and set only if feature 0x46 is present
        /// with a value above 0.
        /// </summary>
        public void SetVars(BiDiBMsgHandler _bm, byte[] _adr, byte[]  _uid, List<NodeFeature> _nfl, List<BiDiBSimpleNode> _bsnl, string _HUID, bool _run, string UserDataDir, List<PortListItem> pl, bool _versionsix)
        {
            _BiDiBmh = _bm;
            _NodeAdr = _adr;
            _UID = _uid;
            _NodeFeatureList = _nfl;
            _BiDiBSimpleNodeList = _bsnl;
            _HexUID = _HUID;
            _Running = _run;
            _UserDataDir = UserDataDir;

            //FEATURE_CTRL_FLAT_USB_PORTS
            bm.PortModelFlat = false;

            // The same list object is shared with bm, so both see the host's later changes to it.
            PortList = pl;
            bm.PortList = PortList;

            // Because PortModelFlat was cleared above, a value of 1 for feature 0x46 switches to
            // the flat model, while a value of 0 or a missing feature keeps ports numbered per
            // type. Clearing it first stops an earlier true from surviving a second SetVars call
            // for another node.
            NodeFeature FEATURE_FLAT_USB_PORTS = new NodeFeature();
            FEATURE_FLAT_USB_PORTS.FetID = 0x46;
            // Find returns the matching list element or null, replacing the temporary object; its
            // FetID only serves as the search key.
            FEATURE_FLAT_USB_PORTS = _NodeFeatureList.Find(item => item.FetID == FEATURE_FLAT_USB_PORTS.FetID);
            if (FEATURE_FLAT_USB_PORTS != null)
            {
                if (FEATURE_FLAT_USB_PORTS.value > 0)
                {
                    bm.PortModelFlat = true;
                }
            }
            // Stored for the CONFIG versus CONFIGX choice in Handle_MSG_LC_CONFIGX and
            // SendLightPortConfigToNode.
            versionsix = _versionsix;
        }

        /*
        Every Plugin starts with the command 
        Running = true;
        this.Refresh();
        */
        public void StartAddOn()
        {
            Running = true;
            this.Refresh();

            // Tables and tabs are built before Show, so the window first appears with only the
            // tabs this node supports.
            InitAll();

            Show();
        }


        /// <summary>
        /// Rebuilds all tables from the current feature list. Each setup that succeeds appends its
        /// tab, and TabPages.Add appends at the end, so the visible order is light, switch, servo,
        /// macro, whichever of them exist.
        /// </summary>
        public void InitAll()
        {
            // Removes all six pages; the null page argument is ignored on this path.
            OnOffTab(false, null);

            // These output type flags are static and shared. They are cleared here so that a flag
            // from an earlier node does not stay set; SetupLightOutputTable sets the light port
            // flag again when the node has light ports.
            GlobalData.BIDIB_OUTTYPE_LPORT_Active = false;
            GlobalData.BIDIB_OUTTYPE_SERVO_Active = false;
            GlobalData.BIDIB_OUTTYPE_SPORT_Active = false;
            GlobalData.BIDIB_OUTTYPE_SOUND_Active = false;
            GlobalData.BIDIB_OUTTYPE_MOTOR_Active = false;
            GlobalData.BIDIB_OUTTYPE_ANALOG_Active = false;
            GlobalData.BIDIB_OUTTYPE_BACKLIGHT_Active = false;

            // first: light ports
            SetupLightOutputTable();

            // now: switch ports
            SwitchOutput_ListView_Active = false;
            // The switch tab reappears only when SetupSwitchOutputTable returns 0.
            InitSwitchOutput();

            // now: Servo-Ports
            InitServoOutput();

            // then the macros
            Macro_ListView_Active = false;
            // Macro setup runs last; it subscribes bm to NewMacroMessage and sets bm.MacroInitDone
            // only on success.
            InitMacro();

        }
        /// <summary>
        /// Hands the switch handler its node address, list views and message handler, and sets its
        /// language code to "de" or "en" to match delang. A nonzero return code from the table
        /// setup leaves the tab hidden and is not logged.
        /// </summary>
        private void InitSwitchOutput()
        {
            so.NodeAdr = NodeAdr;
            so._OLV_SO = OLV_SwitchOutput;
            so.OLV_MS = OLV_MacroSteps;
            so._bmh = _BiDiBmh;
            so.language = "en";
            if (delang) so.language = "de";

            byte rc = so.SetupSwitchOutputTable(_NodeFeatureList , delang,_NodeAdr);
            if (rc == 0)
            {
                OnOffTab(true, TPSwitchPorts);
            }
        }

        /// <summary>
        /// Same wiring as InitSwitchOutput, for the servo handler and OLV_ServoPorts; the servo tab
        /// reappears only on return code 0.
        /// </summary>
        private void InitServoOutput()
        {
            Servo_Ports.NodeAdr = NodeAdr;
            Servo_Ports._OLV_Servo = OLV_ServoPorts;
            Servo_Ports.OLV_MS = OLV_MacroSteps;
            Servo_Ports._bmh = _BiDiBmh;
            Servo_Ports.language = "en";
            if (delang) Servo_Ports.language = "de";

            byte rc = Servo_Ports.SetupServoOutputTable(_NodeFeatureList, delang, _NodeAdr);
            if (rc == 0)
            {
                OnOffTab(true, TPServoPorts);
            }
        }

        /// <summary>
        /// Wires every macro control and toolbar button into bm, subscribes bm to pushed macro
        /// messages, then builds the macro table from the features. On return code 0 it fills the
        /// selection lists, starts the status timer, shows the tab, hands over the message and log
        /// delegates and finally sets MacroInitDone. On any other code ErrorHandling logs the
        /// reason and the tab stays hidden.
        /// </summary>
        private void InitMacro()
        {
            this.Refresh();

            // Cleared while wiring is in progress and set true only as the last step of the
            // success path, so it stays false if setup fails.
            bm.MacroInitDone = false;
            bm.SendMsgWorkerInit = false;
            // Drops any cut or copied step left from a previous initialisation.
            bm._SelCutCopy = null;

            bm.Label_M_Name = Lable_MacroName;
            bm.CB_StartDay_M = CB_StartDay;
            bm.CB_StartTime_M = CB_StartTime;
            bm.CB_Time_M = CB_Time;
            bm.TB_MacroRepeat_M = TB_MacroRepeat;
            bm.TB_MacroSpeed_M = TB_MacroSpeed;
            bm.RTB_MacroRepeat_M = RTB_MacroRepeat;
            bm.RTB_MacroSpeed_M = RTB_MacroSpeed;
            bm.DTP_Macro_M = DTP_Macro;

            // buttons on Macro toolbutton
            bm.BU_DeleteMacro = TSB_DeleteMacro;
            bm.BU_ReadFromNode = TSB_ReadFromNode; // Read Steps of active container from Node into treeview
            bm.BU_Restore = TSB_RestoreFromPermanent; // restore from node to node
            bm.BU_SavePermanent = TSB_SavePerm; // write RAM to permanent 
            bm.BU_StartMacro = TSB_StartOnNode; // starts the prorgam on Node
            bm.BU_StopMacro = TSB_StopMacro; // stopps macro on node, if it is running
            bm.BU_WriteToNode = TSB_WriteToNode; // write steps of active container to node  
      
            bm.StepCMS = CMSMacroSteps;

            bm.NodeAdr = NodeAdr;
            // From here on, messages passed to PushMacroMessage reach bm.GotMacroMessage.
            NewMacroMessage += new EventHandler<GetMsgEventArgs>(bm.GotMacroMessage);


            bm.language = "en";
            if (delang) bm.language = "de";

            bm.OLV_ML = OLV_MacroList;
            bm.OLV_MS = OLV_MacroSteps;

            bm._bmh = _BiDiBmh;

            // Codes 1 and 2 mean the macro level feature is missing or 0, and codes 3 and 4 mean
            // the count or size feature is missing, as ErrorHandling reports them.
            byte rc = bm.SetupMacroTable(_NodeFeatureList, delang, _NodeAdr);
            if (rc == 0)
            {
                // general information onscreen controls
                bm.InitMacroControls();

                // information for combobox porttype
                bm.InitMacroPortTypeList();
                bm.InitMacroSysFunctionList();
                bm.InitMacroPortStatusList();
                bm.InitMacroFlagList();
                //
                bm.InitCB_PortType();

                bm.TimeOutInit(); // timer for active update of microstatus

                Macro_ListView_Active = true;
                OnOffTab(true, TPMacro);
                // After these two assignments, bm's outgoing messages and log lines reach the host
                // through this form's events.
                bm.OnNewMSG = new BiDiBMacro.OnNewMSGe(OnRemoteNewMessage);
                bm.OnNewLOG = new BiDiBMacro.OnNewLOGe(OnRemoteTxtMessage);
                bm.MacroInitDone = true;
            }
            else
            {
                ErrorHandling(0, rc);
            }

        }

        /// <summary>
        /// Called by the host when the node disappears. It shows a blocking message box in the
        /// user's language, then closes the form, and the FormClosed handler clears Running.
        /// </summary>
        public void NodeLost()
        {
            string na;
            na = "The node, which opened this '"+MenuName+"'-PlugIn was lost.\nThis PlugIn will closed!!";
            if (delang) na = "Der Knoten, für den dieses '" + MenuName + "'-PlugIn aufgerufen wurde, ist nicht mehr am Bus.\nDieses PlugIn wird geschlossen!!";
            MessageBox.Show(na);
            this.Close();
        }


        /// <summary>
        /// Dispatches a node message forwarded by the host. The payload is read from msgpos + 1
        /// onward in nm. Light port config and status messages update the light port rows here,
        /// while macro parameter and macro messages go to bm with the node address. Every message
        /// is logged first; message numbers not listed below are only logged.
        /// </summary>
        public void ForwardMessageToPlugIn(byte[] nm, byte msgnum, int msgpos)
        {
            string mg;
            // Turns the message number into a readable name for the log line.
            _BiDiBmh.GetMsgString(msgnum, out mg);
            OnRemoteTxtMessage("%%INFO: Messagehandling at PlugIn '" + mg + "'\n", _NodeAdr, true, true);

            if (msgnum == (byte)MSG.BIDIB_MSG_LC_CONFIG)
            {
                Handle_MSG_LC_CONFIG(nm, msgpos);
            }
            if (msgnum == (byte)MSG.BIDIB_MSG_LC_CONFIGX)
            {
                Handle_MSG_LC_CONFIGX(nm, msgpos);
            }
            if (msgnum == (byte)MSG.BIDIB_MSG_LC_STAT)
            {
                Handle_MSG_LC_STAT(nm, msgpos);
            }
            if (msgnum == (byte)MSG.BIDIB_MSG_LC_MACRO_PARA)
            {
                bm.Handle_MSG_LC_MACRO_PARA(nm, msgpos, _NodeAdr);
            }
            if (msgnum == (byte)MSG.BIDIB_MSG_LC_MACRO)
            {
                OnRemoteTxtMessage("%%INFO: MSG_LC_MACRO via PushMacroMessage\n", _NodeAdr, true, true);
                bm.Handle_MSG_LC_MACRO(nm, msgpos, _NodeAdr);  
            }

        }

        /// <summary>
        /// Custom accessors forward to GetMacroMsgEvent; InitMacro subscribes bm.GotMacroMessage
        /// here.
        /// </summary>
        public event EventHandler<GetMsgEventArgs> NewMacroMessage
        {
            add { GetMacroMsgEvent += value; }
            remove { GetMacroMsgEvent -= value; }
        }
        public event EventHandler<GetMsgEventArgs> GetMacroMsgEvent;

        /// <summary>
        /// Wraps the message bytes, message number, position and node address into GetMsgEventArgs
        /// and raises GetMacroMsgEvent; messages pushed before InitMacro subscribed bm are dropped.
        /// </summary>
        protected virtual void PushMacroMessageEvent(byte[] _msg, byte _mnum, int _pos, byte[] _nadr)
        {
            GetMsgEventArgs e = new GetMsgEventArgs();
            e.Msg = _msg;
            e.Mnum = _mnum;
            e.Possition = _pos;
            e.Nadr = _nadr;

            if (GetMacroMsgEvent != null) GetMacroMsgEvent(this, e);
        }

        /// <summary>
        /// Host entry point for macro messages; it only raises the event.
        /// </summary>
        public void PushMacroMessage(byte[] _msg, byte _mnum, int _pos, byte[] _nadr)
        {
            PushMacroMessageEvent(_msg, _mnum, _pos, _nadr);
        }

       
        /// <summary>
        /// Clears Running before closing; the FormClosed handler clears it again.
        /// </summary>
        private void TSBExit_Click(object sender, EventArgs e)
        { // close PlugIn
            Running = false;
            Close();
        }

        private void ClosePlugIn(object sender, FormClosingEventArgs e)
        {
            Running = false;
            Close();
        }



        #region Light Outputs
        /// <summary>
        /// Builds the light port table when feature 0x35 reports at least one port; otherwise
        /// nothing changes and the light tab stays hidden. For example, a count of 4 creates rows
        /// Light_0 to Light_3 with port numbers 0 to 3 and type 1. Saved names and values are then
        /// loaded from the XML file before the list is bound and the tab is shown.
        /// </summary>
        private void SetupLightOutputTable()
        {
            NodeFeature FEATURE_CTRL_LPORT_COUNT = new NodeFeature();
            FEATURE_CTRL_LPORT_COUNT.FetID = 0x35;
            FEATURE_CTRL_LPORT_COUNT = _NodeFeatureList.Find(item => item.FetID == FEATURE_CTRL_LPORT_COUNT.FetID);
            if ((FEATURE_CTRL_LPORT_COUNT != null) && (FEATURE_CTRL_LPORT_COUNT.value > 0))
            {
                LPortNumber = FEATURE_CTRL_LPORT_COUNT.value;
                InitOLV_LightOutput();

                // The shared row list is emptied so that rows from an earlier InitAll do not
                // remain.
                GlobalData.LO_ListData.Clear();
                GlobalData.BIDIB_OUTTYPE_LPORT_Active = true;


                for (byte i = 0; i < LPortNumber; i++)
                {
                    // The constructor arguments are placeholders; the fields that matter are set
                    // on the next lines.
                    ListNode LO_Item = new ListNode("-", "-", 0, 0, 0, 0, 0, 0, false, false, 0, "-");

                    LO_Item.LO_TechnicalName = "Light_" + Convert.ToString(i);
                    LO_Item.LO_HumanName = LO_Item.LO_TechnicalName;
                    LO_Item.LO_Portnumber = i;
                    // Type 1 is the value that Handle_MSG_LC_CONFIG and Handle_MSG_LC_STAT require
                    // in the message, and LP_OpartionFor sends it as the first payload byte.
                    LO_Item.LO_Type = 1;

                    GlobalData.LO_ListData.Add(LO_Item);
                }
                // Must run after the rows exist, because the XML reader treats each port Number as
                // an index into LO_ListData and skips numbers at or beyond the row count.
                LoadConfigXML(1);
                OLV_LightOutput.SetObjects(GlobalData.LO_ListData);
                OLV_LightOutput.Refresh();
 
                OnOffTab(true, TPLightOutput);
            }
        }

        /// <summary>
        /// Reads the fixed layout type, port, brightness off, brightness on, dim time off and dim
        /// time on, at msgpos + 1 to msgpos + 6. Only type 1 is handled; a port number with no row
        /// leaves the table unchanged but still refreshes it. The status is reset to 0, which shows
        /// the "off" name.
        /// </summary>
        private void Handle_MSG_LC_CONFIG(byte[] nm, int msgpos)
        {
            // Placeholder only; Find replaces it with the matching row or null.
            ListNode tmpNode = new ListNode("", "", 0, 0, 0, 0, 0, 0, false, false, 0,"");

            if (nm[msgpos + 1] == 1)
            {
                tmpNode = GlobalData.LO_ListData.Find
                    (item => item.LO_Portnumber == nm[msgpos + 2]);

                if (tmpNode != null)
                {
                    tmpNode.LO_Type = nm[msgpos + 1];
                    tmpNode.LO_Brighness_OFF = nm[msgpos + 3];
                    tmpNode.LO_Brighness_ON = nm[msgpos + 4];
                    tmpNode.LO_Dimmtime_OFF = nm[msgpos + 5];
                    tmpNode.LO_Dimmtime_ON = nm[msgpos + 6];
                    tmpNode.LO_Status = 0;
                    if (delang)
                    {
                        tmpNode.LO_Status_String = _LPortStatusDE[tmpNode.LO_Status];
                    }
                    else
                    {
                        tmpNode.LO_Status_String = _LPortStatusEN[tmpNode.LO_Status];
                    }
                }
                OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            }

        }

        /// <summary>
        /// With neither the flat model nor version six, it reads the same fixed layout as LC_CONFIG
        /// for any port type. Otherwise it looks the port up in PortList and, for light ports,
        /// parses the key and value pairs into the row whose port number equals the port's
        /// FlatIndex. The table is refreshed on every path.
        /// </summary>
        private void Handle_MSG_LC_CONFIGX(byte[] nm, int msgpos)
        {
            ListNode tmpNode = new ListNode("", "", 0, 0, 0, 0, 0, 0, false, false,0 ,"");

            if (!bm.PortModelFlat && !versionsix) // old model
            {
                tmpNode = GlobalData.LO_ListData.Find
                            (item => item.LO_Portnumber == nm[msgpos + 2]);

                if (tmpNode != null)
                {
                    tmpNode.LO_Type = nm[msgpos + 1];
                    tmpNode.LO_Brighness_OFF = nm[msgpos + 3];
                    tmpNode.LO_Brighness_ON = nm[msgpos + 4];
                    tmpNode.LO_Dimmtime_OFF = nm[msgpos + 5];
                    tmpNode.LO_Dimmtime_ON = nm[msgpos + 6];
                    tmpNode.LO_Status = 0;
                    if (delang)
                    {
                        tmpNode.LO_Status_String = _LPortStatusDE[tmpNode.LO_Status];
                    }
                    else
                    {
                        tmpNode.LO_Status_String = _LPortStatusEN[tmpNode.LO_Status];
                    }
                }

            }
            else
            {
                // tmpPort stays null when no port matches, which skips all parsing below.
                PortListItem tmpPort;
                bool GoOn = false;
                tmpPort = null;


                // As in SendLightPortConfigToNode: without the flat model, byte 1 is matched
                // against Enum and byte 2 against Number. With it, byte 1 must be a port type
                // present in PortList before byte 2 is matched against FlatIndex.
                if(!bm.PortModelFlat)
                {
                    tmpPort = PortList.Find(item => item.Number == nm[msgpos + 2] && item.Enum == nm[msgpos + 1]);
                }
                else
                {
                    List<PortListItem> pl = new List<PortListItem>();
                    pl = PortList.FindAll(Item => Item.Enum == nm[msgpos + 1]);
                    if (pl.Count > 0) GoOn = true;

                    if (GoOn)
                    {
                        tmpPort = PortList.Find(Item => Item.FlatIndex == nm[msgpos + 2]);
                    }
                }
                if (tmpPort != null)
                {
                    // This sets the type on the placeholder node, which only receives parsed
                    // values when no table row matches.
                    tmpNode.LO_Type = tmpPort.Enum;

                    // Only light ports are parsed, into the port's row of the table. Other port
                    // types are looked up but leave the table unchanged.
                    switch(tmpPort.Enum)
                    {
                        case (byte)PortType._LPORT:
                            // When no row has that port number, the values are parsed into the
                            // placeholder and discarded, so the parser is never handed null.
                            AnalyseForLightPort(nm, msgpos, GlobalData.LO_ListData.Find(item => item.LO_Portnumber == tmpPort.FlatIndex) ?? tmpNode);
                            break;
                    }
                }
 
            }
            OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
        }

        /// <summary>
        /// Walks the rest of the message from msgpos + 3 to the end of nm as pairs of config key
        /// and value. Plain keys take one value byte. The 8_8 keys take two bytes, high byte first:
        /// a DIMM_UP_8_8 key followed by 0x01, 0x2C gives 0x100 * 1 + 0x2C = 300. A key not listed
        /// consumes only itself, so the next byte is read as a key. Every byte after msgpos + 3
        /// must belong to this message.
        /// </summary>
        private void AnalyseForLightPort(byte[] nm, int msgpos, ListNode tmpNode)
        {
            int runidx = msgpos + 3;
            while (runidx < nm.Count())
            {
                switch (nm[runidx++])
                {
                    case (byte)BIDIB_PortConfig.LEVEL_PORT_OFF:
                        tmpNode.LO_Brighness_OFF = nm[runidx++];
                        break;
                    case (byte)BIDIB_PortConfig.LEVEL_PORT_ON:
                        tmpNode.LO_Brighness_ON = nm[runidx++];
                        break;
                    case (byte)BIDIB_PortConfig.DIMM_DOWN:
                        tmpNode.LO_Dimmtime_OFF = nm[runidx++];
                        break;
                    case (byte)BIDIB_PortConfig.DIMM_UP:
                        tmpNode.LO_Dimmtime_ON = nm[runidx++];
                        break;
                    case (byte)BIDIB_PortConfig.DIMM_DOWN_8_8:
                        // C# evaluates operands left to right, so the first runidx++ reads the
                        // high byte and the second reads the low byte.
                        tmpNode.LO_Dimmtime_OFF = (ushort)(0x100 * nm[runidx++] + nm[runidx++]);
                        break;
                    case (byte)BIDIB_PortConfig.DIMM_UP_8_8:
                        tmpNode.LO_Dimmtime_ON = (ushort)(0x100 * nm[runidx++] + nm[runidx++]);
                        break;
                }
            }
        }


        /// <summary>
        /// Layout is type at msgpos + 1, port at msgpos + 2 and status at msgpos + 3. Only type 1
        /// is handled, and the status byte indexes the name arrays directly.
        /// </summary>
        private void Handle_MSG_LC_STAT(byte[] nm, int msgpos)
        {
            ListNode tmpNode = new ListNode("", "", 0, 0, 0, 0, 0, 0, false, false, 0, "");

            if (nm[msgpos + 1] == 1)
            {
                tmpNode = GlobalData.LO_ListData.Find
                    (item => item.LO_Portnumber == nm[msgpos + 2]);

                if (tmpNode != null)
                {
                    tmpNode.LO_Status = nm[msgpos + 3];
                    if (delang)
                    {
                        tmpNode.LO_Status_String = _LPortStatusDE[tmpNode.LO_Status];
                    }
                    else
                    {
                        tmpNode.LO_Status_String = _LPortStatusEN[tmpNode.LO_Status];
                    }
                }
                OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            }
        }


        /// <summary>
        /// The all-port buttons pass all = true with an action code in the index order of
        /// _LPortStatusEN: 1 on, 0 off, 3 dim to ON, 2 dim to OFF, 5 and 6 blink, 7 and 8 flash, 4
        /// neon and 9 double flash.
        /// </summary>
        private void button_LPAllOn_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 1);
        }
        private void button_LPAllOff_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 0);
        }
        private void button_LPAllDimOn_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 3);
        }

        private void button_LPAllDimOff_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 2);
        }

        private void button_LPAllBlinkA_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 5);
        }

        private void button_LPAllBlinkB_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 6);
        }

        private void button_LPAllFlashA_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 7);
        }

        private void button_LPAllFlashB_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 8);
        }

        private void button_LPAllNeonON_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 4);
        }

        private void button_LPAllDoubleFlash_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(true, 9);
        }


        /// <summary>
        /// Sends LC_OUTPUT with the 3-byte payload type 1, port, action. With all set it sends one
        /// message per row: for three rows and action 5 the payloads are 1,0,5 then 1,1,5 then
        /// 1,2,5, written into the same array in turn. Without all it targets _SelModel and sends
        /// nothing when no row is selected.
        /// </summary>
        private void LP_OpartionFor(bool all, byte Action)
        {
            byte[] nm = new byte[3];
            nm[0] = 1;
            nm[2] = Action;

            if (all == true)
            {
                foreach (ListNode LO_Item in GlobalData.LO_ListData)
                {
                    nm[1] = LO_Item.LO_Portnumber;
                    OnNewMessage(_NodeAdr,(byte)MSG.BIDIB_MSG_LC_OUTPUT, "MSG_LC_OUTPUT", nm);
                }
            }
            else
            {
                if (_SelModel == null) return;
                nm[1] = _SelModel.LO_Portnumber;
                OnNewMessage(_NodeAdr, (byte)MSG.BIDIB_MSG_LC_OUTPUT, "MSG_LC_OUTPUT", nm);
            }

        }


        /// <summary>
        /// Removes each handler before adding it, so calling this before every run leaves exactly
        /// one subscription per event; removing a handler that is not attached has no effect.
        /// </summary>
        private void InitBGW()
        {
            SendMsgWorker.WorkerReportsProgress = true;
            SendMsgWorker.WorkerSupportsCancellation = true;
            SendMsgWorker.DoWork -= new DoWorkEventHandler(SendMsgWorker_DoWork);
            SendMsgWorker.ProgressChanged -= new ProgressChangedEventHandler(SendMsgWorker_ProgressChanged);
            SendMsgWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(SendMsgWorker_RunWorkerCompleted);
            SendMsgWorker.DoWork += new DoWorkEventHandler(SendMsgWorker_DoWork);
            SendMsgWorker.ProgressChanged += new ProgressChangedEventHandler(SendMsgWorker_ProgressChanged);
            SendMsgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SendMsgWorker_RunWorkerCompleted);
        }

        private void SendMsgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        private void SendMsgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Runs on a worker thread and sends LC_CONFIG_GET with payload 1, i for ports 0 to
        /// LPortNumber - 1. OnNewMessage therefore raises NewMsgEvent on that thread. With no light
        /// ports the loop sends nothing.
        /// </summary>
        private void SendMsgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            byte i;

            byte[] nm = new byte[2];
            nm[0] = 1;
            for (i = 0; i < LPortNumber; i++)
            {
                nm[1] = i;
                OnNewMessage(_NodeAdr, (byte)MSG.BIDIB_MSG_LC_CONFIG_GET, "MSG_LC_CONFIG_GET", nm);
            }
        }


        /// <summary>
        /// Ignores the request while a run is still busy, because calling RunWorkerAsync on a busy
        /// BackgroundWorker throws.
        /// </summary>
        public void GetLPortStatus()
        {
            if (SendMsgWorker.IsBusy) return;
            InitBGW();
            SendMsgWorker.RunWorkerAsync();
        }

        // Sets up the table for the light outputs
        private void InitOLV_LightOutput()
        {
            string CN_TN;
            string CN_TN_HN;
            string CN_PT;
            string CN_PN;
            string CN_B_OFF;
            string CN_B_ON;
            string CN_D_OFF;
            string CN_D_ON;

            string CN_PS;
            string CN_PSN;

            // English defaults, replaced below when delang is set. The Human Name header text is
            // also compared against the column text in the cell edit handlers to decide which
            // column may be edited, so the strings must stay identical in all three places.
            CN_TN = "Technical Name";
            CN_TN_HN = "Human Name";
            CN_PT = "Porttype";
            CN_PN = "Portnumber";
            CN_B_OFF = "Brightness at OFF";
            CN_B_ON = "Brightness at ON";
            CN_D_OFF = "Dimm to OFF";
            CN_D_ON = "Dimm to ON";
            CN_PS = "Port status";
            CN_PSN = "Port status Name";


            if (delang == true)
            {
                CN_TN = "Technischer Name";
                CN_TN_HN = "Beschreibung";
                CN_PT = "Porttype";
                CN_PN = "Portnummer";
                CN_B_OFF = "Helligkeit bei OFF";
                CN_B_ON = "Helligkeit bei ON";
                CN_D_OFF = "Dimmzeit bis OFF";
                CN_D_ON = "Dimmzeit bis ON";
                CN_PS = "Port Status";
                CN_PSN = "Port Status Name";
            }

            OLVColumn CL0 = new OLVColumn(CN_TN, CN_TN);
            CL0.Sortable = false;
            CL0.IsEditable = false;
            CL0.Width = 100;
            // Each row object is one of the ListNode instances bound through SetObjects, so the
            // cast always targets a ListNode.
            CL0.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_TechnicalName;
            };

            OLVColumn CL1 = new OLVColumn(CN_TN_HN, CN_TN_HN);
            CL1.Sortable = false;
            // The only editable column; the edit handlers additionally check the header text.
            CL1.IsEditable = true;
            CL1.Width = 100;
            CL1.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_HumanName;
            };

            OLVColumn CL2 = new OLVColumn(CN_PT, CN_PT);
            CL2.Sortable = false;
            CL2.IsEditable = false;
            CL2.Width = 50;
            CL2.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Type;
            };

            OLVColumn CL3 = new OLVColumn(CN_PN, CN_PN);
            CL3.Sortable = false;
            CL3.IsEditable = false;
            CL3.Width = 50;
            CL3.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Portnumber;
            };

            OLVColumn CL4 = new OLVColumn(CN_B_OFF, CN_B_OFF);
            CL4.Sortable = false;
            CL4.IsEditable = false;
            CL4.Width = 50;
            CL4.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Brighness_OFF;
            };

            OLVColumn CL5 = new OLVColumn(CN_B_ON, CN_B_ON);
            CL5.Sortable = false;
            CL5.IsEditable = false;
            CL5.Width = 50;
            CL5.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Brighness_ON;
            };

            OLVColumn CL6 = new OLVColumn(CN_D_OFF, CN_D_OFF);
            CL6.Sortable = false;
            CL6.IsEditable = false;
            CL6.Width = 50;
            CL6.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Dimmtime_OFF;
            };

            OLVColumn CL7 = new OLVColumn(CN_D_ON, CN_D_ON);
            CL7.Sortable = false;
            CL7.IsEditable = false;
            CL7.Width = 50;
            CL7.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Dimmtime_ON;
            };

            OLVColumn CL8 = new OLVColumn(CN_PS, CN_PS);
            CL8.Sortable = false;
            CL8.IsEditable = false;
            CL8.Width = 100;
            CL8.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Status;
            };

            OLVColumn CL9 = new OLVColumn(CN_PSN, CN_PSN);
            CL9.Sortable = false;
            CL9.IsEditable = false;
            CL9.Width = 100;
            CL9.AspectGetter = delegate (Object row)
            {
                ListNode LO_Item = row as ListNode;
                return LO_Item.LO_Status_String;
            };

            // Clear removes the existing columns and items, so repeated setups do not stack a
            // second set of columns.
            OLV_LightOutput.Clear();
            OLV_LightOutput.Columns.Add(CL0);
            OLV_LightOutput.Columns.Add(CL1);
            OLV_LightOutput.Columns.Add(CL2);
            OLV_LightOutput.Columns.Add(CL3);
            OLV_LightOutput.Columns.Add(CL4);
            OLV_LightOutput.Columns.Add(CL5);
            OLV_LightOutput.Columns.Add(CL6);
            OLV_LightOutput.Columns.Add(CL7);
            OLV_LightOutput.Columns.Add(CL8);
            OLV_LightOutput.Columns.Add(CL9);

            OLV_LightOutput.UseCellFormatEvents = true;
            // Editing starts on double-click; a single click goes to OLV_LightOutput_CellClick and
            // selects the row for the editor panel.
            OLV_LightOutput.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            OLV_LightOutput.CellClick += new EventHandler<CellClickEventArgs>(OLV_LightOutput_CellClick);
            OLV_LightOutput.CellEditStarting += new CellEditEventHandler(OLV_LightOutput_CellEditStarting);
            OLV_LightOutput.CellEditFinishing += new CellEditEventHandler(OLV_LightOutput_CellEditFinishing);
        }

        /// <summary>
        /// Makes the clicked row the selected model and copies its values into the editor panel.
        /// _SelModel must be assigned before the text boxes are filled, because their TextChanged
        /// handlers write the shown value back into _SelModel; otherwise the previously selected
        /// row would receive the new row's values.
        /// </summary>
        private void OLV_LightOutput_CellClick(object sender, CellClickEventArgs e)
        {
            if ((e.Model != null) && (e.ListView != null))
            {
                _SelModel = (ListNode)e.Model;
                TP_LC_LightOutput.Text = " Port " + Convert.ToString(_SelModel.LO_Portnumber) + ", " + _SelModel.LO_HumanName;
                TB_LC_BrightnessOFF.Text = Convert.ToString(_SelModel.LO_Brighness_OFF);
                trackBar_LC_BrightnessOFF.Value = _SelModel.LO_Brighness_OFF;
                TB_LC_BrightnessON.Text = Convert.ToString(_SelModel.LO_Brighness_ON);
                trackBar_LC_BrightnessON.Value = _SelModel.LO_Brighness_ON;
                TB_LC_DimmOFF.Text = Convert.ToString(_SelModel.LO_Dimmtime_OFF);
                trackBar_LC_DimmOFF.Value = _SelModel.LO_Dimmtime_OFF;
                TB_LC_DimmON.Text = Convert.ToString(_SelModel.LO_Dimmtime_ON);
                trackBar_LC_DimmON.Value = _SelModel.LO_Dimmtime_ON;
                TB_LC_HumanName.Text = _SelModel.LO_HumanName;
            }
        }

        /// <summary>
        /// Cancels the edit unless the column header matches the Human Name text for the current
        /// language. For that column it supplies a RichTextBox sized to the cell and holding the
        /// current text, with the row as its Tag.
        /// </summary>
        private void OLV_LightOutput_CellEditStarting(object sender, CellEditEventArgs e)
        {
            _SelModel = (ListNode)e.RowObject;

            string CN_TN_HN;
            CN_TN_HN = "Human Name";
            if (delang == true)
            {
                CN_TN_HN = "Beschreibung";
            }

            if (e.Column.Text != CN_TN_HN)
            {
                e.Cancel = true;
            }
            else
            {
                RichTextBox tb = new RichTextBox();
                tb.Bounds = e.CellBounds;
                tb.Font = ((ObjectListView)sender).Font;
                tb.Text = Convert.ToString(e.Value);
                tb.Tag = e.RowObject;

                e.Control = tb;
            }
        }

        /// <summary>
        /// For the name column it copies the editor text into the row, updates the panel title and
        /// the list row, and renames the matching macro steps through ChangeHumanName with port
        /// type 1. Cancel is set afterwards so the list view does not also try to write the value
        /// into the row itself.
        /// </summary>
        private void OLV_LightOutput_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.RowObject != null)
            {
                ListNode LO_Item = (ListNode)e.RowObject;
                _SelModel = (ListNode)e.RowObject;

                string CN_TN_HN;
                CN_TN_HN = "Human Name";
                if (delang == true)
                {
                    CN_TN_HN = "Beschreibung";
                }

                if (e.Column.Text != CN_TN_HN)
                {
                    e.Cancel = true;
                }
                else
                {
                    // The editor is the RichTextBox created in CellEditStarting, so this cast
                    // matches it.
                    LO_Item.LO_HumanName = ((RichTextBox)e.Control).Text;
                    TP_LC_LightOutput.Text = " Port " + Convert.ToString(LO_Item.LO_Portnumber) + ", " + LO_Item.LO_HumanName;
                    ((ObjectListView)sender).RefreshItem(e.ListViewItem);
                    MacroTools.ChangeHumanName(1, LO_Item.LO_Portnumber, LO_Item.LO_HumanName, OLV_MacroSteps);

                    e.Cancel = true;
                }
            }
        }

 
        #endregion

        /*
         * shows only this tabs which are configured in the actual node
         */
        private void OnOffTab(bool enadis, TabPage tp)
        {
            // True appends the given page at the end of the tab control. False removes all six
            // pages and ignores tp; removing a page that is not present has no effect.
            if (enadis == true)
            {
                TCMacroAccessory.TabPages.Add(tp);
            }
            else
            {

                TCMacroAccessory.TabPages.Remove(TPInputPorts);
                TCMacroAccessory.TabPages.Remove(TPAccessory);
                TCMacroAccessory.TabPages.Remove(TPMacro);
                TCMacroAccessory.TabPages.Remove(TPLightOutput);
                TCMacroAccessory.TabPages.Remove(TPSwitchPorts);
                TCMacroAccessory.TabPages.Remove(TPServoPorts);
            }
        }

        /// <summary>
        /// Attached to the four numeric text boxes. Setting Handled discards the key, so minus
        /// signs, letters and spaces never reach the box.
        /// </summary>
        private void TB_KeyPressEvent(object sender, KeyPressEventArgs e)
        {
            
            string txt = "1234567890\b"; // the '\b' is backspace. Otherwise, the user can't backspace in the textbox.
            // this means that the value sign is not handled
            if ((txt.IndexOf(e.KeyChar.ToString()) < 0))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Validates a 0 to 255 field and copies it into the selected row and its trackbar. TBType
        /// selects the field: 1 brightness off, 2 brightness on, 3 dimm off, 4 dimm on. Tag holds
        /// the last accepted text and is restored when the value is out of range. An empty box
        /// counts as 0. Before a row is selected it does nothing.
        /// </summary>
        private void TB_TextChanged(int TBType, TextBox tb)
        {
            // For example, typing 300 fails the range check: the text is restored from Tag, which
            // re-enters this method with the last good value, and a message box appears. Typing 42
            // sets Tag to "42", the row field to 42 and the trackbar to 42, then refreshes the
            // table.
            Int32 var;
            bool accepted = false;
            if (_SelModel == null) return;

            var = 0;
            if (tb.Text.Length > 0)
            {
                var = Convert.ToInt32(tb.Text);
                if ((var > 255) || (var < 0))
                {
                    tb.Text = Convert.ToString(tb.Tag);
                    MessageBox.Show("Value is out of range 0 - 255 !!");
                }
                else
                {
                    tb.Tag = tb.Text;
                    accepted = true;
                }
            }
            else
            {
                accepted = true;
            }

            if(accepted)
            {
                // Rewrites the text in canonical form, so "007" becomes "7" and an empty box
                // becomes "0".
                tb.Text = Convert.ToString(var);
                switch (TBType)
                {
                    case 1:
                        _SelModel.LO_Brighness_OFF = Convert.ToByte(var);
                        trackBar_LC_BrightnessOFF.Value = var;
                        break;
                    case 2:
                        _SelModel.LO_Brighness_ON = Convert.ToByte(var);
                        trackBar_LC_BrightnessON.Value = var;
                        break;
                    case 3:
                        _SelModel.LO_Dimmtime_OFF = Convert.ToByte(var);
                        trackBar_LC_DimmOFF.Value = var;
                        break;
                    case 4:
                        _SelModel.LO_Dimmtime_ON = Convert.ToByte(var);
                        trackBar_LC_DimmON.Value = var;
                        break;
                }
                OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            }
        }


        /// <summary>
        /// With the flat model or version six, it builds a CONFIGX_SET payload from the port's
        /// parameter list: first byte 0 in the flat model or the port type otherwise, then the port
        /// number, then key and value groups. Parameters with LEVEL_PORT_OFF and DIMM_UP_8_8,
        /// brightness off 10 and dim on 300 give type, port, LEVEL_PORT_OFF, 10, DIMM_UP_8_8, 0x01,
        /// 0x2C. Otherwise it sends the fixed 6-byte CONFIG_SET.
        /// </summary>
        private void SendLightPortConfigToNode(ListNode sn)
        {
            byte[] nm;
            PortListItem tmpPort;
            bool GoOn = false;

            if (bm.PortModelFlat || versionsix)
            {
                nm = new byte[2];
                tmpPort = new PortListItem();
                nm[0] = 0;
                if (!bm.PortModelFlat)
                {
                    nm[0] = sn.LO_Type;
                    tmpPort = PortList.Find(Item => Item.Number == sn.LO_Portnumber && Item.Enum == sn.LO_Type);
                }
                else
                {
                    List<PortListItem> pl = new List<PortListItem>();
                    pl = PortList.FindAll(Item => Item.Enum == sn.LO_Type);
                    if (pl.Count > 0) GoOn = true;

                    if (GoOn)
                    {
                        tmpPort = PortList.Find(Item => Item.FlatIndex == sn.LO_Portnumber);
                    }
                }
                if (tmpPort != null)
                {
                    nm[1] = sn.LO_Portnumber;

                    // Starts at 1 so the first pre-increment writes index 2, right after the two
                    // header bytes; each case grows the array by exactly the bytes it writes.
                    int runidx = 1;

                    foreach (PortParamItem pp in tmpPort.PortParameterList)
                    {
                        switch (pp.Enum)
                        {
                            case (byte)BIDIB_PortConfig.LEVEL_PORT_OFF:
                                Array.Resize(ref nm, nm.Length + 2);
                                nm[++runidx] = (byte)BIDIB_PortConfig.LEVEL_PORT_OFF;
                                nm[++runidx] = sn.LO_Brighness_OFF;
                                break;
                            case (byte)BIDIB_PortConfig.LEVEL_PORT_ON:
                                Array.Resize(ref nm, nm.Length + 2);
                                nm[++runidx] = (byte)BIDIB_PortConfig.LEVEL_PORT_ON;
                                nm[++runidx] = sn.LO_Brighness_ON;
                                break;
                            case (byte)BIDIB_PortConfig.DIMM_DOWN:
                                Array.Resize(ref nm, nm.Length + 2);
                                nm[++runidx] = (byte)BIDIB_PortConfig.DIMM_DOWN;
                                nm[++runidx] = (byte)(sn.LO_Dimmtime_OFF & 0xFF);
                                break;
                            case (byte)BIDIB_PortConfig.DIMM_UP:
                                Array.Resize(ref nm, nm.Length + 2);
                                nm[++runidx] = (byte)BIDIB_PortConfig.DIMM_UP;
                                nm[++runidx] = (byte)(sn.LO_Dimmtime_ON & 0xFF);
                                break;
                            case (byte)BIDIB_PortConfig.DIMM_DOWN_8_8:
                                Array.Resize(ref nm, nm.Length + 3);
                                nm[++runidx] = (byte)BIDIB_PortConfig.DIMM_DOWN_8_8;
                                // High byte of the 16-bit time; for 300 this is 0x01, followed by
                                // the low byte 0x2C.
                                nm[++runidx] = (byte)((sn.LO_Dimmtime_OFF & 0xFF00) >> 8);
                                nm[++runidx] = (byte)(sn.LO_Dimmtime_OFF & 0xFF);
                                break;
                            case (byte)BIDIB_PortConfig.DIMM_UP_8_8:
                                Array.Resize(ref nm, nm.Length + 3);
                                nm[++runidx] = (byte)BIDIB_PortConfig.DIMM_UP_8_8;
                                nm[++runidx] = (byte)((sn.LO_Dimmtime_ON & 0xFF00) >> 8);
                                nm[++runidx] = (byte)(sn.LO_Dimmtime_ON & 0xFF);
                                break;
                        }
                    }
                    OnNewMessage(_NodeAdr, (byte)MSG.BIDIB_MSG_LC_CONFIGX_SET, "MSG_LC_CONFIGX_SET", nm);
                }
            }
            else
            {
                nm = new byte[6];
                nm[0] = 1;
                nm[1] = sn.LO_Portnumber;
                nm[2] = sn.LO_Brighness_OFF;
                nm[3] = sn.LO_Brighness_ON;
                // The old format carries a single byte, so only the low byte is sent; a dim time
                // of 300 goes out as 44.
                nm[4] = (byte)(sn.LO_Dimmtime_OFF & 0xFF);
                nm[5] = (byte)(sn.LO_Dimmtime_ON & 0xFF);
                OnNewMessage(_NodeAdr, (byte)MSG.BIDIB_MSG_LC_CONFIG_SET, "MSG_LC_CONFIG_SET", nm);
            }
        }

        /// <summary>
        /// The four TextChanged handlers map their boxes to field codes 1 to 4 for TB_TextChanged
        /// and repaint the box.
        /// </summary>
        private void TB_LC_BrightnessOFF_TextChanged(object sender, EventArgs e)
        {
            TB_TextChanged(1, TB_LC_BrightnessOFF);
            TB_LC_BrightnessOFF.Refresh();
        }

        private void TB_LC_BrightnessON_TextChanged(object sender, EventArgs e)
        {
            TB_TextChanged(2, TB_LC_BrightnessON);
            TB_LC_BrightnessON.Refresh();
        }

        private void TB_LC_DimmOFF_TextChanged(object sender, EventArgs e)
        {
            TB_TextChanged(3, TB_LC_DimmOFF);
            TB_LC_DimmOFF.Refresh();
        }

        private void TB_LC_DimmON_TextChanged(object sender, EventArgs e)
        {
            TB_TextChanged(4, TB_LC_DimmON);
            TB_LC_DimmON.Refresh();
        }

        private void TB_LC_HumanName_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke; before a row is selected it does nothing.
            if (_SelModel == null) return;
            _SelModel.LO_HumanName = TB_LC_HumanName.Text;
            OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            MacroTools.ChangeHumanName(1, _SelModel.LO_Portnumber, _SelModel.LO_HumanName, OLV_MacroSteps);
         }

        private void TB_LC_HumanName_Leave(object sender, EventArgs e)
        {
            if (_SelModel == null) return;
            _SelModel.LO_HumanName = TB_LC_HumanName.Text;
            OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            MacroTools.ChangeHumanName(1, _SelModel.LO_Portnumber, _SelModel.LO_HumanName, OLV_MacroSteps);
        }


        /// <summary>
        /// Writing the text raises the box's TextChanged event, so slider moves reach the selected
        /// row through TB_TextChanged like typed values.
        /// </summary>
        private void trackBar_LC_BrightnessOFF_Scroll(object sender, EventArgs e)
        {
            TB_LC_BrightnessOFF.Text = Convert.ToString(trackBar_LC_BrightnessOFF.Value);
        }

        private void trackBar_LC_BrightnessON_Scroll(object sender, EventArgs e)
        {
            TB_LC_BrightnessON.Text = Convert.ToString(trackBar_LC_BrightnessON.Value);
        }

        private void trackBar_LC_DimmOFF_Scroll(object sender, EventArgs e)
        {
            TB_LC_DimmOFF.Text = Convert.ToString(trackBar_LC_DimmOFF.Value);
        }

        private void trackBar_LC_DimmON_Scroll(object sender, EventArgs e)
        {
            TB_LC_DimmON.Text = Convert.ToString(trackBar_LC_DimmON.Value);
        }


        /// <summary>
        /// Sends only the selected row's config; other rows are sent when they are selected and
        /// saved in turn.
        /// </summary>
        private void button_LC_LightPortSave_Click(object sender, EventArgs e)
        {
            if (_SelModel == null) return;
            SendLightPortConfigToNode(_SelModel);
        }


        /// <summary>
        /// The single-port buttons use the same action codes as the all-port buttons but pass all =
        /// false, so only _SelModel's port is addressed.
        /// </summary>
        private void button_LPSingleOn_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 1);
        }

        private void button_LPSingleOff_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 0);
        }

        private void button_LPSingleDimOn_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 3);
        }

        private void button_LPSingleDimOff_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 2);
        }

        private void button_LPSingleBlinkA_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 5);
        }

        private void button_LPSingleBlinkB_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 6);
        }

        private void button_LPSingleFlashA_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 7);
        }

        private void button_LPSingleFlashB_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 8);
        }

        private void button_LPSingleNeonOn_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 4);
        }

        private void button_LPSingleDoubleFlash_Click(object sender, EventArgs e)
        {
            LP_OpartionFor(false, 9);
        }

 
        /// <summary>
        /// Writes the light port rows to _UserDataDir/nodeconfig/ followed by _HexUID and
        /// "_AMPI.xml", replacing any existing file. The document holds a Nodeconfig root with a
        /// Masterdata element containing the HexUID and an Lport element with one Port per row;
        /// with no rows the Lport element is empty. A confirmation box names the file.
        /// </summary>
        private void TSB_Save_Click(object sender, EventArgs e)
        {
            string path;
            string flnm;

            // Save target is _UserDataDir/nodeconfig. The folder is created on first save.
            path = _UserDataDir + "/" + "nodeconfig";
            if (Directory.Exists(path) == false)
            {
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(path);
            }

            XmlDocument xdoc = new XmlDocument();
            XmlNode xrt = xdoc.CreateElement("Nodeconfig");
            XmlNode xitem = xdoc.CreateElement("Masterdata");
            xdoc.AppendChild(xrt);
            // LoadConfigXML compares this text with the current HexUID and ignores the file's port
            // data when they differ.
            xitem.InnerText = _HexUID;
            xrt.AppendChild(xitem);
            flnm = path + "/" + _HexUID + AccessoryMacroFile;



            SaveLightOutputPortsToXML(xdoc, xrt);

            xdoc.Save(flnm);

            string txt;
            if (delang)
            {
                txt = "Die Daten wurden in " + flnm + " gespeichert.";
            }
            else
            {
                txt = "Data are writen into " + flnm;
            }
            MessageBox.Show(txt);
        }

        /// <summary>
        /// Appends the Lport element and, for each row, a Port element with a Number attribute and
        /// a Data child. Data carries Status, Brightnessoff, Brightnesson, Dimmtimeoff, Dimmtimeon
        /// and Description. ReadLightOutPortsFromXML reads exactly these names, so renaming one
        /// breaks loading of new and existing files.
        /// </summary>
        private void SaveLightOutputPortsToXML(XmlDocument xd, XmlNode xr)
        {
            XmlNode xitem = xd.CreateElement("Item");
            XmlNode xlpt = xd.CreateElement("Lport");
            XmlNode xlpthuman = xd.CreateElement("Description");
            XmlAttribute xa = xd.CreateAttribute("Type");
            XmlAttribute xlptn = xd.CreateAttribute("Number");
            XmlAttribute xlptd = xd.CreateAttribute("Data");

            xr.AppendChild(xlpt);

            if (GlobalData.LO_ListData != null)
            {
                if (GlobalData.LO_ListData.Count > 0)
                {
                    foreach (ListNode LO_Item in GlobalData.LO_ListData)
                    {
                        xitem = xd.CreateElement("Port");
                        xlptn = xd.CreateAttribute("Number");
                        xlptn.Value = Convert.ToString(LO_Item.LO_Portnumber);
                        xitem.Attributes.Append(xlptn);
                        xlpt.AppendChild(xitem);

                        xlpthuman = xd.CreateElement("Data");
                        xlptd = xd.CreateAttribute("Status");
                        xlptd.Value = Convert.ToString(LO_Item.LO_Status);
                        xlpthuman.Attributes.Append(xlptd);
                        xlptd = xd.CreateAttribute("Brightnessoff");
                        xlptd.Value = Convert.ToString(LO_Item.LO_Brighness_OFF);
                        xlpthuman.Attributes.Append(xlptd);
                        xlptd = xd.CreateAttribute("Brightnesson");
                        xlptd.Value = Convert.ToString(LO_Item.LO_Brighness_ON);
                        xlpthuman.Attributes.Append(xlptd);
                        xlptd = xd.CreateAttribute("Dimmtimeoff");
                        xlptd.Value = Convert.ToString(LO_Item.LO_Dimmtime_OFF);
                        xlpthuman.Attributes.Append(xlptd);
                        xlptd = xd.CreateAttribute("Dimmtimeon");
                        xlptd.Value = Convert.ToString(LO_Item.LO_Dimmtime_ON);
                        xlpthuman.Attributes.Append(xlptd);
                        xlptd = xd.CreateAttribute("Description");
                        xlptd.Value = LO_Item.LO_HumanName;
                        xlpthuman.Attributes.Append(xlptd);
                        xitem.AppendChild(xlpthuman);
                    }
                }
            }
        }





        /// <summary>
        /// Reloads the saved values over the current rows, discarding unsaved changes in memory.
        /// </summary>
        private void TSB_Load_Click(object sender, EventArgs e)
        {
            LoadConfigXML(1);
        }

        /// <summary>
        /// Looks for the same file TSB_Save_Click writes, creating the folder if needed. A missing
        /// file logs only the first message and changes nothing. A Masterdata text that differs
        /// from _HexUID is logged and its data skipped. A match hands the document to
        /// ReadLightOutPortsFromXML. With XmlResolver set to null, loading does not fetch external
        /// resources named in the file.
        /// </summary>
        private void LoadConfigXML(byte pt)
        {
            string path;
            string flnm;
            string txt;
            
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;

            // Loads from _UserDataDir/nodeconfig, where TSB_Save_Click writes.
            path = _UserDataDir + "/" + "nodeconfig";
            if (Directory.Exists(path) == false)
            {
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(path);
            }
            flnm = path + "/" + _HexUID + AccessoryMacroFile;

            txt = "%%INFO: 1. Start to read XML for Node '" + _HexUID + "' from '" + flnm + "'\n"; 
            OnRemoteTxtMessage(txt, _NodeAdr, false, true);

            if (File.Exists(flnm) == true)
            {
                xdoc.Load(flnm);

                txt = "%%INFO: 2. Start to read XML for Node '" + _HexUID + "' from '" + flnm + "'\n";
                OnRemoteTxtMessage(txt, _NodeAdr, false, true);

                XmlNode xitemmaster = xdoc.SelectSingleNode("Nodeconfig/Masterdata");
                if (xitemmaster != null)
                {
                    if (String.Compare(Convert.ToString(xitemmaster.InnerText), _HexUID) == 0)
                    {
                        ReadLightOutPortsFromXML(xdoc);
                    }
                    else
                    {
                        txt = "%%Info: VendorCV - UID found - : " + Convert.ToString(xitemmaster.InnerText) +
                            ", but not for the selected node '" + _HexUID + "' \n";
                        OnRemoteTxtMessage(txt, _NodeAdr, false, true);
                    }

                }
            }
        }
        /// <summary>
        /// Copies each Port element's Data attributes into the row whose list index equals the
        /// Number attribute; this relies on SetupLightOutputTable building rows in port order.
        /// Numbers at or beyond the row count are skipped, so a file with 8 ports loaded for a node
        /// with 4 fills rows 0 to 3 only. A Description of "-" keeps the current name.
        /// </summary>
        private void ReadLightOutPortsFromXML(XmlDocument xd)
        {
            string txt;
            XmlNode NVarlist = xd.SelectSingleNode("Nodeconfig/Lport");
            if (NVarlist != null)
            {
                foreach (XmlNode LPItem in NVarlist.ChildNodes)
                {
                    if (LPItem.Name.CompareTo("Port") == 0)
                    {
                        txt = "%%XmlInfo:  found : " + LPItem.Name + "/Data\n";
                        OnRemoteTxtMessage(txt, _NodeAdr, false, true);
                        foreach (XmlNode LPIVItem in LPItem.ChildNodes)
                        {
                            if (LPIVItem.Name.CompareTo("Data") == 0)
                            {
                                // number according to list
                                Int32 idx = Convert.ToInt32(LPItem.Attributes["Number"].InnerText);
                                if (idx < GlobalData.LO_ListData.Count)
                                {
                                    txt = "%%XmlInfo:  found : " + idx + " - " + Convert.ToString(idx) +
                                        ", D: " + LPIVItem.Attributes["Description"].Value + ", " + LPIVItem.Attributes["Status"].Value + ", " + LPIVItem.Attributes["Brightnessoff"].Value +
                                        ", " + LPIVItem.Attributes["Brightnesson"].Value + ", " + LPIVItem.Attributes["Dimmtimeoff"].Value + ", " +
                                        LPIVItem.Attributes["Dimmtimeon"].Value + "\n";
                                    OnRemoteTxtMessage(txt, _NodeAdr, false, true);

                                    GlobalData.LO_ListData[idx].LO_Portnumber = Convert.ToByte(idx);
                                    // Loaded rows get technical names of the form LPort_n, unlike
                                    // the Light_n names given at table creation.
                                    GlobalData.LO_ListData[idx].LO_TechnicalName = "LPort_" + Convert.ToString(idx);
                                    if (LPIVItem.Attributes["Description"].Value.CompareTo("-") != 0)
                                    {
                                        GlobalData.LO_ListData[idx].LO_HumanName = LPIVItem.Attributes["Description"].Value;
                                    }
                                    GlobalData.LO_ListData[idx].LO_Type = 1;
                                    GlobalData.LO_ListData[idx].LO_Status = Convert.ToByte(LPIVItem.Attributes["Status"].Value);
                                    GlobalData.LO_ListData[idx].LO_Brighness_OFF = Convert.ToByte(
                                        LPIVItem.Attributes["Brightnessoff"].Value);
                                    GlobalData.LO_ListData[idx].LO_Brighness_ON = Convert.ToByte(
                                        LPIVItem.Attributes["Brightnesson"].Value);
                                    GlobalData.LO_ListData[idx].LO_Dimmtime_OFF = Convert.ToByte
                                        (LPIVItem.Attributes["Dimmtimeoff"].Value);
                                    GlobalData.LO_ListData[idx].LO_Dimmtime_ON = Convert.ToByte(LPIVItem.Attributes["Dimmtimeon"].Value);
                                }
                            }
                        }

                    }
                }
                OLV_LightOutput.RefreshObjects(GlobalData.LO_ListData);
            }
        }

        private byte CheckForByteRange(string val)
        {
            Int32 zw = Convert.ToInt32(val);
            if ((zw >= 0) && (zw < 0x100))
            {
                return (Convert.ToByte(zw));
            }
            return (0xFF); // out of range
        }

        /// <summary>
        /// The handler the form's FormClosed event is wired to, so Running is cleared however the
        /// window closes, including through NodeLost.
        /// </summary>
        private void ClosePlugIn(object sender, FormClosedEventArgs e)
        {
            Running = false;
        }

        #region Macro
        // Macro
        private void ErrorHandling(byte group, byte code)
        {
            string na;
            if (group == 0)
            {
                switch (code)
                {
                    case 1:
                        na = "%%Info  Macro: Feature FEATURE_CTRL_MAC_LEVEL not found on featurelist. Node: " + _HexUID + "\n";
                        OnRemoteTxtMessage(na, _NodeAdr, false, true);
                       break;
                    case 2:
                        na = "%%Info  Macro: Feature FEATURE_CTRL_MAC_LEVEL is 0. Node: " + _HexUID + "\n";
                        OnRemoteTxtMessage(na, _NodeAdr, false, true);
                        break;
                    case 3:
                        na = "%%Error  Macro: Feature FEATURE_CTRL_MAC_COUNT not found on featurelist. Node: " + _HexUID + "\n";
                        OnRemoteTxtMessage(na, _NodeAdr, false, true);
                        break;
                    case 4:
                        na = "%%Error  Macro: Feature FEATURE_CTRL_MAC_SIZE not found on featurelist. Node: " + _HexUID + "\n";
                        OnRemoteTxtMessage(na, _NodeAdr, false, true);
                        break;
                    default:
                        na = "%%Info  Macro: Unknown return code: " + string.Format("{0:X2}", code) + " Node: " + _HexUID + "\n";
                        OnRemoteTxtMessage(na, _NodeAdr, false, true);
                        break;
                }
            }
        }
        

        /// <summary>
        /// Sets the label Macro_Name
        /// </summary>
        /// <param name="lmn"></param>
        public void SetLabel_MacroName(string lmn)
        {
            Lable_MacroName.Text = lmn;
        }

        /// <summary>
        /// Checking enables the day, time and picker controls and sends the current start time
        /// unless bm.CellClickActive is set. Unchecking disables them and always tells bm that no
        /// timed start is used.
        /// </summary>
        private void CB_Time_CheckedChanged(object sender, EventArgs e)
        {
            if (CB_Time.Checked == true)
            {
                CB_StartDay.Enabled = true;
                CB_StartTime.Enabled = true;
                DTP_Macro.Enabled = true;
                if (bm.CellClickActive == false) SetMacroTime();
            }
            else
            {
                CB_StartDay.Enabled = false;
                CB_StartTime.Enabled = false;
                DTP_Macro.Enabled = false;
                bm.MacroStartTime(false);
            }

        }

        /// <summary>
        /// Like the other macro control handlers here, it leaves the macro untouched while
        /// bm.CellClickActive is true.
        /// </summary>
        private void CB_StartTime_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
                SetMacroTime();
        }

        private void CB_StartDay_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
                SetMacroTime();
        }

        /// <summary>
        /// Also skipped while bm.DTP_Macro_ProgramUpdate is set, so picker changes flagged that way
        /// are not sent back.
        /// </summary>
        private void DTP_Macro_ValueChanged(object sender, EventArgs e)
        {
            if ((bm.CellClickActive == false) && (bm.DTP_Macro_ProgramUpdate == false))
                SetMacroTime();
        }

        /// <summary>
        /// Minute and hour come from the picker, day and start mode from the combo indices, which
        /// are -1 when nothing is selected. For example, 07:30 with day index 2 and start index 0
        /// calls MacroStartTime(30, 7, 2, 0).
        /// </summary>
        private void SetMacroTime()
        {
            int min, hour, day, start;

            DateTime z1 = new DateTime();

            z1 = DTP_Macro.Value;
            min = z1.Minute;
            hour = DTP_Macro.Value.Hour;
            day = CB_StartDay.SelectedIndex;
            start = CB_StartTime.SelectedIndex;
            bm.MacroStartTime(min, hour, day, start);
        }

        /// <summary>
        /// Clamps to 1 to 250, so 0 becomes 1 and 255 becomes 250. Writing RTB_MacroSpeed.Text runs
        /// RTB_MacroSpeed_TextChanged synchronously, so bm.MacroSetSpeed receives the same value
        /// twice per scroll.
        /// </summary>
        private void TB_MacroSpeed_Scroll(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
            {
                int val;
                val = TB_MacroSpeed.Value;
                if (val > 250) val = 250;
                if (val < 1) val = 1;
                RTB_MacroSpeed.Text = Convert.ToString(val);
                bm.MacroSetSpeed(Convert.ToByte(val));
            }
        }

        /// <summary>
        /// Clamps to 0 to 250. Writing the text box runs RTB_MacroRepeat_TextChanged, which sends
        /// the same repeat count once more.
        /// </summary>
        private void TB_MacroRepeat_Scroll(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
            {
                int val;
                val = TB_MacroRepeat.Value;
                if (val > 250) val = 250;
                if (val < 0) val = 0;
                RTB_MacroRepeat.Text = Convert.ToString(val);
                bm.MacroSetRepeat(Convert.ToByte(val));
            }
        }

        /// <summary>
        /// Text that is not an integer is ignored. A number is clamped to 1 to 250 and moved to the
        /// trackbar with its Scroll handler detached for the assignment. The clamped value is not
        /// written back, so typing 300 sends 250 while the box still shows 300.
        /// </summary>
        private void RTB_MacroSpeed_TextChanged(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
            {
                int val;
                if (!Int32.TryParse(RTB_MacroSpeed.Text, out val)) return;
                if (val > 250) val = 250;
                if (val < 1) val = 1;

                // Detaching around the assignment keeps the Scroll handler from running for this
                // change and writing the text box back.
                TB_MacroSpeed.Scroll -= new EventHandler(TB_MacroSpeed_Scroll);
                TB_MacroSpeed.Value = val;
                TB_MacroSpeed.Scroll += new EventHandler(TB_MacroSpeed_Scroll);
                bm.MacroSetSpeed(Convert.ToByte(val));
            }
        }

        private void RTB_MacroRepeat_TextChanged(object sender, EventArgs e)
        {
            if (bm.CellClickActive == false)
            {
                int val;
                // Clamps to 0 to 250 like the speed box; non-numeric text leaves the repeat count
                // unchanged.
                if (!Int32.TryParse(RTB_MacroRepeat.Text, out val)) return;
                if (val > 250) val = 250;
                if (val < 0) val = 0;

                TB_MacroRepeat.Scroll -= new EventHandler(TB_MacroRepeat_Scroll);
                TB_MacroRepeat.Value = val;
                TB_MacroRepeat.Scroll += new EventHandler(TB_MacroRepeat_Scroll);
                bm.MacroSetRepeat(Convert.ToByte(val));
            }
        }


        /// <summary>
        /// Acts on the visible tab only: the macro tab asks bm for macro status and the light tab
        /// starts the per-port config requests. The pages are looked up by their Name key; on any
        /// other tab nothing is sent.
        /// </summary>
        private void TSB_ReadObjects_Click(object sender, EventArgs e)
        {
            if (TCMacroAccessory.SelectedTab == TCMacroAccessory.TabPages["TPMacro"])
            {
                bm.GetMacroStatus();
            }
            if (TCMacroAccessory.SelectedTab == TCMacroAccessory.TabPages["TPLightOutput"])
            {
                GetLPortStatus();
            }


        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            bm.ShowInfos();
        }

        /// <summary>
        /// The macro toolbar buttons forward directly to bm, which works on the macro selected in
        /// its own list.
        /// </summary>
        private void TSB_ReadFromNode_Click(object sender, EventArgs e)
        {
            bm.ReadMacroStepsFromNode(1); // for active container
        }

        private void TSB_WriteToNode_Click(object sender, EventArgs e)
        {
            // Sends the edited steps held by bm to the node; the save button below makes them
            // permanent.
            bm.SendMacroToNode();
        }

        private void TSB_SavePerm_Click(object sender, EventArgs e)
        {
            bm.SaveMacroPermanentNode();
        }

        private void TSB_StartOnNode_Click(object sender, EventArgs e)
        {
            bm.StartMacroOnNode();
        }

        private void TSB_StopMacro_Click(object sender, EventArgs e)
        {
            bm.StopMacroOnNode();
        }

        private void TSB_DeleteMacro_Click(object sender, EventArgs e)
        {
            bm.DeleteMacroOnNode();
        }

        /// <summary>
        /// Import and export hand file selection and the format to bm.
        /// </summary>
        private void TSB_ImportMacro_Click(object sender, EventArgs e)
        {
            bm.ReadSM();
        }

        private void TSB_ExportMacro_Click(object sender, EventArgs e)
        {
            bm.SaveSM();
        }

        #endregion

        #region MacroPopupToolStrip

        /// <summary>
        /// The step context menu items pass their sender and event args unchanged to bm, which acts
        /// on its own step selection and cut or copy buffer.
        /// </summary>
        private void Empty_step_above_Click(object sender, EventArgs e)
        {
            bm.Menu_Empty_step_above_Click(sender, e);
        }
        private void Empty_step_below_Click(object sender, EventArgs e)
        {
            bm.Menu_Empty_step_below_Click(sender, e);
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            bm.Menu_Delete_Click(sender, e);
        }

        private void Paste_step_above_Click(object sender, EventArgs e)
        {
            bm.Menu_Paste_step_above_Click(sender, e);
        }

        private void Paste_step_below_Click(object sender, EventArgs e)
        {
            bm.Menu_Paste_step_below_Click(sender, e);
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            bm.Menu_Copy_Click(sender, e);
        }

        private void Cut_Click(object sender, EventArgs e)
        {
            bm.Menu_Cut_Click(sender, e);
        }


        #endregion

    }
}
