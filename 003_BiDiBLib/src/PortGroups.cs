/*
 * Byte enums for error grouping, script status codes and port kinds. ScriptStatusCode splits its
 * names into families (OK, wait codes, ERR, ERRX and PRGERR), each held in its own value band, and
 * the bands are not declared in value order, so reading top to bottom does not give ascending
 * codes.
 */
namespace BiDiBLib
{
    /// <summary>
    /// Three groups at 0 to 2, and a defaulted ErrorGroup reads as _MACRO.
    /// </summary>
    public enum ErrorGroup : byte
    {
        _MACRO          = 0x00,
        _LIGHTOUTPUT    = 0x01,
        _ACCESSORY      = 0x02,
    }

    public enum ScriptStatusCode : byte
    {
        /// <summary>
        /// A defaulted ScriptStatusCode field or array element is 0 and so reads as OK.
        /// </summary>
        OK = 0,

        /// <summary>
        /// WAIT_CODES heads the wait band at 0x10, and the WAIT_FOR_ names follow one apart from
        /// 0x11 to 0x15.
        /// </summary>
        WAIT_CODES              = 0x10,
        WAIT_FOR_RESET          = 0x11,
        WAIT_FOR_VENDORMODE     = 0x12,
        WAIT_FOR_ACCESSORY_PARA = 0x13,
        WAIT_FOR_LC_MACRO       = 0x14,
        WAIT_FOR_LC_MACRO_STATE = 0x15,

        /// <summary>
        /// ERR_CODES sits at 0x70, directly below the ERRX run, not beside the ERR_ names that
        /// follow it.
        /// </summary>
        ERR_CODES                           = 0x70,
        /// <summary>
        /// ERR_ values rise by one per name from 0xA1 to 0xD4 with no gaps. C# compiles a reused
        /// value silently and the two names then compare equal, so a new code needs a value outside
        /// the bands in use.
        /// </summary>
        ERR_FILENOTFOUND                    = 0xA1,
        ERR_PARAMETER_MISSING               = 0xA2,
        ERR_NOLINESINSTRING                 = 0xA3,
        ERR_LINENOTRELEVANT                 = 0xA4,
        ERR_QUOTESIGN_MISSING               = 0xA5,
        ERR_SETITEM_MISSING                 = 0xA6,
        ERR_VALUE_OUTOFRANGE                = 0xA7,
        ERR_VALUE_NOTVALIDFORNODE           = 0xA8,
        ERR_VALUE_NOTANUMBER                = 0xA9,
        ERR_SETITEM_INVALID                 = 0xAA,
        ERR_VARIABLE_MISSING                = 0xAB,
        ERR_VARIABLE_NOTDEFINED             = 0xAC,
        ERR_WAITTIME_NOTOK                  = 0xAD,
        ERR_CVNUM_INVALID                   = 0xAE,
        ERR_CVNUM_OUTOFRANGE                = 0xAF,
        ERR_CVVAL_INVALID                   = 0xB0,
        ERR_CVVAL_OUTOFRANGE                = 0xB1,
        ERR_TIMEOUT_VENDOR                  = 0xB2,
        ERR_SELECTITEM_MISSING                      = 0xB3,
        ERR_SELECTVALUE_MISSING             = 0xB4,
        ERR_SELECTITEM_OUTOFRANGE           = 0xB5,
        ERR_VARIABLE_NOTRANSLATION          = 0xB6,
        ERR_ADDITEM_INVALID                 = 0xB7,


        ERR_ADDSTEP_NO_PTYPE                = 0xB8,
        ERR_STEPDELAY_OUTOFRANGE            = 0xB9,
        ERR_STEPTARGET_OUTOFRANGE           = 0xBA,

        ERR_ACTION_NOTVALID                 = 0xBB,
        ERR_NUMBER_OR_VAR_MISSING           = 0xBC,

        ERR_MACRO_NOT_SELECTED              = 0xBD,





        ERR_ACCESSORY_NOT_SELECTED          = 0xBE,
        ERR_TARGET_NOTDEFINED               = 0xBF,

        ERR_ASPECTNUM_NOTVALID              = 0xC0,
        ERR_ASPECTNUM_MISSING               = 0xC1,
        ERR_ASPECTNUM_OUTOFRANGE            = 0xC2,

        ERR_TIMEOUT_ACCESSORY_PARA          = 0xC3,
        ERR_ACCESSORY_PARA_NOVALIDANSWER    = 0xC4,
        ERR_ACCESSORYNUM_NOTINLIST          = 0xC5,
        ERR_ASPECT_NOT_THE_NEXT_FREE_ONE    = 0xC6,

        ERR_LC_MACRO_NOVALIDANSWER          = 0xC7,
        ERR_LC_MACRO_STATE_NOVALIDANSWER    = 0xC8,
        ERR_TIMEOUT_LC_MACRO                = 0xC9,
        ERR_TIMEOUT_LC_MACRO_STATE          = 0xCA,




        ERR_CONFIGITEM_INVALID              = 0xCB,
        ERR_CONFIGITEM_MISSING              = 0xCC,
        ERR_CONFIG_NO_PTYPE                 = 0xCD,

        ERR_CONFIG_PTYPE_NOT_DEFINED_IN_XML = 0xCE,

        ERR_CONFIG_BIDIBMSG_NOT_SUPPORTED   = 0xCF,

        ERR_FEATURE_NOT_EXIST               = 0xD0,

        ERR_PARAM_OUTOFRANGE                = 0xD1,

        ERR_OUTTYPE_NOT_VALID_FOR_MSG       = 0xD2,

        ERR_BIDIBNODE_NOT_DEFINED           = 0xD3,
        ERR_TOMANY_PARAMS_FOR_LC_CONFIG     = 0xD4,

        /// <summary>
        /// Declared after the ERR_ names but valued lower, ERRX codes run without gaps from 0x71 to
        /// 0x87, with the PORTP names first and the PORTT names from 0x82.
        /// </summary>
        ERRX_PORTPARAMETERFILE_NO_FOUND     = 0x71,
        ERRX_PORTP_MSG_MISSING              = 0x72,
        ERRX_PORTP_ENUM_MISSING             = 0x73,
        ERRX_PORTP_TEXT_MISSING             = 0x74,
        ERRX_PORTP_MIN_MISSING              = 0x75,


        ERRX_PORTP_MAX_MISSING              = 0x76,
        ERRX_PORTP_TYPE_MISSING             = 0x77,
        ERRX_NOPORTPARAMETR_DEFINED         = 0x78,
        ERRX_PORTP_ENUM_OUTOFRANGE          = 0x79,
        ERRX_PORTP_TYPE_NOTVALID            = 0x7A,
        ERRX_PORTP_MIN_NOTVALID             = 0x7B,
        ERRX_PORTP_MAX_NOTVALID             = 0x7C,
        ERRX_PORTP_MIN_OUTOFRANGE           = 0x7D,
        ERRX_PORTP_MAX_OUTOFRANGE           = 0x7E,
        ERRX_PORTP_NAME_MISSING             = 0x7F,
        ERRX_PORTP_OUTTYPE_MISSING          = 0x80,
        ERRX_PORTP_BIDIBNAME_MISSING        = 0x81,

        ERRX_PORTT_ENUM_MISSING             = 0x82,
        ERRX_PORTT_TEXT_MISSING             = 0x83,
        ERRX_PORTT_BIDIBNAME_MISSING        = 0x84,

        ERRX_NOPORTTYPE_DEFINED             = 0x85,
        ERRX_PORTT_ENUM_OUTOFRANGE          = 0x86,
        ERRX_PORTT_FEATURE_MISSING          = 0x87,



        /// <summary>
        /// PRGERR codes are the highest status values, 0xE1 and 0xE2.
        /// </summary>
        PRGERR_PTYPE_NOTFOUND_IN_REGEXLIST  = 0xe1,
        PRGERR_PTYPE_NOTDEFINED_YET         = 0xe2,


    }

    /// <summary>
    /// Port kinds run 0x00 to 0x06 in sequence, 0x07 to 0x0E are unnamed, and then come _INPUT and
    /// _ALL.
    /// </summary>
    public enum PortType : byte
    {
	
	    _SPORT			= 0x00,             // single port
	    _LPORT			= 0x01,             // light port
	    _SERVO			= 0x02,             // servo or signal port
	    _SOUND			= 0x03,             // sound port VBdat
	    _MOTOR			= 0x04,             // motor port for Everready
	    _ANALOG			= 0x05,             // analog port
	    _BACKLIGHT		= 0x06,             // 1-wire LED port

	    _INPUT			= 0x0f,             // 1-wire Input

	    _ALL			= 0xff				// the address of all nodes

    }




}
