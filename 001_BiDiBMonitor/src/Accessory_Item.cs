/*
 * Data objects for accessory handling: event arguments carrying an address byte array, the
 * selected macro with its next step and a changed flag, and an accessory's resettable macro map.
 */
using System;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    public class AccessoryReReadArgs : EventArgs
    {
        public byte[] _adr;
    }

    public class SelectedMacroItem
    {
        public byte macronum { get; set; }
        public bool changed { get; set; }
        public byte nextstep { get; set; }
        public void InitMacroItem(byte MacroNum)
        {
            macronum = MacroNum;
            changed = true;
            nextstep = 0;
        }
    }


    public class AccessoryParameterItem
    {
        public byte[] macromap { get; set; }
        public byte AccessoryNum { get; set; }
        public byte macromapped { get; set; }

        public void InitMacromap()
        {
            // macromap must be assigned first, or this throws; a length-3 array ends as {0xFF, 0,
            // 0}.
            for (int i = 0, e = macromap.Length; i < e; i++)
            {
                macromap[i] = 0;
                if (0 == i)
                {
                    macromap[i] = 0xFF;
                }
            }

        }
    }
}
