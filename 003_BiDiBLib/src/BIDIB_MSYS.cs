/*
 * Reserved step codes at the top of the byte range, 0xEF to 0xFF with no gaps, covering macro end,
 * start and stop, critical bounds, flag and input queries, delays, accessory checks and a servo
 * mode query.
 */
namespace BiDiBLib
{
    // BIDIB accessory messages
    public enum BIDIB_MSYS : byte
    {
        END_OF_MACRO                = 0xFF,
        START_MACRO                 = 0xFE,
        STOP_MACRO                  = 0xFD,

        BEGIN_CRITCAL               = 0xFC,
        END_CRITICAL                = 0xFB,

        FLAG_QUERY1                 = 0xFA,
        FLAG_SET                    = 0xF9,
        FLAG_CLEAR                  = 0xF8,

        INPUT_QUERY1                = 0xF7,
        INPUT_QUERY0                = 0xF6,

        DELAY_RANDOM                = 0xF5,
        DELAY_FIXED                 = 0xF4,

        ACC_OKAY_QIN1               = 0xF3,
        ACC_OKAY_QIN0               = 0xF2,
        ACC_OKAY_NF                 = 0xF1,

        SERVOMODE_QUERY             = 0xF0,
        
        /// <summary>
        /// Declared last but valued 0xEF, one below SERVOMODE_QUERY.
        /// </summary>
        FLAG_QUERY0                 = 0xEF
    }


}
