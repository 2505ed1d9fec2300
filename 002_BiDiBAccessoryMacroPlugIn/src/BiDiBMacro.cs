/*
 * Runs a macro editor for one accessory node. SetupMacroTable builds the macro list from the
 * node's features, two ObjectListViews show the macros and their steps, and steps are edited in
 * place with drop-down lists and text boxes. All traffic to the node goes out through the OnNewMSG
 * callback, and all log text goes out through OnNewLOG. Reading a macro is a request–reply loop:
 * ReadMacroStepsFromNode sends one MSG_LC_MACRO_GET and starts a 500 ms timer, then
 * Handle_MSG_LC_MACRO stops the timer, stores the step and asks for the next one until an end step
 * arrives, and finally requests the three parameters that Handle_MSG_LC_MACRO_PARA decodes. The
 * fields _SelMacroNode, _SelMacroSteps, _SelMacroNodeStepRead and _SelCutCopy hold the current
 * selections and are shared by list events, edit handlers and context-menu commands. The Init…List
 * methods must fill the GlobalData lookup tables before InitCB_PortType and the name lookups can
 * find anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using BrightIdeasSoftware;
using System.ComponentModel;
using BiDiBLib;
using BiDiBAccessoryMacroPlugIn;
using System.Threading;
using Res = BiDiBAccessoryMacroPlugIn.Properties.Resources;


namespace BiDiBAccessoryMacroPlugIn
{
    /// <summary>
    /// Every public control, list and callback field is assigned from outside and used without
    /// checks, so each must be set before the first method that touches it runs.
    /// </summary>
    public class BiDiBMacro
    {
        #region Declarations

        /// <summary>
        /// Used only by SaveSM and ReadSM to write or load the steps of the selected macro under
        /// the folder path those methods pass.
        /// </summary>
        private MacroImExport _MIE = new MacroImExport();

        

        /// <summary>
        /// Needed only by GotMacroMessage, which asks it for the number of "MSG_LC_MACRO" to filter
        /// incoming messages.
        /// </summary>
        public BiDiBMsgHandler _bmh;

        /// <summary>
        /// Value of node feature 60 stored by SetupMacroTable. InitCB_PortType offers the system
        /// functions only when this is above 1.
        /// </summary>
        private byte MacroLevel;
        /// <summary>
        /// Value of node feature 62. SetupMacroTable creates exactly this many MacroNode entries,
        /// indices 0 to MacroCount-1.
        /// </summary>
        private byte MacroCount;
        /// <summary>
        /// Value of node feature 63. ReadMacroStepsFromNode keeps requesting while MacroStepCount
        /// &lt;= MacroLength, so at most MacroLength+1 steps (indices 0..MacroLength) are requested
        /// per read.
        /// </summary>
        private byte MacroLength;
        /// <summary>
        /// Value of node feature 61, or 0 when the feature is absent. OLV_ML_CellClick enables the
        /// Restore and SavePermanent buttons only when it is greater than zero.
        /// </summary>
        private byte MacroSave;
        /// <summary>
        /// Index of the next step to request during a read. It is reset to 0 when a read starts and
        /// incremented once for each accepted non-end reply.
        /// </summary>
        private byte MacroStepCount;
        /// <summary>
        /// Macro index sent in data[0] of every MSG_LC_MACRO_GET of the current read. It is copied
        /// from the selection at the start so later selection changes do not alter the read.
        /// </summary>
        private byte MacroNodeIndex;
        public byte CutCopyStatus;

        /// <summary>
        /// Node address used for step reads, for the parameter requests sent after an end step and
        /// for the timeout log. Writes and handle commands use each macro's Para_NAdr instead.
        /// </summary>
        public byte[] NodeAdr = new byte[4];


     

        /// <summary>
        /// Sends the parameter requests for the whole macro list off the UI thread. InitBGW
        /// attaches its handlers, and GetMacroStatus starts it.
        /// </summary>
        private BackgroundWorker SendMsgWorker = new BackgroundWorker();

        /// <summary>
        /// Log callback. Every call in this class passes true for both flags.
        /// </summary>
        public delegate void OnNewLOGe(string nm, byte[] adr, bool timestamp, bool bothlogs);
        /// <summary>
        /// Send callback for every outgoing message. It is invoked directly, so it must be assigned
        /// before any read, write or handle method runs, or a NullReferenceException follows.
        /// </summary>
        public OnNewMSGe OnNewMSG;
        public OnNewLOGe OnNewLOG;


        /// <summary>
        /// Signature of the send callback: target address, message number, message name and payload
        /// bytes.
        /// </summary>
        public delegate void OnNewMSGe(byte[] adr, byte MsgENUM, string mname, byte[] nm);


        /// <summary>
        /// Macro list view. Its columns and event handlers are attached by InitOLV_MacroList, and
        /// its rows are GlobalData.MacroList.
        /// </summary>
        public ObjectListView OLV_ML;
        /// <summary>
        /// Step list view. Its columns and edit handlers are attached by InitOLV_MacroSteps, and it
        /// shows the MacroSteps list of one macro at a time.
        /// </summary>
        public ObjectListView OLV_MS;
        public ComboBox CB_StartDay_M;
        public ComboBox CB_StartTime_M;
        public CheckBox CB_Time_M;
        public RichTextBox RTB_MacroSpeed_M;
        public RichTextBox RTB_MacroRepeat_M;
        public TrackBar TB_MacroSpeed_M;
        public TrackBar TB_MacroRepeat_M;
        public DateTimePicker DTP_Macro_M;
        /// <summary>
        /// Set by InitMacroControls. SetupMacroTable checks it so the two list views get their
        /// columns and handlers only once, and InitMacroControls uses it to build the weekday and
        /// repeat lists only once.
        /// </summary>
        public bool MacroInitDone;

        /// <summary>
        /// Context menu for the step list. OLV_MS_CellRightClick enables and disables Items[0] to
        /// Items[6] by position, so it needs at least seven items in that order.
        /// </summary>
        public ContextMenuStrip StepCMS;

        public ToolStripButton BU_SavePermanent;
        public ToolStripButton BU_Restore;
        public ToolStripButton BU_ReadFromNode;
        public ToolStripButton BU_WriteToNode;
        public ToolStripButton BU_DeleteMacro;
        public ToolStripButton BU_StartMacro;
        public ToolStripButton BU_StopMacro;

        /// <summary>
        /// States used in this class: 1 while a read starts, 3 ready to send the next request, 2
        /// waiting for a reply, 0 finished, and 4 after a timeout. Handle_MSG_LC_MACRO accepts
        /// replies only in state 2.
        /// </summary>
        public byte MacroReadState;

        /// <summary>
        /// Pairs each weekday combo position (_Index) with a day code 0–8. MacroStartTime maps
        /// index to code, and SetTCODEx maps code back to index.
        /// </summary>
        public List<ComboBoxItem> weekday = new List<ComboBoxItem>();
        /// <summary>
        /// Pairs each repeat combo position with a repeat code: 0 for none, 60–62 stored in CLK_1
        /// and 24–25 stored in CLK_2.
        /// </summary>
        public List<ComboBoxItem> repeat = new List<ComboBoxItem>();

        /// <summary>
        /// True only while SetTCODEx writes DTP_Macro_M.Value, so code reacting to that control can
        /// tell a programmatic change from a user change.
        /// </summary>
        public bool DTP_Macro_ProgramUpdate = false;
        /// <summary>
        /// When true, steps hold per-type flat port indices. Handle_MSG_LC_MACRO translates bus
        /// port numbers to flat indices through PortList, and SendMacroToNode translates them back.
        /// </summary>
        public bool PortModelFlat = false;
        public PortTypeHandler _PortTypeH;
        /// <summary>
        /// Port table for the flat model. Each item carries its bus Number, its type in Enum and
        /// its FlatIndex within that type.
        /// </summary>
        public List<PortListItem> PortList;

        /// <summary>
        /// True only while OLV_ML_CellClick loads the clicked macro into the controls.
        /// </summary>
        public bool CellClickActive;
        /// <summary>
        /// Keeps InitBGW from attaching the worker handlers twice. A second attachment would make
        /// each event run its handler twice.
        /// </summary>
        public bool SendMsgWorkerInit;
        public Label Label_M_Name;
        /// <summary>
        /// "de" selects German texts in lookups and column-name checks, and any other value selects
        /// English. The list-view setup methods take a separate bool, and the two must agree, or
        /// the header-text checks in the edit handlers match no column.
        /// </summary>
        public string language;


        #endregion

        #region Types

        /// <summary>
        /// Links a display text to a byte code and to its position in the list it was added to.
        /// _Display and _Value are also used as DisplayMember and ValueMember by EditTypeStarting.
        /// </summary>
        public class ComboBoxItem
        {
            private string Display;
            private byte Value;
            private int Index;

            public ComboBoxItem(string display, byte value, int index)
            {
                this.Display = display;
                this.Value = value;
                this.Index = index;
            }

            public string _Display
            {
                get { return this.Display; }
                set { this.Display = value; }
            }

            public byte _Value
            {
                get { return this.Value; }
                set { this.Value = value; }
            }

            public int _Index
            {
                get { return this.Index; }
                set { this.Index = value; }
            }
        }

        /// <summary>
        /// Name and value of one macro flag. InitMacroFlagList creates sixteen of them.
        /// </summary>
        public class MacroFlag
        {
            private byte _FlagValue;
            private string _FlagName;

            public MacroFlag(byte _Value, string _NameDE)
            {
                FlagValue = _Value;
                FlagName = _NameDE;
            }

            public byte FlagValue
            {
                get { return _FlagValue; }
                set { _FlagValue = value; }
            }

            public string FlagName
            {
                get { return _FlagName; }
                set { _FlagName = value; }
            }
        }
        #endregion
        /// <summary>
        /// Types offered in the step Type column. It is rebuilt by InitCB_PortType and sorted by
        /// display text, so list position says nothing about the code, and every lookup goes by
        /// _Value or _Display.
        /// </summary>
        public List<ComboBoxItem> CB_PortTypeList = new List<ComboBoxItem>();

        private List<MacroFlag> MacroFlagList = new List<MacroFlag>();

        /// <summary>
        /// Step remembered by Copy or Cut. It holds a reference, so later edits to a copied step
        /// also appear in the next paste. Paste builds a new MacroSteps from its fields, so each
        /// pasted step is a separate object.
        /// </summary>
        public MacroSteps _SelCutCopy;

        /// <summary>
        /// Cell values saved when a Delay or Extra edit starts. They are written back when the
        /// finished input is rejected.
        /// </summary>
        int OldDelay = 0;
        int OldExtra = 0;

       

        #region
        /// <summary>
        /// Returns 0 on success, 1 when feature 60 is missing, 2 when its value is 0, 3 when
        /// feature 62 is missing and 4 when feature 63 is missing. GlobalData.MacroList is cleared
        /// before codes 3 and 4 are decided, so in those cases the list is left empty and OLV_ML is
        /// not refreshed.
        /// </summary>
        public byte SetupMacroTable(List<NodeFeature> _nfl, bool lang, byte[] na)
        {
            byte rb = 0;

            // These objects only carry the ID read by the Find predicates. Each is then replaced
            // by the Find result, which is null when the node did not report that feature.
            NodeFeature FEATURE_CTRL_MAC_LEVEL = new NodeFeature();
            NodeFeature FEATURE_CTRL_MAC_COUNT = new NodeFeature();
            NodeFeature FEATURE_CTRL_MAC_SIZE = new NodeFeature();
            NodeFeature FEATURE_CTRL_MAC_SAVE = new NodeFeature();

            FEATURE_CTRL_MAC_LEVEL.FetID = 60;
            FEATURE_CTRL_MAC_LEVEL = _nfl.Find(item => item.FetID == FEATURE_CTRL_MAC_LEVEL.FetID);
            if (FEATURE_CTRL_MAC_LEVEL != null)
            {
                if (FEATURE_CTRL_MAC_LEVEL.value > 0)
                {
                    MacroLevel = FEATURE_CTRL_MAC_LEVEL.value;

                    FEATURE_CTRL_MAC_SAVE.FetID = 61;
                    FEATURE_CTRL_MAC_SAVE = _nfl.Find(item => item.FetID == FEATURE_CTRL_MAC_SAVE.FetID);
                    MacroSave = 0;
                    if (FEATURE_CTRL_MAC_SAVE != null)
                    {
                        MacroSave = FEATURE_CTRL_MAC_SAVE.value;
                    }

                    // Both Init methods attach event handlers. Running them only on the first call
                    // keeps the handlers from being added twice when the table is rebuilt.
                    if (!MacroInitDone)
                    {
                        InitOLV_MacroList(lang, OLV_ML);
                        InitOLV_MacroSteps(lang, OLV_MS);

                    
                    }


                    // The list is rebuilt from scratch on every call, so any steps or parameters
                    // read earlier are dropped along with the old MacroNode objects.
                    GlobalData.MacroList.Clear();

                    FEATURE_CTRL_MAC_COUNT.FetID = 62;
                    FEATURE_CTRL_MAC_COUNT = _nfl.Find(item => item.FetID == FEATURE_CTRL_MAC_COUNT.FetID);
                    if (FEATURE_CTRL_MAC_COUNT != null)
                    {
                        MacroCount = FEATURE_CTRL_MAC_COUNT.value;

                        FEATURE_CTRL_MAC_SIZE.FetID = 63;
                        FEATURE_CTRL_MAC_SIZE = _nfl.Find(item => item.FetID == FEATURE_CTRL_MAC_SIZE.FetID);
                        if (FEATURE_CTRL_MAC_SIZE != null)
                        {
                            MacroLength = FEATURE_CTRL_MAC_SIZE.value;

                            // The loop counter is a byte and MacroCount is at most 255, so the
                            // loop always ends. With MacroCount 3 it creates Macro_0, Macro_1 and
                            // Macro_2, each with an empty step list and the node address na.
                            for (byte i = 0; i < MacroCount ; i++)
                            {
                                MacroNode singelmacro = new MacroNode(i, MacroLength, FEATURE_CTRL_MAC_LEVEL.value, "", "", false, new List<MacroSteps>(), 0, 1, 1, 0, 0, 0, 0, "-", false, na);

                                singelmacro.MacroTecName = "Macro_" + Convert.ToString(i);
                                GlobalData.MacroList.Add(singelmacro);
                            }

                            // Binding the view to GlobalData.MacroList makes the macro rows the
                            // same objects that the message handlers later find and update by
                            // MacroIndex.
                            OLV_ML.SetObjects(GlobalData.MacroList);
                            OLV_ML.Refresh();

                            return rb;
                        }
                        else
                        {
                            return 4;
                        }
                    }
                    else
                    {
                        return 3;
                    }


                }
                else
                {
                    return 2;
                }

            }
            else
            {
                return 1;
            }



        }
        #endregion

        #region
        /// <summary>
        /// The weekday and repeat lists and the combo box items are built only on the first call.
        /// Every call resets the timing controls to "no repeat", speed 1 and repeat 0, with the
        /// time controls disabled, and then sets MacroInitDone.
        /// </summary>
        public void InitMacroControls()
        {
            if (!MacroInitDone)
            {
                weekday.Clear();
                CB_StartDay_M.Items.Clear();
                int i = 0;

                // Entries go into the lookup list and the combo box in the same order, so each
                // item's _Index equals its SelectedIndex in the combo box, which is what
                // MacroStartTime and SetTCODEx rely on.
                if (language == "de")
                {
                    weekday.Add(new ComboBoxItem("Montag", 0, i++));
                    weekday.Add(new ComboBoxItem("Dienstag", 1, i++));
                    weekday.Add(new ComboBoxItem("Mittwoch", 2, i++));
                    weekday.Add(new ComboBoxItem("Donnerstag", 3, i++));
                    weekday.Add(new ComboBoxItem("Freitag", 4, i++));
                    weekday.Add(new ComboBoxItem("Samstag", 5, i++));
                    weekday.Add(new ComboBoxItem("Sonntag", 6, i++));
                    weekday.Add(new ComboBoxItem("Jeden Tag", 7, i++));
                    weekday.Add(new ComboBoxItem("Keine Wiederholung", 8, i++));

                    CB_StartDay_M.Items.Add("Montag");
                    CB_StartDay_M.Items.Add("Dienstag");
                    CB_StartDay_M.Items.Add("Mittwoch");
                    CB_StartDay_M.Items.Add("Donnerstag");
                    CB_StartDay_M.Items.Add("Freitag");
                    CB_StartDay_M.Items.Add("Samstag");
                    CB_StartDay_M.Items.Add("Sonntag");
                    CB_StartDay_M.Items.Add("Jeden Tag");
                    CB_StartDay_M.Items.Add("Keine Wiederholung");
                }
                else
                {
                    weekday.Add(new ComboBoxItem("Monday", 0, i++));
                    weekday.Add(new ComboBoxItem("Tuesday", 1, i++));
                    weekday.Add(new ComboBoxItem("Wednesday", 2, i++));
                    weekday.Add(new ComboBoxItem("Thursday", 3, i++));
                    weekday.Add(new ComboBoxItem("Friday", 4, i++));
                    weekday.Add(new ComboBoxItem("Saturday", 5, i++));
                    weekday.Add(new ComboBoxItem("Sunday", 6, i++));
                    weekday.Add(new ComboBoxItem("every day", 7, i++));
                    weekday.Add(new ComboBoxItem("no repeat", 8, i++));

                    CB_StartDay_M.Items.Add("Monday");
                    CB_StartDay_M.Items.Add("Tuesday");
                    CB_StartDay_M.Items.Add("Wednesday");
                    CB_StartDay_M.Items.Add("Thursday");
                    CB_StartDay_M.Items.Add("Friday");
                    CB_StartDay_M.Items.Add("Saturday");
                    CB_StartDay_M.Items.Add("Sunday");
                    CB_StartDay_M.Items.Add("every day");
                    CB_StartDay_M.Items.Add("no repeat");
                }

                // Index 8 is the no-repeat entry. Its code 8 makes MacroStartTime write 127 into
                // CLK_3.
                CB_StartDay_M.SelectedIndex = 8;
                CB_StartDay_M.Enabled = false;

                repeat.Clear();
                CB_StartTime_M.Items.Clear();
                i = 0;
                if (language == "de")
                {
                    // The codes follow the ranges accepted by MakeCLK1 (below 63) and MakeCLK2
                    // (below 26). The minute-based repeats 60–62 go into CLK_1, and the hour-based
                    // repeats 24–25 go into CLK_2.
                    repeat.Add(new ComboBoxItem("Keine Wiederholung", 0, i++));
                    repeat.Add(new ComboBoxItem("Minütlich", 60, i++));
                    repeat.Add(new ComboBoxItem("Jede halbe Stunde", 61, i++));
                    repeat.Add(new ComboBoxItem("Jede viertel Stunde", 62, i++));
                    repeat.Add(new ComboBoxItem("Stündlich", 24, i++));
                    repeat.Add(new ComboBoxItem("Stündlich ( 8 - 17 Uhr)", 25, i++));

                    CB_StartTime_M.Items.Add("Keine Wiederholung");
                    CB_StartTime_M.Items.Add("Minütlich");
                    CB_StartTime_M.Items.Add("Jede halbe Stunde");
                    CB_StartTime_M.Items.Add("Jede viertel Stunde");
                    CB_StartTime_M.Items.Add("Stündlich");
                    CB_StartTime_M.Items.Add("Stündlich ( 8 - 17 Uhr)");
                }
                else
                {
                    repeat.Add(new ComboBoxItem("no repeat", 0, i++));
                    repeat.Add(new ComboBoxItem("every minute", 60, i++));
                    repeat.Add(new ComboBoxItem("every half hour", 61, i++));
                    repeat.Add(new ComboBoxItem("every quarter hour", 62, i++));
                    repeat.Add(new ComboBoxItem("every hour", 24, i++));
                    repeat.Add(new ComboBoxItem("every hour ( 8 am - 17 pm)", 25, i++));

                    CB_StartTime_M.Items.Add("no repeat");
                    CB_StartTime_M.Items.Add("every minute");
                    CB_StartTime_M.Items.Add("every half hour");
                    CB_StartTime_M.Items.Add("every quarter hour");
                    CB_StartTime_M.Items.Add("every hour");
                    CB_StartTime_M.Items.Add("every hour ( 8 am - 17 pm)");
                }

            }

            CB_StartTime_M.SelectedIndex = 0;
            CB_StartTime_M.Enabled = false;

            DTP_Macro_M.Enabled = false;

            CB_Time_M.Checked = false;

            RTB_MacroSpeed_M.Text = "1";
            RTB_MacroRepeat_M.Text = "0";

            // Minimum and Maximum are set before Value because a TrackBar throws when Value lies
            // outside its range. The ranges 1–250 and 0–250 match the clamps applied in
            // Handle_MSG_LC_MACRO_PARA.
            TB_MacroSpeed_M.Minimum = 1;
            TB_MacroSpeed_M.Maximum = 250;
            TB_MacroSpeed_M.Value = Convert.ToInt32(RTB_MacroSpeed_M.Text);

            TB_MacroRepeat_M.Minimum = 0;
            TB_MacroRepeat_M.Maximum = 250;
            TB_MacroRepeat_M.Value = 1;

            MacroInitDone = true;


        }
        #endregion

        #region
        /// <summary>
        /// Offers each output type 0–6 whose GlobalData active flag is set and which exists in
        /// MacroPortTypeList. When MacroLevel is above 1 it then adds the system functions, with
        /// German or English names by language. It needs InitMacroPortTypeList,
        /// InitMacroSysFunctionList and SetupMacroTable to have run first.
        /// </summary>
        public void InitCB_PortType()
        {
            int i = 0;
            CB_PortTypeList.Clear();


            if (language == "de")
            {
                if (GlobalData.BIDIB_OUTTYPE_SPORT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 0);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_LPORT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 1);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_SERVO_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 2);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_SOUND_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 3);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_MOTOR_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 4);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_ANALOG_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 5);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_BACKLIGHT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 6);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameDE, singelporttype.PTValue, i++));
                    }
                }


                // Codes 242, 243, 246 and 247 are added only when switch outputs are active. Every
                // other system function is added whenever MacroLevel is above 1.
                if (MacroLevel > 1)
                {
              
                    foreach (MacroSysFunction item in GlobalData.MacroSysFunctionList)
                    {
                        if (item.PTValue == 242 || item.PTValue == 243 || item.PTValue == 246 || item.PTValue == 247)
                        {
                            if (GlobalData.BIDIB_OUTTYPE_SPORT_Active)
                            {
                                CB_PortTypeList.Add(new ComboBoxItem(item.PTNameDE, item.PTValue, i++));
                            }
                        }
                        else
                        {
                            CB_PortTypeList.Add(new ComboBoxItem(item.PTNameDE, item.PTValue, i++));
                        }
                    } 
                }


            }
            else
            {
                if (GlobalData.BIDIB_OUTTYPE_SPORT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 0);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_LPORT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 1);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_SERVO_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 2);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_SOUND_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 3);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_MOTOR_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 4);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_ANALOG_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 5);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }

                if (GlobalData.BIDIB_OUTTYPE_BACKLIGHT_Active)
                {
                    MacroPortType singelporttype = GlobalData.MacroPortTypeList.Find(item => item.PTValue == 6);
                    if (singelporttype != null)
                    {
                        CB_PortTypeList.Add(new ComboBoxItem(singelporttype.PTNameEN, singelporttype.PTValue, i++));
                    }
                }


                if (MacroLevel > 1)
                {
                    foreach (MacroSysFunction item in GlobalData.MacroSysFunctionList)
                    {
                        if (item.PTValue == 242 || item.PTValue == 243 || item.PTValue == 246 || item.PTValue == 247)
                        {
                            if (GlobalData.BIDIB_OUTTYPE_SPORT_Active)
                            {
                                CB_PortTypeList.Add(new ComboBoxItem(item.PTNameEN, item.PTValue, i++));
                            }
                        }
                        else
                        {
                            CB_PortTypeList.Add(new ComboBoxItem(item.PTNameEN, item.PTValue, i++));
                        }
                    }
                }
            }

            // Sorting by display text keeps the _Index values from insertion, so after this they
            // no longer match list positions. Callers must therefore look items up by _Value or
            // _Display, never by index.
            List<ComboBoxItem> SortedList = CB_PortTypeList.OrderBy(x => x._Display).ToList();
            CB_PortTypeList = SortedList;

        }
        #endregion

        #region
        /// <summary>
        /// Creates Flag_0 to Flag_15 with values 0–15. The format "{0:0}" does not pad, so the
        /// names read Flag_9, Flag_10 and so on.
        /// </summary>
        public void InitMacroFlagList()
        {
            MacroFlagList.Clear();

            for (int i = 0; i < 16; i++)
            {
               
                MacroFlagList.Add(new MacroFlag((byte)i, "Flag_" + string.Format("{0:0}", i)));
            }
        }
        #endregion

        #region
        /// <summary>
        /// Names of the output types by code. GetTypeName reads this table for steps whose delay is
        /// not 255, and InitCB_PortType reads it for codes 0–6.
        /// </summary>
        public void InitMacroPortTypeList()
        {
            GlobalData.MacroPortTypeList.Clear();

            GlobalData.MacroPortTypeList.Add(new MacroPortType(0, "Schaltausgang", "Switch output", "BIDIB_OUTTYPE_SPORT"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(1, "Lichtausgang", "Light output", "BIDIB_OUTTYPE_LPORT"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(2, "Servoausgang", "Servo output", "BIDIB_OUTTYPE_SERVO"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(3, "Soundfunktion", "Sound function", "BIDIB_OUTTYPE_SOUND"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(4, "Motorausgang", "Motor function", "BIDIB_OUTTYPE_MOTOR"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(5, "Analogfunktion", "Analog function", "BIDIB_OUTTYPE_ANALOG"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(6, "Hintergrundbeläuchtung", "Backlight", "BIDIB_OUTTYPE_BACKLIGHT"));
            GlobalData.MacroPortTypeList.Add(new MacroPortType(15, "Eingang", "Input", "BIDIB_OUTTYPE_INPUT"));
        }
        #endregion

        #region
        /// <summary>
        /// Names of the system functions by code 239–255. GetTypeName reads this table for steps
        /// whose delay is 255, and InitCB_PortType adds these entries when MacroLevel is above 1.
        /// </summary>
        public void InitMacroSysFunctionList()
        {
            GlobalData.MacroSysFunctionList.Clear();

            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(241, "OK an Accessory", "OK to acccessory", "BIDIB_MSYS_OKAY_NF"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(242, "Schalter offen?", "Switch open?", "BIDIB_MSYS_ACC_OKAY_QIN0"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(243, "Schalter geschlossen?", "Switch closed?", "BIDIB_MSYS_ACC_OKAY_QIN1"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(244, "feste Verzögerung", "fix delay", "BIDIB_MSYS_DELAY_FIXED"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(245, "zufällige Verzögerung", "random delay", "BIDIB_MSYS_DELAY_RANDOM"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(246, "Pause wenn Schalter ON", "Paused if switch is ON", "BIDIB_MSYS_INPUT_QUERY0"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(247, "Pause wenn Schalter OFF", "Paused if switch is OFF", "BIDIB_MSYS_INPUT_QUERY1"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(248, "Flag löschen", "Delete flag", "BIDIB_MSYS_FLAG_CLEAR"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(249, "Flag setzen", "Set flag", "BIDIB_MSYS_FLAG_SET"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(239, "Flag auf 0 abfragen", "Flag queried for 0", "BIDIB_MSYS_FLAG_QUERY0"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(250, "Flag auf 1 abfragen", "Flag queried for 1", "BIDIB_MSYS_FLAG_QUERY1"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(251, "Ende kritischer Abschnitt", "End critil section", "BIDIB_MSYS_END_CRITCAL"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(252, "Anfang kritischer Abschnitt", "Begin citril section", "BIDIB_MSYS_BEGIN_CRITCAL"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(253, "Macro anhalten", "Stop macro", "BIDIB_MSYS_STOP_MACRO"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(254, "Macro starten", "Start Macro", "BIDIB_MSYS_START_MACRO"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(255, "Ende des Macro", "End of macro", "BIDIB_MSYS_END_OF_MACRO"));
            GlobalData.MacroSysFunctionList.Add(new MacroSysFunction(240, "Servobewegung abwarten", "Wait while servo moves", "BIDIB_MSYS_SERVOMOVE_QUERY"));
        }
        #endregion

        #region
        /// <summary>
        /// The first MacroPortStat argument is the owning type code, which GetStatusName filters
        /// on. Switch and light outputs get selectable actions, while servo and backlight get a
        /// single entry with value 255.
        /// </summary>
        public void InitMacroPortStatusList()
        {
            GlobalData.MacroSPORTStatusList.Clear();

            GlobalData.MacroSPORTStatusList.Add(new MacroPortStat(0, 0, "Aus", "Off", "BIDIB_PORT_TURN_OFF"));
            GlobalData.MacroSPORTStatusList.Add(new MacroPortStat(0, 1, "Ein", "On", "BIDIB_PORT_TURN_ON"));


            GlobalData.MacroLPORTStatusList.Clear();

            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 0, "Aus", "Off", "BIDIB_PORT_TURN_OFF"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 1, "Ein", "On", "BIDIB_PORT_TURN_ON"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 2, "herunterdimmen", "dimm to off", "BIDIB_PORT_DIMM_OFF"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 3, "aufdimmen", "dimm to on", "BIDIB_PORT_DIMM_ON"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 4, "Neonflackern", "neon flickering to on", "BIDIB_PORT_TURN_ON_NEON"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 5, "blinken A", "blink A", "BIDIB_PORT_BLINK_A"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 6, "blinken B", "blink B", "BIDIB_PORT_BLINK_B"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 7, "blitzen A", "flash A", "BIDIB_PORT_FLASH_A"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 8, "blitzen B", "flash B", "BIDIB_PORT_FLASH_B"));
            GlobalData.MacroLPORTStatusList.Add(new MacroPortStat(1, 9, "doppelblitz", "double flash", "BIDIB_PORT_DOUBLE_FLASH"));

            GlobalData.MacroSERVOStatusList.Clear();

            GlobalData.MacroSERVOStatusList.Add(new MacroPortStat(2, 255, "Start", "Start", "BIDIB_SERVO_START"));

            GlobalData.MacroBACKLIGHTStatusList.Clear();

            GlobalData.MacroBACKLIGHTStatusList.Add(new MacroPortStat(6, 255, "Start", "Start", "BIDIB_BACKLIGHT_START"));



        }
        #endregion

        #region
        /// <summary>
        /// Column header texts must equal the strings that OLV_MS_CellEditStarting and
        /// OLV_MS_CellEditFinishing compare against, since the edit handlers choose their editor by
        /// header text. Type, Port and Extra have the same text in both languages.
        /// </summary>
        public void InitOLV_MacroSteps(bool lang, ObjectListView _OLV_MS)
        {
            _OLV_MS.HideSelection = true;

            var TOLV_MS = new TypedObjectListView<MacroSteps>(_OLV_MS);
            TOLV_MS.GenerateAspectGetters();

            string SSN = "Step";
            string SDN = "Delay";
            string STN = "Type";
            string SAN = "Action";
            string SPN = "Port";
            string SEN = "Extra";

            if (lang)
            {
                SSN = "Schritt";
                SDN = "Wartezeit";
                STN = "Type";
                SAN = "Aktion";
                SPN = "Port";
                SEN = "Extra";
            }

            OLVColumn olvIndex = new OLVColumn(SSN, SSN);
            olvIndex.Sortable = false;
            olvIndex.IsEditable = false;
            olvIndex.Width = 50;
            olvIndex.AspectGetter = delegate(object x) { return (x as MacroSteps).StepIndex; };

            OLVColumn olvDelay = new OLVColumn(SDN, SDN);
            olvDelay.Sortable = false;
            olvDelay.IsEditable = true;
            olvDelay.Width = 70;
            olvDelay.AspectGetter = delegate(object x) { return (x as MacroSteps).StepDelay; };

            OLVColumn olvType = new OLVColumn(STN, STN);
            olvType.Sortable = false;
            olvType.IsEditable = true;
            olvType.Width = 150;
            olvType.AspectGetter = delegate(object x) { return (x as MacroSteps).StepOutTypeName; };

            OLVColumn olvAction = new OLVColumn(SAN, SAN);
            olvAction.Sortable = false;
            olvAction.IsEditable = true;
            olvAction.Width = 150;
            olvAction.AspectGetter = delegate(object x) { return (x as MacroSteps).StepPortStatusName; };

            OLVColumn olvPort = new OLVColumn(SPN, SPN);
            olvPort.Sortable = false;
            olvPort.IsEditable = true;
            olvPort.Width = 150;
            olvPort.AspectGetter = delegate(object x) { return (x as MacroSteps).StepPortName; };

            OLVColumn olvExtra = new OLVColumn(SEN, SEN);
            olvExtra.Sortable = false;
            olvExtra.IsEditable = true;
            olvExtra.Width = 70;
            olvExtra.AspectGetter = delegate(object x) { return (x as MacroSteps).StepExtra; };



            // Clear drops any earlier columns and rows, so the six columns below are the only
            // ones.
            _OLV_MS.Clear();

            _OLV_MS.Columns.Add(olvIndex);
            _OLV_MS.Columns.Add(olvDelay);
            _OLV_MS.Columns.Add(olvType);
            _OLV_MS.Columns.Add(olvAction);
            _OLV_MS.Columns.Add(olvPort);
            _OLV_MS.Columns.Add(olvExtra);



            _OLV_MS.UseCellFormatEvents = true;
            _OLV_MS.FullRowSelect = true;
            // Editing starts on a single click. Which columns actually open an editor is decided
            // per step by the CellEditStarting handlers.
            _OLV_MS.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;

            _OLV_MS.AddDecoration(new EditingCellBorderDecoration(true));



            // Handlers are attached on every call. SetupMacroTable calls this method only while
            // MacroInitDone is false.
            _OLV_MS.CellEditStarting += OLV_MS_CellEditStarting;
            _OLV_MS.CellEditFinishing += OLV_MS_CellEditFinishing;


            _OLV_MS.CellRightClick += OLV_MS_CellRightClick;
            _OLV_MS.CellClick += OLV_MS_CellClick;

        }
        #endregion

        #region
        /// <summary>
        /// Stores the row in _SelMacroSteps so the editor helpers and their SelectedIndexChanged
        /// handlers act on this step. It then sends the edit to the helper for the column's header
        /// text, and any helper that returns true cancels the edit.
        /// </summary>
        private void OLV_MS_CellEditStarting(object sender, CellEditEventArgs e)
        {
            MacroSteps singelmacrostp = (MacroSteps)e.RowObject;
            _SelMacroSteps = (MacroSteps)e.RowObject;

            bool cancel = false;

            // The header text is compared against the language-specific name, because the
            // list-view setup used the same texts for its columns.
            String CHN = "Delay";
            if (language == "de")
            {
                CHN = "Wartezeit";
            }
            if (e.Column.Text == CHN)
            {
                cancel = EditDelayStarting(sender, e);
            }

            CHN = "Extra";
            if (language == "de")
            {
                CHN = "Extra";
            }
            if (e.Column.Text == CHN)
            {
                cancel = EditExtraStarting(sender, e);
            }

            CHN = "Type";
            if (language == "de")
            {
                CHN = "Type";
            }
            if (e.Column.Text == CHN) // Port Type
            {
                cancel = EditTypeStarting(sender, e);
            }

            CHN = "Action";
            if (language == "de")
            {
                CHN = "Aktion";
            }
            if (e.Column.Text == CHN) // Port Status
            {
                cancel = EditActionStarting(sender, e);
            }

            CHN = "Port";
            if (language == "de")
            {
                CHN = "Port";
            }
            if (e.Column.Text == CHN)
            {
                cancel = EditPortStarting(sender, e);
            }

      

            if (cancel)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Fills the editor with the port list for the step's type: light outputs for 1, switch
        /// outputs for 0, and servos for 2 or 240. Any other type gets an empty drop-down. The
        /// current port is preselected when it is found, and the combo box replaces the default
        /// cell editor through e.Control.
        /// </summary>
        private bool EditPortStarting(object sender, CellEditEventArgs e) // Port Start
        {

            ComboBox comboBox = new ComboBox();
            comboBox.Bounds = e.CellBounds;
            comboBox.Font = ((ObjectListView)sender).Font;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            _SelMacroSteps = (MacroSteps)e.RowObject;

            BindingSource bs = new BindingSource();

            if (_SelMacroSteps.StepOutType == 1)
            {
                // The list itself becomes the combo box's data source, so DisplayMember and
                // ValueMember must name properties of its item type.
                bs.DataSource = GlobalData.LO_ListData;
                comboBox.DataSource = bs.DataSource;
                comboBox.DisplayMember = "LO_HumanName";
                comboBox.ValueMember = "LO_Portnumber";
                // Find returns null when the step's port number is not in the list, and then no
                // entry is preselected. This happens for example with the 255 set by CB_Port_SelectedIndexChanged.
                ListNode lo = GlobalData.LO_ListData.Find(item => item.LO_Portnumber == _SelMacroSteps.StepPortNum);
                if (lo != null)
                {
                    comboBox.SelectedValue = lo.LO_Portnumber;
                }

            }

            if (_SelMacroSteps.StepOutType == 0)
            {
                bs.DataSource = GlobalData.SwitchOutputList;
                comboBox.DataSource = bs.DataSource;
                comboBox.DisplayMember = "SO_HumanName";
                comboBox.ValueMember = "SO_Number";
                SwitchOutputNode so = GlobalData.SwitchOutputList.Find(item => item.SO_Number == _SelMacroSteps.StepPortNum);
                if (so != null)
                {
                    comboBox.SelectedValue = so.SO_Number;
                }

            }

            if (_SelMacroSteps.StepOutType == 2 || _SelMacroSteps.StepOutType == 240)
            {
                bs.DataSource = GlobalData.ServoOutputList;
                comboBox.DataSource = bs.DataSource;
                comboBox.DisplayMember = "SERVO_HumanName";
                comboBox.ValueMember = "SERVO_Number";
                ServoOutputNode sv = GlobalData.ServoOutputList.Find(item => item.SERVO_Number == _SelMacroSteps.StepPortNum);
                if (sv != null)
                {
                    comboBox.SelectedValue = sv.SERVO_Number;
                }

            }


            // Each change in the selection is written straight into _SelMacroSteps.
            // PortEditFinishing detaches this handler when editing ends.
            comboBox.SelectedIndexChanged += new System.EventHandler(CB_Port_SelectedIndexChanged);
            comboBox.Tag = e.RowObject;
            e.Control = comboBox;
            return false;
        }

        /// <summary>
        /// Resets the step to port 255 and name "-" first, then fills both from the list that
        /// matches the step's type. Types other than 0, 1, 2 and 240 keep 255 and "-". Picking
        /// servo 3 on a type 240 step stores 3 and that servo's human name.
        /// </summary>
        private void CB_Port_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            ComboBox comboBox = (ComboBox)sender;

            _SelMacroSteps.StepPortNum = 255;
            _SelMacroSteps.StepPortName = "-";

            if (_SelMacroSteps.StepOutType == 1)
            {
                // The (byte) cast unboxes SelectedValue, so it works only while the ValueMember
                // property is typed byte.
                _SelMacroSteps.StepPortNum = GlobalData.LO_ListData.Find(item => item.LO_Portnumber == (byte)comboBox.SelectedValue).LO_Portnumber;
                _SelMacroSteps.StepPortName = GlobalData.LO_ListData.Find(item => item.LO_Portnumber == (byte)comboBox.SelectedValue).LO_HumanName;
            }

            if (_SelMacroSteps.StepOutType == 0)
            {             
                _SelMacroSteps.StepPortNum = GlobalData.SwitchOutputList.Find(item => item.SO_Number == (byte)comboBox.SelectedValue).SO_Number;
                _SelMacroSteps.StepPortName = GlobalData.SwitchOutputList.Find(item => item.SO_Number == (byte)comboBox.SelectedValue).SO_HumanName;
            }

            if (_SelMacroSteps.StepOutType == 2)
            {            
                _SelMacroSteps.StepPortNum = GlobalData.ServoOutputList.Find(item => item.SERVO_Number == (byte)comboBox.SelectedValue).SERVO_Number;
               _SelMacroSteps.StepPortName = GlobalData.ServoOutputList.Find(item => item.SERVO_Number == (byte)comboBox.SelectedValue).SERVO_HumanName;
            }

            if (_SelMacroSteps.StepOutType == 240)
            {               
                _SelMacroSteps.StepPortNum = GlobalData.ServoOutputList.Find(item => item.SERVO_Number == (byte)comboBox.SelectedValue).SERVO_Number;
                _SelMacroSteps.StepPortName = GlobalData.ServoOutputList.Find(item => item.SERVO_Number == (byte)comboBox.SelectedValue).SERVO_HumanName;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Status list chosen by EditActionStarting and read again by
        /// CB_Action_SelectedIndexChanged, so both always work on the same list.
        /// </summary>
        private List<MacroPortStat> CB_List;

        /// <summary>
        /// Only light (1) and switch (0) steps get a bound list of actions, and any other type gets
        /// an empty drop-down. The current StepPortStatus is preselected by its PSValue.
        /// </summary>
        private bool EditActionStarting(object sender, CellEditEventArgs e)
        {

            ComboBox comboBox = new ComboBox();
            comboBox.Bounds = e.CellBounds;
            comboBox.Font = ((ObjectListView)sender).Font;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            _SelMacroSteps = (MacroSteps)e.RowObject;

            BindingSource bs = new BindingSource();

            CB_List = null;

            if (_SelMacroSteps.StepOutType == 1)
            {
                CB_List = GlobalData.MacroLPORTStatusList;
            }

            if (_SelMacroSteps.StepOutType == 0)
            {
                CB_List = GlobalData.MacroSPORTStatusList;
            }

            if (CB_List != null)
            {
                bs.DataSource = CB_List;
                comboBox.DataSource = bs.DataSource;
                if (language == "de")
                {
                    comboBox.DisplayMember = "PSNameDE";
                }
                else
                {
                    comboBox.DisplayMember = "PSNameEN";
                }
                comboBox.ValueMember = "PSValue";
                comboBox.SelectedValue = CB_List.Find(item => item.PSValue == _SelMacroSteps.StepPortStatus).PSValue;


            }


            comboBox.SelectedIndexChanged += new System.EventHandler(CB_Action_SelectedIndexChanged);
            comboBox.Tag = e.RowObject;
            e.Control = comboBox;
            return false;
        }

        /// <summary>
        /// Stores the picked action code in StepPortStatus and its name in the current language in
        /// StepPortStatusName.
        /// </summary>
        private void CB_Action_SelectedIndexChanged(object sender, EventArgs e)
        {

            ComboBox comboBox = (ComboBox)sender;

            byte temp = CB_List.Find(item => item.PSValue == (byte)comboBox.SelectedValue).PSValue;
            _SelMacroSteps.StepPortStatus = temp;

            if (language == "de")
            {
                _SelMacroSteps.StepPortStatusName = CB_List.Find(item => item.PSValue == (byte)comboBox.SelectedValue).PSNameDE;
            }
            else
            {
                _SelMacroSteps.StepPortStatusName = CB_List.Find(item => item.PSValue == (byte)comboBox.SelectedValue).PSNameEN;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Binds the editor to CB_PortTypeList and preselects by comparing the cell's displayed
        /// text with _Display. When a named type is not found, the step's type name falls back to
        /// "-". This happens when the text was produced in the other language.
        /// </summary>
        private bool EditTypeStarting(object sender, CellEditEventArgs e)
        {

            ComboBox comboBox = new ComboBox();
            comboBox.Bounds = e.CellBounds;
            comboBox.Font = ((ObjectListView)sender).Font;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            _SelMacroSteps = (MacroSteps)e.RowObject;

            BindingSource bs = new BindingSource();

            bs.DataSource = CB_PortTypeList;
            comboBox.DataSource = bs.DataSource;
            comboBox.DisplayMember = "_Display";
            comboBox.ValueMember = "_Value";


            if (_SelMacroSteps.StepOutTypeName != "-")
            {
                if (CB_PortTypeList.Find(Item => (Item._Display == Convert.ToString(e.Value))) != null)
                {
                    comboBox.SelectedValue = CB_PortTypeList.Find(item => item._Display == Convert.ToString(e.Value))._Value;
                }
                else
                {
                    _SelMacroSteps.StepOutTypeName = "-";
                }

            }


            comboBox.SelectedIndexChanged += new System.EventHandler(CB_Type_SelectedIndexChanged);
            comboBox.Tag = e.RowObject;
            e.Control = comboBox;
            return false;
        }

        /// <summary>
        /// Codes 0–6 are output types and codes above 6 are system functions. Choosing an output
        /// type clears delay, port, status and extra to 0. Choosing a system function sets the
        /// delay to 255, which GetTypeName, Handle_MSG_LC_MACRO and SendMacroToNode read as the
        /// system-step mark.
        /// </summary>
        private void CB_Type_SelectedIndexChanged(object sender, EventArgs e)
        {

            ComboBox comboBox = (ComboBox)sender;
            ComboBoxItem t = CB_PortTypeList.Find(item => item._Value == (byte)comboBox.SelectedValue);
            if (t != null)
            {
                byte temp = t._Value;


                if (temp <= 6)
                {
                    _SelMacroSteps.StepDelay = 0;
                    _SelMacroSteps.StepOutType = CB_PortTypeList.Find(item => item._Value == (byte)comboBox.SelectedValue)._Value;
                    _SelMacroSteps.StepOutTypeName = CB_PortTypeList.Find(item => item._Value == (byte)comboBox.SelectedValue)._Display;

                    _SelMacroSteps.StepPortNum = 0;
                    _SelMacroSteps.StepPortStatus = 0;
                    _SelMacroSteps.StepExtra = 0;

                    // Types 0–2 get the names for port 0 and status 0. Choosing a light output
                    // yields the name of light port 0, if that port exists, and the action "Off"
                    // or "Aus", which is value 0 in the light list. Types 3–6 show "-".
                    switch (_SelMacroSteps.StepOutType)
                    {
                        case 1: //BIDIB_OUTTYPE_LPORT
                            _SelMacroSteps.StepPortName = GetPortName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortNum);
                            _SelMacroSteps.StepPortStatusName = GetStatusName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortStatus);
                            break;

                        case 0: //BIDIB_OUTTYPE_SPORT
                            _SelMacroSteps.StepPortName = GetPortName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortNum);
                            _SelMacroSteps.StepPortStatusName = GetStatusName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortStatus);
                            break;

                        case 2: //BIDIB_OUTTYPE_SERVO
                            _SelMacroSteps.StepPortName = GetPortName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortNum);
                            _SelMacroSteps.StepPortStatusName = GetStatusName(_SelMacroSteps.StepOutType, _SelMacroSteps.StepPortStatus);
                            break;

                        default:
                            _SelMacroSteps.StepPortName = "-";
                            _SelMacroSteps.StepPortStatusName = "-";
                            break;
                    }
                }
                else
                {

                    // This test reads StepOutType before it is replaced a few lines below, so it
                    // sees the type the step had before this choice.
                    if (_SelMacroSteps.StepOutType == 240)// BIDIB_MSYS_SERVOMOVE_QUERY
                    {
                        _SelMacroSteps.StepPortName = GetPortName(2, _SelMacroSteps.StepPortNum);
                        _SelMacroSteps.StepPortStatusName = GetStatusName(2, _SelMacroSteps.StepPortStatus);
                    }


                    // Storing 255 in the delay turns the step into a system step. As a result the
                    // delay editor refuses it, since its type is at least 239.
                    _SelMacroSteps.StepDelay = 255;
                    _SelMacroSteps.StepOutType = CB_PortTypeList.Find(item => item._Value == (byte)comboBox.SelectedValue)._Value;
                    _SelMacroSteps.StepOutTypeName = CB_PortTypeList.Find(item => item._Value == (byte)comboBox.SelectedValue)._Display;


                }

            }
           
        }
        #endregion

        #region
        /// <summary>
        /// Only steps of type 0–5 get a delay editor, and every other step cancels the edit. The
        /// old value is saved so DelayEditFinishing can restore it.
        /// </summary>
        private bool EditDelayStarting(object sender, CellEditEventArgs e)
        {
            if (_SelMacroSteps.StepOutType <= 5)
            {
                OldDelay = Convert.ToInt32(e.Value);

                RichTextBox TBox = new RichTextBox();
                TBox.Bounds = e.CellBounds;
                TBox.Font = ((ObjectListView)sender).Font;
                TBox.Text = Convert.ToString(e.Value);
                TBox.Tag = e.RowObject;
                e.Control = TBox;
                return false;
            }
            return true;
        }
        #endregion

        #region
        /// <summary>
        /// Only servo steps (type 2) can edit Extra, which holds the servo position taken from the
        /// status byte. The old value is kept for restoring.
        /// </summary>
        private bool EditExtraStarting(object sender, CellEditEventArgs e)
        {
            if (_SelMacroSteps.StepOutType == 2)
            {
                OldExtra = Convert.ToInt32(e.Value);

                RichTextBox TBox = new RichTextBox();
                TBox.Bounds = e.CellBounds;
                TBox.Font = ((ObjectListView)sender).Font;
                TBox.Text = Convert.ToString(e.Value);
                TBox.Tag = e.RowObject;
                e.Control = TBox;
                return false;
            }
            return true;
        }
        #endregion

        #region
        /// <summary>
        /// Calls the finishing helper that matches the edit-start handler for the same header text.
        /// Setting e.Cancel keeps ObjectListView from writing the editor value back itself, because
        /// the helpers and SelectedIndexChanged handlers have already stored the value in the step.
        /// </summary>
        private void OLV_MS_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            MacroSteps singelmacrostp = (MacroSteps)e.RowObject;
            _SelMacroSteps = (MacroSteps)e.RowObject;

            String CHN = "Delay";
            if (language == "de")
            {
                CHN = "Wartezeit";
            }
            if (e.Column.Text == CHN)
            {
                DelayEditFinishing(sender, e);
            }

            CHN = "Extra";
            if (language == "de")
            {
                CHN = "Extra";
            }
            if (e.Column.Text == CHN)
            {
                ExtraEditFinishing(sender, e);
            }

            CHN = "Type";
            if (language == "de")
            {
                CHN = "Type";
            }
            if (e.Column.Text == CHN) // Port Type
            {
                TypeEditFinishing(sender, e);
            }

            CHN = "Action";
            if (language == "de")
            {
                CHN = "Aktion";
            }
            if (e.Column.Text == CHN) // Port Status
            {
                ActionEditFinishing(sender, e);
            }

            CHN = "Port";
            if (language == "de")
            {
                CHN = "Port";
            }
            if (e.Column.Text == CHN)
            {
                PortEditFinishing(sender, e);
            }
            e.Cancel = true;
        }
        #endregion

        #region
        /// <summary>
        /// Detaches the live-update handler so the discarded combo box stops writing into
        /// _SelMacroSteps, then redraws the row with the values already stored.
        /// </summary>
        private void PortEditFinishing(object sender, CellEditEventArgs e)
        {
            ComboBox comboBox = (ComboBox)e.Control;
            // Removing through a new delegate instance works because delegates compare equal when
            // both target and method match.
            comboBox.SelectedIndexChanged -= new System.EventHandler(CB_Port_SelectedIndexChanged);

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            e.Cancel = true;

        }
        #endregion

        #region
        private void ActionEditFinishing(object sender, CellEditEventArgs e)
        {
            ComboBox comboBox = (ComboBox)e.Control;
            comboBox.SelectedIndexChanged -= new System.EventHandler(CB_Action_SelectedIndexChanged);

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            e.Cancel = true;

        }
        #endregion

        #region
        private void TypeEditFinishing(object sender, CellEditEventArgs e)
        {

            ComboBox comboBox = (ComboBox)e.Control;
            comboBox.SelectedIndexChanged -= new System.EventHandler(CB_Type_SelectedIndexChanged);

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            e.Cancel = true;
        }
        #endregion

        #region
        /// <summary>
        /// Parses the text, and when parsing fails uses -1 so the value falls into the rejected
        /// branch. A value from 0 to 250 is stored and the row redrawn. Input "12" is stored as 12,
        /// while "300" or "abc" restores OldDelay.
        /// </summary>
        private void DelayEditFinishing(object sender, CellEditEventArgs e)
        {

            if (_SelMacroSteps.StepOutType <= 5)
            {
                RichTextBox TBox = (RichTextBox)e.Control;
                int _MyTemp;
                if (!int.TryParse(TBox.Text, out _MyTemp))
                {
                    _MyTemp = -1;
                }
                // Delays above 250 are rejected because 255 marks a system step. Text that is not
                // a number is rejected as well.
                if (_MyTemp >= 0 && _MyTemp <= 250)
                {
                    _SelMacroSteps.StepDelay = (byte)_MyTemp;
                    ((ObjectListView)sender).RefreshItem(e.ListViewItem);
                }
                else
                {
                    _SelMacroSteps.StepDelay = (byte)OldDelay;
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Accepts 0–255, the full byte range, and stores it as the servo position in StepExtra.
        /// Input "128" is stored, while "-5", "256" or non-numeric text restores OldExtra.
        /// </summary>
        private void ExtraEditFinishing(object sender, CellEditEventArgs e)
        {

            if (_SelMacroSteps.StepOutType == 2)
            {
                RichTextBox TBox = (RichTextBox)e.Control;
                int _MyTemp;
                if (!int.TryParse(TBox.Text, out _MyTemp))
                {
                    _MyTemp = -1;
                }
                if (_MyTemp >= 0 && _MyTemp <= 255)
                {
                    _SelMacroSteps.StepExtra = (byte)_MyTemp;
                    ((ObjectListView)sender).RefreshItem(e.ListViewItem);
                }
                else
                {
                    _SelMacroSteps.StepExtra = (byte)OldExtra;
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Makes the right-clicked step the target of the menu commands. Items 0–2 and 4 are always
        /// enabled, and items 3, 5 and 6 are disabled on a step of type 255. When the click misses
        /// a row, the menu still opens with the target and enabled states left from before.
        /// </summary>
        private void OLV_MS_CellRightClick(object sender, CellRightClickEventArgs e)
        {

            if (e.Model != null && e.ListView != null)
            {
                _SelMacroSteps = (MacroSteps)e.Model;


                StepCMS.Items[0].Enabled = true;
                StepCMS.Items[1].Enabled = true;
                StepCMS.Items[2].Enabled = true;

                StepCMS.Items[4].Enabled = true;
                if (_SelMacroSteps.StepOutType == 255)
                {
                    StepCMS.Items[3].Enabled = false;
                    StepCMS.Items[5].Enabled = false;
                    StepCMS.Items[6].Enabled = false;
                }
                else
                {
                    StepCMS.Items[3].Enabled = true;
                    StepCMS.Items[5].Enabled = true;
                    StepCMS.Items[6].Enabled = true;
                }
            }


            e.MenuStrip = StepCMS;
        }
        #endregion

        #region
        private void OLV_MS_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.Model != null)
            {

                ObjectListView listView = e.ListView;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Rebinds the step view to the selected macro's step list. It does nothing when no macro
        /// is selected.
        /// </summary>
        private void SetupMacroStepsList()
        {
            if (_SelMacroNode != null)
            {
                OLV_MS.ClearObjects();
                OLV_MS.SetObjects(_SelMacroNode.MacroSteps);
                OLV_MS.Refresh();
            }
        }
        #endregion

        #region
        /// <summary>
        /// _SelMacroNode follows the user's selection, while _SelMacroNodeStepRead stays on the
        /// macro whose steps are being read, so replies go into the right list even if the
        /// selection changes during the read.
        /// </summary>
        private MacroNode _SelMacroNode = null;
        private MacroNode _SelMacroNodeStepRead = null;
        private MacroSteps _SelMacroSteps = null;

        /// <summary>
        /// Adds two columns. Only the description column can be edited, and editing starts on a
        /// double click.
        /// </summary>
        public void InitOLV_MacroList(bool lang, ObjectListView _OLV_ML)
        {
            _OLV_ML.HideSelection = true;

            string SID = "Technical Name";
            string SNA = "Description";

            if (lang)
            {
                SID = "Technischer Name";
                SNA = "Beschreibung";
            }

            OLVColumn olvId = new OLVColumn(SID, SID);
            olvId.Sortable = false;
            olvId.IsEditable = false;
            olvId.Width = 100;
            olvId.AspectGetter = delegate(object x) { return (x as MacroNode).MacroTecName; };

            OLVColumn olvName = new OLVColumn(SNA, SNA);
            olvName.Sortable = false;
            olvName.IsEditable = true;
            olvName.Width = 150;
            olvName.AspectGetter = delegate(object x) { return (x as MacroNode).MacroHumanName; };



            _OLV_ML.Clear();

            _OLV_ML.Columns.Add(olvId);
            _OLV_ML.Columns.Add(olvName);


            _OLV_ML.UseCellFormatEvents = true;
            _OLV_ML.FullRowSelect = true;
            _OLV_ML.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            _OLV_ML.AddDecoration(new EditingCellBorderDecoration() { UseLightbox = true });



            _OLV_ML.CellClick += OLV_ML_CellClick;
            _OLV_ML.CellEditStarting += OLV_ML_CellEditStarting;
            _OLV_ML.CellEditFinishing += OLV_ML_CellEditFinishing;
        }
        #endregion

        #region
        /// <summary>
        /// Loads the clicked macro into the panel: button states, name label, speed and repeat,
        /// decoded start time, and step list. It then starts reading that macro's steps from the
        /// node. Every click starts a new read.
        /// </summary>
        private void OLV_ML_CellClick(object sender, CellClickEventArgs e)
        {

            if (e.Model != null && e.ListView != null)
            {

                BU_Restore.Enabled = false;
                BU_SavePermanent.Enabled = false;
                if (MacroSave > 0)
                {
                    BU_Restore.Enabled = true;
                    BU_SavePermanent.Enabled = true;
                }




                CellClickActive = true;
                _SelMacroNode = (MacroNode)e.Model;
                Label_M_Name.Text = _SelMacroNode.MacroTecName + ": " + _SelMacroNode.MacroHumanName;

                RTB_MacroSpeed_M.Text = Convert.ToString(_SelMacroNode.Para_Slowdown);
                // The TrackBar throws when the value lies outside 1–250. Handle_MSG_LC_MACRO_PARA
                // clamps slowdown replies into that range.
                TB_MacroSpeed_M.Value = _SelMacroNode.Para_Slowdown;

                RTB_MacroRepeat_M.Text = Convert.ToString(_SelMacroNode.Para_Repeat);
                TB_MacroRepeat_M.Value = _SelMacroNode.Para_Repeat;

                SetTCODEx();
                SetupMacroStepsList();

                ReadMacroStepsFromNode(1);

                CellClickActive = false;
            }
        }

        /// <summary>
        /// Decodes the four start-clock bytes of _SelMacroNode into the time combo boxes, the
        /// date-time picker and the timer checkbox, and sets Para_RepeatFlag on the way. With CLK_1
        /// 30, CLK_2 142 and CLK_3 66: the hour is 142 &amp; 0x1F = 14, the day code is 66 &amp; 7
        /// = 2, the picker shows 14:30 today, the day combo shows index 2, and the checkbox is
        /// checked.
        /// </summary>
        private void SetTCODEx()
        {
            ComboBoxItem t = new ComboBoxItem("", 00, 0);

            byte CLK1 = _SelMacroNode.Para_Start_CLK_1;
            byte CLK2 = (byte)(_SelMacroNode.Para_Start_CLK_2 & 0x1F); // 31
            byte CLK3 = (byte)(_SelMacroNode.Para_Start_CLK_3 & 0x07); // 7
            byte CLK4 = _SelMacroNode.Para_Start_CLK_4;

            CB_StartTime_M.SelectedIndex = 0;
            CB_StartDay_M.SelectedIndex = 8;


            _SelMacroNode.Para_RepeatFlag = false;


            // 63 in CLK_1 and 191 in CLK_2 are the values MacroStartTime(false) writes. Masked
            // with 0x1F, 191 gives 31.
            if (_SelMacroNode.Para_Start_CLK_1 != 63)
            {
                _SelMacroNode.Para_RepeatFlag = true;

                // Values 60–62 are minute-based repeat codes, so the matching repeat entry is
                // selected.
                if ((CLK1 > 59) && (CLK1 < 63))
                {
                    t = repeat.Find(item => item._Value == CLK1);
                    if (t != null)
                    {
                        CB_StartTime_M.SelectedIndex = t._Index;
                    }
                }
            }
            else
            {
                CLK1 = 0;
            }

            if (_SelMacroNode.Para_Start_CLK_2 != 191)
            {
                _SelMacroNode.Para_RepeatFlag = true;

                // Masked values 24 and 25 are hour-based repeat codes. Such an entry overrides a
                // repeat selected from CLK_1.
                if ((CLK2 > 23) && (CLK2 < 26))
                {
                    t = repeat.Find(item => item._Value == CLK2);
                    if (t != null)
                    {
                        CB_StartTime_M.SelectedIndex = t._Index;
                    }
                }
            }
            else
            {
                CLK2 = 0;
            }

            byte Min = 0;
            byte Hour = 0;


            if (CLK1 < 60)
            {
                Min = CLK1;
            }

            if (CLK2 < 24)
            {
                Hour = CLK2;

            }


            // Only a real minute (<60) or hour (<24) is shown in the picker. The flag set around
            // the assignment marks it as a programmatic change.
            if ((CLK1 < 60) || (CLK2 < 24))
            {
                _SelMacroNode.Para_RepeatFlag = true;

                DTP_Macro_ProgramUpdate = true;
                DTP_Macro_M.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Hour, Min, 0);
                DTP_Macro_ProgramUpdate = false;
            }

            if (_SelMacroNode.Para_Start_CLK_3 != 127)
            {
                _SelMacroNode.Para_RepeatFlag = true;

                // The masked day code is matched against the weekday codes. An unknown code leaves
                // the default index 8.
                t = weekday.Find(item => item._Value == CLK3);
                if (t != null)
                {
                    CB_StartDay_M.SelectedIndex = t._Index;
                }
            }


            if (_SelMacroNode.Para_RepeatFlag)
            {
                CB_Time_M.Checked = true;
            }
            else
            {
                CB_Time_M.Checked = false;
            }
            CB_Time_M.Refresh();

        }

        #endregion

        #region
        /// <summary>
        /// Only the description column opens an editor, a RichTextBox holding the current text. Any
        /// other column cancels the edit.
        /// </summary>
        private void OLV_ML_CellEditStarting(object sender, CellEditEventArgs e)
        {
            MacroNode singelmacro = (MacroNode)e.RowObject;
            _SelMacroNode = (MacroNode)e.RowObject;



            String CHN = "Description";
            if (language == "de")
            {
                CHN = "Beschreibung";
            }
            if (e.Column.Text != CHN)
            {


                e.Cancel = true;
                return;
            }
            else
            {
                RichTextBox TBox = new RichTextBox();
                TBox.Bounds = e.CellBounds;
                TBox.Font = ((ObjectListView)sender).Font;
                TBox.Text = Convert.ToString(e.Value);
                TBox.Tag = e.RowObject;
                _SelMacroNode = (MacroNode)e.RowObject;


                e.Control = TBox;
            }



        }
        #endregion

        #region
        /// <summary>
        /// Stores the edited text as MacroHumanName and updates both the row and the name label.
        /// Cancel stops ObjectListView from writing the value a second time.
        /// </summary>
        private void OLV_ML_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            MacroNode singelmacro = (MacroNode)e.RowObject;
            _SelMacroNode = (MacroNode)e.RowObject;

            String CHN = "Description";
            if (language == "de")
            {
                CHN = "Beschreibung";
            }
            if (e.Column.Text != CHN)
            {
                e.Cancel = true;
                return;
            }

            RichTextBox TBox = (RichTextBox)e.Control;

            _SelMacroNode.MacroHumanName = TBox.Text;
            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            Label_M_Name.Text = _SelMacroNode.MacroTecName + ": " + _SelMacroNode.MacroHumanName;


            e.Cancel = true;


        }
        #endregion

        #region
        /// <summary>
        /// With true, this only marks a timed start and sets the display text, leaving the clock
        /// bytes as they are. With false, it writes 63/191/127/255 into CLK_1–CLK_4, which
        /// SendMacroToNode also sends when Para_RepeatFlag is false.
        /// </summary>
        public void MacroStartTime(bool mst)
        {
            if (mst)
            {
                if (_SelMacroNode != null)
                {
                    _SelMacroNode.Para_StartClk = "Ein";
                    _SelMacroNode.Para_RepeatFlag = true;
                }
            }
            else
            {
                if (_SelMacroNode != null)
                {

                    _SelMacroNode.Para_Start_CLK_1 = (byte)63; // CLK_1
                    _SelMacroNode.Para_Start_CLK_2 = (byte)191; // CLK_2
                    _SelMacroNode.Para_Start_CLK_3 = (byte)127; // CLK_3
                    _SelMacroNode.Para_Start_CLK_4 = (byte)255; // CLK_4
                    _SelMacroNode.Para_RepeatFlag = false;

                    _SelMacroNode.Para_StartClk = "Aus";
                }
            }
            OLV_ML.RefreshObject(_SelMacroNode);
        }
        #endregion

        #region
        /// <summary>
        /// cb_D and cb_T are combo positions and are turned into codes through _Index. Min 30, Hour
        /// 14, cb_D 2 and cb_T 0 give CLK_1 = 30, CLK_2 = 142, CLK_3 = 66 and the text "Hour: 14,
        /// Min: 30, " followed by the Wednesday resource. CLK_4 is never changed here.
        /// </summary>
        public void MacroStartTime(int Min, int Hour, int cb_D, int cb_T)
        {
            String CLK1 = "00";
            String CLK2 = "00";

            ComboBoxItem t = new ComboBoxItem("", 00, 0);

            // 255 stays when a position has no entry, and it blocks the update below.
            byte city2 = 255;
            byte city1 = 255;


            t = weekday.Find(item => item._Index == cb_D);
            if (t != null)
            {
                city1 = t._Value;
            }

            t = repeat.Find(item => item._Index == cb_T);
            if (t != null)
            {
                city2 = t._Value;
            }


            String CLK3 = "-";



            if ((_SelMacroNode != null) && (city1 != 255) && (city2 != 255))
            {
                switch (city2)
                {
                    case 0:

                        CLK1 = MakeCLK1(Min);
                        CLK2 = MakeCLK2(Hour);


                        break;

                    case 60:
                        CLK1 = MakeCLK1(60);
                        CLK2 = MakeCLK2(Hour);
                        // Repeat codes 60–62 are stored in CLK_1 by MakeCLK1. The display text
                        // is then replaced by the repeat description.
                        CLK1 = ", " + Res._Res_Every_Minute;

                        break;

                    case 61:

                        CLK1 = MakeCLK1(61);
                        CLK2 = MakeCLK2(Hour);
                        CLK1 = ", " + Res._Res_Every_Half_Hour;
                        break;

                    case 62:

                        CLK1 = MakeCLK1(62);
                        CLK2 = MakeCLK2(Hour);
                        CLK1 = ", " + Res._Res_Every_Quater_Hour;
                        break;

                    case 24:

                        // Repeat codes 24 and 25 are stored in CLK_2 by MakeCLK2.
                        CLK2 = MakeCLK2(24);
                        CLK1 = MakeCLK1(Min);
                        CLK2 = ", " + Res._Res_Every_Hour;


                        break;

                    case 25:

                        CLK2 = MakeCLK2(25);
                        CLK1 = MakeCLK1(Min);
                        CLK2 = ", " + Res._Res_Every_Hour_8_17;
                        break;
                }

                // Day codes 0–7 are stored with 64 added, so Friday (4) becomes 68. Code 8 stores
                // 127, the value MacroStartTime(false) also uses.
                switch (city1)
                {
                    case 0:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 0);
                        CLK3 = Res._Res_Monday;
                        break;

                    case 1:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 1);
                        CLK3 = Res._Res_Tuesday;
                        break;

                    case 2:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 2);
                        CLK3 = Res._Res_Wednesday;
                        break;

                    case 3:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 3);
                        CLK3 = Res._Res_Thursday;
                        break;

                    case 4:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 4);
                        CLK3 = Res._Res_Friday;
                        break;

                    case 5:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 5);
                        CLK3 = Res._Res_Saturday;
                        break;

                    case 6:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 6);
                        CLK3 = Res._Res_Sunday;
                        break;

                    case 7:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(64 + 7);
                        CLK3 = Res._Res_everyday;
                        break;

                    case 8:
                        _SelMacroNode.Para_Start_CLK_3 = (byte)(127);
                        CLK3 = Res._Res_nodayrepeat;
                        break;
                }
            }
            else
            {
                // After this message, a selected macro still gets its display text rebuilt from
                // the defaults, giving "00, 00, -", while its clock bytes stay unchanged.
                MessageBox.Show("%%ERROR: Node not selected or Value of ComboBox not OK!");
            }

            if (_SelMacroNode != null)
            {
                _SelMacroNode.Para_StartClk = CLK2 + ", " + CLK1 + ", " + CLK3;
                OLV_ML.RefreshObject(_SelMacroNode);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Minutes 0–59 and repeat codes 60–62 are written to CLK_1. Any other value returns "-"
        /// and leaves the byte unchanged.
        /// </summary>
        private string MakeCLK1(int tc)
        {
            String tempCLK1 = "-";
            if (tc < 63 && tc >= 0)
            {
                tempCLK1 = "Min: " + string.Format("{0:00}", Convert.ToString(tc));
                if (_SelMacroNode != null)
                {
                    _SelMacroNode.Para_Start_CLK_1 = (byte)tc;
                }
            }
            return tempCLK1;
        }

        /// <summary>
        /// Hours 0–23 and repeat codes 24–25 are stored with bit 7 set, so 128+hour. For example,
        /// 14 becomes 142 (0x8E).
        /// </summary>
        private string MakeCLK2(int tc)
        {
            String tempCLK1 = "-";
            if (tc < 26 && tc >= 0)
            {
                tempCLK1 = "Hour: " + string.Format("{0:00}", Convert.ToString(tc));
                if (_SelMacroNode != null)
                {
                    _SelMacroNode.Para_Start_CLK_2 = (byte)(128 + tc);
                }
            }
            return tempCLK1;
        }
        #endregion

        #region
        /// <summary>
        /// Changes only the local copy. The value reaches the node through the first
        /// MSG_LC_MACRO_PARA_SET in SendMacroToNode.
        /// </summary>
        public void MacroSetSpeed(byte NewSpeed)
        {
            if (_SelMacroNode != null)
            {
                _SelMacroNode.Para_Slowdown = NewSpeed;
                OLV_ML.RefreshObject(_SelMacroNode);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Changes only the local copy. The value reaches the node through the second
        /// MSG_LC_MACRO_PARA_SET in SendMacroToNode.
        /// </summary>
        public void MacroSetRepeat(byte NewRepeat)
        {
            if (_SelMacroNode != null)
            {
                _SelMacroNode.Para_Repeat = NewRepeat;
                OLV_ML.RefreshObject(_SelMacroNode);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Must run before GetMacroStatus, or RunWorkerAsync starts with no DoWork handler and
        /// sends nothing.
        /// </summary>
        public void InitBGW()
        {
            if (!SendMsgWorkerInit)
            {
                SendMsgWorker.WorkerReportsProgress = true;
                SendMsgWorker.WorkerSupportsCancellation = true;
                SendMsgWorker.DoWork += new DoWorkEventHandler(SendMsgWorker_DoWork);
                SendMsgWorker.ProgressChanged += new ProgressChangedEventHandler(SendMsgWorker_ProgressChanged);
                SendMsgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SendMsgWorker_RunWorkerCompleted);
                SendMsgWorkerInit = true;
            }
        }
        #endregion

        #region
        private void SendMsgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        #endregion

        #region
        private void SendMsgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        #endregion

        #region
        /// <summary>
        /// Runs on the worker thread, so OnNewMSG is called off the UI thread here. For each macro
        /// it requests parameters 1, 2 and 3 in turn, which Handle_MSG_LC_MACRO_PARA reads as
        /// slowdown, repeat and start clock. The same two-byte array is reused for every call, so
        /// the callback must use or copy it before returning.
        /// </summary>
        private void SendMsgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<MacroNode> bwlm = e.Argument as List<MacroNode>;
            byte[] data = new byte[2];

            foreach (MacroNode item in bwlm)
            {
                data[0] = Convert.ToByte(item.MacroIndex); // macro index

                data[1] = 1;
                OnNewMSG.Invoke(item.Para_NAdr, 76, "MSG_LC_MACRO_PARA_GET", data);

                data[1] = 2;
                OnNewMSG.Invoke(item.Para_NAdr, 76, "MSG_LC_MACRO_PARA_GET", data);

                data[1] = 3;
                OnNewMSG.Invoke(item.Para_NAdr, 76, "MSG_LC_MACRO_PARA_GET", data);


            }
        }
        #endregion

        #region
        /// <summary>
        /// Forwards only MSG_LC_MACRO replies to Handle_MSG_LC_MACRO and ignores every other
        /// message number.
        /// </summary>
        public void GotMacroMessage(object sender, GetMsgEventArgs e)
        {
            if (e.Mnum == _bmh.GetMessageNum("MSG_LC_MACRO"))
            {
                Handle_MSG_LC_MACRO(e.Msg, e.Possition, e.Nadr);
            }


        }
        #endregion

        #region
        /// <summary>
        /// Clearing the selection first means the parameter replies for all macros update only the
        /// list rows and never call SetTCODEx. RunWorkerAsync throws while an earlier run is still
        /// busy.
        /// </summary>
        public void GetMacroStatus()
        {

            _SelMacroNode = null;

            SendMsgWorker.RunWorkerAsync(GlobalData.MacroList);
        }
        #endregion

  

        #region
        /// <summary>
        /// Reads the reply layout from msgpos: +1 macro, +2 step index, +3 delay, +4 type, +5 port,
        /// +6 status. It accepts the reply only while waiting (state 2) and only for the macro
        /// being read. An existing step with the same index is updated in place, and otherwise a
        /// new step is appended.
        /// </summary>
        public void Handle_MSG_LC_MACRO(byte[] nm, int msgpos, byte[] adr)
        {
            byte nMacroIndex;

            // The timer is stopped before any check, so even a reply that is ignored below stops
            // the timeout.
            _TimeOut.Stop();
            nMacroIndex = nm[msgpos + 1];


            byte _MacroStepIndex = nm[msgpos + 2];

            // This flag ends up false exactly when the step had to be created, and only then is
            // the step appended to the list and the view.
            bool NotFound = true;

            if (_SelMacroNodeStepRead != null && (_SelMacroNodeStepRead.MacroIndex == nMacroIndex) && MacroReadState == 2)
            {
           

                MacroSteps tempStep = _SelMacroNodeStepRead.MacroSteps.Find(item => item.StepIndex == _MacroStepIndex);
              

                if (tempStep == null)
                {
                    // The placeholder values are overwritten from the message in the next lines.
                    tempStep = new MacroSteps(0, 255, 255, "End", 0, "-", 0, "-", 0);

                    NotFound = false;
                }

                tempStep.StepIndex = _MacroStepIndex;
                tempStep.StepDelay = nm[msgpos + 3];
                tempStep.StepPortNum = nm[msgpos + 5];
                tempStep.StepOutType = nm[msgpos + 4];

                // With the flat port model, the out type and the flat index come from the port list
                // by bus port number.
                // A delay of 255 marks a system function, whose type byte must stay as received.
                if (PortModelFlat && tempStep.StepDelay != 255)
                {
                    tempStep.StepPortNum = nm[msgpos + 5];
                    PortListItem pli = PortList.Find(Item => Item.Number == tempStep.StepPortNum);
                    if (pli != null)
                    {
                        tempStep.StepOutType = pli.Enum;
                        tempStep.StepPortNum = pli.FlatIndex;
                    }
                }

                tempStep.StepPortStatus = nm[msgpos + 6];

                if (tempStep.StepOutType == 240 && tempStep.StepDelay == 255)
                {
                    if (PortModelFlat == true)
                    {
                        PortListItem pli = PortList.Find(Item => Item.Number == tempStep.StepPortNum);
                        if (pli != null)
                        {
                            tempStep.StepPortNum = pli.FlatIndex;
                        }
                    }
                }

                
                // For servo steps the status byte carries the position. It is moved to StepExtra
                // and the status set to 0, and the name set here is replaced by GetStatusName
                // below.
                if (tempStep.StepOutType == 2)
                {
                    tempStep.StepExtra = tempStep.StepPortStatus;
                    tempStep.StepPortStatus = 0;
                    tempStep.StepPortStatusName = "-";
                }

                tempStep.StepOutTypeName = GetTypeName(tempStep.StepOutType, tempStep.StepDelay);


                // Type 240 takes its port and status names from the servo tables, so lookups use
                // type 2.
                byte tts = tempStep.StepOutType;

                if (tempStep.StepOutType == 240)
                {
                    tts = 2;
                }

                tempStep.StepPortStatusName = GetStatusName(tts, tempStep.StepPortStatus); // Type , Value

                tempStep.StepPortName = GetPortName(tts, tempStep.StepPortNum);

                // Both log lines go to the log callback with the node address and are only
                // informational, with the numbers written as two hex digits.
                OnNewLOG.Invoke("%%INFO: StepOutTypeName = " + tempStep.StepOutTypeName + ", StepPortStatusName= " + tempStep.StepPortStatusName + ", StepPortName = " + tempStep.StepPortName + "\n", adr, true, true);


                OnNewLOG.Invoke("%%INFO: StepIndex = " + string.Format("{0:X2}", tempStep.StepIndex) + ", StepDelay = " + string.Format("{0:X2}", tempStep.StepDelay) + ", StepOutType = " + string.Format("{0:X2}", tempStep.StepOutType) + ", StepPortNum = " + string.Format("{0:X2}", tempStep.StepPortNum) + ", StepPortStatus = " + string.Format("{0:X2}", tempStep.StepPortStatus) + ", StepExtra = " + string.Format("{0:X2}", tempStep.StepExtra) + "\n", adr, true, true);

                tempStep.StepIndex = _MacroStepIndex;



                if (!NotFound)
                {
                    _SelMacroNodeStepRead.MacroSteps.Add(tempStep);
                    OLV_MS.AddObject(tempStep);
                    OLV_MS.EnsureModelVisible(tempStep);


                }


                OLV_MS.Refresh();

                // A delay and type of 255 together mark the end step. It finishes the read and
                // asks for the three parameters, whose replies fill speed, repeat and start time.
                if ((tempStep.StepDelay == 255) && (tempStep.StepOutType == 255))
                {
                    MacroReadState = 0;

                    byte[] data2 = new byte[2];

                    // This uses the macro being read, not the current selection, which may have
                    // changed in the meantime.
                    data2[0] = Convert.ToByte(_SelMacroNodeStepRead.MacroIndex); // macro index

                    data2[1] = 1;
                    OnNewMSG.Invoke(NodeAdr, 76, "MSG_LC_MACRO_PARA_GET", data2);

                    data2[1] = 2;
                    OnNewMSG.Invoke(NodeAdr, 76, "MSG_LC_MACRO_PARA_GET", data2);

                    data2[1] = 3;
                    OnNewMSG.Invoke(NodeAdr, 76, "MSG_LC_MACRO_PARA_GET", data2);




                    return;
                }

                // Any other accepted step moves on to the next index. ReadMacroStepsFromNode then
                // sends that request, or ends the read once the index passes MacroLength.
                MacroReadState = 3;
                MacroStepCount++;
                ReadMacroStepsFromNode(MacroReadState);


            }

        }
        #endregion

        #region
        /// <summary>
        /// Returns the port's human name when it is not empty, and otherwise its technical name.
        /// Any type other than 0, 1 and 2, or a port number not in the list, gives "-".
        /// </summary>
        private string GetPortName(byte PType, byte PNum)
        {
            string rString = "-";

            if (PType == 1)
            {
                ListNode temp = GlobalData.LO_ListData.Find(Item => Item.LO_Portnumber == PNum);

                if (temp != null)
                {
                    if (temp.LO_HumanName.Length > 0)
                    {
                        rString = temp.LO_HumanName;
                    }
                    else
                    {
                        rString = temp.LO_TechnicalName;
                    }
                }
            }

            if (PType == 0)
            {
                SwitchOutputNode temp = GlobalData.SwitchOutputList.Find(Item => Item.SO_Number == PNum);
                if (temp != null)
                {
                    if (temp.SO_HumanName.Length > 0)
                    {
                        rString = temp.SO_HumanName;
                    }
                    else
                    {
                        rString = temp.SO_TechnicalName;
                    }
                }
            }

            if (PType == 2)
            {
                ServoOutputNode temp = GlobalData.ServoOutputList.Find(Item => Item.SERVO_Number == PNum);
                if (temp != null)
                {
                    if (temp.SERVO_HumanName.Length > 0)
                    {
                        rString = temp.SERVO_HumanName;
                    }
                    else
                    {
                        rString = temp.SERVO_TechnicalName;
                    }
                }
            }

            return rString;
        }
        #endregion

        #region
        /// <summary>
        /// Looks the value up in the status table of types 0, 1, 2 or 6 and returns its name in the
        /// current language, or "-". Servo (2) always returns the number itself. Type 1 with value
        /// 5 gives "blink A", and type 2 with value 90 gives "90".
        /// </summary>
        private string GetStatusName(byte PType, byte StatusValue)
        {
            string rString = "-";
            List<MacroPortStat> pSL = new List<MacroPortStat>();

            if (PType == 1)
            {
                pSL = GlobalData.MacroLPORTStatusList.FindAll(item => item.PTValue == PType);
            }

            if (PType == 0)
            {
                pSL = GlobalData.MacroSPORTStatusList.FindAll(item => item.PTValue == PType);
            }

            if (PType == 2)
            {
                pSL = GlobalData.MacroSERVOStatusList.FindAll(item => item.PTValue == PType);
            }

            if (PType == 6)
            {
                pSL = GlobalData.MacroBACKLIGHTStatusList.FindAll(item => item.PTValue == PType);
            }




            if (pSL.Count > 0)
            {
                MacroPortStat pST = pSL.Find(item => item.PSValue == StatusValue);

                if (pST != null)
                {
                    if (language == "de")
                    {
                        rString = pST.PSNameDE;
                    }
                    else
                    {
                        rString = pST.PSNameEN;
                    }
                }
            }


            if (PType == 2)
            {
                rString = Convert.ToString(StatusValue);
            }



            return rString;
        }
        #endregion

        #region
        /// <summary>
        /// A delay of 255 selects the system-function table, and any other delay selects the
        /// output-type table, so the same code can name two different things. Type 254 with delay
        /// 255 gives "Start Macro", and type 1 with delay 10 gives "Light output".
        /// </summary>
        private string GetTypeName(byte TypeValue, byte StepDelay)
        {
            string rString = "-";

            if (StepDelay == 255)
            {
                MacroSysFunction msFnct = GlobalData.MacroSysFunctionList.Find(item => item.PTValue == TypeValue);

                if (msFnct != null)
                {
                    if (language == "de")
                    {
                        rString = msFnct.PTNameDE;
                    }
                    else
                    {
                        rString = msFnct.PTNameEN;
                    }
                }
            }
            else
            {
                MacroPortType pType = GlobalData.MacroPortTypeList.Find(item => item.PTValue == TypeValue);

                if (pType != null)
                {
                    if (language == "de")
                    {
                        rString = pType.PTNameDE;
                    }
                    else
                    {
                        rString = pType.PTNameEN;
                    }
                }
            }

            return rString;
        }
        #endregion

        #region
        /// <summary>
        /// Reply layout from msgpos: +1 macro index, +2 parameter number, +3 to +6 values. When all
        /// four value bytes are 255 only an error is logged. Parameter 1 is the slowdown, 2 the
        /// repeat count and 3 the start clock, which is also turned into display text.
        /// </summary>
        public void Handle_MSG_LC_MACRO_PARA(byte[] nm, int msgpos, byte[] adr)
        {
            // This placeholder is replaced by the Find result, which is null for an unknown macro
            // index. In that case nothing is updated.
            MacroNode singelmacro = new MacroNode(0, 0, 0, "", "", false, null, 0, 1, 1, 0, 0, 0, 0, "-",false, adr);



            if (nm[msgpos + 3] == 255 && nm[msgpos + 4] == 255 && nm[msgpos + 5] == 255 && nm[msgpos + 6] == 255)
            {
                OnNewLOG.Invoke("%%ERROR: Macroparameter '" + string.Format("{0:X2}", nm[msgpos + 1]) + "' not exist.\n", adr, true, true);
            }
            else
            {

                OnNewLOG.Invoke("%%INFO: data[0] = " + string.Format("{0:X2}", nm[msgpos + 1]) + ", data[1] = " + string.Format("{0:X2}", nm[msgpos + 2]) + ", data[2] = " + string.Format("{0:X2}", nm[msgpos + 3]) + ", data[3] = " + string.Format("{0:X2}", nm[msgpos + 4]) + ", data[4] = " + string.Format("{0:X2}", nm[msgpos + 5]) + ", data[5] = " + string.Format("{0:X2}", nm[msgpos + 6]) + "\n", adr, true, true);

                singelmacro = GlobalData.MacroList.Find(item => item.MacroIndex == nm[msgpos + 1]);

                if (singelmacro != null)
                {
                    switch (nm[msgpos + 2])
                    {
                        case 1:
                            OnNewLOG.Invoke("%%Info: Macroparameter _PARA_SLOWDOWN '" + string.Format("{0:X2}", nm[msgpos + 2]) + "' answering.\n", adr, true, true);

                            singelmacro.Para_Slowdown = nm[msgpos + 3];
                            // Slowdown outside 1–250 becomes 1, so the speed TrackBar never
                            // receives a value outside its range.
                            if (singelmacro.Para_Slowdown < 1 || singelmacro.Para_Slowdown > 250)
                            {
                                singelmacro.Para_Slowdown = 1;
                            }

                            break;

                        case 2:
                            OnNewLOG.Invoke("%%Info: Macroparameter _PARA_REPEAT '" + string.Format("{0:X2}", nm[msgpos + 2]) + "' answering.\n", adr, true, true);

                            singelmacro.Para_Repeat = nm[msgpos + 3];
                            // Repeat values above 250 become 1, keeping them inside the repeat
                            // TrackBar range.
                            if (singelmacro.Para_Repeat < 0 || singelmacro.Para_Repeat > 250)
                            {
                                singelmacro.Para_Repeat = 1;
                            }

                            break;

                        case 3:
                            OnNewLOG.Invoke("%%Info: Macroparameter _PARA_START_CLK '" + string.Format("{0:X2}", nm[msgpos + 2]) + "' answering.\n", adr, true, true);

                            singelmacro.Para_Start_CLK_1 = nm[msgpos + 3];
                            singelmacro.Para_Start_CLK_2 = nm[msgpos + 4];
                            singelmacro.Para_Start_CLK_3 = nm[msgpos + 5];
                            singelmacro.Para_Start_CLK_4 = nm[msgpos + 6];

                            OnNewLOG.Invoke("%%INFO: Para_Start_CLK_1 = " + string.Format("{0:X2}", singelmacro.Para_Start_CLK_1) + ", Para_Start_CLK_2 = " + string.Format("{0:X2}", singelmacro.Para_Start_CLK_2) + ", Para_Start_CLK_3 = " + string.Format("{0:X2}", singelmacro.Para_Start_CLK_3) + ", Para_Start_CLK_4 = " + string.Format("{0:X2}", singelmacro.Para_Start_CLK_4) + "\n", adr, true, true);



                            singelmacro.Para_StartClk = "";
                            // 63/191/127/255 is the "no timed start" pattern that
                            // MacroStartTime(false) writes. It shows "Off" or "Aus" and clears the
                            // repeat flag.
                            if (nm[msgpos + 3] == 63 && nm[msgpos + 4] == 191 && nm[msgpos + 5] == 127 && nm[msgpos + 6] == 255)
                            {
                                CB_Time_M.Checked = false;
                                singelmacro.Para_RepeatFlag = false;
                                if (language == "de")
                                {
                                    singelmacro.Para_StartClk += "Aus";
                                }
                                else
                                {
                                    singelmacro.Para_StartClk = "Off";
                                }
                            }
                            else
                            {


                                CB_Time_M.Checked = true;
                                // With CLK bytes 30, 142 and 66, the masks give minutes 30, hour
                                // 14 and day 2, and the text becomes "14:30". The repeat codes
                                // 24–25 and 60–62 append their descriptions instead of digits.
                                byte Para_minuten = (byte)(singelmacro.Para_Start_CLK_1 & 0x3F); // 63
                                byte Para_stunden = (byte)(singelmacro.Para_Start_CLK_2 & 0x1F); // 31
                                byte Para_wochentag = (byte)(singelmacro.Para_Start_CLK_3 & 0x07); // 7
                                byte Para_datum = singelmacro.Para_Start_CLK_4;

                                OnNewLOG.Invoke("%%INFO: CLK1 = " + string.Format("{0:X2}", Para_minuten) + ", CLK2 = " + string.Format("{0:X2}", Para_stunden) + ", CLK3 = " + string.Format("{0:X2}", Para_wochentag) + ", CLK4 = " + string.Format("{0:X2}", Para_datum) + "\n", adr, true, true);

                                singelmacro.Para_RepeatFlag = true;


                               

                                if (Para_stunden < 24)
                                {
                                    singelmacro.Para_StartClk += Convert.ToString(Para_stunden);
                                }
                                else
                                {
                                    if (Para_stunden == 24)
                                    {
                                        if (language == "de")
                                        {
                                            singelmacro.Para_StartClk += "jede Stunde, ";
                                        }
                                        else
                                        {
                                            singelmacro.Para_StartClk += "every hour, ";
                                        }
                                    }
                                    if (Para_stunden == 25)
                                    {
                                        if (language == "de")
                                        {
                                            singelmacro.Para_StartClk += "jede Stunde (08:00 - 17:00), ";
                                        }
                                        else
                                        {
                                            singelmacro.Para_StartClk += "every hour (08:00 - 17:00), ";
                                        }
                                    }
                                }


                                if (Para_minuten < 60)
                                {
                                    if (Para_stunden < 24) { singelmacro.Para_StartClk += ":"; };
                                    singelmacro.Para_StartClk += Convert.ToString(Para_minuten);
                                }
                                else
                                {
                                    if (Para_minuten == 60)
                                    {
                                        if (language == "de")
                                        {
                                            singelmacro.Para_StartClk += "jede Minute, ";
                                        }
                                        else
                                        {
                                            singelmacro.Para_StartClk += "every minut, ";
                                        }
                                    }
                                    if (Para_minuten == 61)
                                    {
                                        if (language == "de")
                                        {
                                            singelmacro.Para_StartClk += "jede halbe Stunde (00:00 u. 00:30), ";
                                        }
                                        else
                                        {
                                            singelmacro.Para_StartClk += "every half hour (00:00 and 00:30), ";
                                        }
                                    }
                                    if (Para_minuten == 62)
                                    {
                                        if (language == "de")
                                        {
                                            singelmacro.Para_StartClk += "jede viertel Stunde (00, 15, 30, 45), ";
                                        }
                                        else
                                        {
                                            singelmacro.Para_StartClk += "every quarter hour (00, 15, 30, 45), ";
                                        }
                                    }
                                }

                            }
                            // The clock controls are redrawn only when the reply belongs to the
                            // selected macro. During GetMacroStatus no macro is selected, so only
                            // the rows change.
                            if ((_SelMacroNode != null) && (_SelMacroNode.MacroIndex == nm[msgpos + 1]))
                            {
                                SetTCODEx();
                            }
                            break;
                    }
                    OLV_ML.RefreshObject(singelmacro);
                }
            }
        }
        #endregion

        #region
        public void ShowInfos()
        {
            MessageBox.Show("Anzahl der Listobjekte: " + GlobalData.MacroList.Count);
        }
        #endregion

        #region
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread. TimeOutInit attaches the handler, so
        /// it must be called once, and each further call adds another handler.
        /// </summary>
        public System.Windows.Forms.Timer _TimeOut = new System.Windows.Forms.Timer();

        public void TimeOutInit()
        {
            _TimeOut.Tick += new EventHandler(TimeOutEvent);
            _TimeOut.Interval = 500;
            _TimeOut.Stop();
        }
        #endregion

        #region
        /// <summary>
        /// Logs the timeout with the current state. Unless the read had already finished (state 0),
        /// it then sets state 4 and shows an error. State 4 makes Handle_MSG_LC_MACRO ignore late
        /// replies, and ReadMacroStepsFromNode sends nothing more.
        /// </summary>
        private void TimeOutEvent(Object myObject, EventArgs e)
        {
            _TimeOut.Stop();

            String tc = "%%ERROR: Timeout while reading macro steps from Node '" + Convert.ToString(MacroReadState) + "' . No answer from Node in the last 500 ms!!\n";


            OnNewLOG.Invoke(tc, NodeAdr, true, true);


            bool foo = true;
            if (MacroReadState == 0)
            {
                foo = false;
            }

            if (foo)
            {
                MacroReadState = 4;
                MessageBox.Show("%%ERROR: Timeout while reading macro steps from Node. No answer from Node in the last 500 ms.");
            }
        }
        #endregion

        #region
        /// <summary>
        /// State 1 starts a fresh read of the selected macro, and state 3 sends the request for
        /// MacroStepCount and waits in state 2 with the timer running. With MacroLength 2, steps 0,
        /// 1 and 2 are requested, and after the third non-end reply MacroStepCount 3 ends the read
        /// in state 0.
        /// </summary>
        public void ReadMacroStepsFromNode(byte state)
        {
            byte[] data = new byte[2];
            if (state == 1)
            {
                if (_SelMacroNode != null)
                {
                    MacroReadState = state;
                    MacroStepCount = 0;
                    MacroNodeIndex = Convert.ToByte(_SelMacroNode.MacroIndex);
                    // The view is bound to the list of the macro being read, so steps added by
                    // Handle_MSG_LC_MACRO appear in it.
                    _SelMacroNodeStepRead = _SelMacroNode;

                    OLV_MS.ClearObjects();
                    OLV_MS.SetObjects(_SelMacroNodeStepRead.MacroSteps);

                    OLV_MS.Refresh();

                    MacroReadState = 3;
                }
            }

            if (_SelMacroNodeStepRead != null)
            {
                if (MacroStepCount <= MacroLength)
                {
                    if (MacroReadState == 3)
                    {
                        data[0] = MacroNodeIndex; // index
                        data[1] = MacroStepCount; // step nr
                        OnNewMSG.Invoke(NodeAdr, 74, "MSG_LC_MACRO_GET", data);
                        MacroReadState = 2;
                        _TimeOut.Start();
                    }
                }
                else
                {
                    _TimeOut.Stop();
                    MacroReadState = 0;
                }
            }
            else
            {
                MessageBox.Show("%%INFO: No Macro selected. Please select a Macro and try again.");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends three MSG_LC_MACRO_PARA_SET messages (slowdown, repeat, start clock), then one
        /// MSG_LC_MACRO_SET per step in list order. An end step is appended when none was sent.
        /// Unused parameter bytes are filled with 191, 127 and 255, and without Para_RepeatFlag the
        /// clock goes out as 63/191/127/255.
        /// </summary>
        public void SendMacroToNode()
        {
            byte[] data = new byte[6];
            bool eo = false;

            byte stepid = 0;

            if (_SelMacroNode != null)
            {
                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 1;
                data[2] = _SelMacroNode.Para_Slowdown;
                data[3] = 191;
                data[4] = 127;
                data[5] = 255;
                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 75, "MSG_LC_MACRO_PARA_SET", data);

                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 2;
                data[2] = _SelMacroNode.Para_Repeat;
                data[3] = 191;
                data[4] = 127;
                data[5] = 255;
                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 75, "MSG_LC_MACRO_PARA_SET", data);

                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 3;
                data[2] = 63;
                data[3] = 191;
                data[4] = 127;
                data[5] = 255;
                if (_SelMacroNode.Para_RepeatFlag)
                {
                    data[2] = _SelMacroNode.Para_Start_CLK_1;
                    data[3] = _SelMacroNode.Para_Start_CLK_2;
                    data[4] = _SelMacroNode.Para_Start_CLK_3;
                    data[5] = _SelMacroNode.Para_Start_CLK_4;
                }

                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 75, "MSG_LC_MACRO_PARA_SET", data);

                // StepIndex is sent as stored. GenerateNewIndex keeps it equal to the list
                // position after every edit command.
                foreach (MacroSteps ms in _SelMacroNode.MacroSteps)
                {
                    data[0] = (byte)_SelMacroNode.MacroIndex;
                    data[1] = ms.StepIndex;
                    data[2] = ms.StepDelay;



                    // In the flat model, port steps send type 0, while system steps (delay 255)
                    // always keep their own type byte.
                    data[3] = 0;

                    if (!PortModelFlat || ms.StepDelay == 255)
                    {
                        data[3] = ms.StepOutType;
                    }

                    data[4] = ms.StepPortNum;

                    // Maps the flat index back to the bus port number among ports of the step's
                    // type, with 240 treated as servo 2. When no port matches, the flat index is
                    // sent unchanged.
                    if (PortModelFlat)
                    {
                        List<PortListItem> pli = PortList.FindAll(Item => Item.Enum == (ms.StepOutType == 240 ? 2 : ms.StepOutType));
                        PortListItem pl2 = pli.Find(Item => Item.FlatIndex == ms.StepPortNum);
                        if (pl2 != null)
                        {
                            data[4] = pl2.Number;
                            if (ms.StepDelay != 255)
                            {
                                data[3] = 0x00;
                            }

                        }
                    }

                    // Servo steps send the position from StepExtra in the status byte, the reverse
                    // of the move made when reading.
                    if (ms.StepOutType == 2) // BIDIB_OUTTYPE_SERVO
                    {
                        data[5] = ms.StepExtra;
                    }
                    else
                    {
                        data[5] = ms.StepPortStatus;
                    }

                    // Counts the steps sent. When no end step occurs, the appended end step gets
                    // this count as its index, so three ordinary steps put the end step at index
                    // 3.
                    stepid++;

                    // An end step always goes out as four 255 bytes, whatever its stored port and
                    // status.
                    if ((ms.StepDelay == 255) && (ms.StepOutType == 255))
                    {
                        eo = true;
                        data[2] = 255;
                        data[3] = 255;
                        data[4] = 255;
                        data[5] = 255;
                    }

                    OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 73, "MSG_LC_MACRO_SET", data);
                }

                if (!eo)
                {
                    data[0] = (byte)_SelMacroNode.MacroIndex;
                    data[1] = stepid;
                    data[2] = 255;
                    data[3] = 255;
                    data[4] = 255;
                    data[5] = 255;
                    OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 73, "MSG_LC_MACRO_SET", data);

                }
            }
            else
            {
                MessageBox.Show("No Macro slected!");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends MSG_LC_MACRO_HANDLE with the macro index and the value 253.
        /// </summary>
        public void SaveMacroPermanentNode()
        {
            byte[] data = new byte[2];
            if (_SelMacroNode != null)
            {
                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 253;
                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 72, "MSG_LC_MACRO_HANDLE", data);
            }
            else
            {
                MessageBox.Show("No Macro slected!");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends MSG_LC_MACRO_HANDLE with the macro index and the value 0.
        /// </summary>
        public void StopMacroOnNode()
        {
            byte[] data = new byte[2];
            if (_SelMacroNode != null)
            {
                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 0;
                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 72, "MSG_LC_MACRO_HANDLE", data);
            }
            else
            {
                MessageBox.Show("No Macro slected!");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends MSG_LC_MACRO_HANDLE with the macro index and the value 1.
        /// </summary>
        public void StartMacroOnNode()
        {
            byte[] data = new byte[2];
            if (_SelMacroNode != null)
            {
                data[0] = (byte)_SelMacroNode.MacroIndex;
                data[1] = 1;
                OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 72, "MSG_LC_MACRO_HANDLE", data);
            }
            else
            {
                MessageBox.Show("No Macro slected!");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sends MSG_LC_MACRO_HANDLE with the value 254 only after the user answers Yes to the
        /// language-specific question.
        /// </summary>
        public void DeleteMacroOnNode()
        {
            string msg;
            byte[] data = new byte[2];
            if (_SelMacroNode != null)
            {
                if (language == "de")
                {
                    msg = "Soll Macro_" + _SelMacroNode.MacroIndex + " wirklich vom Node gelöscht werden?";
                }
                else
                {
                    msg = "Do you realy want to delete Macro_" + _SelMacroNode.MacroIndex + " ?";
                }


                DialogResult result = MessageBox.Show(msg, "Caption", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    data[0] = (byte)_SelMacroNode.MacroIndex;
                    data[1] = 254;
                    OnNewMSG.Invoke(_SelMacroNode.Para_NAdr, 72, "MSG_LC_MACRO_HANDLE", data);
                }

            }
            else
            {
                MessageBox.Show("No Macro slected!");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Inserts an empty step at the selected step's index, which places it before that step,
        /// and at position 0 when no step is selected. The position is capped at the list count. On
        /// steps 0–4 with step 2 selected, the new step becomes 2 and the old step 2 becomes 3
        /// after renumbering.
        /// </summary>
        public void Menu_Empty_step_above_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                byte _SelStep = 0;

                if (_SelMacroSteps != null)
                {
                    _SelStep = _SelMacroSteps.StepIndex;
                }
                MacroSteps emptstp = new MacroSteps(_SelStep, 0, 0, "-", 0, "-", 0, "-", 0);
                _SelMacroNode.MacroSteps.Insert(Math.Min(_SelStep, _SelMacroNode.MacroSteps.Count), emptstp);
                GenerateNewIndex();
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Inserts an empty step one position after the selected step, capped at the list count, so
        /// selecting the last step appends at the end.
        /// </summary>
        public void Menu_Empty_step_below_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                byte _SelStep = 0;

                if (_SelMacroSteps != null)
                {
                    _SelStep = _SelMacroSteps.StepIndex;
                }
                MacroSteps emptstp = new MacroSteps(_SelStep, 0, 0, "-", 0, "-", 0, "-", 0);
                _SelMacroNode.MacroSteps.Insert(Math.Min(_SelStep + 1, _SelMacroNode.MacroSteps.Count), emptstp);
                GenerateNewIndex();
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// List.Remove does nothing when _SelMacroSteps is null or belongs to another macro, and
        /// the list is renumbered in either case.
        /// </summary>
        public void Menu_Delete_Click(object sender, EventArgs e)
        {

            if (_SelMacroNode != null)
            {
                _SelMacroNode.MacroSteps.Remove(_SelMacroSteps);
                GenerateNewIndex();
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Inserts a fresh copy of the remembered step before the selected one, so pasting twice
        /// gives two separate steps. Without a remembered step nothing happens.
        /// </summary>
        public void Menu_Paste_step_above_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                if (_SelCutCopy != null)
                {
                    MacroSteps emptstp = new MacroSteps(_SelCutCopy.StepIndex, _SelCutCopy.StepDelay, _SelCutCopy.StepOutType, _SelCutCopy.StepOutTypeName, _SelCutCopy.StepPortNum, _SelCutCopy.StepPortName, _SelCutCopy.StepPortStatus, _SelCutCopy.StepPortStatusName, _SelCutCopy.StepExtra);
                    int _SelStep = 0;
                    if (_SelMacroSteps != null)
                    {
                        _SelStep = _SelMacroSteps.StepIndex;
                    }
                    _SelMacroNode.MacroSteps.Insert(Math.Min(_SelStep, _SelMacroNode.MacroSteps.Count), emptstp);
                    GenerateNewIndex();
                }
            }
            else
            {
                ShowMacroNotSelected();
            }
        }


        #endregion

        #region
        /// <summary>
        /// Inserts a fresh copy of the remembered step after the selected one, capped at the list
        /// count.
        /// </summary>
        public void Menu_Paste_step_below_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                if (_SelCutCopy != null)
                {
                    MacroSteps emptstp = new MacroSteps(_SelCutCopy.StepIndex, _SelCutCopy.StepDelay, _SelCutCopy.StepOutType, _SelCutCopy.StepOutTypeName, _SelCutCopy.StepPortNum, _SelCutCopy.StepPortName, _SelCutCopy.StepPortStatus, _SelCutCopy.StepPortStatusName, _SelCutCopy.StepExtra);
                    int _SelStep = 0;
                    if (_SelMacroSteps != null)
                    {
                        _SelStep = _SelMacroSteps.StepIndex;
                    }
                    _SelMacroNode.MacroSteps.Insert(Math.Min(_SelStep + 1, _SelMacroNode.MacroSteps.Count), emptstp);
                    GenerateNewIndex();
                }
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Keeps a reference to the selected step. The step stays in the macro, and later edits to
        /// it show up in the next paste.
        /// </summary>
        public void Menu_Copy_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                _SelCutCopy = _SelMacroSteps;
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Keeps a reference to the selected step and removes it from the macro. The removed object
        /// can still be pasted, because paste copies its fields.
        /// </summary>
        public void Menu_Cut_Click(object sender, EventArgs e)
        {
            if (_SelMacroNode != null)
            {
                _SelCutCopy = _SelMacroSteps;
                _SelMacroNode.MacroSteps.Remove(_SelMacroSteps);
                GenerateNewIndex();
            }
            else
            {
                ShowMacroNotSelected();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Renumbers the steps 0, 1, 2… in list order and rebinds the view. The insert and paste
        /// commands rely on StepIndex being the list position.
        /// </summary>
        private void GenerateNewIndex()
        {
            byte tempindex = 0;
            foreach (MacroSteps item in _SelMacroNode.MacroSteps)
            {
                item.StepIndex = tempindex++;
            }
            SetupMacroStepsList();
        }
        #endregion

        #region
        private void ShowMacroNotSelected()
        {
            string msg = "No Macro selected. Please select a Macro first.";
            if (language == "de")
            {
                msg = "Bitte wählen sie zuerst ein Macro aus der Liste.";
            }
            MessageBox.Show(msg);
        }
        #endregion

        #region
        /// <summary>
        /// Passes the steps together with MacroHumanName, so a macro with an empty description is
        /// saved under an empty name.
        /// </summary>
        public void SaveSM()
        {
            if (_SelMacroNode != null)
            {
                _MIE.SaveSingleMacro(_SelMacroNode.MacroSteps, _SelMacroNode.MacroHumanName, "data/BiDiBNode/Macros");

            }
        }
        #endregion

        #region
        /// <summary>
        /// After loading, the three display names are recomputed from the codes in the current
        /// language. Unlike Handle_MSG_LC_MACRO, type 240 is passed as it is, so its port and
        /// status names come out as "-".
        /// </summary>
        public void ReadSM()
        {
            if (_SelMacroNode != null)
            {
                _MIE.ReadSingleMacro(_SelMacroNode.MacroSteps, _SelMacroNode, "data/BiDiBNode/Macros");

                foreach (MacroSteps item in _SelMacroNode.MacroSteps)
                {
                    item.StepOutTypeName = GetTypeName(item.StepOutType, item.StepDelay);
                    item.StepPortStatusName = GetStatusName(item.StepOutType, item.StepPortStatus);
                    item.StepPortName = GetPortName(item.StepOutType, item.StepPortNum);
                }

                SetupMacroStepsList();
            }

        }
        #endregion
    }
}
