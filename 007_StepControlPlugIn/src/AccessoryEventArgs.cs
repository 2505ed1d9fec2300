using System;

namespace StepControlPlugIn
{
    /// Argument class of the "set accessory aspect" event
    public class AccessoryEventArgs : EventArgs
    {
        public byte _AccessoryNumber;
        public byte _AccessoryAspect;
    }
}
