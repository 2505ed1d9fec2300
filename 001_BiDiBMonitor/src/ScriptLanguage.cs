using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BiDiBLib;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace BiDiBMonitor
{
    #region ScriptLanguageClasses

    

    /// <summary>
    /// The whole interpreter state lives in fields shared by every method: the split script, the
    /// read position, the macro and accessory selection, the define and set tables and the wait
    /// flags. A run therefore depends on fields the caller fills before ScriptParserStart, such as
    /// _NodeAdr, _HexUID, _UID, ScriptNode, _NodeFeatureList, MaxMacros and MaxAccessories. Because
    /// of this shared state, one instance can run only one script at a time.
    /// </summary>
    [Serializable]
    public class ScriptLanguage
    {
         #region initscript

        /// <summary>
        /// Node address passed with every outgoing message and every log entry; ScriptParserStart
        /// prints its four bytes as two-digit hex joined by dots, for example 01.02.00.00.
        /// </summary>
        public byte[] _NodeAdr = new byte[4];
        //eventhandling for messages
        #region messagehandling

        public event EventHandler<BiDiBLib.MsgListEventArgs> NewMessageList
        {
            // Both accessors forward to NewMsgListEvent, so a handler added through either event
            // name ends up in the same invocation list.
            add { NewMsgListEvent += value; }
            remove { NewMsgListEvent -= value; }
        }
        public event EventHandler<BiDiBLib.MsgListEventArgs> NewMsgListEvent;
        /// <summary>
        /// Wraps the list in MsgListEventArgs and raises the event only when a handler is attached;
        /// with no subscriber the list is dropped silently.
        /// </summary>
        protected virtual void OnNewMessageList(List<MessageParam> ml)
        {
            BiDiBLib.MsgListEventArgs e = new BiDiBLib.MsgListEventArgs();
            e.MessageList = ml;
            if (NewMsgListEvent != null)
            {
                NewMsgListEvent(this, e);

            }
        }
        /// <summary>
        /// Public way for outside code to raise NewMsgListEvent with a ready-made list of messages.
        /// </summary>
        public void SendMessageList(List<MessageParam> ml)
        {
            OnNewMessageList(ml);
        }

        public event EventHandler<BiDiBLib.MsgEventArgs> NewMessage
        {
            // Same forwarding pattern: NewMessage and NewMsgEvent share one invocation list.
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }
        /// <summary>
        /// Every message this script produces leaves the class through this event; the class itself
        /// writes nothing to the bus, it only raises events.
        /// </summary>
        public event EventHandler<BiDiBLib.MsgEventArgs> NewMsgEvent;
        
        /// <summary>
        /// Packs address, message number, message name and payload into MsgEventArgs. The payload
        /// may be null, as it is for MSG_SYS_RESET, so subscribers have to allow for that.
        /// </summary>
        protected virtual void OnNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            BiDiBLib.MsgEventArgs e = new BiDiBLib.MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._MsgNum = MsgNum;
            e._adr = adr;
            if (NewMsgEvent != null)
            {
                NewMsgEvent(this, e);
            }
        }

        /// <summary>
        /// Public entry so code outside the class can send a message through the same event as the
        /// script does.
        /// </summary>
        public void OnRemoteNewMessage(byte[] adr, byte MsgNum, string mname, byte[] nm)
        {
            OnNewMessage(adr, MsgNum, mname, nm);
        }
        
        public event EventHandler<AccessoryReReadArgs> AccessoryReRead
        {
            add { AccessoryReReadEvent += value; }
            remove { AccessoryReReadEvent -= value; }
        }
        public event EventHandler<AccessoryReReadArgs> AccessoryReReadEvent;

        /// <summary>
        /// Raised by EndOfScript when at least one accessory was selected during the run; the args
        /// carry only the node address.
        /// </summary>
        protected virtual void OnAccessoryReRead(byte[] adr)
        {
            
            AccessoryReReadArgs e = new AccessoryReReadArgs();
            e._adr = adr;
            if (AccessoryReReadEvent != null)
            {
                AccessoryReReadEvent(this, e);

            }
        }
        /// <summary>
        /// Public wrapper so outside code can raise the same reread event.
        /// </summary>
        public void OnRemoteAccessoryReRead(byte[] adr)
        {
            OnAccessoryReRead(adr);
        }

        #endregion

        
        public event EventHandler<BiDiBLib.TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }
        public event EventHandler<BiDiBLib.TxtEventArgs> TxtMsgEvent;

        /// <summary>
        /// Log channel for all script output. timestamp and bothlogs are copied unchanged into
        /// _TimeStamp and _LogToFileAndTextbox; DebugOutputPortTypeList passes false for bothlogs,
        /// and every other call in this class passes true for both.
        /// </summary>
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            BiDiBLib.TxtEventArgs e = new BiDiBLib.TxtEventArgs();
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
        /// Public wrapper used by the reply handlers, which run outside the line loop, to write to
        /// the same log.
        /// </summary>
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }

        /// <summary>
        /// Used in this class only to turn a message number into its name for debug text in
        /// ForwardMessageToPlugIn.
        /// </summary>
        public BiDiBLib.BiDiBMsgHandler _bmh;
        /// <summary>
        /// Node being scripted. SendMacroStep reads its Fet list for feature id 70, and
        /// HandleConfigPort refuses a real run with 0xD3 when it is null.
        /// </summary>
        public BiDiBnode ScriptNode;


        /// <summary>
        /// Filled by define lines with a name and the text between quotes, both lowercased by
        /// ScriptLineParser. Lookups use List.Find, so the first definition of a name wins and a
        /// later define of the same name changes nothing.
        /// </summary>
        public List<VariableListItem> VarList = new List<VariableListItem>();
        /// <summary>
        /// Filled by set lines with a type, a number and a name taken from a variable's text. A
        /// name=%var% reference is resolved through the variable to an entry here, and again the
        /// first entry with that name wins.
        /// </summary>
        public List<TranslationListItem> TranslationList = new List<TranslationListItem>();
        /// <summary>
        /// Feature id and value pairs of the node. HandleSet, AccessoryToList and GetFeatureValue
        /// read it without a null check in real runs, so it has to be assigned before a run against
        /// a node.
        /// </summary>
        public List<NodeFeature> _NodeFeatureList;
        /// <summary>
        /// Hex UID text of the node. Null means there is no node: the run becomes a syntax check
        /// and SetCV sends nothing.
        /// </summary>
        public string _HexUID;
        /// <summary>
        /// Payload of MSG_VENDOR_ENABLE and MSG_VENDOR_DISABLE.
        /// </summary>
        public byte[] _UID = new byte[7];
        /// <summary>
        /// Script lines after splitting on '\n'; a '\r' from Windows line ends stays at the end of
        /// each line.
        /// </summary>
        public string[] Zeilen;
        public RichTextBox ScriptRTB;
        public bool ScriptIsActive;
        public XmlDocument NodeXDoc;
        public StreamReader ScriptFile;
        public string ScriptFileName;
        /// <summary>
        /// Counts the lines taken by ScriptHandler. It is reset to 0 after the first ScriptHandler
        /// call returns, and calls that resume the run keep counting from there.
        /// </summary>
        public int ScriptFileLineCount;
        /// <summary>
        /// Index of the next line to read. ScriptHandler increments it when it reads a line, so
        /// afterwards it equals that line's 1-based number, which TraceErr prints. Handlers that
        /// must run a line again after a reply decrement it before pausing.
        /// </summary>
        public int ZeilenIndex;
        /// <summary>
        /// Context for TraceErr: [0] says where the error is and [1] gives the offending value.
        /// ScriptHandler resets both to "None" and "null" before each line, and the failing check
        /// fills them.
        /// </summary>
        public string[] ErrorInfo = new string[2];
        /// <summary>
        /// Only the value 50 turns on the trace output anywhere in this class; any other value is
        /// silent.
        /// </summary>
        public byte DebugLevel;
        string DebugPrefix;
        /// <summary>
        /// Mode of the current run, stored so that reply handlers and timer ticks can resume
        /// ScriptHandler in the same mode.
        /// </summary>
        private bool OnlySyntaxCheck;
        /// <summary>
        /// True after the node acknowledged MSG_VENDOR_ENABLE. While it is true, set lines other
        /// than cv, config lines, unknown keywords and short lines first send MSG_VENDOR_DISABLE
        /// and run again after the acknowledgement.
        /// </summary>
        public bool VendorModeEnabled;

        /// <summary>
        /// Each WaitFor flag is set when a request goes out and cleared by the matching reply
        /// handler or by its timeout. ForwardMessageToPlugIn passes a reply on only while the flag
        /// for that reply is set.
        /// </summary>
        public bool WaitFor_MSG_ACCESSORY_PARA;
        public bool WaitFor_MSG_LC_MACRO;
        public bool WaitFor_MSG_LC_MACRO_STATE;
        public bool WaitFor_MSG_VENDOR_ACK;
        public bool WaitForCVAnswer;
        public bool WaitForVendorModeEnable;
        public bool WaitForVendorModeDisable;
        public bool VenderMode;

        /// <summary>
        /// These three keep a CV write pending across the vendor-enable round trip: HandleSetCV
        /// fills the two strings, SetCV sets the flag, and Handle_MSG_VENDOR_ACK calls SetCV again
        /// with the same strings.
        /// </summary>
        public bool WaitSetCV;
        public string CVNumStr;
        public string CVValStr;

        /// <summary>
        /// Selection made by select macro. SelectedMacroStep is the step number last sent, which
        /// the MSG_LC_MACRO reply is compared with. MaxMacros bounds macro numbers in real runs; it
        /// is read here but never set.
        /// </summary>
        public bool SelectedMacroActive;
        public byte SelectedMacro;
        public byte SelectedMacroStep;
        public byte MaxMacroSteps;
        public byte MaxMacros;
        /// <summary>
        /// Selection made by select accessory; MaxAccessories bounds accessory numbers in real
        /// runs.
        /// </summary>
        public bool SelectedAccessoryActive;
        public byte SelectedAccessory;
        public byte AccessoryAskFor;
        public byte MaxAccessoryAspects;
        public byte MaxAccessories;
        public byte MacroStepIndex;
        /// <summary>
        /// Set by HandleAddMacroStep for each step line; servo and backlight steps need targetFound
        /// before they accept action=start.
        /// </summary>
        public bool targetFound;
        public bool delayFound;

        /// <summary>
        /// Table of script step keywords built by InitPortTypeList: keyword, allowed action regex
        /// and type code. The AddSetPType methods look themselves up in it by keyword.
        /// </summary>
        List<PortTypeItem> _PortTypes = new List<PortTypeItem>();
        /// <summary>
        /// One item per select accessory, holding the aspect-to-macro map that add aspect edits. A
        /// non-empty list makes EndOfScript raise AccessoryReRead.
        /// </summary>
        List<AccessoryParameterItem> _AccessoryParamter = new List<AccessoryParameterItem>();
        /// <summary>
        /// One item per macro number selected, holding the next free step number. EndOfScript
        /// writes an end mark after the last step of each item.
        /// </summary>
        List<SelectedMacroItem> _SelectedMacros = new List<SelectedMacroItem>();
        /// <summary>
        /// Source of the port type and port parameter lists that ScriptParserStart loads. These
        /// lists drive the config regexes, the parameter parsing and the type enums put into config
        /// messages.
        /// </summary>
        BiDiBLib.PortTypeHandler _PortTypeH = new BiDiBLib.PortTypeHandler();
        XmlDocument XmlParaDoc = new XmlDocument();
        /// <summary>
        /// Windows Forms timers, which raise Tick through the UI message loop. Their Tick handlers
        /// are attached only by the matching Init methods, and every handler calls Stop first, so
        /// each timer fires once per Start.
        /// </summary>
        public Timer _WaitTimer = new Timer();
        public Timer _WaitVendorTimer = new Timer();
        public Timer _Wait_MSG_ACCESSORY_PARA_Timer = new Timer();
        public Timer _Wait_MSG_LC_MACRO_STATE_Timer = new Timer();
        public Timer _Wait_MSG_LC_MACRO_Timer = new Timer();
        
        /// <summary>
        /// Built anew for each run from the XML type names, in the form =(name|name|...)\b;
        /// HandleConfigPort searches the config line with it.
        /// </summary>
        public string ptypeRegex;
        public string pparamRegex;
        /// <summary>
        /// Chooses the MSG_LC_CONFIGX_SET builder over MSG_LC_CONFIG_SET in HandleConfigPort; it is
        /// cleared at each start and again before each config port line.
        /// </summary>
        bool versionsix = false;
        public string ScriptLanguageFile;
        /// <summary>
        /// Starts a run or a check of Scripttext. It returns 0 when all lines ran, a pause code
        /// from 0x11 to 0x14 while the run waits, or an error code above 0x70 that has already been
        /// reported. After a pause, the remaining lines are run later by reply and timer handlers
        /// calling ScriptHandler.
        /// </summary>
        public byte ScriptParserStart(string Scripttext, bool syntaxcheck)
        {
            // Overwritten by the XML load below before it is read.
            byte retval = 0xA4;

            //Init ScriptVariables
            VarList.Clear();
            TranslationList.Clear();
            InitPortTypeList();
            _AccessoryParamter.Clear();
            _SelectedMacros.Clear();


            // All wait and selection flags are reset, so flags left behind by an aborted run
            // cannot hold up this one.
            VendorModeEnabled = false;
            WaitFor_MSG_VENDOR_ACK = false;
            WaitFor_MSG_ACCESSORY_PARA = false;
            WaitFor_MSG_LC_MACRO = false;
            WaitFor_MSG_LC_MACRO_STATE = false;
            WaitForVendorModeDisable = false;
            WaitForVendorModeEnable = false;
            WaitSetCV = false;
            SelectedAccessoryActive = false;
            SelectedMacroActive = false;
            // Stored before the override below, so a later resume uses the caller's flag even when
            // _HexUID is null and this call runs as a check.
            OnlySyntaxCheck = syntaxcheck;
            // The prefix marks every log line of this run as a check or a real run.
            if (syntaxcheck || _HexUID == null)
            {
                DebugPrefix = "%%Script (check): ";
            }
            else
            {
                DebugPrefix = "%%Script (run): ";
            }
            
            

            // Without a node UID the run is forced into a syntax check for this call and the
            // banner says so.
            if (_HexUID == null)
            {
                syntaxcheck = true;
                OnTxtMessage(DebugPrefix + " ------------------------------ \n", _NodeAdr, true, true);
                OnTxtMessage(DebugPrefix + " running a syntaxcheck only\n", _NodeAdr, true, true);
                OnTxtMessage(DebugPrefix + " ------------------------------ \n", _NodeAdr, true, true);
            }
            else
            {
                OnTxtMessage(DebugPrefix + " ------------------------------ \n", _NodeAdr, true, true);
                OnTxtMessage(DebugPrefix + " running on Node " + _HexUID + " with Adr." + string.Format("{0:X2}", _NodeAdr[0]) + "." +
                                                                                           string.Format("{0:X2}", _NodeAdr[1]) + "." +
                                                                                           string.Format("{0:X2}", _NodeAdr[2]) + "." +
                                                                                           string.Format("{0:X2}", _NodeAdr[3]) + "\n", _NodeAdr, true, true);
                OnTxtMessage(DebugPrefix + " ------------------------------ \n", _NodeAdr, true, true);
            }
            // fetch porttypeinfo to list and generate regularexpressions
            versionsix = false;
            // Codes below 0x70 mean the list loaded. The port types are read only after the
            // parameters loaded, and any XML error code stops the start before a single line runs.
            retval = _PortTypeH.GeneratePortParameterList();
            if (retval < 0x70)
                retval = _PortTypeH.GeneratePortTypeList();
            if (retval < 0x70)
            {
                // Both regexes must exist before the first line runs, because config port lines
                // are matched against them.
                ptypeRegex = MakeRegExForPortType();
                pparamRegex = MakeRegExForPortParameter();
                // Split keeps '\r' at line ends and always returns at least one element, so an
                // empty text gives one empty line.
                Zeilen = Scripttext.Split('\n');
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + " Zeilen = " + Convert.ToString(Zeilen.Count()) + "\n", _NodeAdr, true, true);
                // Because Split always returns at least one element, this test depends only on
                // retval being 0; the non-short-circuit & evaluates both sides.
                if ((Zeilen.Count() > 0) & (retval == 0))
                {
                    ZeilenIndex = 0;
                    ScriptIsActive = true;
                    // The wait cursor stays on until ScriptHandler reaches the end of the lines.
                    Cursor.Current = Cursors.WaitCursor;

                    // Runs lines until the first pause or error; a pause code is passed back to
                    // the caller unchanged.
                    retval = ScriptHandler(syntaxcheck, false);
                    ScriptFileLineCount = 0;
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + " ScriptIsActive= " + ScriptIsActive + "\n", _NodeAdr, true, true);
                }
                else
                {
                    if (retval == 0)
                        retval = 0xA3;
                }
            }

            // Only codes above 0x70 are errors. Pause codes and 0 are returned without any
            // message.
            if (retval > 0x70)
            {
                TraceErr(retval, ScriptLine, ZeilenIndex);
            }
            return retval;
        }

        /// <summary>
        /// Joins every XML port type name into one alternation; for example, light and switch give
        /// =(light|switch)\b. The names go in as regex text without escaping, and calc_after is
        /// true only before the first name, so no '|' comes before it.
        /// </summary>
        private string MakeRegExForPortType()
        {
            string _regexStr = String.Empty;
            bool calc_after = true;
            _regexStr = @"=(";
            foreach (PortTypeXMLItem _PortItem in _PortTypeH.PortTypeList)
            {
                if (!calc_after)
                {
                    _regexStr = _regexStr + "|";
                    
                }

                _regexStr = _regexStr + _PortItem.porttype;
                calc_after = false;
            }
            _regexStr = _regexStr + @")\b";
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " ptregex = " + _regexStr + "\n", _NodeAdr, true, true);
            return _regexStr;
        }

        /// <summary>
        /// Same construction over the parameter texts of the XML list; the result is kept in
        /// pparamRegex.
        /// </summary>
        private string MakeRegExForPortParameter()
        {
            string _regexStr = String.Empty;
            bool calc_after = true;
            _regexStr = @"=(";
            foreach (BiDiBLib.ParameterItem _PortItem in _PortTypeH.PortParameterList)
            {
                if (!calc_after)
                {
                    _regexStr = _regexStr + "|";

                }

                _regexStr = _regexStr + _PortItem.paramtext;
                calc_after = false;
            }
            _regexStr = _regexStr + @")\b";
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " ptregex = " + _regexStr + "\n", _NodeAdr, true, true);
            return _regexStr;
        }


        /// <summary>
        /// Rebuilds the table of step keywords used by add step. Real port kinds carry their port
        /// type code (switch 0x00, light 0x01, servo 0x02, sound 0x03, motor 0x04, analog 0x05,
        /// backlight 0x06). Pseudo kinds carry 0xff in both ptype and delay, and the AddSetPType
        /// methods choose their actual codes. regexstr lists the action words each kind accepts.
        /// </summary>
        private void InitPortTypeList()
        {
            PortTypeItem _item = new PortTypeItem();
            _item.script_ptype = "light";
            // The \b after the group makes action=offx fail instead of matching off, and
            // alternation order does not matter here because none of these words is a prefix of
            // another.
            _item.regexstr = @"action=(on|off|up|down|neon|blinka|blinkb|flasha|flashb|doubleflash)\b";
            _item.ptype = 0x01;
            _item.delay = 0;
            // The list is cleared only after the first item is built; the item itself is new, so
            // no old entry survives the rebuild.
            _PortTypes.Clear();
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "servo";
            _item.regexstr = @"action=(start)\b";
            _item.ptype = 0x02;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "backlight";
            _item.regexstr = @"action=(start)\b";
            _item.ptype = 0x06;
            _item.delay = 0;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "switch";
            _item.regexstr = @"action=(on|off)\b";
            _item.ptype = 0x00;
            _item.delay = 0;
            _PortTypes.Add(_item);

          
            _item = new PortTypeItem();
            _item.script_ptype = "motor";
            _item.regexstr = @"action=(nothing)\b";
            _item.ptype = 0x04;
            _item.delay = 0;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "sound";
            _item.regexstr = @"action=(nothing)\b";
            _item.ptype = 0x03;
            _item.delay = 0;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "analog";
            _item.regexstr = @"action=(nothing)\b";
            _item.ptype = 0x05;
            _item.delay = 0;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "critical";
            _item.regexstr = @"action=(begin|end)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "flag";
            // Here query comes before query0. For action=query0, query matches first, the
            // following \b fails on '0', and the regex backtracks to query0, so the right word is
            // still found.
            _item.regexstr = @"action=(clear|query|set|query0|query1)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "accessoryokay";
            _item.regexstr = @"action=(no_feedback|query0|query1)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "input";
            _item.regexstr = @"action=(query0|query1)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "macro";
            _item.regexstr = @"action=(start|stop|end)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            _item = new PortTypeItem();
            _item.script_ptype = "delay";
            _item.regexstr = @"action=(fix|random)\b";
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            // moveservoquery has no action regex; AddSetPTypeMoveservoquery never runs a regex for
            // it, so the null is never matched.
            _item = new PortTypeItem();
            _item.script_ptype = "moveservoquery";
            _item.regexstr = null;
            _item.ptype = 0xff;
            _item.delay = 0xff;
            _PortTypes.Add(_item);

            // At debug level 50 the whole table is dumped once per run.
            if (DebugLevel == 50)
            {
                OnTxtMessage("%%PortList: Count = " + _PortTypes.Count() + "\n", _NodeAdr, true, true);
                DebugOutputPortTypeList();
            }
           
        }
        /// <summary>
        /// Prints the table in fixed-width, left-aligned columns; string.Format prints a null
        /// regexstr as empty text.
        /// </summary>
        private void DebugOutputPortTypeList()
        {
            string p = String.Empty;
            string hex;
            string nhex;
            p = "%%PortList: " + string.Format("{0,-15}", "ptype") + string.Format("{0,-5}", "Hex") + string.Format("{0,-6}", "delay") + string.Format("{0,-120}", "RegEx") + "\n";
            OnTxtMessage(p, _NodeAdr, true, false);

            foreach (PortTypeItem _li in _PortTypes)
            {
                hex = "0x" + string.Format("{0:X2}", _li.ptype);
                nhex = "0x" + string.Format("{0:X2}", _li.delay);
                p = "%%PortList: " + string.Format("{0,-15}", _li.script_ptype) + string.Format("{0,-5}", hex) + string.Format("{0,-6}", nhex) + string.Format("{0,-120}", _li.regexstr);
                p += "\n";
                OnTxtMessage(p, _NodeAdr, true, false);
            }
        }
        #endregion

        /// <summary>
        /// Called by timer ticks and reply handlers. A code above 0x70 ends the run and is reported
        /// without a script line; a lower code only leaves a debug trace.
        /// </summary>
        public void ScriptHandlerTimeout(byte ErrCode)
        {
            if (ErrCode > 0x70)
            {
                ScriptIsActive = false;
                TraceErr(ErrCode, null, ZeilenIndex);
            }
           
           
           
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " ScriptHandlerTimeout(byte ErrCode), ScriptIsActive= " + ScriptIsActive + "\n", _NodeAdr, true, true);        
        }
        /// <summary>
        /// Runs lines from ZeilenIndex until one returns nonzero or the text ends. A pause leaves
        /// ScriptIsActive true so that a later call continues. FromAnswer marks calls from reply
        /// and timer handlers, whose errors are reported inside this method.
        /// </summary>
        public byte ScriptHandler(bool syntaxcheck, bool FromAnswer)
        {

            byte retval = 0;
            bool dowait = WaitFor_MSG_VENDOR_ACK;
            dowait = WaitFor_MSG_ACCESSORY_PARA;
            dowait = WaitFor_MSG_LC_MACRO;
            dowait = WaitFor_MSG_LC_MACRO_STATE;
            dowait = WaitForVendorModeDisable;
            dowait = WaitForVendorModeEnable;

            // A stopped or finished run does nothing here; the FromAnswer block below then sees
            // retval 0.
            if (ScriptIsActive && !(dowait))
            {
                // Any nonzero code ends the loop, pause codes included. The paused line has
                // already been consumed, so the next call starts at the following line unless the
                // handler moved ZeilenIndex back.
                while ((ZeilenIndex < Zeilen.Count()) & (retval == 0))
                {
                    ErrorInfo[0] = "None";
                    ErrorInfo[1] = "null";
                    ScriptLine = Zeilen[ZeilenIndex++];
                    ScriptFileLineCount++;
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "ZeilenIndex: " + string.Format("{0:X2}", ZeilenIndex) + "\n", _NodeAdr, true, true);


                    // Lines of two characters or fewer are not parsed, which covers empty lines
                    // and a lone '\r'.
                    if (ScriptLine.Length > 2)
                    {

                        // A line starting with // is skipped and retval stays 0, so the loop goes
                        // on.
                        if (ScriptLine.Substring(0, 2) != "//")
                        {
                            retval = ScriptLineParser(ScriptLine, syntaxcheck);
                        }
                        // An error stops the run at once; ScriptParserStart or the FromAnswer
                        // block reports it.
                        if (retval > 0x70)
                        {
                            ScriptIsActive = false;
                        }
                    }
                    else
                        if (VendorModeEnabled)
                        {
                            // A short line in vendor mode first leaves vendor mode. The disable is
                            // sent, the line is put back, and 0x12 pauses the run until
                            // Handle_MSG_VENDOR_ACK sees the acknowledgement or the 1500 ms vendor
                            // timer aborts with 0xB2. On the rerun VendorModeEnabled is false and
                            // the line is simply skipped.
                            WaitForVendorModeDisable = true;
                            retval = 0x12;
                            WaitForVendorModeDisable = true;
                            byte num;
                            num = 0x15;
                            OnNewMessage(_NodeAdr, num, "MSG_VENDOR_DISABLE", _UID);
                            ZeilenIndex--;
                            _WaitVendorTimer.Start();
                        }
                }

                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "retval: 0x" + string.Format("{0:X2}", retval) + "\n", _NodeAdr, true, true);
                if (retval > 0x70)
                {
                    ScriptIsActive = false;
                }

                // All lines are done, so the run ends. Only a real run writes macro end marks and
                // asks for accessory rereads.
                if (ZeilenIndex >= Zeilen.Count())
                {
                    ScriptIsActive = false;
                    Cursor.Current = Cursors.Default;
                    if (!syntaxcheck)
                        EndOfScript();
                }
            }
            // For calls from reply handlers the error is reported here and 0 is returned. The
            // caller's retval > 0x70 check then does not report it a second time through
            // ScriptHandlerTimeout.
            if (FromAnswer)
            {
                if (retval > 0x70)
                {
                    TraceErr(retval, ScriptLine, ZeilenIndex);
                    if (FromAnswer)
                        retval = 0;
                }

            }
            return retval;
        }



        #region outputstuff
        /// <summary>
        /// Clears every wait flag and stops all timers, so no late reply or tick can resume the
        /// finished script. It then closes each selected macro and asks for an accessory reread
        /// when accessories were used.
        /// </summary>
        private void EndOfScript()
        {
            WaitFor_MSG_ACCESSORY_PARA = false;
            WaitFor_MSG_VENDOR_ACK = false;
            WaitFor_MSG_LC_MACRO = false;
            WaitFor_MSG_LC_MACRO_STATE = false;
            WaitForVendorModeDisable = false;
            WaitForVendorModeEnable = false;
            WaitSetCV = false;
            _Wait_MSG_ACCESSORY_PARA_Timer.Stop();
            _Wait_MSG_LC_MACRO_STATE_Timer.Stop();
            _Wait_MSG_LC_MACRO_Timer.Stop();
            _WaitTimer.Stop();
            _WaitVendorTimer.Stop();

            // Each SelectedMacroItem gets an end mark at its nextstep, the first step number the
            // script did not write.
            if (_SelectedMacros.Count() > 0)
            {
                foreach (SelectedMacroItem _mi in _SelectedMacros)
                {
                    EndOfMacroAndSave(_mi.macronum, _mi.nextstep);

                }
            }



            if (_AccessoryParamter.Count() > 0)
            {
                OnAccessoryReRead(_NodeAdr);
                
            }



        }

        /// <summary>
        /// Looks the macro up by number and sends two messages without waiting for any reply. Both
        /// go out even when the run ends normally after a long series of paused steps.
        /// </summary>
        private void EndOfMacroAndSave(byte macronum, byte macrostep)
        {
            SelectedMacroItem _smi = _SelectedMacros.Find(delegate(SelectedMacroItem Item) { return Item.macronum == macronum; });

            if (_smi != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + " Send EndMark to Macro '" + macronum + "' at step '" + _smi.nextstep + "'\n", _NodeAdr, true, true);


                // Same six-byte layout as SendMacroStep: macro, step, delay, port type, port
                // number, port status. Here delay and type are both 255, and port and status are
                // 0.
                byte[] arg = new byte[6];
                arg[0] = _smi.macronum;
                arg[1] = _smi.nextstep;
                arg[2] = 255;
                arg[3] = 255;
                arg[4] = 0;
                arg[5] = 0;

                OnNewMessage(_NodeAdr, 0x49, "MSG_LC_MACRO_SET", arg);			// set an EndMark in macro #
                arg = new byte[2];
                arg[0] = _smi.macronum;
                arg[1] = 0xFD;
                OnNewMessage(_NodeAdr, 0x48, "MSG_LC_MACRO_HANDLE", arg);	// save macro to EEPROM


            }

        }
        #endregion

        #region scripthandling
        /// <summary>
        /// Line last read by ScriptHandler, kept so TraceErr can be given the line's text.
        /// </summary>
        string ScriptLine;
        /// <summary>
        /// Strips a trailing // comment, lowercases the line and dispatches on its first word. The
        /// keyword regex is not anchored, so any first word containing a keyword selects it:
        /// settings runs set and await runs wait.
        /// </summary>
        private byte ScriptLineParser(string Line, bool syntaxcheck)
        {
            byte retval = 0;
            string keystr;
            string valuestr; 
            int match_index;
            int si;
            // Comment text after // is cut before any parsing, so // cannot appear inside a value
            // or a defined text.
            si = Line.IndexOf(@"//");
            if (si >= 0)
                Line = Line.Substring(0, si);
            // Lowercasing makes keywords, variable names and values case-insensitive; define texts
            // are stored lowercased too.
            Line = Line.ToLower();
            // Without a space the whole line is the keyword and, since match_index is -1, valuestr
            // below is the whole line as well: a line reset gives reset for both keystr and
            // valuestr.
            match_index = Line.IndexOf(" ");
            if (match_index >= 0)
                keystr = Line.Substring(0, match_index);
            else
                keystr = Line.Substring(0);
            Match oMatch = Regex.Match(keystr, @"(set|define|config|reset|add|wait|select|reselect|head)");
            valuestr = Line.Substring(match_index + 1);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + keystr + " - |" + valuestr + "\n", _NodeAdr, true, true);
            if (oMatch.Success)
            {
                // From here keystr is the matched keyword, not the whole first word.
                keystr = oMatch.Value;
                
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Match = " + keystr + " - |" + valuestr + "\n", _NodeAdr, true, true);
                if (keystr == "define")
                {

                    retval = HandleDefine(valuestr, syntaxcheck);
                }
                if ((keystr == "set") & (retval == 0))
                {

                    retval = HandleSet(valuestr, syntaxcheck);
                }
                if ((keystr == "add") & (retval == 0))
                {

                    retval = HandleAdd(valuestr, syntaxcheck);
                }
                if ((keystr == "select") & (retval == 0))
                {

                    retval = HandleSelect(valuestr, syntaxcheck);
                }
                if ((keystr == "reset") & (retval == 0))
                {

                    retval = HandleReset(valuestr, syntaxcheck);
                }
                if ((keystr == "wait") & (retval == 0))
                {

                    retval = HandleWait(valuestr, syntaxcheck);
                }
                if ((keystr == "config") & (retval == 0))
                {
                    retval = HandleConfig(valuestr, syntaxcheck);

                }
                // reselect and head are accepted and do nothing, returning 0.
                if (keystr == "reselect")
                {
                }
                if (keystr == "head")
                {

                }
            }
            else
                if(VendorModeEnabled)
                {
                    // An unknown first word is ignored with 0 when vendor mode is off. In vendor
                    // mode it first triggers MSG_VENDOR_DISABLE, is put back and is read again
                    // after the acknowledgement, when it is then ignored.
                    WaitForVendorModeDisable = true;
                    retval = 0x12;
                    WaitForVendorModeDisable = true;
                    byte num;
                    num = 0x15;
                    OnNewMessage(_NodeAdr, num, "MSG_VENDOR_DISABLE", _UID);
                    ZeilenIndex--;
                    _WaitVendorTimer.Start();
                }
            return retval;
        }

 
        /// <summary>
        /// Turns a code into text, logs it and shows a modal MessageBox that blocks until it is
        /// closed. Zeilennummer is ZeilenIndex after the line was read, so it is the 1-based number
        /// of the failing line. Codes without a case print the generic text with the code in
        /// decimal: 0xC4 gives Errorcode = 196.
        /// </summary>
        private void TraceErr(byte errcode, string ScriptZeile, int Zeilennummer)
        {
            string errline = DebugPrefix + "An unknown error found in Scriptfile, Errorcode = " +errcode;

            switch (errcode)
            {
                case 0xA5:
                    errline = DebugPrefix + "Quotation error in Line " + Convert.ToString(Zeilennummer);

                    break;
                case 0xA2:
                    errline = DebugPrefix + "Parameter missing in Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xA6:
                    errline = DebugPrefix + "Item to set is missing in Line " + Convert.ToString(Zeilennummer);
                    break;
                // 0xA7, 0xA9, 0xA8 and 0xAC take their details from ErrorInfo, which the failing
                // check fills just before returning.
                case 0xA7:
                    errline = DebugPrefix + "Value '" + ErrorInfo[1] + "' is out of range at '"+ErrorInfo[0]+"'. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xA9:
                    errline = DebugPrefix + "Value '" + ErrorInfo[1] + "' is not number at '" + ErrorInfo[0] + "'. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xA8:
                    errline = DebugPrefix + "Value '" + ErrorInfo[1] + "' in at '" + ErrorInfo[0]+"', is not valid on this node or value is higher as the nodefeature. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAA:
                    errline = DebugPrefix + "Item to set, is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAB:
                    errline = DebugPrefix + "Variable missing in Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAC:
                    errline = DebugPrefix + "Variable '" + ErrorInfo[0] + "' not defined. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAD:
                    errline = DebugPrefix + "Waittime is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAE:
                    errline = DebugPrefix + "CV-Number is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB0:
                    errline = DebugPrefix + "CV-Value is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xAF:
                    errline = DebugPrefix + "CV-Number is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB1:
                    errline = DebugPrefix + "CV-Value is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                // Timeout and XML texts carry no line number, because they come from timers or
                // from the XML load rather than from a script line.
                case 0xB2:
                    errline = DebugPrefix + "Timeout till waiting on a Vendor-Message";
                    break;
                case 0xB3:
                    errline = DebugPrefix + "No valid item in select-command. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB4:
                    errline = DebugPrefix + "No valid value in select-command. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB5:
                    errline = DebugPrefix + "Item is out of range in select-command. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB6:
                    errline = DebugPrefix + "No translation for variable. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB7:
                    errline = DebugPrefix + "Item to add is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB8:
                    errline = DebugPrefix + "Porttype not found. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xB9:
                    errline = DebugPrefix + "Delay in 'add step' is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBA:
                    errline = DebugPrefix + "Target in 'add step' is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBB:
                    errline = DebugPrefix + "Action in 'add step' is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBC:
                    errline = DebugPrefix + "'name=' or 'number=' not found in Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBD:
                    errline = DebugPrefix + "No Macro selected. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBE:
                    errline = DebugPrefix + "No Accessory selected. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xBF:
                    errline = DebugPrefix + "Target not defined. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC0:
                    errline = DebugPrefix + "Number of Aspect is no valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC1:
                    errline = DebugPrefix + "Number of Aspect is missing. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC2:
                    errline = DebugPrefix + "Number of Aspect is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC3:
                    errline = DebugPrefix + "Timeout at MSG_ACCESSORY_PARA. Line " + Convert.ToString(Zeilennummer);
                    break;

                case 0xC5:
                    errline = DebugPrefix + "Accessory not in List. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC6:
                    errline = DebugPrefix + "Aspect is not the next free one. Line " + Convert.ToString(Zeilennummer);
                    break;

                case 0xC7:
                    errline = DebugPrefix + "No valid answer from Node (MSG_LC_MACRO). Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xC8:
                    errline = DebugPrefix + "No valid answer from Node (MSG_LC_MACRO_STATE). Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xCB:
                    errline = DebugPrefix + "Config item is not valid. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xCC:
                    errline = DebugPrefix + "Config item is missing. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xCD:
                    errline = DebugPrefix + "No valid Porttype found at 'config port'. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xCE:
                    errline = DebugPrefix + "Porttype is not defined in XML. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xCF:
                    errline = DebugPrefix + "BiDiB-Message in XML is not supported in this Monitor-Version. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xD0:
                    errline = DebugPrefix + "Feature for this action, does not exist on this node. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xD1:
                    errline = DebugPrefix + "Paramter is out of range. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xD2:
                    errline = DebugPrefix + "Outtype is not Valid for this BiDiB-Message. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xD3:
                    errline = DebugPrefix + "BiDiBNode is not selected. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xD4:
                    errline = DebugPrefix + "To many parameters for MSG_LC_CONFIG. Line " + Convert.ToString(Zeilennummer);
                    break;

                #region XML

                

                // Codes 0x71 to 0x87 come from the PortTypeHandler XML load in ScriptParserStart,
                // before any line runs.
                case 0x71:
                    errline = DebugPrefix + "XML: Portparemeter-XML file not found.";
                    break;
                case 0x72:
                    errline = DebugPrefix + "XML: Attribute 'msg' missing in definition of Port.";
                    break;
                case 0x7F:
                    errline = DebugPrefix + "XML: Attribute 'name' missing in definition of Port";
                    break;
                case 0x80:
                    errline = DebugPrefix + "XML: Attribute 'outtype' missing in definition of Port";
                    break;
                case 0x73:
                    errline = DebugPrefix + "XML: Attribute 'place' missing in definition of Portparemeter.";
                    break;
                case 0x74:
                    errline = DebugPrefix + "XML: Attribute 'text' missing in definition of Portparemeter.";
                    break;
                case 0x75:
                    errline = DebugPrefix + "XML: Attribute 'min' missing in definition of Portparemeter.";
                    break;
                case 0x76:
                    errline = DebugPrefix + "XML: Attribute 'max' missing in definition of Portparemeter.";
                    break;
                case 0x77:
                    errline = DebugPrefix + "XML: Attribute 'type' missing in definition of Portparemeter.";
                    break;
                case 0x78:
                    errline = DebugPrefix + "XML: No Parameter defined.";
                    break;
                case 0x85:
                    errline = DebugPrefix + "XML: No Porttype defined.";
                    break;
                case 0x79:
                    errline = DebugPrefix + "XML: Portparameter 'enum' is out of range (0-255).";
                    break;
                case 0x86:
                    errline = DebugPrefix + "XML: Porttype 'enum' is out of range (0-255).";
                    break;
                case 0x7A:
                    errline = DebugPrefix + "XML: Portparameter 'type' is not valid.";
                    break;
                case 0x7B:
                    errline = DebugPrefix + "XML: Portparameter 'min' is not valid.";
                    break;
                case 0x7C:
                    errline = DebugPrefix + "XML: Portparameter 'max' is not valid.";
                    break;
                case 0x7D:
                    errline = DebugPrefix + "XML: Portparameter 'min' is out of range.";
                    break;
                case 0x7E:
                    errline = DebugPrefix + "XML: Portparameter 'max' is out of range.";
                    break;
                case 0x81:
                    errline = DebugPrefix + "XML: Portparameter 'bidibname' missing.";
                    break;
                case 0x84:
                    errline = DebugPrefix + "XML: Porttype 'bidibname' missing.";
                    break;
                case 0x82:
                    errline = DebugPrefix + "XML: Porttype 'port_enum' missing.";
                    break;
                case 0x83:
                    errline = DebugPrefix + "XML: Porttype 'text' missing.";
                    break;
                case 0x87:
                    errline = DebugPrefix + "XML: Porttype 'feature' missing.";
                    break;
                #endregion

                #region Programmerrors

                // These codes mean a keyword passed the step regex but has no working entry in
                // _PortTypes or no support in the step switch.
                case 0xE1:
                    errline = DebugPrefix + "PROGRAMERR: Porttype not found in Regex-List. Line " + Convert.ToString(Zeilennummer);
                    break;
                case 0xE2:
                    errline = DebugPrefix + "PROGRAMERR: Porttype ist not supported, at the programmversion. Line " + Convert.ToString(Zeilennummer);
                    break;
                #endregion
            }

            // Logged before the MessageBox, so the log already has the text while the box is open.
            OnTxtMessage(errline + "\n", _NodeAdr, true, true);

            MessageBox.Show(errline, "Scripterror", MessageBoxButtons.OK, MessageBoxIcon.Hand);

        }

        /// <summary>
        /// Parses the first token as milliseconds. In a check it only validates the number. In a
        /// run it arms _WaitTimer and returns 0x11, and WaitTimerEvent resumes the script; wait 500
        /// sets Interval to 500 and pauses about half a second.
        /// </summary>
        private byte HandleWait(string zeile, bool syntaxcheck)
        {
            // wait 1000;
            byte retval;
            int waittime = 0;
            retval = 0;
            int match_index = zeile.IndexOf(" ");
            string value;
            if (match_index < 0)
                value = zeile.Substring(0);
            else
                value = zeile.Substring(0, match_index);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "Waittime?: " + value + "\n", _NodeAdr, true, true);
            // Only a plain integer token is accepted; anything else, such as 500ms, gives 0xAD.
            if (!int.TryParse(value, out waittime))
            {
                retval = 0xAD;
            }
            if (retval == 0)
            {
                if (!syntaxcheck)
                {
                    _WaitTimer.Interval = waittime;
                    _WaitTimer.Start();
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "Waittime: " + waittime + ", Timer started\n", _NodeAdr, true, true);
                    // 0x11 is a pause code, not an error, so ScriptHandler stops looping and waits
                    // for the tick.
                    retval = 0x11;
                }
                else
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "Waittime: " + waittime + "\n", _NodeAdr, true, true);
                }

            }

            return retval;
        }

        /// <summary>
        /// Sends MSG_SYS_RESET (0x09) with no payload in a run and returns 0, so the script goes on
        /// at once; any delay has to come from a later wait line.
        /// </summary>
        private byte HandleReset(string zeile, bool syntaxcheck)
        {
            byte retval = 0;
            if (!syntaxcheck)
                OnNewMessage(_NodeAdr, 0x09, "MSG_SYS_RESET", null);
            return retval;
        }

        /// <summary>
        /// Dispatches add step and add aspect. A step goes to the selected macro's
        /// SelectedMacroItem, and nextstep is advanced when the step succeeded or paused, so the
        /// next add step writes the following step number.
        /// </summary>
        private byte HandleAdd(string zeile, bool syntaxcheck)
        {
            byte retval;
            // 0xA2 stays when there is no space after the item word.
            retval = 0xA2;
            int match_index;
            Match _matchval;
            TranslationListItem _tli = new TranslationListItem();
            match_index = zeile.IndexOf(" ");
            if (match_index >= 0)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add item?: " + zeile.Substring(0, match_index + 1) + "\n", _NodeAdr, true, true);
                // The \b anchors on the first token mean the item word must be exactly step or
                // aspect.
                _matchval = Regex.Match(zeile.Substring(0, match_index), @"\b(step|aspect)\b");
                if (_matchval.Success)
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add item: " + _matchval.Value + "\n", _NodeAdr, true, true);
                    if (_matchval.Value == "step")
                    {
                        if (SelectedMacroActive)
                        {
                            SelectedMacroItem _smi = _SelectedMacros.Find(delegate(SelectedMacroItem Item) { return Item.macronum == SelectedMacro; });

                            retval = HandleAddMacroStep(zeile.Substring(match_index + 1), syntaxcheck, _smi);
                            // 0x14 from SendMacroStep is below 0x70, so a sent step also advances
                            // nextstep before its reply arrives.
                            if (retval <= 0x70)
                                _smi.nextstep++;

                        }
                        else
                            retval = 0xBD;

                    }
                    if (_matchval.Value == "aspect")
                    {
                        if (SelectedAccessoryActive)
                        {
                            retval = HandleAddAccessoryAspect(zeile.Substring(match_index + 1), syntaxcheck);
                           
                        }
                        else
                            retval = 0xBE;

                    }
                }
                else retval = 0xB7;
            }
            return retval;
        }

        /// <summary>
        /// Parses ptype=, delay= and target= from a step line, fills a MacroStep through the
        /// type-specific AddSetPType method and, in a run, sends it. delay and target are optional;
        /// without them both stay 0.
        /// </summary>
        private byte HandleAddMacroStep(string addstep, bool syntaxcheck, SelectedMacroItem _smi)
        {
            byte retval;
            int match_index;
            MacroStep _macrostep = new MacroStep();
            targetFound = false;
            delayFound = false;
            bool step_ok = true;
            retval = 0xA2;
            // The '\r' left by the line split becomes a space, so it cannot stick to the last
            // value on the line.
            addstep = addstep.Replace("\n", " ");
            addstep = addstep.Replace("\r", " ");
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + addstep + "\n", _NodeAdr, true, true);
            // This keyword list must agree with the script_ptype keys in _PortTypes, because the
            // AddSetPType methods look themselves up by the same string and give 0xE1 if it is
            // absent.
            Match _matchval = Regex.Match(addstep, @"\bptype=(macro|light|switch|servo|backlight|motor|sound|critical|flag|input|moveservoquery|accessoryokay|delay|analog)\b");
            if (_matchval.Success)
            {
                // The step number comes from the macro's own counter, never from the line.
                _macrostep.macrostep = _smi.nextstep;
                string ptypestr = _matchval.Value;
                match_index = ptypestr.IndexOf("=");
                string _ptypestr = ptypestr.Substring(match_index + 1);
                _macrostep.delay = 0;
                // Delay may be one to three digits or a %variable%, which CheckForParamterValue
                // resolves. delay=12 gives 12, while 251 fails the 0 to 250 range with 0xB9.
                _matchval = Regex.Match(addstep, @"\bdelay=([0-9][0-9]{0,2}|%%|%.*?%|%.*?[^\\]%)\b");
                if (_matchval.Success)
                {
                    uint _dval;
                    retval = CheckForParamterValue(_matchval.Value, false, null, out _dval, syntaxcheck, false, null);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step (match delay): " + _matchval.Value + "\n", _NodeAdr, true, true);
                    if (retval == 0)
                    {
                        if (_dval >= 0 && _dval <= 250)
                        {
                            _macrostep.delay = (byte)_dval;
                            delayFound = true;
                        }
                        else
                        {
                            retval = 0xB9;
                            step_ok = false;
                        }
                    }
                }

                // Target accepts only digits, never a variable. target=90 gives 90; target=300
                // matches the regex but fails the range check with 0xBA.
                _matchval = Regex.Match(addstep, @"\btarget=[0-9][0-9]{0,2}\b");
                if (_matchval.Success)
                {
                    match_index = _matchval.Value.IndexOf("=");

                    int tval;


                    if (int.TryParse(_matchval.Value.Substring(match_index + 1), out tval))
                    {
                        if (tval >= 0 && tval <= 250)
                        {
                            _macrostep.target = (byte)tval;
                            targetFound = true; ;
                        }
                        else
                        {
                            retval = 0xBA;
                            step_ok = false;
                        }

                    }
                    else
                    {
                        retval = 0xBA;
                        step_ok = false;
                    }

                }
                else
                    _macrostep.target = 0;

                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + ptypestr + ", PType = " + _ptypestr + ", Delay = " + _macrostep.delay + ", Target = " + _macrostep.target + ", StepIsOK = " + Convert.ToString(step_ok) + "\n", _NodeAdr, true, true);
                // A bad delay or target skips the type handler, so 0xB9 or 0xBA is returned as it
                // is.
                if (step_ok)
                {
                    // Each pseudo type handler below forces the delay to 255, discarding any
                    // delay= value; light, switch, servo and backlight keep the parsed delay.
                    switch (_ptypestr)
                    {
                        case "macro":
                            retval = AddSetPTypeMacro(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "light":
                            retval = AddSetPTypeLight(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "switch":
                            retval = AddSetPTypeSwitch(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "servo":
                            retval = AddSetPTypeServo(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "backlight":
                            retval = AddSetPTypeBacklight(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        // motor, sound and analog are recognized by the regex but return 0xE2,
                        // which stops the run.
                        case "motor":
                            retval = 0xE2;
                            break;
                        case "sound":
                            retval = 0xE2;
                            break;
                        case "critical":
                            retval = AddSetPTypeCritical(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "moveservoquery":
                            retval = AddSetPTypeMoveservoquery(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "flag":
                            retval = AddSetPTypeFlag(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "input":
                            retval = AddSetPTypeInput(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "delay":
                            retval = AddSetPTypeDelay(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "accessoryokay":
                            retval = AddSetPTypeAccessoryokay(_ptypestr, addstep, syntaxcheck, _macrostep);
                            break;
                        case "analog":
                            retval = 0xE2;
                            break;
                        default: break;
                    }
                }
            }
            else
                retval = 0xB8;

            // At debug level 50 the finished step is dumped byte by byte before sending.
            if ((DebugLevel == 50) & (retval == 0))
            {
                OnTxtMessage(DebugPrefix + "add step from Line: " + addstep + "\n", _NodeAdr, true, true);
                string s;
                s = "MAKRO: 0x" + string.Format("{0:X2}", _macrostep.macronum) + ", ";
                s += "MAKROSTEP: 0x" + string.Format("{0:X2}", _macrostep.macrostep) + ", ";
                s += "DELAY: 0x" + string.Format("{0:X2}", _macrostep.delay) + ", ";
                s += "PTYPE: 0x" + string.Format("{0:X2}", _macrostep.ptype) + ", ";
                s += "PORTNUM: 0x" + string.Format("{0:X2}", _macrostep.pnum) + ", ";
                s += "PORTSTAT: 0x" + string.Format("{0:X2}", _macrostep.pstat) + ", ";
                OnTxtMessage(DebugPrefix + s + "\n", _NodeAdr, true, true);
            }
            // Only a clean step in a real run is sent; a check stops after validation.
            if (!syntaxcheck)
                if (retval == 0)
                    retval = SendMacroStep(_macrostep, _NodeAdr, _smi);
            return retval;
        }

        /// <summary>
        /// Sends one MSG_LC_MACRO_SET and pauses with 0x14. The run resumes when
        /// Handle_MSG_LC_MACRO sees a reply for this macro and step, or aborts when the 5000 ms
        /// timer fires with 0xC9.
        /// </summary>
        private byte SendMacroStep(MacroStep _macrostep, byte[] nadr, SelectedMacroItem _smi)
        {
            byte retval;

            byte[] arg = new byte[6];
            arg[0] = _macrostep.macronum;
            arg[1] = _macrostep.macrostep;
            arg[2] = _macrostep.delay;
            arg[3] = _macrostep.ptype;
            NodeFeature _nf;

            // When the node lists feature id 70 with a nonzero value, the port type byte is sent
            // as 0 instead of the step's type. ScriptNode must be set here, because Fet is read
            // without a null check.
            _nf = ScriptNode.Fet.Find(delegate(NodeFeature Item) { return Item.FetID == 70; });
            if (_nf != null)
                if (_nf.value > 0)
                    arg[3] = 0x00;
            arg[4] = _macrostep.pnum;
            arg[5] = _macrostep.pstat;

            // Remembered so the reply handler can compare it with the step number in the reply.
            SelectedMacroStep = _macrostep.macrostep;

            OnNewMessage(nadr, 0x49, "MSG_LC_MACRO_SET", arg);
            retval = 0x14;
            WaitFor_MSG_LC_MACRO = true;
            _Wait_MSG_LC_MACRO_Timer.Start();
            return retval;
        }

        /// <summary>
        /// Builds a pseudo step. no_feedback gives 0xF1 with port 0; query0 and query1 give 0xF2
        /// and 0xF3 with an input number checked against the input feature. Like every pseudo step
        /// it forces delay to 255.
        /// </summary>
        private byte AddSetPTypeAccessoryokay(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;

            
            // 0xA2 remains only if no branch below replaces it.
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            _mstep.pstat = 0;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            // Finding nothing here means _PortTypes lacks a keyword that HandleAddMacroStep
            // accepted, which is reported as 0xE1.
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                // The first action= in the line decides; a word outside the kind's list does not
                // match and gives 0xBB.
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    // In a run the input feature is needed even for no_feedback, because the
                    // lookup comes before the switch; in a check FetVal is always 255.
                    if (GetFeatureValue("input", out FetVal, syntaxcheck))
                    {
                        switch (action)
                        {
                            case "query0":
                                _mstep.ptype = 0xF2;
                                retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                                _mstep.pnum = pnum;
                                break;
                            case "query1":
                                _mstep.ptype = 0xF3;
                                retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                                _mstep.pnum = pnum;
                                break;
                            case "no_feedback":
                                _mstep.ptype = 0xF1;
                                _mstep.pnum = pnum;
                                retval = 0;
                                break;
                            default:
                                retval = 0xBB;
                                _mstep.pnum = 0;
                                break;
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Pseudo step whose two action words give 0xF4 and 0xF5, in the order of the delay regex
        /// in InitPortTypeList. The name or number value goes into the port byte with a fixed bound
        /// of 255, so a run accepts 0 to 254.
        /// </summary>
        private byte AddSetPTypeDelay(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;


            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            _mstep.pstat = 0;

            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step (d): " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step (d): " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step (d): " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                            // Unlike the other kinds, no feature is looked up here; the fixed
                            // bound stands in for it.
                            retval = CheckForNameOrNumber(stepline, true, 255, out pnum, syntaxcheck);
                            if (retval == 0)
                            {
                                _mstep.pnum = pnum;
                                switch (action)
                                {
                                    case "fix":
                                        _mstep.ptype = 0xF4;
                                        break;
                                    case "random":
                                        _mstep.ptype = 0xF5;
                                        break;
                                    default:
                                        retval = 0xBB;
                                        break;
                                }
                            }
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }

        /// <summary>
        /// Pseudo step for inputs: query0 gives 0xF6 and query1 gives 0xF7. In a run the port
        /// number must be below the node's input feature value (id 50).
        /// </summary>
        private byte AddSetPTypeInput(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;

            
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            _mstep.pstat = 0;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);

                    int FetVal;
                    if (GetFeatureValue("input", out FetVal, syntaxcheck))
                    {
                        retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                        if (retval == 0)
                        {
                            _mstep.pnum = pnum;
                            switch (action)
                            {
                                case "query0":
                                    _mstep.ptype = 0xF6;
                                    break;
                                case "query1":
                                    _mstep.ptype = 0xF7;
                                    break;
                                default:
                                    retval = 0xBB;
                                    break;
                            }
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Pseudo step for flags: set 0xF9, clear 0xF8, query and query1 both 250 (0xFA), query0
        /// 0xEF. The flag number has a fixed bound of 255, so a run accepts 0 to 254.
        /// </summary>
        private byte AddSetPTypeFlag(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;

            
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            _mstep.pstat = 0;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);

                    // The number is checked before the action, so a bad number is reported even
                    // when the action word is fine.
                    retval = CheckForNameOrNumber(stepline, true, 255, out pnum, syntaxcheck);
                    if (retval == 0)
                    {
                        _mstep.pnum = pnum;
                        switch (action)
                        {
                            case "set":
                                _mstep.ptype = 0xF9;
                                break;
                            case "clear":
                                _mstep.ptype = 0xF8;
                                break;
                            case "query":
                                _mstep.ptype = 250;
                                break;
                            case "query1":
                                _mstep.ptype = 250;
                                break;
                            case "query0":
                                _mstep.ptype = 0xEF;
                                break;
                            default:
                                retval = 0xBB;
                                break;
                        }
                    }
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Pseudo step: begin gives 0xFC and end gives 0xFB, with port 0; no name or number is
        /// needed.
        /// </summary>
        private byte AddSetPTypeCritical(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    switch (action)
                    {
                        case "begin":
                            _mstep.ptype = 0xFC;
                            retval = 0;
                            _mstep.pnum = 0;
                            break;
                        case "end":
                            _mstep.ptype = 0xFB;
                            retval = 0;
                            _mstep.pnum = 0;
                            break;
                        default:
                            break;
                    }
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Needs nothing from the line: the table entry only has to exist, and the step becomes
        /// 0xF0 with port 0.
        /// </summary>
        private byte AddSetPTypeMoveservoquery(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                _mstep.ptype = 0xF0;
                retval = 0;
                _mstep.pnum = 0;
               }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Pseudo step acting on another macro: start gives 0xFE and stop gives 0xFD, with a macro
        /// number below the macro feature (id 62) in a run. end gives 0xFF with status 0 and needs
        /// no number.
        /// </summary>
        private byte AddSetPTypeMacro(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;

            
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            _mstep.delay = 255;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    if (GetFeatureValue("macro", out FetVal, syntaxcheck))
                    {
                        switch (action)
                        {
                            case "stop":
                                _mstep.ptype = 0xFD;
                                retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                                _mstep.pnum = pnum;
                                break;
                            case "start":
                                _mstep.ptype = 0xFE;
                                retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                                _mstep.pnum = pnum;
                                break;
                            case "end":
                                _mstep.ptype = 0xFF;
                                _mstep.pstat = 0;
                                retval = 0;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// A real port step. ptype comes from the table (0x06), the port number is bounded by
        /// feature 59, and the only action, start, needs target=, whose value becomes the port
        /// status: target=128 gives pstat 128. Without target= the step fails with 0xBF.
        /// </summary>
        private byte AddSetPTypeBacklight(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;
            
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    if (GetFeatureValue("backlight", out FetVal, syntaxcheck))
                    {
                        retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                        if (retval == 0)
                        {
                            _mstep.pnum = pnum;
                            _mstep.ptype = _ptype_item.ptype;
                            switch (action)
                            {
                                case "start":
                                    if (targetFound)
                                    {
                                        _mstep.pstat = _mstep.target;
                                        retval = 0;
                                    }
                                    else
                                        retval = 0xBF;
                                    break;
                                default:
                                    retval = 0xBB;
                                    break;
                            }
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Same scheme as backlight, with table type 0x02 and feature 54: action=start target=90
        /// gives pstat 90.
        /// </summary>
        private byte AddSetPTypeServo(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            byte retval;
            int match_index;
            string action = "null";
            byte pnum = 0;
            
            retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);
            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    if (GetFeatureValue("servo", out FetVal, syntaxcheck))
                    {
                        retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                        if (retval == 0)
                        {
                            _mstep.pnum = pnum;
                            _mstep.ptype = _ptype_item.ptype;
                            switch (action)
                            {
                                case "start":
                                    if (targetFound)
                                    {
                                        _mstep.pstat = _mstep.target;
                                        retval = 0;
                                    }
                                    else
                                        retval = 0xBF;
                                    break;
                                default:
                                    retval = 0xBB;
                                    break;
                            }
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }
        /// <summary>
        /// Switch port step: on gives status 1 and off gives 0, with type 0x00 from the table and a
        /// port number below feature 52 in a run.
        /// </summary>
        private byte AddSetPTypeSwitch(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            int match_index;
            string action = "null";
            byte pnum = 0;
            byte retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);

            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    if (GetFeatureValue("switch", out FetVal, syntaxcheck))
                    {
                        retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                        if (retval == 0)
                        {
                            _mstep.pnum = pnum;
                            _mstep.ptype = _ptype_item.ptype;
                            switch (action)
                            {
                                case "on":
                                    _mstep.pstat = 1;
                                    break;
                                case "off":
                                    _mstep.pstat = 0;
                                    break;
                                default:
                                    retval = 0xBB;
                                    break;
                            }
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }

        /// <summary>
        /// Light port step: each action word maps to a status byte from off 0 and on 1 up to
        /// doubleflash 9. The port number is bounded by feature 53 and the type is 0x01 from the
        /// table.
        /// </summary>
        private byte AddSetPTypeLight(string _ptypestr, string stepline, bool syntaxcheck, MacroStep _mstep)
        {
            int match_index;
            string action = "null";
            byte pnum = 0;
            byte retval = 0xA2;
            _mstep.macronum = SelectedMacro;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType = " + _ptypestr + "\n", _NodeAdr, true, true);

            PortTypeItem _ptype_item = _PortTypes.Find(delegate(PortTypeItem Item) { return Item.script_ptype == _ptypestr; });
            if (_ptype_item != null)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "add step: " + stepline + ", PType found, regex = " + _ptype_item.regexstr + "\n", _NodeAdr, true, true);
                Match _matchval = Regex.Match(stepline, _ptype_item.regexstr);
                if (_matchval.Success)
                {
                    string _action = _matchval.Value;
                    match_index = _action.IndexOf("=");
                    action = _action.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "add step: " + stepline + ", Action = " + action + "\n", _NodeAdr, true, true);
                    int FetVal;
                    if (GetFeatureValue("light", out FetVal, syntaxcheck))
                    {
                        retval = CheckForNameOrNumber(stepline, true, FetVal, out pnum, syntaxcheck);
                        if (retval == 0)
                        {
                            _mstep.pnum = pnum;
                            _mstep.ptype = _ptype_item.ptype;
                            // These cases must match the words in the light regex of
                            // InitPortTypeList; a word accepted there without a case here gives
                            // 0xBB.
                            switch (action)
                            {
                                case "on":
                                    _mstep.pstat = 1;
                                    break;
                                case "off":
                                    _mstep.pstat = 0;
                                    break;
                                case "up":
                                    _mstep.pstat = 3;
                                    break;
                                case "down":
                                    _mstep.pstat = 2;
                                    break;
                                case "neon":
                                    _mstep.pstat = 4;
                                    break;
                                case "blinka":
                                    _mstep.pstat = 5;
                                    break;
                                case "blinkb":
                                    _mstep.pstat = 6;
                                    break;
                                case "flasha":
                                    _mstep.pstat = 7;
                                    break;
                                case "flashb":
                                    _mstep.pstat = 8;
                                    break;
                                case "doubleflash":
                                    _mstep.pstat = 9;
                                    break;
                                default:
                                    retval = 0xBB;
                                    break;
                            }
                        }
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xBB;
            }
            else
                retval = 0xE1;

            return retval;
        }



        /// <summary>
        /// Resolves a value from a %variable% or from the first digit run and returns it through
        /// pnum. A variable's text may be decimal, a clock word in clock mode, or #hex otherwise.
        /// With a ParameterItem the value must also pass its CheckValueByType, else the result is
        /// 0xD1.
        /// </summary>
        private byte CheckForParamterValue(string stepline, bool macroaction, BiDiBLib.ParameterItem _pi, out uint pnum, bool syntaxcheck, bool clockparam, string macrotime)
        {
            int match_index;
            byte retval = 0;
            pnum = 0;
            uint vnumasint = 0;
            // Any %...% anywhere in the text counts as a variable reference and takes precedence
            // over digits.
            Match _matchval = Regex.Match(stepline, @"(%%|%.*?%|%.*?[^\\]%)");
            if (_matchval.Success)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "CheckForParamterValue: " + stepline + " as varibale'" + _matchval.Value + "'\n", _NodeAdr, true, true);
                {
                    string varname;
                    // slowdown=%sd% matches %sd%, the % signs are removed, and the text of define
                    // sd "20" parses to 20.
                    match_index = _matchval.Value.IndexOf("=");
                    if (match_index > 0)
                        varname = _matchval.Value.Substring(match_index + 1);
                    else
                        varname = _matchval.Value;
                    varname = varname.Replace("%", "");
                    VariableListItem _vli = VarList.Find(delegate(VariableListItem Item) { return Item.name == varname; });
                    if (_vli != null)
                    {

                        // Decimal text is tried first; clock words are tried only in clock mode,
                        // #hex otherwise.
                        if (uint.TryParse(_vli.value, out vnumasint))
                        {
                            retval = 0;
                        }
                        else
                            if (clockparam)
                                retval = CheckForClockString(_vli.value, macrotime, out vnumasint);
                            else
                                retval = CheckForHex(_vli.value, out vnumasint);


                    }
                    else
                    {
                        // An unknown variable gives 0xAC with its name in ErrorInfo, and pnum
                        // stays 0.
                        ErrorInfo[0] = varname;
                        retval = 0xAC;
                    }
                }
            }
            else
            {
                Match _matchval2;
                // In clock mode the digit run comes first in the alternation, so day=7 gives 7 and
                // day=everyday gives the word, which CheckForClockString then maps.
                if (clockparam)
                    _matchval2 = Regex.Match(stepline, @"([0-9]+|everyday|everyminute|everyhalfhour|everyquater|everyfull|everyfullatday)");
                else
                    _matchval2 = Regex.Match(stepline, @"[0-9]+");
                // The first run of digits anywhere in the text is taken, including digits inside
                // the key itself; a text with no digits gives 0xBC.
                if (_matchval2.Success)
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "CheckForParamterValue: " + stepline + " as number'" + _matchval2.Value + "'\n", _NodeAdr, true, true);
                    string varname;
                    match_index = _matchval2.Value.IndexOf("=");
                    varname = _matchval2.Value.Substring(match_index + 1);
                    if (uint.TryParse(varname, out vnumasint))
                    {
                        retval = 0;
                    }
                    else
                        if (clockparam)
                            retval = CheckForClockString(varname, macrotime, out vnumasint);
                        else
                            retval = CheckForHex(varname, out vnumasint);
                }
                else
                    retval = 0xBC;
            }
            if ((DebugLevel == 50) & (retval == 0))
                OnTxtMessage(DebugPrefix + "CheckForParamterValue: Before check Value = '" + vnumasint + "', retval = 0x" + string.Format("{0:X2}", retval) + "\n", _NodeAdr, true, true);
            if (retval == 0)
                if (_pi != null)
                {
                    // The ParameterItem decides the range by its paramenum; out of range gives
                    // 0xD1 and pnum stays 0.
                    if ((_pi.CheckValueByType(vnumasint, _pi.paramenum)) && (retval == 0))
                        pnum = vnumasint;
                    else
                        retval = 0xD1;
                }
                else
                    pnum = vnumasint;
            return retval;
        }

        /// <summary>
        /// Maps the words valid for each field to special values: day everyday 7; hour everyfull 24
        /// and everyfullatday 25; minute everyminute 60, everyhalfhour 61 and everyquater 62. A
        /// word that does not fit the field gives 0xD1 with value 255, which HandleConfigMacrotime
        /// never stores.
        /// </summary>
        private byte CheckForClockString(string ParamStr, string macrotime, out uint pvalue)
        {
            byte retval = 0xD1;
            pvalue = 255;
            if ((macrotime == "day") && (ParamStr == "everyday"))
            {
                pvalue = 7;
                retval = 0;

            }
            if (macrotime == "hour")
            {
                if (ParamStr == "everyfull")
                {
                    pvalue = 24;
                    retval = 0;
                }
                if (ParamStr == "everyfullatday")
                {
                    pvalue = 25;
                    retval = 0;
                }
            }
            if (macrotime == "minute")
            {
                if (ParamStr == "everyhalfhour")
                {
                    pvalue = 61;
                    retval = 0;
                }
                if (ParamStr == "everyquater")
                {
                    pvalue = 62;
                    retval = 0;
                }
                if (ParamStr == "everyminute")
                {
                    pvalue = 60;
                    retval = 0;
                }
            }

            return retval;

        }

        /// <summary>
        /// Accepts only text starting with '#' and builds the value from the hex digits after it,
        /// four bits per digit, two digits per loop pass. #1F gives 1, then (1 &lt;&lt; 4) + 15 =
        /// 31. Text without '#' gives 0xA9, and '#' alone gives 0.
        /// </summary>
        private byte CheckForHex(string valstr, out uint numasint)
        {
            
            byte retval;
            int retstrpos = 0;
            numasint = 0;
            retval = 0;

            if (valstr[retstrpos++] == '#')
            {
                retstrpos = 1;
                for (; retstrpos < valstr.Length; retstrpos++)
                {
                    byte upval = 0;
                    retval = GetByteVal(valstr[retstrpos], out upval);
                    // A bad digit stops at once with 0xA9; numasint keeps the digits read so far,
                    // but callers ignore it on error.
                    if (retval > 0x70)
                        break;

                    // Shifts on a uint drop the high bits, so more than eight digits keep only the
                    // last eight.
                    numasint = numasint << 4;
                    numasint = (uint)(numasint + upval);

                    // The second digit of a pair is read here; the for increment then moves past
                    // it.
                    retstrpos++;
                    if (retstrpos < valstr.Length)
                    {
                        retval = GetByteVal(valstr[retstrpos], out upval);
                        if (retval > 0x70)
                            break;

                        numasint = numasint << 4;
                        numasint = (uint)(numasint + upval);
                    }

                } // End for Loop	
            }
            else
            {
                ErrorInfo[0] = valstr;
                retval = 0xA9;
            }

            return retval;
        }

        /// <summary>
        /// Value of one hex digit in upper or lower case; any other character returns 0xA9 with
        /// newb 0.
        /// </summary>
        private byte GetByteVal(char mychar, out byte newb)
        {
            byte retval = 0;
            newb = 0;

            switch ((char)mychar)
            {
                case '1':
                    {
                        newb = 0x01;
                        break;
                    }
                case '2':
                    newb = 0x02;
                    break;
                case '3':
                    newb = 0x03;
                    break;
                case '4':
                    newb = 0x04;
                    break;
                case '5':
                    newb = 0x05;
                    break;
                case '6':
                    newb = 0x06;
                    break;
                case '7':
                    newb = 0x07;
                    break;
                case '8':
                    newb = 0x08;
                    break;
                case '9':
                    newb = 0x09;
                    break;
                case 'A':
                case 'a':
                    newb = 10;
                    break;
                case 'B':
                case 'b':
                    newb = 11;
                    break;
                case 'C':
                case 'c':
                    newb = 12;
                    break;
                case 'D':
                case 'd':
                    newb = 13;
                    break;
                case 'E':
                case 'e':
                    newb = 14;
                    break;
                case 'F':
                case 'f':
                    newb = 15;
                    break;
                case '0':
                    newb = 00;
                    break;
                default:
                    retval = 0xA9;
                    break;

            }
            return retval;
        }

        /// <summary>
        /// Finds a port number from name=%var% or number=N. The name path goes from variable text
        /// to a TranslationList name from a set line to a number. In a run the number must be below
        /// MaxNumber; in a check it only has to lie within 0 to 255. With define l1 "hall" and set
        /// light 3 name=%l1%, name=%l1% gives 3.
        /// </summary>
        private byte CheckForNameOrNumber(string stepline, bool macroaction, int MaxNumber, out byte pnum, bool syntaxcheck)
        {
            byte retval;
            pnum = 0;
            retval = 0xA2;	// no name= or number= found
            string varname;
            int match_index;
            Match _matchval;
            Match _matchval2;
            TranslationListItem _tli;
            // The name form wins when a line has both forms.
            _matchval = Regex.Match(stepline, @"name=(%%|%.*?%|%.*?[^\\]%)");
            if (_matchval.Success)
            {
                
                VariableListItem _vli;
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "CheckForNameOrNumber: " + stepline + " as varibale'" + _matchval.Value + "'\n", _NodeAdr, true, true);
                match_index = _matchval.Value.IndexOf("=");
                ErrorInfo[0] = _matchval.Value;
                varname = _matchval.Value.Substring(match_index + 1);
                varname = varname.Replace("%", "");
                _vli = VarList.Find(delegate(VariableListItem Item) { return Item.name == varname; });
                if (_vli != null)
                {
                    // The variable's text, not the variable's name, is the key into
                    // TranslationList.
                    _tli = TranslationList.Find(delegate(TranslationListItem Item) { return Item.name == _vli.value; });
                    if (_tli != null)
                    {
                        ErrorInfo[1] = Convert.ToString(_tli.value);
                        if (!syntaxcheck)
                        {
                            // The test is strictly below: with a light feature value of 8, ports 0
                            // to 7 pass and 8 gives 0xA8.
                            if (_tli.value < MaxNumber)
                            {
                                if (_tli.value >= 0 && _tli.value <= 255)
                                {
                                    pnum = (byte)_tli.value;
                                    retval = 0;
                                }
                                else
                                    retval = 0xA7;
                            }
                            else
                            {
                                ErrorInfo[0] = "MaxNumber = " + Convert.ToString(MaxNumber);
                                ErrorInfo[1] = "_tli.value = " + Convert.ToString(_tli.value);
                                retval = 0xA8;
                            }
                        
                        }
                        else
                            if (_tli.value >= 0 && _tli.value <= 255)
                            {
                                pnum = (byte)_tli.value;
                                retval = 0;
                            }
                            else
                                retval = 0xA7;

                    }
                    else
                        retval = 0xB6;
                }
                else
                {
                    ErrorInfo[0] = varname;
                    retval = 0xAC;
                }
            }
            else
            {
                // One to three digits followed by a word boundary, so number=1234 does not match
                // and gives 0xBC.
                _matchval2 = Regex.Match(stepline, @"number=[0-9][0-9]{0,2}\b");
                if (_matchval2.Success)
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "CheckForNameOrNumber: " + stepline + " as number'" + _matchval2.Value + "'\n", _NodeAdr, true, true);
                    match_index = _matchval2.Value.IndexOf("=");
                    ErrorInfo[0] = _matchval.Value;
                    varname = _matchval2.Value.Substring(match_index + 1);
                    int numasint;
                    if (int.TryParse(varname, out numasint))
                    {
                        ErrorInfo[1] = Convert.ToString(numasint);
                        // Three digits can still exceed a byte: number=300 gives 0xA7.
                        if ((numasint >= 0) & (numasint <= 255))
                        {
                            if (!syntaxcheck)
                            {
                                if (numasint < MaxNumber)
                                {
                                    pnum = (byte)numasint;

                                    retval = 0;
                                }
                                else
                                {
                                    ErrorInfo[0] = "numasint = " + Convert.ToString(numasint);
                                    ErrorInfo[1] = "MaxNumber = " + Convert.ToString(MaxNumber);
                                    retval = 0xA8;
                                }
                            }
                            else
                            {
                                pnum = (byte)numasint;
                                retval = 0;
                            }
                        }
                        else
                            retval = 0xA7;
                    }
                    else
                        retval = 0xA9;
                }
                else
                    retval = 0xBC;
            }
            if ((DebugLevel == 50) & (retval == 0))
                OnTxtMessage(DebugPrefix + "CheckForNameOrNumber: Value = '" + pnum + "'\n", _NodeAdr, true, true);
            return retval;
        }

        /// <summary>
        /// "add aspect N macroname=%v% or macronumber=M". Aspect N of the selected accessory is
        /// mapped to macro M. In a real run N may be at most one past the last used aspect, and
        /// below the node's count of mapped aspects; beyond that the error is 0xC6. The whole new
        /// map is sent with MSG_ACCESSORY_PARA_SET, and the script waits for the reply (0x13).
        /// </summary>
        private byte HandleAddAccessoryAspect(string addstep, bool syntaxcheck)
        {
            byte retval;
            int match_index;
            retval = 0xA2;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "add aspect : " + addstep + "\n", _NodeAdr, true, true);
            // The aspect number is the first token; a line without a space after it gives 0xC1.
            match_index = addstep.IndexOf(" ");
            if (match_index > 0)
            {
                
                string _aspectstr = addstep.Substring(0, match_index);
                // The regex checks for digits, then TryParse of the whole token must succeed as
                // well; x-3 matches the regex but fails with 0xC0.
                Match _matchval = Regex.Match(_aspectstr, @"\b[0-9][0-9]{0,2}\b");
                if (_matchval.Success)
                {
                    int _aspectint;

                    if (int.TryParse(_aspectstr, out _aspectint))
                    {
                        if (_aspectint >= 0 && _aspectint <= 255)
                        {
                            byte pnum;
                            retval = CheckForMacroNameOrNumber(addstep, false, out pnum, syntaxcheck);
                            if (retval == 0)
                            {
                                // The item comes from select accessory and holds the current map.
                                // Selecting the same number again adds another item, and Find
                                // returns the first one.
                                AccessoryParameterItem _api = _AccessoryParamter.Find(delegate(AccessoryParameterItem Item) { return Item.AccessoryNum == SelectedAccessory; });
                                if (_api != null)
                                {

                                    byte aspectnum = (byte)_aspectint;
                                    int freeaspectnum = 0;
                                    // 0xFF marks the first unused entry. If none is found before
                                    // the end, the last entry is overwritten with 0xFF and taken
                                    // as the free one: a full map of length 4 ends with
                                    // freeaspectnum 3 and map[3] set to 0xFF.
                                    while (_api.macromap[freeaspectnum] != 0xFF)
                                    {
                                        freeaspectnum++;
                                        if (freeaspectnum >= _api.macromap.Length)
                                        {
                                            freeaspectnum--;
                                            _api.macromap[freeaspectnum] = 0xFF;
                                        }

                                    }

                                    // In a run the aspect may replace a used entry or be exactly
                                    // the free one; anything further, or the last position of the
                                    // map, gives 0xC6. A check skips this test.
                                    if (((aspectnum >= (freeaspectnum + 1) || aspectnum + 1 >= _api.macromap.Length) && (!syntaxcheck)))
                                    {
                                        retval = 0xC6;

                                    }
                                    else
                                    {
                                        // Payload size is the two header bytes, the used entries,
                                        // the new one when it is appended, and the 0xFF
                                        // terminator. For map 5,FF and aspect 1: free is 1, the
                                        // length is 5, and the payload is accessory, 0xFD, 5,
                                        // macro, 0xFF.
                                        if (freeaspectnum > aspectnum)
                                            freeaspectnum = freeaspectnum + 3;
                                        else
                                            freeaspectnum = freeaspectnum + 4;
                                        byte[] arg = new byte[freeaspectnum];

                                        int argpos = 0;
                                        arg[argpos++] = _api.AccessoryNum;
                                        arg[argpos++] = 0xFD;
                                        int _aspectpos = 0;
                                        // Entries are copied in order with the new macro number at
                                        // the aspect position, overwriting the old entry when that
                                        // aspect was already used.
                                        while (argpos < freeaspectnum)
                                        {
                                            if (_aspectpos == aspectnum)
                                            {
                                                arg[argpos++] = pnum;
                                                _aspectpos++;
                                            }
                                            else
                                                arg[argpos++] = _api.macromap[_aspectpos++];
                                        }

                                        // The last byte is always the terminator, even if the copy
                                        // put an entry there.
                                        arg[argpos - 1] = 0xFF;
                                        int j = 0;
                                        // The local map is updated to match what is sent, so later
                                        // add aspect lines for this accessory see the new entry.
                                        for (int i = 2; i < arg.Length; i++)
                                            _api.macromap[j++] = arg[i];


                                        if (!syntaxcheck)
                                        {

                                            // 0x13 pauses the run until Handle_MSG_ACCESSORY_PARA
                                            // sees the reply, or until the 5000 ms timer aborts
                                            // with 0xC3.
                                            WaitFor_MSG_ACCESSORY_PARA = true;
                                            retval = 0x13;

                                            OnNewMessage(_NodeAdr, 0x3A, "MSG_ACCESSORY_PARA_SET", arg);
                                            _Wait_MSG_ACCESSORY_PARA_Timer.Start();
                                        }
                                    }
                                }
                                else
                                    retval = 0xC5;
                            }
                        }
                        else
                            retval = 0xC2;
                    }
                    else
                        retval = 0xC0;
                }
                else
                    retval = 0xC0;
            }
            else
                retval = 0xC1;
            return retval;
        }

        /// <summary>
        /// Finds a macro number for an aspect, from "macroname=%v%" or "macronumber=N". A real run
        /// checks the number against MaxMacros.
        /// </summary>
        private byte CheckForMacroNameOrNumber(string stepline, bool macroaction, out byte pnum, bool syntaxcheck)
        {
            byte retval;
            int match_index;
            pnum = 0;
            retval = 0xA2;	// no name= or number= found
            Match _matchval;
            Match _matchval2;
            // Works like CheckForNameOrNumber, but with macroname= and macronumber= and with
            // MaxMacros as the bound; the name form has no separate 0 to 255 test.
            _matchval = Regex.Match(stepline, @"macroname=(%%|%.*?%|%.*?[^\\]%)");
            if (_matchval.Success)
            {

                TranslationListItem _tli;
                VariableListItem _vli = new VariableListItem();
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "CheckForMacroName: " + stepline + " as varibale'" + _matchval.Value + "'\n", _NodeAdr, true, true);
                match_index = _matchval.Value.IndexOf("=");
                string varname = _matchval.Value.Substring(match_index + 1);
                varname = varname.Replace("%", "");
                _vli = VarList.Find(delegate(VariableListItem Item) { return Item.name == varname; });
                if (_vli != null)
                {
                    _tli = TranslationList.Find(delegate(TranslationListItem Item) { return Item.name == _vli.value; });
                    if (_tli != null)
                    {
                        if (!syntaxcheck)
                        {
                            // The test is strictly below MaxMacros, so with MaxMacros 16, macros 0
                            // to 15 pass.
                            if (_tli.value < MaxMacros)
                            {

                                pnum = (byte)_tli.value;
                                retval = 0;
                            }
                            else
                            {
                                ErrorInfo[0] = "MaxMacros = " + Convert.ToString(MaxMacros);
                                ErrorInfo[1] = "_tli.value = " + Convert.ToString(_tli.value);
                                retval = 0xA8;
                            }
                        }
                        else
                        {
                            pnum = (byte)_tli.value;
                            retval = 0;
                        }
                    }
                    else
                        retval = 0xB6;
                }
                else
                {
                    ErrorInfo[0] = varname;
                    retval = 0xAC;
                }
            }
            else
            {
                // Up to three digits; the 0 to 255 test then catches 256 to 999 with 0xA7.
                _matchval2 = Regex.Match(stepline, @"macronumber=[0-9][0-9]{0,2}\b");
                if (_matchval2.Success)
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "CheckForMacroNumber: " + stepline + " as macronumber'" + _matchval2.Value + "'\n", _NodeAdr, true, true);
                    match_index = _matchval2.Value.IndexOf("=");
                    string varname = _matchval2.Value.Substring(match_index + 1);
                    int numasint;
                    if (int.TryParse(varname, out numasint))
                    {
                        if (numasint >= 0 && numasint <= 255)
                        {
                            if (!syntaxcheck)
                            {
                                if (numasint < MaxMacros)
                                {
                                    pnum = (byte)numasint;
                                    retval = 0;
                                }
                                else
                                {
                                    ErrorInfo[0] = "MaxMacros = " + Convert.ToString(MaxMacros);
                                    ErrorInfo[1] = "numasint = " + Convert.ToString(numasint);
                                    retval = 0xA8;
                                }
                            }
                            else
                            {
                                pnum = (byte)numasint;
                                retval = 0;
                            }
                        }
                        else
                            retval = 0xA7;
                    }
                    else
                        retval = 0xA9;
                }
                else
                    retval = 0xBC;
            }

            return retval;
        }


        /// <summary>
        /// Dispatches config port, config macro and config macrotime, after making sure vendor mode
        /// is off.
        /// </summary>
        private byte HandleConfig(string zeile, bool syntaxcheck)
        {
            // config port = light, name = light_00, slowdown = 20; 
            // config macro name = macro_00, repeat = 10, slowdown = 10
            // config macrotime name = basetime, day = everyday, hour = everyfull           
            byte retval = 0xA2;
            // In vendor mode the line is put back and MSG_VENDOR_DISABLE is sent; the same line
            // runs again after the acknowledgement.
            if (VendorModeEnabled)
            {
                WaitForVendorModeDisable = true;
                retval = 0x12;
                WaitForVendorModeDisable = true;
                byte num;
                num = 0x15;
                OnNewMessage(_NodeAdr, num, "MSG_VENDOR_DISABLE", _UID);
                ZeilenIndex--;
                _WaitVendorTimer.Start();

            }
            else
            {

                retval = 0xA2;
                int match_index = zeile.IndexOf(" ");
                if (match_index >= 0)
                {
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "Config Item?: " + zeile.Substring(0, match_index + 1) + "\n", _NodeAdr, true, true);
                    // The \b anchors make macrotime match as macrotime: the shorter alternative
                    // macro is tried first but fails the boundary before 't'.
                    Match _matchval = Regex.Match(zeile.Substring(0, match_index), @"\b(port|macro|macrotime)\b");
                    if (_matchval.Success)
                    {
                        if (DebugLevel == 50)
                            OnTxtMessage(DebugPrefix + "Config Item: " + _matchval.Value + "\n", _NodeAdr, true, true);
                        if (_matchval.Value == "port")
                        {
                            // Only the text after the item word is passed on, so the item word
                            // itself is never searched for values.
                            retval = HandleConfigPort(zeile.Substring(match_index + 1), syntaxcheck);
                        }
                        if (_matchval.Value == "macro")
                        {

                            retval = HandleConfigMacro(zeile.Substring(match_index + 1), syntaxcheck);
                        }
                        if (_matchval.Value == "macrotime")
                        {

                            retval = HandleConfigMacrotime(zeile.Substring(match_index + 1), syntaxcheck);
                        }
                    }
                    else retval = 0xCB;
                }
                else
                    retval = 0xCC;
            }
            return retval;
        }

        /// <summary>
        /// Finds the port type by the first '=' followed by an XML type name, for example
        /// type=light, bounds the port number by the node feature for that type, and builds the
        /// configuration message.
        /// </summary>
        private byte HandleConfigPort(string configline, bool syntaxcheck)
        {
            byte retval;
            string porttype;
            int match_index;
            retval = 0xA2;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "RegEx : " + ptypeRegex + "\n", _NodeAdr, true, true);
            // ptypeRegex needs the '=' directly before the name, so '= light' with a space does
            // not match and gives 0xCD.
            Match _matchval = Regex.Match(configline, ptypeRegex);
            if (_matchval.Success)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Porttype(f) : " + _matchval.Value + "\n", _NodeAdr, true, true);
                match_index = _matchval.Value.IndexOf("=");
                porttype = _matchval.Value.Substring(match_index + 1);
                porttype.Replace(" ", "");
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Porttype(p): |" + porttype + "|, PortParameterList.count = " + _PortTypeH.PortParameterList.Count + "\n", _NodeAdr, true, true);
                // Exact string comparison with the porttype of each XML entry.
                PortTypeXMLItem _pti = _PortTypeH.PortTypeList.Find(delegate(PortTypeXMLItem Item) { return Item.porttype == porttype; });
                if (_pti != null)
                {
                    //check if feature exists - 0x34...0x3B depends on porttype
                    int FetVal;

                    // GetFeatureValue knows only the names in its own switch, so in a run an XML
                    // type name outside that switch gives 0xD0.
                    if (GetFeatureValue(porttype, out FetVal, syntaxcheck))
                    {
                        byte tmppos; // placeholder because it is not needed here
                        // Any failure of the name or number check below is reported as 0xAB
                        // instead of its own code.
                        retval = CheckForNameOrNumber(configline, false, FetVal, out tmppos, syntaxcheck);

                        if (retval == 0)
                        {
                            // In a real run with a node this stays false and MSG_LC_CONFIG_SET is
                            // built; the CONFIGX builder is taken only by a syntax check without a
                            // node.
                            versionsix = false;
                            if (ScriptNode == null)
                                if (syntaxcheck)
                                    versionsix = true;
                            if (ScriptNode != null)
                                if (DebugLevel == 50)
                                    OnTxtMessage(DebugPrefix + "Protokoll: |" + ScriptNode.pw1 + "." + ScriptNode.pw2 + "\n", _NodeAdr, true, true);
                            // A real run without ScriptNode stops with 0xD3.
                            if ((ScriptNode != null) || (syntaxcheck))
                            {
                                if (versionsix)
                                    retval = Generate_MSG_LC_CONFIGX_SET(configline, _pti, tmppos, syntaxcheck);
                                else
                                    retval = Generate_MSG_LC_CONFIG_SET(configline, _pti, tmppos, syntaxcheck);
                            }
                            else
                                retval = 0xD3;

                        }
                        else
                            retval = 0xAB;
                    }
                    else
                        retval = 0xD0;
                }
                else
                    retval = 0xCE;
            }
            else
                retval = 0xCD;
            return retval;
        }

        /// <summary>
        /// Collects every XML parameter present in the line as an enum byte plus value bytes and
        /// sends them to the port in groups of up to four per MSG_LC_CONFIGX_SET. A
        /// MSG_LC_CONFIGX_GET for the same port goes out first.
        /// </summary>
        private byte Generate_MSG_LC_CONFIGX_SET(string configline, PortTypeXMLItem _pti, byte pnum, bool syntaxcheck)
        {
            byte retval;

            List<ConfigX_ParamterItem> _il = new List<ConfigX_ParamterItem>();

            int num_of_param = 0;
            uint pnumasint = 0;

            _il.Clear();
            retval = 0xA2;
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + "Generate_MSG_LC_CONFIGX_SET: |" + _pti.BiDiBName + "|, _ppi.OutType = " + _pti.porttype + "\n", _NodeAdr, true, true);
            foreach (BiDiBLib.ParameterItem _pi in _PortTypeH.PortParameterList)
            {
                // now parsing all parameters (my have influence at parameterenum)
                // this is different in MSG_LC_CONFIG_SET and MSG_LC_CONFIGX_SET 
                // but unused parameters at MSG_LC_CONFIGX_SET are not checked
                {
                    int match_index;
                    int cut_start, cut_end;
                    // A parameter is found by its text followed by '=' and ends at the next space,
                    // so the last parameter of a line must be followed by a space or it gives
                    // 0xBC.
                    match_index = configline.IndexOf(_pi.paramtext + "=", 0);
                    if (match_index != -1)
                    {
                        cut_start = match_index;
                        cut_end = configline.IndexOf(" ", match_index);
                        if (cut_end != -1)
                        {
                            string param = configline.Substring(cut_start, cut_end - cut_start);
                            if (DebugLevel == 50)
                                OnTxtMessage(DebugPrefix + "Parameter : " + param + ", ParamList.Count = " + _il.Count + ", paramcount = " + num_of_param + " \n", _NodeAdr, true, true);

                            retval = CheckForParamterValue(param, false, _pi, out pnumasint, syntaxcheck, false, null);
                            if (retval == 0)
                            {
                                ConfigX_ParamterItem _item = new ConfigX_ParamterItem();
                                _item.ParamEnum = _pi.paramenum;
                                // The ParameterItem converts the value to bytes; only as many
                                // bytes are sent as the enum range below asks for.
                                _item.ParamValue = _pi.ConvertToByteArray(pnumasint);
                                _il.Add(_item);
                                num_of_param++;
                            }
                        }
                        else
                            retval = 0xBC;
                    }
                }
            }

            // A line with no known parameter gives 0xA2.
            if ((num_of_param == 0) && (retval < 0x70))
                retval = 0xA2;
            // A port enum outside 0 to 255 gives 0xD2.
            if (retval == 0)
                if ((_pti.portenum < 0) || (_pti.portenum > 255))
                    retval = 0xD2;
                else
                {
                    int argpos = 0;
                    int param_len = 0;
                    int arglen;
                    int x;

                    // arg grows with Array.Resize for each parameter; its first two bytes are the
                    // port type enum and the port number.
                    byte[] arg = new byte[2];
                    // ask type first
                    byte[] tmparg = new byte[2];
                    tmparg[0] = _pti.portenum;
                    tmparg[1] = pnum;
                    if (!syntaxcheck)
                    OnNewMessage(_NodeAdr, 0x47, "MSG_LC_CONFIGX_GET", tmparg);
                    // Sleep blocks the calling thread for 300 ms, in checks as well, between the
                    // GET and the first SET.
                    System.Threading.Thread.Sleep(300);
                    for (int entry = 0; entry < _il.Count; entry++)
                    {

                        // After four parameters the message is sent and a fresh one starts with
                        // the same two header bytes.
                        if (param_len > 3)
                        {
                            if (!syntaxcheck)
                            OnNewMessage(_NodeAdr, 0x46, "MSG_LC_CONFIGX_SET", arg);
                            arg = new byte[2];
                            param_len = 0;
                            argpos = 0;
                        }
                        if (param_len == 0)
                        {
                            
                            
                                arg[argpos] = _pti.portenum;
                                argpos++;

                                arg[argpos] = pnum;
                                argpos++;
                            

                        }

                        int byte_to_do;
                        // Enums below 64 carry one value byte, 64 to 127 carry two, and 128 and up
                        // carry four; byte_to_do counts the enum byte too. Enums 1 and 70 give a
                        // payload of 2 + 2 + 3 = 7 bytes.
                        if (_il[entry].ParamEnum < 64)
                            byte_to_do = 2;
                        else
                            if (_il[entry].ParamEnum < 128)
                                byte_to_do = 3;
                            else
                                byte_to_do = 5;
                        arglen = byte_to_do + arg.Length;

                    
                        Array.Resize<byte>(ref arg, arglen);
                        arg[argpos] = _il[entry].ParamEnum;
                        argpos++;

                        // Value bytes are copied from the highest used index of ParamValue down to
                        // index 0.
                        for (x = byte_to_do - 2; x >= 0; x--)
                        {

                            arg[argpos] = _il[entry].ParamValue[x];
                            argpos++;
                        }

                        param_len++;
                    }
                    // The last, partly filled group is sent here.
                    if (!syntaxcheck)
                    OnNewMessage(_NodeAdr, 0x46, "MSG_LC_CONFIGX_SET", arg);
                 }
            return retval;
        }

        /// <summary>
        /// Builds the fixed six-byte MSG_LC_CONFIG_SET payload: port type enum, port number and up
        /// to four value bytes. Values are placed in the order of the XML parameter list, not their
        /// order in the line, and each is cut to one byte.
        /// </summary>
        private byte Generate_MSG_LC_CONFIG_SET(string configline, PortTypeXMLItem _pti, byte pnum, bool syntaxcheck)
        {
            byte retval;
            byte[] arg = new byte[6];
            int argpos = 2;
            int num_of_param = 0;
            uint pnumasint = 0;

            retval = 0xA2;
            foreach (BiDiBLib.ParameterItem _pi in _PortTypeH.PortParameterList)
            {
                // The slot is the next free one after the two header bytes: if only the second XML
                // parameter is present, its value goes to arg[2].
                int type_pos = argpos + num_of_param;
                // The parameter text is searched here without '=', and a match at position 0 is
                // ignored.
                int match_index = configline.IndexOf(_pi.paramtext, 0);
                if (match_index > 0)
                {
                    int match_index_end = configline.IndexOf(@" ", match_index);
                    // As in the CONFIGX form, the value needs a following space; otherwise the
                    // result is 0xBC.
                    if (match_index_end > 0)
                    {
                        string param = configline.Substring(match_index, match_index_end - match_index);
                        if (DebugLevel == 50)
                            OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);
                        
                        retval = CheckForParamterValue(param, false, _pi, out pnumasint, syntaxcheck, false, null);
                        if (retval == 0)
                        {
                            // A fifth value is refused with 0xD4 before it is written into arg.
                            if (num_of_param > 3)
                            {
                                retval = 0xD4;
                                break;
                            }
                            arg[type_pos] = (byte)pnumasint;
                            num_of_param++;
                        }
                    }
                    else
                        retval = 0xBC;
                }
            }

            // A line with no known parameter gives 0xA2; unused value slots stay 0.
            if ((num_of_param == 0) && (retval < 0x70))
                retval = 0xA2;
            if (retval == 0)
                if ((_pti.portenum < 0) || (_pti.portenum > 255))
                    retval = 0xD2;
                else
                {
                    // The header is written last, after all values were accepted.
                    arg[0] = _pti.portenum;
                    arg[1] = pnum;
                    if (!syntaxcheck)
                    OnNewMessage(_NodeAdr, 0x41, "MSG_LC_CONFIG_SET", arg);
                }
            return retval;
        }

        /// <summary>
        /// Handles repeat= and slowdown= for the selected macro, each sent as its own
        /// MSG_LC_MACRO_PARA_SET with [macro, id, value, 0, 0, 0]. Either key may be absent; with
        /// neither the result stays 0xA2.
        /// </summary>
        private byte HandleConfigMacro(string configline, bool syntaxcheck)
        {
            byte retval;
            byte[] arg = new byte[6];
            retval = 0xA2;

            // The key must not start the text and must be followed by a space, so a value at the
            // very end of the line is ignored.
            int match_index = configline.IndexOf("repeat=", 0);
            if (match_index > 0)
            {
                int match_index_end = configline.IndexOf(" ", match_index); ;
                if (match_index_end > 0)
                {
                    string param = configline.Substring(match_index, match_index_end - match_index);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);
                    uint pnumasint = 0;
                    retval = CheckForParamterValue(param, false, null, out pnumasint, syntaxcheck, false, null);
                    // repeat may be 0 to 250; a larger value gives 0xD1.
                    if ((pnumasint < 0) || (pnumasint > 250))
                        retval = 0xD1;
                    else
                        if (SelectedMacroActive)
                        {
                            arg[0] = SelectedMacro;
                            arg[1] = 0x02;  // repeat
                            arg[2] = (byte)pnumasint;
                            arg[3] = 0x00;
                            arg[4] = 0x00;
                            arg[5] = 0x00;
                            if (!syntaxcheck)
                            OnNewMessage(_NodeAdr, 0x4B, "MSG_LC_MACRO_PARA_SET", arg);
                            retval = 0;
                        }
                        else
                            retval = 0xBD;
                }
            }


            match_index = configline.IndexOf("slowdown=", 0);
            if (match_index > 0)
            {
                int match_index_end = configline.IndexOf(" ", match_index); ;
                if (match_index_end > 0)
                {
                    string param = configline.Substring(match_index, match_index_end - match_index);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);
                    uint pnumasint = 0;
                    retval = CheckForParamterValue(param, false, null, out pnumasint, syntaxcheck, false, null);
                    // slowdown must be 1 to 250; 0 is refused with 0xD1.
                    if ((pnumasint < 1) || (pnumasint > 250))
                        retval = 0xD1;
                    else if (SelectedMacroActive)
                    {
                        arg[0] = SelectedMacro;
                        arg[1] = 0x01;  // slowdown
                        arg[2] = (byte)pnumasint;
                        arg[3] = 0x00;
                        arg[4] = 0x00;
                        arg[5] = 0x00;
                        if (!syntaxcheck)
                        OnNewMessage(_NodeAdr, 0x4B, "MSG_LC_MACRO_PARA_SET", arg);
                        retval = 0;
                    }
                    else
                        retval = 0xBD;
                }
            }





            return retval;
        }

        /// <summary>
        /// Builds one MSG_LC_MACRO_PARA_SET with parameter id 3 for the selected macro: arg[2]
        /// holds the minute, arg[3] the hour and arg[4] the day. Each starts from the fixed default
        /// below and is replaced when day=, hour= or minute= appears. Clock words are allowed
        /// through the clock mode of CheckForParamterValue.
        /// </summary>
        private byte HandleConfigMacrotime(string configline, bool syntaxcheck)
        {
            byte retval;
            byte[] arg = new byte[6];
            arg[1] = 0x03;

            arg[2] = 0x3F; // 00111111
            arg[3] = 0xBF; // 10111111

            arg[4] = 0x7F; // 01111111
            arg[5] = 0xC0; // 11000000

            retval = 0xA2;
            int match_index;
            uint pnumasint;
            string param;
            string tmpstr = "day=";
            // Unlike config macro, a value at the end of the line is accepted: without a following
            // space the text after day= is used.
            match_index = configline.IndexOf(tmpstr);
            if (match_index != -1)
            {
                int match_index_end = configline.IndexOf(" ", match_index); ;
                if (match_index_end != -1)
                    param = configline.Substring(match_index, match_index_end - match_index);
                else
                    param = configline.Substring(match_index + tmpstr.Length);
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);


                retval = CheckForParamterValue(param, false, null, out pnumasint, syntaxcheck, true, "day");
                if (retval == 0)
                {
                    if ((pnumasint < 0) || (pnumasint > 7))
                        retval = 0xD1;
                    else
                    {
                        // Day is 0 to 7, where everyday is 7, ORed with 0x40: day=3 gives 0x43.
                        arg[4] = Convert.ToByte(0x40 | pnumasint);
                        retval = 0;
                    }
                }
            }

            tmpstr = "hour=";
            match_index = configline.IndexOf(tmpstr);
            if (match_index != -1)
            {
                int match_index_end = configline.IndexOf(" ", match_index); ;
                if (match_index_end != -1)
                    param = configline.Substring(match_index, match_index_end - match_index);
                else
                    param = configline.Substring(match_index + tmpstr.Length);
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);


                retval = CheckForParamterValue(param, false, null, out pnumasint, syntaxcheck, true, "hour");
                if (retval == 0)
                {

                    if ((pnumasint < 0) || (pnumasint > 25))
                        retval = 0xD1;
                    else
                    {
                        // Hour is 0 to 25, ORed with 0x80: hour=5 gives 0x85, and everyfull (24)
                        // gives 0x98.
                        arg[3] = Convert.ToByte(0x80 | pnumasint);
                        retval = 0;
                    }
                }
            }
            tmpstr = "minute=";
            match_index = configline.IndexOf(tmpstr);
            if (match_index != -1)
            {
                int match_index_end = configline.IndexOf(" ", match_index); ;
                if (match_index_end != -1)
                    param = configline.Substring(match_index, match_index_end - match_index);
                else
                    param = configline.Substring(match_index + tmpstr.Length);
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + "Paramter : " + param + "\n", _NodeAdr, true, true);
                retval = CheckForParamterValue(param, false, null, out pnumasint, syntaxcheck, true, "minute");
                if (retval == 0)
                {
                    if ((pnumasint < 0) || (pnumasint > 62))
                        retval = 0xD1;
                    else
                    {
                        // Minute is 0 to 62 and stored as it is; everyquater gives 62.
                        arg[2] = Convert.ToByte(pnumasint);
                        retval = 0;
                    }
                }
            }

            // Without a selected macro the line fails with 0xBD. With no field present, retval
            // stays 0xA2 and nothing is sent.
            if (SelectedMacroActive)
            {
                if (retval == 0)
                {
                    arg[0] = SelectedMacro;
                    if (!syntaxcheck)
                    OnNewMessage(_NodeAdr, 0x4B, "MSG_LC_MACRO_PARA_SET", arg);
                }
            }
            else
                retval = 0xBD;

            return retval;
        }

        /// <summary>
        /// set cv N V goes to HandleSetCV. The other form, set &lt;type&gt; &lt;number&gt;
        /// name=%var%, adds a TranslationList entry that binds the variable's text to the number;
        /// in a run the number may not exceed the node feature for that type. define l1 "hall"
        /// followed by set light 3 name=%l1% stores (light, 3, hall).
        /// </summary>
        private byte HandleSet(string zeile, bool syntaxcheck)
        {
            byte retval;
            int match_index;
            TranslationListItem _tli = new TranslationListItem();

            retval = 0xA2;
            match_index = zeile.IndexOf(" ");
            if (match_index >= 0)
            {
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + " Type?: " + zeile.Substring(0, match_index + 1) + "\n", _NodeAdr, true, true);
                // The regex only filters the first token; the type stored later is the whole
                // token.
                Match _matchval = Regex.Match(zeile.Substring(0, match_index), @"\b(cv|macro|accessory|light|switch|servo|backlight|motor|sound|critical|flag|input|moveservoquery|accessoryokay|delay|analog)\b");
                if (_matchval.Success)
                {
                    if (zeile.Substring(0, match_index) == "cv")
                    {
                        retval = HandleSetCV(zeile.Substring(match_index + 1), syntaxcheck);
                        // Pause of 50 ms on the calling thread after each cv line.
                        System.Threading.Thread.Sleep(50);
                    }

                    else
                        if (VendorModeEnabled)
                    {
                        WaitForVendorModeDisable = true;
                        retval = 0x12;
                        WaitForVendorModeDisable = true;
                        byte num;
                        num = 0x15;
                        OnNewMessage(_NodeAdr, num, "MSG_VENDOR_DISABLE", _UID);
                        ZeilenIndex--;
                        _WaitVendorTimer.Start();

                    }
                    else
                    {
                        _tli.type = zeile.Substring(0, match_index);
                        if (DebugLevel == 50)
                            OnTxtMessage(DebugPrefix + " Type: " + _tli.type + "\n", _NodeAdr, true, true);
                        string restzeile = zeile.Substring(match_index + 1);
                        match_index = restzeile.IndexOf(" ");
                        // A number with nothing after it leaves retval at 0xA2.
                        if (match_index >= 0)
                        {
                            string value = restzeile.Substring(0, match_index);
                            int numvalue = 0;
                            if (int.TryParse(value, out numvalue))
                            {
                                if (numvalue >= 0 && numvalue <= 255)
                                {
                                    if (!syntaxcheck)
                                    {
                                        // CheckFeatureValue allows the number to equal the feature
                                        // value, while the port checks later require it to be
                                        // below. Types with no feature id, such as flag, fail here
                                        // in a run with 0xA8.
                                        if (!CheckFeatureValue(_tli))
                                        {
                                            ErrorInfo[0] = "CheckFeatureValue(_tli) = " + Convert.ToString(_tli.name);
                                            ErrorInfo[1] = "false";
                                            retval = 0xA8;
                                        }
                                        else
                                        {
                                            _tli.value = Convert.ToByte(numvalue);
                                            retval = 0;
                                        }
                                    }
                                    else
                                    {
                                        _tli.value = Convert.ToByte(numvalue);
                                        retval = 0;
                                    }
                                    if (DebugLevel == 50)
                                        OnTxtMessage(DebugPrefix + " Type: " + _tli.type + ", Value: " + _tli.value + "\n", _NodeAdr, true, true);
                                    if (retval == 0)
                                    {
                                        restzeile = restzeile.Substring(match_index + 1);
                                        if (DebugLevel == 50)
                                            OnTxtMessage(DebugPrefix + " Restzeile (name): " + restzeile + "\n", _NodeAdr, true, true);
                                        // name= must directly follow the number and its single
                                        // space.
                                        Match _matchval2 = Regex.Match(restzeile, @"^name=");
                                        if (_matchval2.Success)
                                        {
                                            Match _matchval3 = Regex.Match(restzeile, @"%%|%.*?%|%.*?[^\\]%");
                                            VariableListItem _vli;
                                            if (_matchval3.Success)
                                            {
                                                string varname = _matchval3.Value.Replace("%", "");
                                                _vli = VarList.Find(delegate(VariableListItem Item) { return Item.name == varname; });
                                                if (_vli != null)
                                                {
                                                    _tli.name = _vli.value;
                                                    // Entries are appended even if the name already
                                                    // exists; lookups by name find the first entry.
                                                    TranslationList.Add(_tli);
                                                    if (DebugLevel == 50)
                                                        OnTxtMessage(DebugPrefix + "Set Item: " + _tli.type + ", number = " + _tli.value + ", name = " + _tli.name + "\n", _NodeAdr, true, true);
                                                    retval = 0;
                                                }
                                                else
                                                {
                                                    ErrorInfo[0] = varname;
                                                    retval = 0xAC;
                                                }
                                                if (DebugLevel == 50)
                                                    OnTxtMessage(DebugPrefix + " Variable: " + varname + "\n", _NodeAdr, true, true);
                                            }
                                            else
                                                retval = 0xAB;

                                        }
                                        else
                                            retval = 0xA2;
                                    }
                                }
                                else
                                    retval = 0xA7;
                            }
                            else
                                retval = 0xA9;
                        }
                    }
                }
                else
                    retval = 0xAA;
            }
            else
                retval = 0xA6;
            return retval;
        }



        /// <summary>
        /// Parses cv N V. N must be an integer, and V is the first run of one to three digits in
        /// the rest. Both are kept as text in CVNumStr and CVValStr for SetCV, which may run again
        /// after the vendor acknowledgement.
        /// </summary>
        private byte HandleSetCV(string zeile, bool syntaxcheck)
        {
            CVNumStr = "";
            CVValStr = "";
            byte retval = 0xA2;
            int match_index = zeile.IndexOf(" ");
            if (match_index >= 0)
            {
                int cvnum;
                CVNumStr = zeile.Substring(0, match_index);
                CVNumStr.Replace(" ", "");
                if (int.TryParse(CVNumStr, out cvnum))
                {
                    CVValStr = zeile.Substring(match_index + 1);
                    match_index = CVValStr.IndexOf(" ");
                    Match _matchval3 = Regex.Match(CVValStr, @"[0-9][0-9]{0,2}\b");
                    if (_matchval3.Success)
                    {
                        if (DebugLevel == 50)
                            OnTxtMessage(DebugPrefix + " CV " + CVNumStr + " set to " + _matchval3.Value + "\n", _NodeAdr, true, true);
                        CVValStr = _matchval3.Value;
                        retval = 0;
                    }
                    else
                        retval = 0xB0;
                }
                else
                    retval = 0xAE;
            }
            // In a run the CV is written through the vendor-mode sequence in SetCV.
            if ((retval == 0) && (!syntaxcheck))
                retval = SetCV(CVNumStr, CVValStr);
            return retval;
        }


        /// <summary>
        /// Writes a CV through vendor messages. The first call in normal mode only sends
        /// MSG_VENDOR_ENABLE and returns 0x12; when the enable is acknowledged,
        /// Handle_MSG_VENDOR_ACK calls this method again and MSG_VENDOR_SET goes out. Without a
        /// node UID nothing is sent and 0 is returned.
        /// </summary>
        private byte SetCV(string _CVNumStr, string _CVValStr)
        {
            byte retval = 0;
            if (_HexUID != null)
            {
                if (!VendorModeEnabled && (!WaitSetCV))
                {
                    retval = 0x12;

                    WaitForVendorModeEnable = true;
                    byte num;
                    num = 0x14;
                    OnNewMessage(_NodeAdr, num, "MSG_VENDOR_ENABLE", _UID);
                    WaitSetCV = true;
                    WaitFor_MSG_VENDOR_ACK = true;
                    _WaitVendorTimer.Start();
                }
                else
                {

                    WaitSetCV = false;
                    int i = 0;
                    // The payload is length-prefixed ASCII text: cv 29 with value 6 gives [2, '2',
                    // '9', 1, '6'], that is 2, 0x32, 0x39, 1, 0x36.
                    byte[] arg = new byte[_CVNumStr.Length + _CVValStr.Length + 2];
                    arg[0] = Convert.ToByte(_CVNumStr.Length);
                    i = 1;
                    for (int cvnumpos = 0; cvnumpos < _CVNumStr.Length; cvnumpos++)
                        arg[i++] = Convert.ToByte(_CVNumStr[cvnumpos]);

                    arg[i++] = Convert.ToByte(_CVValStr.Length);
                    for (int cvnumpos = 0; cvnumpos < _CVValStr.Length; cvnumpos++)
                        arg[i++] = Convert.ToByte(_CVValStr[cvnumpos]);
                    OnNewMessage(_NodeAdr, 0x16, "MSG_VENDOR_SET", arg);
                    // This branch returns 0, so the script goes on. Vendor mode stays on until a
                    // line that needs it off triggers MSG_VENDOR_DISABLE.
                    WaitFor_MSG_VENDOR_ACK = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// define name "text" stores the text between the first two double quotes under the first
        /// token. Without a second quote the error is 0xA5; without any quote 0xA2 remains.
        /// Anything after the closing quote is ignored.
        /// </summary>
        private byte HandleDefine(string zeile, bool syntaxcheck)
        {
            byte retval;
            int match_index;
            VariableListItem _vli = new VariableListItem();

            retval = 0xA2;
            match_index = zeile.IndexOf(" ");
            if (match_index >= 0)
            {
                _vli.name = zeile.Substring(0, match_index);
                if (DebugLevel == 50)
                    OnTxtMessage(DebugPrefix + " Var: " + _vli.name + "\n", _NodeAdr, true, true);
                string restzeile = zeile.Substring(match_index + 1);

                string art_operator = "\"";
                int Fundstelle = restzeile.IndexOf(art_operator);
                if (Fundstelle >= 0)
                {

                    int Fundstelle2 = restzeile.IndexOf(art_operator, Fundstelle + 1);
                    if (Fundstelle2 >= 0)
                    {
                        _vli.value = restzeile.Substring(Fundstelle + 1, Fundstelle2 - Fundstelle - 1);
                        retval = 0;
                        VarList.Add(_vli);
                        // Logged on every run, not only at debug level 50.
                        OnTxtMessage(DebugPrefix + " Var: " + _vli.name + " - " + _vli.value + "\n", _NodeAdr, true, true);
                    }
                    else
                        retval = 0xA5;
                }

            }

            return retval;

        }
        /// <summary>
        /// select macro X or select accessory X, where X is a %variable% resolved through
        /// TranslationList or a plain number. A macro selection makes sure a SelectedMacroItem
        /// exists so steps are counted per macro; an accessory selection adds an
        /// AccessoryParameterItem.
        /// </summary>
        private byte HandleSelect(string zeile, bool syntaxcheck)
        {
            byte retval;
            int match_index;
            Match _matchval;
            retval = 0xA2;
            VariableListItem _vli = new VariableListItem();
            SelectedMacroItem _smi;
            match_index = zeile.IndexOf(" ");
            if (match_index >= 0)
            {
                // macro or accessory followed by a space may occur anywhere in the line, not only
                // as the first word.
                _matchval = Regex.Match(zeile, @"(macro|accessory) ");
                if (_matchval.Success)
                {
                    string item = _matchval.Value.Replace(" ", "");
                    string valuestr = zeile.Substring(match_index + 1);
                    if (DebugLevel == 50)
                        OnTxtMessage(DebugPrefix + " Selected: " + item + " as valuestr '" + valuestr + "'\n", _NodeAdr, true, true);
                    _matchval = Regex.Match(valuestr, @"%%|%.*?%|%.*?[^\\]%");
                    if (_matchval.Success)
                    {

                        TranslationListItem _tli;
                        {
                            if (DebugLevel == 50)
                                OnTxtMessage(DebugPrefix + " Selected: " + item + " as varibale'" + _matchval.Value + "'\n", _NodeAdr, true, true);
                            string varname = _matchval.Value.Replace("%", "");
                            _vli = VarList.Find(delegate(VariableListItem Item) { return Item.name == varname; });
                            if (_vli != null)
                            {
                                _tli = TranslationList.Find(delegate(TranslationListItem Item) { return Item.name == _vli.value; });
                                if (_tli != null)
                                {
                                    retval = 0;
                                    if (DebugLevel == 50)
                                        OnTxtMessage(DebugPrefix + " MaxMacros " + MaxMacros + ", MaxAccessories " + MaxAccessories + ", _tli.value " + _tli.value + "'\n", _NodeAdr, true, true);
                                    switch (item)
                                    {
                                        case "macro": if (!syntaxcheck)
                                            {
                                                // A run needs the macro number below MaxMacros; a
                                                // check takes it as it is.
                                                if (MaxMacros > _tli.value)
                                                {
                                                    SelectedMacro = Convert.ToByte(_tli.value);
                                                    SelectedMacroActive = true;
                                                    MacroStepIndex = 0;

                                                }
                                                else
                                                    retval = 0xB5;
                                            }
                                            else
                                            {
                                                SelectedMacro = Convert.ToByte(_tli.value);
                                                SelectedMacroActive = true;
                                                MacroStepIndex = 0;

                                            }
                                            // A macro selected again keeps its item and nextstep,
                                            // so further add step lines continue after its earlier
                                            // steps.
                                            _smi = _SelectedMacros.Find(delegate(SelectedMacroItem Item) { return Item.macronum == SelectedMacro; });
                                            if (_smi == null)
                                            {
                                                _smi = new SelectedMacroItem();
                                                _smi.InitMacroItem(SelectedMacro);
                                                _SelectedMacros.Add(_smi);
                                            }
                                            break;
                                        case "accessory":
                                            if (!syntaxcheck)
                                            {
                                                if (MaxAccessories > _tli.value)
                                                {
                                                    retval = AccessoryToList((byte)_tli.value, syntaxcheck);
                                                }
                                                else
                                                    retval = 0xB5;
                                            }
                                            else
                                            {
                                                retval = AccessoryToList((byte)_tli.value, syntaxcheck);
                                            }
                                            break;
                                        default:
                                            retval = 0xB3;
                                            break;
                                    }
                                }
                                else
                                    retval = 0xB6;
                            }
                            else
                            {
                                ErrorInfo[0] = varname;
                                retval = 0xAC;
                            }
                        }
                    }
                    else
                    {
                        // Without a variable, the first one to three digits in the value are
                        // taken.
                        Match _matchval2 = Regex.Match(valuestr, @"[0-9][0-9]{0,2}");
                        if (_matchval2.Success)
                        {
                            int _value;
                            if (DebugLevel == 50)
                                OnTxtMessage(DebugPrefix + " Selected: " + item + " as number '" + _matchval2.Value + "'\n", _NodeAdr, true, true);
                            if (int.TryParse(_matchval2.Value, out _value))
                            {
                                retval = 0;
                                switch (item)
                                {
                                    case "macro":
                                        // The numeric macro form checks MaxMacros in checks as
                                        // well as in runs.
                                        if (MaxMacros > _value)
                                        {
                                            SelectedMacro = Convert.ToByte(_value);
                                            SelectedMacroActive = true;
                                        }
                                        else
                                            retval = 0xB5;
                                        _smi = _SelectedMacros.Find(delegate(SelectedMacroItem Item) { return Item.macronum == SelectedMacro; });
                                        if (_smi == null)
                                        {
                                            _smi = new SelectedMacroItem();
                                            _smi.InitMacroItem(SelectedMacro);
                                            _SelectedMacros.Add(_smi);
                                        }
                                        break;
                                    case "accessory":
                                        if (!syntaxcheck)
                                        {
                                            if (MaxAccessories > _value)
                                            {
                                                retval = AccessoryToList(_value, syntaxcheck);

                                            }
                                            else
                                                retval = 0xB5;
                                        }
                                        else
                                        {
                                            retval = AccessoryToList(_value, syntaxcheck);
                                        }
                                        break;
                                    default:
                                        retval = 0xB3;
                                        break;
                                }
                            }
                            else
                                retval = 0xA9;
                        }
                        else
                            retval = 0xB4;
                    }
                }
                else
                    retval = 0xB3;
            }
            return retval;

        }

        /// <summary>
        /// Selects the accessory and appends a new parameter item. In a run the map gets feature
        /// 0x2A's value plus one entries, or zero entries when the node lacks that feature; in a
        /// check it gets 255.
        /// </summary>
        private byte AccessoryToList(int matchval, bool syntaxcheck)
        {
            SelectedAccessory = Convert.ToByte(matchval);
            SelectedAccessoryActive = true;
            byte retval;
            AccessoryParameterItem _apitem = new AccessoryParameterItem();
            _apitem.macromapped = 0;
            if (!syntaxcheck)
            {
                NodeFeature _nf = _NodeFeatureList.Find(delegate(NodeFeature Item) { return Item.FetID == 0x2A; });
                if (_nf != null)
                    _apitem.macromapped = (byte)(_nf.value + 1);
            }
            else
            {
                _apitem.macromapped = 0xFF;
                _apitem.macromap = new byte[0xFF];  // dummy array
            }
            // The map is created from macromapped in both modes and then initialised by the item
            // before add aspect scans it.
            _apitem.macromap = new byte[_apitem.macromapped];
            _apitem.InitMacromap();

            _apitem.AccessoryNum = SelectedAccessory;
            _AccessoryParamter.Add(_apitem);
            retval = 0;
            return retval;
        }
        /// <summary>
        /// True only when the node lists the feature for the item's type and that feature's value
        /// is at least the item's number. Types outside the switch, input among them, map to no
        /// feature and give false.
        /// </summary>
        private bool CheckFeatureValue(TranslationListItem _CheckTli)
        {
            bool retval;
            byte FID;
            retval = false;
            switch (_CheckTli.type)
            {
                case "macro": { FID = 62; break; }
                case "accessory": { FID = 40; break; }
                case "switch": { FID = 52; break; }
                case "switchx": { FID = 52; break; }
                case "light": { FID = 53; break; }
                case "lightx": { FID = 53; break; }
                case "servo": { FID = 54; break; }
                case "servox": { FID = 54; break; }
                case "sound": { FID = 55; break; }
                case "motor": { FID = 56; break; }
                case "analog": { FID = 57; break; }
                case "backlight": { FID = 59; break; }
                case "backlightx": { FID = 59; break; }
                default: FID = 0; break;


            }
            if (FID != 0)
            {
                NodeFeature _nf = _NodeFeatureList.Find(delegate(NodeFeature Item) { return Item.FetID == FID; });
                if (_nf != null)
                {
                    if (_nf.value >= _CheckTli.value)
                        retval = true;
                }
            }
            return retval;
        }


        /// <summary>
        /// Gives the node's feature value for a port type, to be used as an exclusive upper bound
        /// for port numbers. In a check it always gives 255 and true. A type with no feature id
        /// gives false in a run.
        /// </summary>
        private bool GetFeatureValue(string AskFor, out int featurevalue, bool syntaxcheck)
        {
            bool retval;
            retval = false;
            byte FID;
            if (syntaxcheck)
            {
                featurevalue = 255;
                retval = true;
            }
            else
            {
                featurevalue = 0;
                switch (AskFor)
                {
                    case "macro": { FID = 62; break; }
                    case "accessory": { FID = 40; break; }
                    case "switch": { FID = 52; break; }
                    case "switchx": { FID = 52; break; }
                    case "light": { FID = 53; break; }
                    case "lightx": { FID = 53; break; }
                    case "servo": { FID = 54; break; }
                    case "servox": { FID = 54; break; }
                    case "sound": { FID = 55; break; }
                    case "motor": { FID = 56; break; }
                    case "analog": { FID = 57; break; }
                    case "backlight": { FID = 59; break; }
                    case "backlightx": { FID = 59; break; }
                    // input maps to feature 50 here; CheckFeatureValue has no input case.
                    case "input": { FID = 50; break; }
                    default: FID = 0; break;
                }
                // An absent feature leaves the result false and featurevalue 0.
                if (FID != 0)
                {
                    NodeFeature _nf = _NodeFeatureList.Find(delegate(NodeFeature Item) { return Item.FetID == FID; });
                    if (_nf != null)
                    {
                        retval = true;
                        featurevalue = _nf.value;

                    }
                }
            }
            return retval;
        }




        #endregion

        #region Forward Messages to Script from Scriptmanager

        /// <summary>
        /// Entry point for node messages while a script runs. Each of four message numbers goes to
        /// its handler only while the script waits for it, so other traffic is ignored. nm and
        /// msgpos are passed on, and the handlers read nm[msgpos] and nm[msgpos + 1].
        /// </summary>
        public void ForwardMessageToPlugIn(byte[] nm, byte msgnum, int msgpos)
        {
            string _MsgStr;
            if (DebugLevel == 50)
            {
                _bmh.GetMsgString(msgnum, out _MsgStr);
                OnRemoteTxtMessage("%%INFO: Messagehandling at ScriptHandler '" + _MsgStr + "'\n", _NodeAdr, true, true);
            }
            //handle message
            byte mnum = 148;//0x94
            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script Messagehandling: Compare MSGNUM (" + Convert.ToString(msgnum) + ") to MSG_VENDOR_ACK " + Convert.ToString(mnum) + ", pos: " + Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
            if ((msgnum == mnum) && (WaitFor_MSG_VENDOR_ACK))
            {

                Handle_MSG_VENDOR_ACK(nm, msgpos);
            }
            mnum = 185;//0xB9
            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script Messagehandling: Compare MSGNUM (" + Convert.ToString(msgnum) + ") to MSG_ACCESSORY_PARA " + Convert.ToString(mnum) + ", pos: " + Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
            if ((msgnum == mnum) && (WaitFor_MSG_ACCESSORY_PARA))
            {
                Handle_MSG_ACCESSORY_PARA(nm, msgpos);
            }
            mnum = 201;//0xC9
            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script Messagehandling: Compare MSGNUM (" + Convert.ToString(msgnum) + ") to MSG_LC_MACRO " + Convert.ToString(mnum) + ", pos: " + Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
            if ((msgnum == mnum) && (WaitFor_MSG_LC_MACRO))
            {
                Handle_MSG_LC_MACRO(nm, msgpos);
            }
            mnum = 200;// 0xC8
            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script Messagehandling: Compare MSGNUM (" + Convert.ToString(msgnum) + ") to MSG_LC_MACRO_STATE " + Convert.ToString(mnum) + ", pos: " + Convert.ToString(msgpos) + "\n", _NodeAdr, true, true);
            if ((msgnum == mnum) && (WaitFor_MSG_LC_MACRO_STATE))
            {

                Handle_MSG_LC_MACRO_STATE(nm, msgpos);
            }
            
        }
        
      
        
        /// <summary>
        /// Resumes the script when the selected macro reports state 0xFD. Any other state for that
        /// macro aborts the run with 0xC8, and reports for other macros are ignored.
        /// </summary>
        private void Handle_MSG_LC_MACRO_STATE(byte[] nm, int msgpos)
        {


            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script MSG_LC_MACRO_STATE: Macro = " + nm[msgpos] + ", MacroState= " + nm[msgpos + 1] + "\n", _NodeAdr, true, true);

            if ((WaitFor_MSG_LC_MACRO_STATE) && (ScriptIsActive) && (nm[msgpos] == SelectedMacro))
            {
                byte retval = 0xC8;

                if (nm[msgpos + 1] == 0xFD)
                {
                    _Wait_MSG_LC_MACRO_STATE_Timer.Stop();
                    WaitFor_MSG_LC_MACRO_STATE = false;
                    if (DebugLevel == 50)
                    {
                        OnRemoteTxtMessage("%%Script MSG_LC_MACRO_STATE: Timer stopped \n", _NodeAdr, true, true);
                        OnRemoteTxtMessage("%%Script Messagehandling: Continue in script.\n", _NodeAdr, true, true);
                    }
                    retval = ScriptHandler(OnlySyntaxCheck, true);
                }
                if (retval > 0x70)
                    ScriptHandlerTimeout(retval);
           
            }


        }

        /// <summary>
        /// Resumes when the reply names the selected macro and the step SendMacroStep sent; a reply
        /// for that macro with a different step aborts with 0xC7. The timer is stopped before
        /// resuming, so it cannot fire during the following lines.
        /// </summary>
        private void Handle_MSG_LC_MACRO(byte[] nm, int msgpos)
        {


            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script MSG_LC_MACRO: Macro = " + nm[msgpos] + " (" + SelectedMacro + "), MacroStep= " + nm[msgpos + 1] + "(" + SelectedMacroStep + ")\n", _NodeAdr, true, true);

            if ((WaitFor_MSG_LC_MACRO) && (ScriptIsActive) && (nm[msgpos] == SelectedMacro))
            {
                byte retval = 0xC7;

                if (nm[msgpos + 1] == SelectedMacroStep)
                {
                    _Wait_MSG_LC_MACRO_Timer.Stop();
                    WaitFor_MSG_LC_MACRO = false;
                    if (DebugLevel == 50)
                    {
                        OnRemoteTxtMessage("%%Script MSG_LC_MACRO: Timer stopped \n", _NodeAdr, true, true);
                        OnRemoteTxtMessage("%%Script Messagehandling: Continue in script.\n", _NodeAdr, true, true);
                    }
                    retval = ScriptHandler(OnlySyntaxCheck, true);
                }
                if (retval > 0x70)
                    ScriptHandlerTimeout(retval);
              
            }


        }

        /// <summary>
        /// Resumes when the selected accessory answers with 0xFD in the parameter byte, the same
        /// value sent in the SET header, and the accessory is in the list. Otherwise the run aborts
        /// with 0xC4, which TraceErr shows with its generic text.
        /// </summary>
        private void Handle_MSG_ACCESSORY_PARA(byte[] nm, int msgpos)
        {


            if (DebugLevel == 50)
                OnRemoteTxtMessage("%%Script MSG_ACCESSORY_PARA: Accessory = " + nm[msgpos] + ", PARAM = " + nm[msgpos + 1] + "\n", _NodeAdr, true, true);

            if ((WaitFor_MSG_ACCESSORY_PARA) && (ScriptIsActive) && (nm[msgpos] == SelectedAccessory))
            {
                byte retval = 0xC4;

                if (nm[msgpos + 1] == 0xFD)
                {
                    _Wait_MSG_ACCESSORY_PARA_Timer.Stop();
                    WaitFor_MSG_ACCESSORY_PARA = false;
                    if (DebugLevel == 50)
                        OnRemoteTxtMessage("%%Script MSG_ACCESSORY_PARA: Timer stopped \n", _NodeAdr, true, true);
                    byte anum = nm[msgpos];
                    AccessoryParameterItem _api = _AccessoryParamter.Find(delegate(AccessoryParameterItem Item) { return Item.AccessoryNum == anum; });
                    if (_api != null)
                    {
                        if (DebugLevel == 50)
                            OnRemoteTxtMessage("%%Script Messagehandling: Continue in script.\n", _NodeAdr, true, true);
                        retval = ScriptHandler(OnlySyntaxCheck, true);
                    }
                }

                if (retval > 0x70)
                    ScriptHandlerTimeout(retval);
              
            }
        }

        /// <summary>
        /// An acknowledgement byte of 1 while enabling turns vendor mode on, sends any pending CV
        /// write and resumes. A byte of 0 while disabling turns it off and resumes, which reruns
        /// the line that was put back. ForwardMessageToPlugIn does not use the return value.
        /// </summary>
        private byte Handle_MSG_VENDOR_ACK(byte[] nm, int msgpos)
        {
            byte retval = 0;
            if ((WaitForVendorModeEnable) && (ScriptIsActive))
            {
                if (nm[msgpos++] == 0x01)
                {
                    _WaitVendorTimer.Stop();
                    WaitForVendorModeEnable = false;
                    VendorModeEnabled = true;
                    if (DebugLevel == 50)
                        OnRemoteTxtMessage("%%Script Messagehandling: Continue in script.\n", _NodeAdr, true, true);
                    // SetCV now sees VendorModeEnabled and sends MSG_VENDOR_SET before the script
                    // continues.
                    if (WaitSetCV)
                        SetCV(CVNumStr, CVValStr);

                    retval = ScriptHandler(OnlySyntaxCheck, true);
                }

            }
            if ((WaitForVendorModeDisable) && (ScriptIsActive))
            {
                if (nm[msgpos++] == 0x00)
                {
                    _WaitVendorTimer.Stop();
                    WaitForVendorModeDisable = false;
                    VendorModeEnabled = false;
                    if (DebugLevel == 50)
                        OnRemoteTxtMessage("%%Script Messagehandling: Continue in script.\n", _NodeAdr, true, true);
                    retval = ScriptHandler(OnlySyntaxCheck, true);
                }

            }

            return retval;
        }
        #endregion

        #region timerstuff for waits

        /// <summary>
        /// Attaches the Tick handler and sets a default of 5000 ms; HandleWait replaces Interval
        /// for each wait line. Call it once: each call adds another handler, and two handlers would
        /// resume the script twice per tick.
        /// </summary>
        public void WaitTimerInit()
        {

            _WaitTimer.Tick += new EventHandler(WaitTimerEvent);
            _WaitTimer.Interval = 5000; // in miliseconds
            _WaitTimer.Stop();
            OnTxtMessage("%%INFO: Wait for Reset of a node : " + _WaitTimer.Interval + " msec\n", _NodeAdr, true, true);
        }


        /// <summary>
        /// End of a wait line: stops the timer and continues the script in the stored mode. A tick
        /// here is not an error.
        /// </summary>
        private void WaitTimerEvent(object myObject, EventArgs e)
        {
            _WaitTimer.Stop();
            OnTxtMessage("%%INFO: WaitResetTimer, Timeout = " + _WaitTimer.Interval + " msec is over.\n", _NodeAdr, true, true);

            ScriptHandler(OnlySyntaxCheck, true);
        }

        /// <summary>
        /// Sets a 1500 ms limit for vendor enable and disable acknowledgements; like the other Init
        /// methods, call it once.
        /// </summary>
        public void WaitVendorTimerInit()
        {

            _WaitVendorTimer.Tick += new EventHandler(WaitVendorTimerEvent);
            _WaitVendorTimer.Interval = 1500; // in miliseconds
            _WaitVendorTimer.Stop();
            OnTxtMessage("%%INFO: Wait for Vendor-Enabled/Disabled : " + _WaitVendorTimer.Interval + " msec\n", _NodeAdr, true, true);
        }


        /// <summary>
        /// No acknowledgement in time aborts the run with 0xB2.
        /// </summary>
        private void WaitVendorTimerEvent(object myObject, EventArgs e)
        {
            _WaitVendorTimer.Stop();
            OnTxtMessage("%%INFO: WaitVendorTimer, Timeout = " + _WaitVendorTimer.Interval + " msec is over.\n", _NodeAdr, true, true);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " _WaitVendorTimer.Stop() and ScriptIsActive = false\n", _NodeAdr, true, true);
            _WaitVendorTimer.Stop();
            ScriptHandlerTimeout(0xB2);

        }
        /// <summary>
        /// Sets a 5000 ms limit for the MSG_ACCESSORY_PARA reply after add aspect.
        /// </summary>
        public void Wait_MSG_ACCESSORY_PARA_TimerInit()
        {

            _Wait_MSG_ACCESSORY_PARA_Timer.Tick += new EventHandler(Wait_MSG_ACCESSORY_PARA_TimerEvent);
            _Wait_MSG_ACCESSORY_PARA_Timer.Interval = 5000; // in miliseconds
            _Wait_MSG_ACCESSORY_PARA_Timer.Stop();
            OnTxtMessage("%%INFO: Wait for Vendor-Enabled/Disabled : " + _Wait_MSG_ACCESSORY_PARA_Timer.Interval + " msec\n", _NodeAdr, true, true);
        }


        /// <summary>
        /// Clears the wait flag first so a late reply is ignored, then aborts with 0xC3.
        /// </summary>
        private void Wait_MSG_ACCESSORY_PARA_TimerEvent(object myObject, EventArgs e)
        {
            _Wait_MSG_ACCESSORY_PARA_Timer.Stop();
            WaitFor_MSG_ACCESSORY_PARA = false;
            OnTxtMessage("%%INFO: Wait_MSG_ACCESSORY_PARA_Timer, Timeout = " + _Wait_MSG_ACCESSORY_PARA_Timer.Interval + " msec is over.\n", _NodeAdr, true, true);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " _Wait_MSG_ACCESSORY_PARATimer.Stop() and ScriptIsActive = false\n", _NodeAdr, true, true);
            ScriptHandlerTimeout(0xC3);

        }

        /// <summary>
        /// Sets a 5000 ms limit for MSG_LC_MACRO_STATE.
        /// </summary>
        public void Wait_MSG_LC_MACRO_STATE_TimerInit()
        {

            _Wait_MSG_LC_MACRO_STATE_Timer.Tick += new EventHandler(Wait_MSG_LC_MACRO_STATE_TimerEvent);
            _Wait_MSG_LC_MACRO_STATE_Timer.Interval = 5000; // in miliseconds
            _Wait_MSG_LC_MACRO_STATE_Timer.Stop();
            OnTxtMessage("%%INFO: Wait for MSG_LC_MACRO_STATE : " + _Wait_MSG_LC_MACRO_STATE_Timer.Interval + " msec\n", _NodeAdr, true, true);
        }


        /// <summary>
        /// Aborts with 0xCA, a code without its own text in TraceErr, so it is shown as Errorcode =
        /// 202.
        /// </summary>
        private void Wait_MSG_LC_MACRO_STATE_TimerEvent(object myObject, EventArgs e)
        {
            _Wait_MSG_LC_MACRO_STATE_Timer.Stop();
            WaitFor_MSG_LC_MACRO_STATE = false;
            OnTxtMessage("%%INFO: Wait_MSG_LC_MACRO_STATE_Timer, Timeout = " + _Wait_MSG_LC_MACRO_STATE_Timer.Interval + " msec is over.\n", _NodeAdr, true, true);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " _Wait_MSG_LC_MACRO_STATE_Timer.Stop() and ScriptIsActive = false\n", _NodeAdr, true, true);
            ScriptHandlerTimeout(0xCA);

        }

        /// <summary>
        /// Sets a 5000 ms limit for the MSG_LC_MACRO reply to each sent step.
        /// </summary>
        public void Wait_MSG_LC_MACRO_TimerInit()
        {

            _Wait_MSG_LC_MACRO_Timer.Tick += new EventHandler(Wait_MSG_LC_MACRO_TimerEvent);
            _Wait_MSG_LC_MACRO_Timer.Interval = 5000; // in miliseconds
            _Wait_MSG_LC_MACRO_Timer.Stop();
            OnTxtMessage("%%INFO: Wait for MSG_LC_MACRO : " + _Wait_MSG_LC_MACRO_Timer.Interval + " msec\n", _NodeAdr, true, true);
        }


        /// <summary>
        /// Clears the flag so a late reply is ignored, then aborts with 0xC9, which is shown as
        /// Errorcode = 201.
        /// </summary>
        private void Wait_MSG_LC_MACRO_TimerEvent(object myObject, EventArgs e)
        {
            _Wait_MSG_LC_MACRO_Timer.Stop();
            WaitFor_MSG_LC_MACRO = false;
            OnTxtMessage("%%INFO: Wait_MSG_LC_MACRO_Timer, Timeout = " + _Wait_MSG_LC_MACRO_Timer.Interval + " msec is over.\n", _NodeAdr, true, true);
            if (DebugLevel == 50)
                OnTxtMessage(DebugPrefix + " _Wait_MSG_LC_MACRO_Timer.Stop() and ScriptIsActive = false\n", _NodeAdr, true, true);
            ScriptHandlerTimeout(0xC9);

        }
        #endregion


    }
    #endregion
}
