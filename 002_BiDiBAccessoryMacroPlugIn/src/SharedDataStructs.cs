using System.Windows.Forms;

using BrightIdeasSoftware;
using BiDiBLib;


namespace BiDiBAccessoryMacroPlugIn
{
    //
    // Accessory State Aspect
    //
    public enum AccessoryExecuteError : byte
    {
        NoError = 0,
        NotWvalidAspcect = 1,
        CurrentToHigh = 2,
        VoltageToLow = 3,
        Fuse = 4,
        HighTemperature = 5,
        FeedbackError = 6,
        MovedByHand = 7,
        BrockenBulb = 16,
        BrockenServo = 32,
        DecoderError = 63
    }

    //
    // Number of visible macros and accessories
    // its defined here, because it should be equal on all issues
    //
    public enum AccessoryVisibleCount : int 
    {
        /// <summary>
        /// This count is kept in one place so that every part of the plugin uses the same number of
        /// visible entries.
        /// </summary>
        NumOfVisibleAccessories = 50,
    }
}
