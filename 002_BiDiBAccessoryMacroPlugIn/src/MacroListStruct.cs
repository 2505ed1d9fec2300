/*
 * Declares the data types of the macro plug-in and the static GlobalData store that holds them.
 * MacroNode describes one macro with its parameters and its list of MacroSteps. The output node
 * classes and ListNode describe configured ports of different kinds, while MacroPortType,
 * MacroSysFunction and MacroPortStat map the byte codes used in steps to names. GlobalData keeps
 * one shared list of each kind; the import/export code searches these lists by value when saving
 * and by name when loading. Apart from GetMsgEventArgs, which carries a raw message through an
 * event, every class is a plain property holder that checks no values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BiDiBAccessoryMacroPlugIn
{
    /// <summary>
    /// Event data that carries a message byte array together with Mnum, Possition and Nadr. Arrays
    /// are stored as references, so the receiver sees any later change the sender makes to the same
    /// arrays.
    /// </summary>
    public class GetMsgEventArgs : EventArgs
    {
        private byte[] msg;
        private byte mnum;
        private int possition;
        private byte[] nadr;
        /// <summary>
        /// Stores all four arguments as given, with no length or null checks.
        /// </summary>
        public GetMsgEventArgs(byte[] _msg, byte _mnum, int _possition, byte[] _nadr)
        {
            msg = _msg;
            mnum = _mnum;
            possition = _possition;
            nadr = _nadr;
        }
        /// <summary>
        /// Leaves both arrays null and Mnum and Possition at zero; callers that use this form set
        /// the properties afterwards.
        /// </summary>
        public GetMsgEventArgs()
        {
        }
        public byte[] Msg
        {
            get
            {
                return msg;
            }
            set
            {
                msg = value;
            }
        }
        public byte Mnum
        {
            get
            {
                return mnum;
            }
            set
            {
                mnum = value;
            }
        }
        public int Possition
        {
            get
            {
                return possition;
            }
            set
            {
                possition = value;
            }
        }
        public byte[] Nadr
        {
            get
            {
                return nadr;
            }
            set
            {
                nadr = value;
            }
        }
    }

    #region Klasse MacroNode

    /// <summary>
    /// One macro: its index, length, level, technical and human names, a changed flag, its steps,
    /// and its start and repeat parameters. The setters accept any value, and nothing here ties
    /// MacroLenght to the number of steps.
    /// </summary>
    public class MacroNode
    {
        private int _MacroIndex;
        private byte _MacroLenght;
        private byte _MacroLevel;
        private string _MacroTecName;
        private string _MacroHumanName;
        private bool _MacroChanged;
        private byte _ParamIndex;
        private bool _Para_RepeatFlag;
        private byte _Para_Slowdown;
        private byte _Para_Repeat;
        private byte _Para_Start_CLK_1;
        private byte _Para_Start_CLK_2;
        private byte _Para_Start_CLK_3;
        private byte _Para_Start_CLK_4;
        private string _Para_StartClk;
        private byte[] _Para_NAdr;
        /// <summary>
        /// Holds the same list object that was passed in, so changes made to that list elsewhere,
        /// for example by ReadSingleMacro, show up here.
        /// </summary>
        private List<MacroSteps> _MacroSteps;

        /// <summary>
        /// Argument names and targets differ: _PTwoLSB fills Para_Slowdown and _PThree fills
        /// Para_Repeat. _RFlag and _NAdr come last, after the start-clock values, although the
        /// fields list them earlier.
        /// </summary>
        public MacroNode(int _Index, byte _Lenght, byte _Level, String _TecName, String _HumanName, bool _Changed, List<MacroSteps> _Steps, byte _PIndex, byte _PTwoLSB, byte _PThree, byte _CLK1, byte _CLK2, byte _CLK3, byte _CLK4, String _StartClk, bool _RFlag, byte[] _NAdr)
        {
            MacroIndex = _Index;
            MacroLenght = _Lenght;
            MacroLevel = _Level;
            MacroTecName = _TecName;
            MacroHumanName = _HumanName;
            MacroChanged = _Changed;
            MacroSteps = _Steps;
            ParamIndex = _PIndex;
            Para_Slowdown = _PTwoLSB;
            Para_Repeat = _PThree;
            Para_Start_CLK_1 = _CLK1;
            Para_Start_CLK_2 = _CLK2;
            Para_Start_CLK_3 = _CLK3;
            Para_Start_CLK_4 = _CLK4;
            // The start clock is held twice, as four separate bytes and as a string. The
            // constructor sets each independently, and nothing keeps the two consistent.
            Para_StartClk = _StartClk;
            Para_RepeatFlag = _RFlag;
            Para_NAdr = _NAdr;
        }

        public string MacroTecName { get => _MacroTecName; set => _MacroTecName = value; }
        public string MacroHumanName { get => _MacroHumanName; set => _MacroHumanName = value; }
        public int MacroIndex { get => _MacroIndex; set => _MacroIndex = value; }
        public byte MacroLenght { get => _MacroLenght; set => _MacroLenght = value; }
        public byte MacroLevel { get => _MacroLevel; set => _MacroLevel = value; }
        public bool MacroChanged { get => _MacroChanged; set => _MacroChanged = value; }
        public List<MacroSteps> MacroSteps { get => _MacroSteps; set => _MacroSteps = value; }
        public byte ParamIndex { get => _ParamIndex; set => _ParamIndex = value; }
        public byte Para_Slowdown { get => _Para_Slowdown; set => _Para_Slowdown = value; }
        public byte Para_Repeat { get => _Para_Repeat; set => _Para_Repeat = value; }
        public byte Para_Start_CLK_1 { get => _Para_Start_CLK_1; set => _Para_Start_CLK_1 = value; }
        public byte Para_Start_CLK_2 { get => _Para_Start_CLK_2; set => _Para_Start_CLK_2 = value; }
        public byte Para_Start_CLK_3 { get => _Para_Start_CLK_3; set => _Para_Start_CLK_3 = value; }
        public byte Para_Start_CLK_4 { get => _Para_Start_CLK_4; set => _Para_Start_CLK_4 = value; }
        public string Para_StartClk { get => _Para_StartClk; set => _Para_StartClk = value; }
        public bool Para_RepeatFlag { get => _Para_RepeatFlag; set => _Para_RepeatFlag = value; }
        public byte[] Para_NAdr { get => _Para_NAdr; set => _Para_NAdr = value; }
    }

        #endregion

        #region Klasse MacroSteps

        /// <summary>
        /// One macro step. In the import/export code, a StepDelay of 255 marks a system function
        /// whose code is in StepOutType. Otherwise StepOutType is a port type, with 0 handled as
        /// SPORT and 1 as LPORT. The three name strings are neither written nor read by that code.
        /// </summary>
        public class MacroSteps
        {
            private byte _StepIndex;
            private byte _StepDelay;
            private byte _StepOutType;
            private string _StepOutTypeName;
            private byte _StepPortNum;
            private string _StepPortName;
            private byte _StepPortStatus;            
            private string _StepPortStatusName;
            private byte _StepExtra; // Extra parameter for extended Macro commands

            public MacroSteps(byte _Index, byte _Delay, byte _OutType, string _StepOutTypeName, byte _PortNum, string _StepPortName, byte _PortStatus, string _StepPortStatusName, byte _StepExtra)
            {
                StepIndex = _Index;
                StepDelay = _Delay;
                StepOutType = _OutType;
                StepOutTypeName = _StepOutTypeName;
                StepPortNum = _PortNum;
                // Writes the backing field directly, which has the same result as the StepPortName
                // setter because that setter has no extra logic.
                this._StepPortName = _StepPortName;
                StepPortStatus = _PortStatus;
                StepPortStatusName = _StepPortStatusName;
                StepExtra = _StepExtra;
            }
            public byte StepIndex { get => _StepIndex; set => _StepIndex = value; }
            public byte StepDelay { get => _StepDelay; set => _StepDelay = value; }
            public byte StepOutType { get => _StepOutType; set => _StepOutType = value; }
            public string StepOutTypeName { get => _StepOutTypeName; set => _StepOutTypeName = value; }
            public byte StepPortNum { get => _StepPortNum; set => _StepPortNum = value; }
            public string StepPortName { get => _StepPortName; set => _StepPortName = value; }
            public byte StepPortStatus { get => _StepPortStatus; set => _StepPortStatus = value; }
            public string StepPortStatusName { get => _StepPortStatusName; set => _StepPortStatusName = value; }

            public byte StepExtra { get => _StepExtra; set => _StepExtra = value; }
        }

        #endregion

        #region Klasse SwitchOutputNode

        /// <summary>
        /// Record for one switch-output port: technical and human names, status, number, value, IO
        /// behaviour, switch time, two reserve bytes and a status text.
        /// </summary>
        public class SwitchOutputNode
        {
            private string _tname;
            private string _hname;
            private byte _soStatus;
            private byte _soNumber;
            private byte _soValue;
            private byte _soIObehavior;
            private byte _soSwitchTime;
            private byte _soReserve1;
            private byte _soReserve2;
            private string _so_StatusString;
            /// <summary>
            /// The parameters run status, value, number, which differs from the field order, so
            /// callers must pass the value before the port number.
            /// </summary>
            public SwitchOutputNode(String tn, String hn,
                byte sostatus,
                byte sovalue,
                byte sonumber,
                byte soiobehavior,
                byte soswitchtime,
                byte soreserve1,
                byte soreserve2,
                String so_StatusString)
            {
                SO_TechnicalName = tn;
                SO_HumanName = hn;
                SO_Status = sostatus;
                SO_Value = sovalue;
                SO_Number = sonumber;
                SO_IObehavior = soiobehavior;
                SO_SwitchTime = soswitchtime;
                SO_Reserve1 = soreserve1;
                SO_Reserve2 = soreserve2;
                SO_StatusString = so_StatusString;
            }
            public string SO_TechnicalName { get => _tname; set => _tname = value; }
            public string SO_HumanName { get => _hname; set => _hname = value; }
            public byte SO_Status { get => _soStatus; set => _soStatus = value; }
            public byte SO_Number { get => _soNumber; set => _soNumber = value; }
            public byte SO_Value { get => _soValue; set => _soValue = value; }
            public byte SO_IObehavior { get => _soIObehavior; set => _soIObehavior = value; }
            public byte SO_SwitchTime { get => _soSwitchTime; set => _soSwitchTime = value; }
            public byte SO_Reserve1 { get => _soReserve1; set => _soReserve1 = value; }
            public byte SO_Reserve2 { get => _soReserve2; set => _soReserve2 = value; }
            public string SO_StatusString { get => _so_StatusString; set => _so_StatusString = value; }
        }

        #endregion

        #region Klasse ServoOutputNode

        /// <summary>
        /// Record for one servo port, with turn time and lower and upper limits. The limits are
        /// stored as given, with no check that the lower one is below the upper one.
        /// </summary>
        public class ServoOutputNode
        {
            private string _tname;
            private string _hname;
            private byte _servoStatus;
            private byte _servoNumber;
            private byte _servoValue;
            private byte _servoIObehavior;
            private byte _servoTurnTime;
            private byte _servoLowerLimit;
            private byte _servoUpperLimit;
            private string _servo_StatusString;
            /// <summary>
            /// Uses the same argument order as SwitchOutputNode: status, then value, then number.
            /// </summary>
            public ServoOutputNode(String tn, String hn,
                byte servostatus,
                byte servovalue,
                byte servonumber,
                byte servoiobehavior,
                byte servoturntime,
                byte servolowerlimit,
                byte servoupperlimit,
                String servo_StatusString)
            {
                SERVO_TechnicalName = tn;
                SERVO_HumanName = hn;
                SERVO_Status = servostatus;
                SERVO_Value = servovalue;
                SERVO_Number = servonumber;
                SERVO_IObehavior = servoiobehavior;
                SERVO_TurnTime = servoturntime;
                SERVO_LowerLimit = servolowerlimit;
                SERVO_UpperLimit = servoupperlimit;
                SERVO_StatusString = servo_StatusString;
            }

            public string SERVO_TechnicalName { get => _tname; set => _tname = value; }
            public string SERVO_HumanName { get => _hname; set => _hname = value; }
            public byte SERVO_Status { get => _servoStatus; set => _servoStatus = value; }
            public byte SERVO_Number { get => _servoNumber; set => _servoNumber = value; }
            public byte SERVO_Value { get => _servoValue; set => _servoValue = value; }
            public byte SERVO_IObehavior { get => _servoIObehavior; set => _servoIObehavior = value; }
            public byte SERVO_TurnTime { get => _servoTurnTime; set => _servoTurnTime = value; }
            public byte SERVO_LowerLimit { get => _servoLowerLimit; set => _servoLowerLimit = value; }
            public byte SERVO_UpperLimit { get => _servoUpperLimit; set => _servoUpperLimit = value; }
            public string SERVO_StatusString { get => _servo_StatusString; set => _servo_StatusString = value; }
        }

        #endregion

        #region Klasse BacklightOutputNode

        /// <summary>
        /// Record for one backlight port, with separate dim times for off and on and a channel
        /// mapping byte.
        /// </summary>
        public class BacklightOutputNode
        {
            private string _tname;
            private string _hname;
            private byte _backlightStatus;
            private byte _backlightNumber;
            private byte _backlightValue;
            private byte _backlightIObehavior;
            private byte _backlightDimmtimeOff;
            private byte _backlightDimmtimeOn;
            private byte _backlightChannelMapping;
            private string _backlight_StatusString;
            /// <summary>
            /// Follows the same status, value, number order as the other output records, with the
            /// off dim time passed before the on dim time.
            /// </summary>
            public BacklightOutputNode(String tn, String hn,
                byte backlightStatus,
                byte backlightValue,
                byte backlightNumber,
                byte backlightIObehavior,
                byte backlightDimmtimeOff,
                byte backlightDimmtimeOn,
                byte backlightChannelMapping,
                String backlight_StatusString)
            {
                BACKLIGHT_TechnicalName = tn;
                BACKLIGHT_HumanName = hn;
                BACKLIGHT_Status = backlightStatus;
                BACKLIGHT_Value = backlightValue;
                BACKLIGHT_Number = backlightNumber;
                BACKLIGHT_IObehavior = backlightIObehavior;
                BACKLIGHT_DimmTimeOff = backlightDimmtimeOff;
                BACKLIGHT_DimmTimeOn = backlightDimmtimeOn;
                BACKLIGHT_Channelmapping = backlightChannelMapping;
                BACKLIGHT_StatusString = backlight_StatusString;
            }
            public string BACKLIGHT_TechnicalName { get => _tname; set => _tname = value; }
            public string BACKLIGHT_HumanName { get => _hname; set => _hname = value; }
            public byte BACKLIGHT_Status { get => _backlightStatus; set => _backlightStatus = value; }
            public byte BACKLIGHT_Number { get => _backlightNumber; set => _backlightNumber = value; }
            public byte BACKLIGHT_Value { get => _backlightValue; set => _backlightValue = value; }
            public byte BACKLIGHT_IObehavior { get => _backlightIObehavior; set => _backlightIObehavior = value; }
            public byte BACKLIGHT_DimmTimeOff { get => _backlightDimmtimeOff; set => _backlightDimmtimeOff = value; }
            public byte BACKLIGHT_DimmTimeOn { get => _backlightDimmtimeOn; set => _backlightDimmtimeOn = value; }
            public byte BACKLIGHT_Channelmapping { get => _backlightChannelMapping; set => _backlightChannelMapping = value; }

            public string BACKLIGHT_StatusString { get => _backlight_StatusString; set => _backlight_StatusString = value; }
        }

        #endregion

        #region Klasse ListNode

        /// <summary>
        /// Record for one light output: type, port number, off and on brightness, off and on dim
        /// times with a flag for each, and a status with its text.
        /// </summary>
        public class ListNode
        {
            private string _tname;
            private string _hname;
            private byte _lot;
            private byte _lopn;
            private byte _loboff;
            private byte _lobon;
            /// <summary>
            /// The dim times are UInt16 while the brightness fields are bytes, so a dim time can be
            /// as large as 65535.
            /// </summary>
            private UInt16 _Dimmoff;
            private bool _DOff;
            private UInt16 _Dimmon;
            private bool _DOn;
            private byte _los;
            private string _loss;

            /// <summary>
            /// Positional parameters run as follows: par3 is the type, par4 the port number, par5
            /// and par6 the off and on brightness, then both dim times, then both flags, then par9
            /// the status and par10 the status text. The dim times come before their flags, unlike
            /// the property order.
            /// </summary>
            public ListNode(String par1, String par2, byte par3, byte par4, byte par5, byte par6, UInt16 _LO_Dimmtime_OFF, UInt16 _LO_Dimmtime_ON, bool DOff, bool DOn, byte par9, String par10)
            {
                LO_TechnicalName = par1;
                LO_HumanName = par2;
                LO_Type = par3;
                LO_Portnumber = par4;
                LO_Brighness_OFF = par5;
                LO_Brighness_ON = par6;
                LO_Dimmtime_OFF = _LO_Dimmtime_OFF;
                LO_Dimmtime_ON = _LO_Dimmtime_ON;
                LO_DOff = DOff;
                LO_DOn = DOn;
                LO_Status = par9;
                LO_Status_String = par10;
            }
            public string LO_TechnicalName { get => _tname; set => _tname = value; }
            public string LO_HumanName { get => _hname; set => _hname = value; }
            public byte LO_Type { get => _lot; set => _lot = value; }
            public byte LO_Portnumber { get => _lopn; set => _lopn = value; }
            public byte LO_Brighness_OFF { get => _loboff; set => _loboff = value; }
            public byte LO_Brighness_ON { get => _lobon; set => _lobon = value; }
            public UInt16 LO_Dimmtime_OFF{get => _Dimmoff;set => _Dimmoff = value;}
            public bool LO_DOff { get => _DOff; set => _DOff = value; }
            public UInt16 LO_Dimmtime_ON{get => _Dimmon;set => _Dimmon = value;}
            public bool LO_DOn { get => _DOn; set => _DOn = value; }
            public byte LO_Status { get => _los; set => _los = value; }
            public string LO_Status_String { get => _loss; set => _loss = value; }
        }

        #endregion

        #region Klasse MacroPortType

        /// <summary>
        /// Maps a port-type byte PTValue to PTName, the text stored in macro files, alongside the
        /// PTNameDE and PTNameEN texts. Saving looks entries up by PTValue and loading by PTName,
        /// so a value or name that appears twice in MacroPortTypeList always resolves to its first
        /// entry.
        /// </summary>
        public class MacroPortType
        {
            private byte _PTValue;
            private string _PTNameDE;
            private string _PTNameEN;
            private string _PTName;
            public MacroPortType(byte _Value, string _NameDE, string _NameEN, string _Name)
            {
                PTValue = _Value;
                PTNameDE = _NameDE;
                PTNameEN = _NameEN;
                PTName = _Name;
            }
            /// <summary>
            /// Compared with MacroSteps.StepOutType when a step is saved.
            /// </summary>
            public byte PTValue { get => _PTValue; set => _PTValue = value; }
            public string PTNameDE { get => _PTNameDE; set => _PTNameDE = value; }
            public string PTNameEN { get => _PTNameEN; set => _PTNameEN = value; }
            public string PTName { get => _PTName; set => _PTName = value; }
        }

        #endregion

        #region Klasse MacroSysFunction

        /// <summary>
        /// Has the same shape as MacroPortType but covers the codes of steps whose delay is 255. It
        /// lives in MacroSysFunctionList and is looked up by PTValue on saving and by PTName on
        /// loading.
        /// </summary>
        public class MacroSysFunction
        {
            private byte _PTValue;
            private string _PTNameDE;
            private string _PTNameEN;
            private string _PTName;
            public MacroSysFunction(byte _Value, string _NameDE, string _NameEN, string _Name)
            {
                PTValue = _Value;
                PTNameDE = _NameDE;
                PTNameEN = _NameEN;
                PTName = _Name;
            }
            public byte PTValue { get => _PTValue; set => _PTValue = value; }
            public string PTNameDE { get => _PTNameDE; set => _PTNameDE = value; }
            public string PTNameEN { get => _PTNameEN; set => _PTNameEN = value; }
            public string PTName { get => _PTName; set => _PTName = value; }
        }

        #endregion

        #region Klasse MacroPortStatus

        /// <summary>
        /// Maps a status byte PSValue to the name PTName, which is what the Portstatus attribute
        /// holds. The import/export code matches only on PSValue and PTName, so the list an entry
        /// sits in decides which port type it belongs to, not its PTValue field.
        /// </summary>
        public class MacroPortStat
        {
            private byte _PTValue;
            private byte _PSValue;
            private string _PSNameDE;
            private string _PSNameEN;
            private string _PTName;
            public MacroPortStat(byte _TValue, byte _SValue, string _NameDE, string _NameEN, string _Name)
            {
                PTValue = _TValue;
                PSValue = _SValue;
                PSNameDE = _NameDE;
                PSNameEN = _NameEN;
                PTName = _Name;
            }
            public byte PTValue { get => _PTValue; set => _PTValue = value; }
            /// <summary>
            /// Compared with MacroSteps.StepPortStatus when a step is saved.
            /// </summary>
            public byte PSValue { get => _PSValue; set => _PSValue = value; }
            public string PSNameDE { get => _PSNameDE; set => _PSNameDE = value; }
            public string PSNameEN { get => _PSNameEN; set => _PSNameEN = value; }
            public string PTName { get => _PTName; set => _PTName = value; }
        }

        #endregion

    /// <summary>
    /// Process-wide store shared by all plug-in code. Every list starts empty, and while the lookup
    /// lists are empty every Find in MacroImExport returns null, so all steps are dropped on both
    /// save and load.
    /// </summary>
    static class GlobalData
    {
        /// <summary>
        /// One flag per output type; all start false, and nothing in this class sets them.
        /// </summary>
        public static bool BIDIB_OUTTYPE_LPORT_Active = false;
        public static bool BIDIB_OUTTYPE_SERVO_Active = false;
        public static bool BIDIB_OUTTYPE_SPORT_Active = false;
        public static bool BIDIB_OUTTYPE_SOUND_Active = false;
        public static bool BIDIB_OUTTYPE_MOTOR_Active = false;
        public static bool BIDIB_OUTTYPE_ANALOG_Active = false;
        public static bool BIDIB_OUTTYPE_BACKLIGHT_Active = false;

        /// <summary>
        /// Status-name lists, one per port type. Import and export read only the LPORT and SPORT
        /// lists; steps of every other type store their status as a plain number.
        /// </summary>
        public static List<MacroPortStat> MacroLPORTStatusList = new List<MacroPortStat>();         // TEC names for LPORT Status/Value
        public static List<MacroPortStat> MacroSPORTStatusList = new List<MacroPortStat>();         // TEC names for SPORT Status/Value
        public static List<MacroPortStat> MacroSERVOStatusList = new List<MacroPortStat>();         // TEC names for SERVO Status/Value
        public static List<MacroPortStat> MacroSOUNDStatusList = new List<MacroPortStat>();         // TEC names for SOUND Status/Value
        public static List<MacroPortStat> MacroMOTORStatusList = new List<MacroPortStat>();         // TEC names for MOTOR Status/Value
        public static List<MacroPortStat> MacroANALOGStatusList = new List<MacroPortStat>();        // TEC names for ANLOG Status/Value
        public static List<MacroPortStat> MacroBACKLIGHTStatusList = new List<MacroPortStat>();     // TEC names for BACKLIGHT Status/Value
        /// <summary>
        /// Consulted instead of MacroPortTypeList when a step's delay is 255.
        /// </summary>
        public static List<MacroSysFunction> MacroSysFunctionList = new List<MacroSysFunction>();   // TEC names for extended macro commands
        public static List<MacroPortType> MacroPortTypeList = new List<MacroPortType>();            // TEC names for the different port types

        /// <summary>
        /// Collections of macros and configured ports. As static fields, their contents last for
        /// the life of the process and are shared by every user of GlobalData.
        /// </summary>
        public static List<MacroNode> MacroList = new List<MacroNode>();
        public static List<ListNode> LO_ListData = new List<ListNode>();
        public static List<SwitchOutputNode> SwitchOutputList = new List<SwitchOutputNode>();
        public static List<ServoOutputNode> ServoOutputList = new List<ServoOutputNode>();
        public static List<BacklightOutputNode> BacklightOutputList = new List<BacklightOutputNode>();
    }
}
