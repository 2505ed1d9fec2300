namespace BiDiBMonitor {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.IO.Ports;
    using System.Timers;

    using BiDiBLib;
    using DecoderCVHandler;

    /// <summary>
    /// Description of VendorCVForm.
    /// </summary>
    public partial class FormVendorCV : Form {

        private enum WAction : byte
        {
            Nothing = 0,
            ReadOneCV = 1,
            WriteOneCV = 2,
            ReadAllCVs = 3,
            WriteAllCVs = 4,
            ReadPerm = 0x20,
            ReadAllSubCVs = 0x31,   // passive subs
            WriteAllSubCVs = 0x41,  // not needed at the moment
        }
    }
}
