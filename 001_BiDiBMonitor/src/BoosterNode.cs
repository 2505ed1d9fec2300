/*
 * Row model for the booster table. BoosterHandling creates one per booster node and stores the
 * node's VPID in VUID as the lookup key. Status, readings and max current are kept as ready-made
 * display text; only CurrentProzent is numeric.
 */
using System;
using System.ComponentModel;

namespace BiDiBMonitor
{
    public class BoosterNode
    {
        public String VUID { get; set; }
        public String Description { get; set;}
        public String Status { get; set; }
        public String Temp { get; set; }
        public String Voltage { get; set; }
        public String CurrentMax { get; set; }
        public String Current { get; set; }
        public Int32 CurrentProzent { get; set; }

        public BoosterNode(String _VUID, String _Description, String _Status, String _Temp, String _Voltage, String _CurrentMax, String _Current, Int32 _CurrentProzent)
        {
            VUID = _VUID;
            Description = _Description;
            Status = _Status;
            Temp = _Temp;
            Voltage = _Voltage;
            CurrentMax = _CurrentMax;
            Current = _Current;
            CurrentProzent = _CurrentProzent;
        }     
    }
}
