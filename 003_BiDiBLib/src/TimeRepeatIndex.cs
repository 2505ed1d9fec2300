/*
 * Repeat choices as bytes; every_hour and every_hour_8_17 sort below every_minute by value.
 */
namespace BiDiBLib
{
    public enum TimeRepeatIndex : byte
    {
        no_repeat           = 0x00,
        every_minute        = 0x3C,
        every_half_hour     = 0x3D,
        every_quarter_hour  = 0x3E,
        every_hour          = 0x18,
        every_hour_8_17     = 0x19
    }
}
