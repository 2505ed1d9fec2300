/*
 * Byte enums for port work: configuration keys, error codes for switch and servo outputs, target
 * states for switch and light ports, start markers for servo, backlight and servo ports, and clock
 * codes.
 */
namespace BiDiBLib
{
    public enum BIDIB_PortConfig : byte
    {
        NONE                =0x00,
        LEVEL_PORT_ON       =0x01,
        LEVEL_PORT_OFF      =0x02,
        DIMM_UP             =0x03,
        DIMM_DOWN           =0x04,
        DIMM_STRETCH        =0x05,
        OUTPUT_MAP          =0x06,
        SERVO_ADJ_L         =0x07,
        SERVO_ADJ_H         =0X08,
        SERVO_SPEED         =0x09,
        IO_CTRL             =0x0a,
        TICKS               =0x0B,

        /// <summary>
        /// The 8_8 variants sit at 0x43 and 0x44, exactly 0x40 above DIMM_UP and DIMM_DOWN, and no
        /// key is named between 0x0C and 0x42.
        /// </summary>
        DIMM_UP_8_8         = 0x43,
        DIMM_DOWN_8_8       = 0x44,

        PAIRED_COIL         = 0x45,

        RGB                 = 0x80,

        RECONFIG            = 0x81,
        CONTINUE            = 0xff,


    }

    public enum SwitchOutputErrorCode : byte
    {
        _OK                 = 0x00,
        _SO_NOT_FOUND       = 0x01
    }

    public enum ServoOutputErrorCode : byte
    {
        _OK                 = 0x00,
        _NOT_FOUND          = 0x01
    }

    public enum SPORTStatus : byte
    {
        _TURN_OFF           = 0x00,
        _TURN_ON            = 0x01
    }

    public enum LPORTStatus : byte
    {
        _TURN_OFF           = 0x00,
        _TURN_ON            = 0x01,

        _DIMM_OFF           = 0x02,
        _DIMM_ON            = 0x03,

        _TURN_ON_NEON       = 0x04,
        _BLINK_A            = 0x05,
        _BLINK_B            = 0x06,

        _FLASH_A            = 0x07,
        _FLASH_B            = 0x08,

        _DOUBLE_FLASH       = 0x09,

    }

    public enum SERVOStatus : byte
    {
        _START              = 0xFF
    }

    public enum BACKLIGHTStatus : byte 
    {
        _START              = 0xFF
    }

    public enum CLKFalseCode : byte
    {
        /// <summary>
        /// All four codes keep the low six bits set and differ only in the top two bits: 0x3F has
        /// 00, 0xBF has 10, 0x7F has 01 and 0xFF has 11.
        /// </summary>
        _CLK1_FALSE         = 0x3F,
        _CLK2_FALSE         = 0xBF,
        _CLK3_FALSE         = 0x7F,
        _CLK4_FALSE         = 0xFF,
    }

    /// <summary>
    /// ServoPORTStatus._START is 0x00, unlike SERVOStatus._START at 0xFF.
    /// </summary>
    public enum ServoPORTStatus : byte
    {
        _START              = 0x00
    }








}
