/*
 * Names three accessory parameter numbers, 0xFD to 0xFF, at the top of the byte range.
 */
namespace BiDiBLib
{
    public enum AccessoryParameter : byte
    {
        //==== Parameternummern :  =======//

        ACCESSORY_PARA_MACROMAP     = 0xFD,
        ACCESSORY_SWITCH_TIME       = 0xFE,
        ACCESSORY_ERROR             = 0xFF,

    }
}
