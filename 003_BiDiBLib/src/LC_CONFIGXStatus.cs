/*
 * Status byte with a single named value, OK at zero.
 */
namespace BiDiBLib
{
    public enum LC_CONFIGXStatus : byte
    {
        OK                  = 0x00,
    }
}
