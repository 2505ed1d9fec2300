/*
 * Loads an add-on assembly by file name and sets up the add-on object in it. AddAddOn scans the
 * assembly for a public, non-abstract type implementing IBiDiBAddOn, creates it, and hands it the
 * global message handlers, the simple node list and an all-zero node address and UID. StartAddOn
 * then starts that instance and does nothing while Instance is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using BiDiBLib;

namespace BiDiBMonitor
{
    class AddOnHandler
    {
        #region "Membervariablen"

        public Assembly AddOnAssembly;
        public string VendorDLL;
        public bool loaded;
        public IBiDiBAddOn Instance;

        #endregion

        // Start AddOn
        public bool StartAddOn()
        {
            // False when AddAddOn found no matching type or could not create the object.
            if (Instance != null)
            {
                Instance.StartAddOn();
                return true;
            }
            return false;
        }

        // Lade AddOn
        public bool AddAddOn(string FileName, List<BiDiBSimpleNode> bsnl)
        {
            // Becomes true as soon as a matching type is found, even if creating its instance
            // fails, so true does not promise a usable Instance; loaded behaves the same way.
            bool first = false;
            loaded = false;
            Instance = null;
           

                // Exceptions from loading the file or from GetTypes are not caught here and reach
                // the caller.
                AddOnAssembly = Assembly.LoadFile(GlobalConfig.BaseAndAddOnDir + FileName + ".dll");
                // The loop does not stop at the first match: each later matching type replaces
                // Instance, so the last one enumerated wins.
                foreach (Type AssemblyType in AddOnAssembly.GetTypes())
                {
                    if (AssemblyType.IsPublic)
                    {
                        if (!AssemblyType.IsAbstract)
                        {
                            Type TestInterface = AssemblyType.GetInterface(typeof(IBiDiBAddOn).FullName);
                            if (TestInterface != null)
                            {
                                first = true;

                                byte[] dummyNodeAdr = { 0x00, 0x00, 0x00, 0x00 };
                                byte[] dummyUniqeId = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

                                VendorDLL = FileName;
                                loaded = true;
                                Instance = null;

                                try
                                {
                                    // Needs a public parameterless constructor; a failure is only
                                    // shown in a message box and leaves Instance null.
                                    Instance = (IBiDiBAddOn)Activator.CreateInstance(AddOnAssembly.GetType(AssemblyType.ToString()));
                                }
                                catch (Exception e)
                                { 
                                    MessageBox.Show(e.ToString()); 
                                }

                                if (Instance != null)
                                {
                                    Instance.BiDiBmh = GlobalMsg.BiDiBmh; // Übergabe der Message Methoden

                                    // An empty list reaches the add-on as null, the same as a
                                    // missing one.
                                    if (bsnl != null && bsnl.Count != 0) // Übergabe der BiDiBSimpleNodeList
                                        Instance.BiDiBSimpleNodeList = bsnl;
                                    else Instance.BiDiBSimpleNodeList = null;

                                    Instance.NodeAdr = dummyNodeAdr;  // Dummy-Werte für Ursprungsnode
                                                                    
                                    Instance.UID = dummyUniqeId;
                                }
                            }
                        }
                    }
                }

            return first;
        }
    }
}
