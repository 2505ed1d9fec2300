namespace BiDiBLib
{
    /// <summary>
    /// Message types of the BiDiB protocol that the plug-ins compare or send by number; the same
    /// numbers as data/Messages.bidib.
    /// </summary>
    public enum MSG : byte
    {
        BIDIB_MSG_LC_OUTPUT         = 0x40,
        BIDIB_MSG_LC_CONFIG_SET     = 0x41,
        BIDIB_MSG_LC_CONFIG_GET     = 0x42,
        BIDIB_MSG_LC_KEY_QUERY      = 0x43,
        BIDIB_MSG_LC_CONFIGX_SET    = 0x46,
        BIDIB_MSG_LC_CONFIGX_GET    = 0x47,
        CS_POM                      = 0x67,
        CS_PROG                     = 0x6F,

        BIDIB_MSG_LC_STAT           = 0xC0,
        BIDIB_MSG_LC_CONFIG         = 0xC2,
        BIDIB_MSG_LC_CONFIGX        = 0xC6,
        BIDIB_MSG_LC_MACRO          = 0xC9,
        BIDIB_MSG_LC_MACRO_PARA     = 0xCA,
    }
}
