/*
 * Byte values of the command station states, so a state byte can be cast to and from a name.
 */
namespace BiDiBLib
{
    public enum DCCState : byte
    {
        BIDIB_CS_STATE_OFF = 0,
        BIDIB_CS_STATE_STOP = 1,
        BIDIB_CS_STATE_SOFTSTOP = 2,
        BIDIB_CS_STATE_GO = 3,
        BIDIB_CS_STATE_GO_IGN_WD = 4,
        BIDIB_CS_STATE_PROG = 8,
        BIDIB_CS_STATE_PROGBUSY = 9,
        BIDIB_CS_STATE_BUSY = 13,
        BIDIB_CS_STATE_QUERY = 0xff
    };
}
