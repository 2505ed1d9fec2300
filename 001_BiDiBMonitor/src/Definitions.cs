/*
 * Byte-backed enumerations that give names to the codes the monitor exchanges and tracks: RCPlus
 * timer, TID and decoder states, acknowledge bytes, firmware-update statuses, operations and
 * errors, node and booster states, BiDiB error numbers, class bits, port configuration codes, POM
 * opcodes, debug levels and track commands. Where a member has no value of its own, C# gives it
 * the previous member's value plus one. Inserting a member there renumbers every member after it.
 */
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;
using Microsoft.Win32;
using BiDiBLib;
using System.Net.Sockets;

namespace BiDiBMonitor
{
    /// <summary>
    /// Nothing is 255, above every action number, so it cannot be taken for one. The actions form
    /// two runs, 1 to 4 and 10 to 12.
    /// </summary>
    public enum RCPLusTimerAction : byte
    {
        Nothing = 255,
        Send_Ping_P0 = 1, 
        Send_Ping_P1 = 2,
        Send_Find_P0 = 3, 
        Send_Find_P1 = 4, 
        Send_Next_Find = 10,
        Send_Ping_Interval = 11,
        Send_BIND_Dummy = 12
    }

    public enum RCPLusTIDAction : byte
    {
        Nothing = 0,
        NewSID = 1,
        NewCID = 2,
        SingleStep = 3
    }

    /// <summary>
    /// Each value adds a status part, 1 for NEW or 2 for OK, to a group part of 0, 16, 32 or 64.
    /// For example, OK_BIND is 32 + 2 = 34, and NOTHING is 0.
    /// </summary>
    public enum RCPlusDecoderStatus : byte
    {
        NOTHING = 0,
        NEW_CVS_MISSING = 1, OK_CVS_MISSING = 2,
        NEW_BIND_MISSING = 17, OK_BIND_MISSING = 18,
        NEW_BIND = 33, OK_BIND = 34, NEW_ACK = 65, OK_ACK = 66
    }

    /// <summary>
    /// Acknowledge byte of MSG_CS_RCPLUS_ACK, in the order GetQuittungAsString lists its texts.
    /// </summary>
    internal enum t_RCPlusQuittungen : byte
    {
        RCPLUS_Error = 0, RCPLUS_Ack_Send = 1, RCPLUS_Ack_Timer = 2, RCPLUS_Ack_NoAnswer = 3, RCPLUS_Ack_Answer = 4
    }

    /// <summary>
    /// Feature numbers of the public BiDiB feature list that the code looks up by name.
    /// FEATURE_CTRL_PORT_PROGRAMMING is the flat port model (FEATURE_CTRL_PORT_FLAT_MODEL): its
    /// value is the number of ports.
    /// </summary>
    internal enum FeatureEnum : byte
    {
        FEATURE_CTRL_PORT_PROGRAMMING = 70
    }

    /// <summary>
    /// BIDIB_NODE_OK is 0, while the other two states sit at the top of the byte range, 0xff and
    /// 0xfe.
    /// </summary>
    internal enum NodeState : byte
    {
        BIDIB_NODE_OK = 0,
        BIDIB_NODE_IDENT = 0xff,
        BIDIB_NODELIST_EMPTY = 0xfe
    }

    internal enum UpdateStatus : byte
    {
        BIDIB_MSG_FW_UPDATE_STAT_READY = 0,
        BIDIB_MSG_FW_UPDATE_STAT_EXIT = 1,
        BIDIB_MSG_FW_UPDATE_STAT_DATA = 2,
        BIDIB_MSG_FW_UPDATE_STAT_ERROR = 0xff
    };
    /// <summary>
    /// No member after the first has an explicit value, so ENTER is 0 and DONE is 4 by position.
    /// </summary>
    internal enum UpdateOP : byte
    {
        BIDIB_MSG_FW_UPDATE_OP_ENTER = 0,
        BIDIB_MSG_FW_UPDATE_OP_EXIT,
        BIDIB_MSG_FW_UPDATE_OP_SETDEST,
        BIDIB_MSG_FW_UPDATE_OP_DATA,
        BIDIB_MSG_FW_UPDATE_OP_DONE
    };
    /// <summary>
    /// These values match SW_ERRCODE member for member, 0x01 to 0x06.
    /// </summary>
    internal enum UpdateError : byte
    {
        BIDIB_FW_UPDATE_ERROR_NO_DEST = 0x01,
        BIDIB_FW_UPDATE_ERROR_RECORD = 0x02,
        BIDIB_FW_UPDATE_ERROR_ADDR = 0x03,
        BIDIB_FW_UPDATE_ERROR_CHECKSUM = 0x04,
        BIDIB_FW_UPDATE_ERROR_SIZE = 0x05,
        BIDIB_FW_UPDATE_ERROR_APPCRC = 0x06

    };
    /// <summary>
    /// The first ten members run by position from 0 (NEWNODE) to 9 (EXIT), and SENDLINEWAIT is set
    /// apart at 160.
    /// </summary>
    internal enum MultiHandlerStatus : byte
    {
        MFW_UPDATE_NEWNODE = 0,
        MFW_UPDATE_START,
        MFW_UPDATE_FILETYPE,
        MFW_UPDATE_FILETYPESET,
        MFW_UPDATE_SENDLINE,
        MFW_UPDATE_EOF,
        MFW_UPDATE_END,
        MFW_UPDATE_NEXTFILE,
        MFW_UPDATE_DONE,
        MFW_UPDATE_EXIT,
        MFW_UPDATE_SENDLINEWAIT = 160
    };

    public enum InterfaceTechnology : byte
    {
        NO = 0,
        BiDiB_Serial = 1,
        BiDiB_Network = 2
    };

    internal enum WaitForMagic : byte
    {
        _NoWait = 0,
        _WeWait = 1,
        _AskInfo = 2,
        _AsciiOut = 3
    };

    internal enum BiDiBError : byte
    {
        ERR_NONE = 0x00,
        ERR_TXT = 0x01,
        ERR_CRC = 0x02,
        ERR_SIZE = 0x03,
        ERR_SEQUENCE = 0x04,
        ERR_PARAMETER = 0x05,

        ERR_BUS = 0x10,
        ERR_ADDRSTACK = 0x11,
        ERR_IDDOUBLE = 0x12,
        ERR_SUBCRC = 0x13,
        ERR_SUBTIME = 0x14,
        ERR_SUBPAKET = 0x15,
        ERR_OVERRUN = 0x16,

        ERR_HW = 0x20,

        ERR_RESET_REQUIRED = 0x21
    }

    /// <summary>
    /// Each member is a single bit, so one class byte can carry several classes at once; for
    /// example, interface plus accessory is 0x80 | 0x04 = 0x84.
    /// </summary>
    internal enum ClassID1 : byte
    {
        ClassID_Interface = 0x80,
        ClassID_OCC = 0x40,
        ClassID_Operating = 0x20,
        ClassID_DCCDriving = 0x10,
        ClassID_DCCProgramming = 0x08,
        ClassID_Accessory = 0x04,
        ClassID_Booster = 0x02,
        ClassID_Switch = 0x01
    };

    /// <summary>
    /// Off states count up from 0 to 6, and on states count up from 0x80 to 0x84, so bit 7 alone
    /// tells on from off.
    /// </summary>
    internal enum BoosterStat : byte
    {
        BIDIB_BST_STATE_OFF = 0,
        BIDIB_BST_STATE_OFF_SHORT,
        BIDIB_BST_STATE_OFF_HOT,
        BIDIB_BST_STATE_OFF_NOPOWER,
        BIDIB_BST_STATE_OFF_GO_REQ,
        BIDIB_BST_STATE_OFF_HERE,
        BIDIB_BST_STATE_OFF_NO_DCC,
        BIDIB_BST_STATE_ON = 0x80,
        BIDIB_BST_STATE_ON_LIMIT,
        BIDIB_BST_STATE_ON_HOT,
        BIDIB_BST_STATE_ON_STOP_REQ,
        BIDIB_BST_STATE_ON_HERE
    };

    /// <summary>
    /// NONE to SERVO_SPEED take 0 to 9 by position, and every later member has an explicit value.
    /// </summary>
    public enum BIDIB_PCFG : byte
    {
        NONE = 0,
        LEVEL_PORT_ON,
        LEVEL_PORT_OFF,
        DIMM_UP,
        DIMM_DOWN,
        IO_CTRL,
        OUTPUT_MAP,
        SERVO_ADJ_L,
        SERVO_ADJ_H,
        SERVO_SPEED,
        DIMM_UP_8_8 = 0x43,
        DIMM_DOWN_8_8 = 0x44,
        PAIRED_COIL = 0x45,
        RGB = 0x80,
        RECONFIG = 0x81,
        CONTINUE = 0xFF
    };
    internal enum SW_ERRCODE : byte
    {
        ERR_NO_DEST = 0x01,
        ERR_RECORD = 0x02,
        ERR_ADDR = 0x03,
        ERR_CHECKSUM = 0x04,
        ERR_SIZE = 0x05,
        ERR_APPCRC = 0x06
    };

    /// <summary>
    /// The four xPOM byte writes step by 4 from 0x83 to 0x8f: 0x83 + 4 = 0x87, + 4 = 0x8b, + 4 =
    /// 0x8f.
    /// </summary>
    internal enum PomOPCODE : byte
    {
        BIDIB_CS_POM_RD_BLOCK = 0,
        BIDIB_CS_POM_RD_BYTE = 1,
        BIDIB_CS_POM_WR_BIT = 2,
        BIDIB_CS_POM_WR_BYTE = 3,

        BIDIB_CS_xPOM_RD_BLOCK = 0x81,
        BIDIB_CS_xPOM_WR_BIT = 0x82,
        BIDIB_CS_xPOM_WR_BYTE1 = 0x83,
        BIDIB_CS_xPOM_WR_BYTE2 = 0x87,
        BIDIB_CS_xPOM_WR_BYTE3 = 0x8b,
        BIDIB_CS_xPOM_WR_BYTE4 = 0x8f
    };

    /// <summary>
    /// Levels Zero to Seven equal their numbers, the named levels from ScriptLanguage to FWUpdate
    /// are spaced by 10 (50 to 100), and High is 0xFe.
    /// </summary>
    internal enum DBLevel : byte
    {
        Zero = 0, One = 1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6,
        Seven = 7, ScriptLanguage = 50, LC_CONFIGX = 60, VendorCV = 70, StepControl = 80, 
        RCPlus = 90, FWUpdate = 100, High = 0xFe
    };

    enum DccTrackCMD : byte
    {
        speedv = 2,
        speedr = 3,
        wait = 4,
        key = 5,
        keyshort = 7,
        stop = 8,
        stopa = 9,
        repeat = 10,
        addr = 11,
        speedsteps = 12
    }

    internal enum SWdata : byte
    {
        main = 48,
        max = 50,
        min = 53
    }
}
