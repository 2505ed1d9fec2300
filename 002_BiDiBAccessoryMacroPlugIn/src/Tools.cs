/*
 * Copies a renamed port's description into every macro step in GlobalData.MacroList that uses that
 * port, matching on output type and port number.
 */
using System.Collections.Generic;

using BrightIdeasSoftware;

namespace BiDiBAccessoryMacroPlugIn
{
    class Tools
    {
        //
        // take over a new port name into all macro steps using this port
        //
        public int ChangeHumanName(byte pt, byte pn, string hn, ObjectListView olv)
        {
            // Counts the changed steps for the return value. For pt 0 and pn 3, each step with
            // StepOutType 0 and StepPortNum 3 gets hn and is refreshed in olv.
            int changedSteps = 0;
            List<MacroSteps> stepsOfType = new List<MacroSteps>();
            List<MacroSteps> stepsOfPort = new List<MacroSteps>();

            foreach (MacroNode macro in GlobalData.MacroList)
            {
                // FindAll gives an empty list when nothing matches, so a macro without such steps
                // adds nothing to the count.
                stepsOfType = macro.MacroSteps.FindAll(item => item.StepOutType == pt);
                if (stepsOfType != null)
                {
                    stepsOfPort = stepsOfType.FindAll(item => item.StepPortNum == pn);
                    if (stepsOfPort != null)
                    {
                        foreach (MacroSteps step in stepsOfPort)
                        {
                            step.StepPortName = hn;
                            changedSteps++;
                            olv.RefreshObject(step);
                        }
                    }
                }
            }
            return changedSteps;
        }
    }
}
