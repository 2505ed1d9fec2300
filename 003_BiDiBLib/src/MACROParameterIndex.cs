/*
 * Byte enums for macros: parameter indexes starting at 1, error codes with zero as success, handle
 * commands, and the states for reading macros.
 */
namespace BiDiBLib
{
    public enum MacroParamIndex : byte
    {
        _PARA_SLOWDOWN    = 0x01,
        _PARA_REPEAT      = 0x02,
        _PARA_START_CLK   = 0x03,

    }

    public enum MacroErrorCode : byte
    {
        _OK                 = 0x00,
        _LEVEL_NOT_FOUND    = 0x01,
        _LEVEL_IS_ZERO      = 0x02,
        _COUNT_NOT_FOUND    = 0x03,
        _SIZE_NOT_FOUND     = 0x04,

    }

    public enum MacroHandle : byte
    {
        _BIDIB_MACRO_OFF    = 0x00,
        _BIDIB_MACRO_START  = 0x01,

        /// <summary>
        /// Values 0x02 to 0xFB have no name, and RESTORE, SAVE and DELETE take 0xFC to 0xFE.
        /// </summary>
        _BIDIB_MACRO_RESTORE= 0xfc,
        _BIDIB_MACRO_SAVE   = 0xfd,
        _BIDIB_MACRO_DELETE = 0xfe
    }

    public enum MacroReadStates : byte
    {
        _End                =  0x00,
        _Start              =  0x01,

        _WaitForAnswer      = 0x02,
        _ReadNext           =0x03,
        _Timeout            = 0x04
    }
}
