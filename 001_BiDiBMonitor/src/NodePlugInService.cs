/*
 * Loads a vendor plug-in DLL for a BiDiB node and attaches it to that node. AddPlugin loads the
 * assembly from the plug-in directory and scans its public, non-abstract types for ones that
 * implement IBiDiBAddOn. For each match it creates an instance and hands it the message handler,
 * the node's address, UID, hex UID and feature list. It then adds the node's NodePlugIns holder to
 * GlobalData.PlugInList. NodePlugIns is the per-node record that AddPlugin fills in: assembly, DLL
 * name, loaded flag, add-on instance and form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;


// PlugIns
using BiDiBLib;

namespace BiDiBMonitor
{
    public class NodePlugIns
    {
        public System.Reflection.Assembly AddOnAssembly = null;
        public string VendorDLL;    // name of the PlugIn DLL
        
        public bool loaded = false;                           // flag of activation
        public IBiDiBAddOn Instance = null;                   // public method holder of PlugInForm
        public Form PlugInForm = null;                        // holder of the PlugIn Form
    }
    public class NodePlugInService
    {
        // act on all DLLs which are all in BaseAndPlugInDir directory
        public bool AddPlugin(string FileName, BiDiBnode bnode)
        {
            bool done = false;
            // The path is the plug-in directory, the bare file name and ".dll" joined with no
            // separator, so BaseAndPlugInDir must end with one. Errors from loading the file are
            // not caught here and reach the caller.
            bnode.VendorAddOn.AddOnAssembly = Assembly.LoadFile(GlobalConfig.BaseAndPlugInDir + FileName + ".dll");

            foreach (Type vendorAddOn in bnode.VendorAddOn.AddOnAssembly.GetTypes())
            {
                if (vendorAddOn.IsPublic)
                {
                    if (!vendorAddOn.IsAbstract)
                    {
                        // GetInterface looks the interface up by full name and returns null for
                        // types that do not implement it.
                        Type vendorInterface = vendorAddOn.GetInterface(typeof(IBiDiBAddOn).FullName);
                        if (vendorInterface != null)
                        {
                            // The result becomes true once a matching type is found, even if
                            // creating its instance fails below.
                            done = true;
                            byte[] NodeAdr = new byte[4];
                            byte[] UID = new byte[7];
                            // The address bytes go in order adr1 to adr4. The UID holds the two
                            // class bytes, the vendor byte and then the four producer bytes.
                            NodeAdr[0] = bnode.adr1; NodeAdr[1] = bnode.adr2; NodeAdr[2] = bnode.adr3; NodeAdr[3] = bnode.adr4;
                            UID[0] = bnode.ClassID1; UID[1] = bnode.ClassID2; UID[2] = bnode.VendorID; 
                            UID[3] = bnode.ProducerID1; UID[4] = bnode.ProducerID2; UID[5] = bnode.ProducerID3; UID[6] = bnode.ProducerID4;
                            
                            // All matching types write to the node's one holder, so a later match
                            // replaces the values set by an earlier one.
                            bnode.VendorAddOn.VendorDLL = FileName;
                            bnode.VendorAddOn.loaded = true;

                            try
                            {
                                // The type is resolved again by its full name in the same
                                // assembly. CreateInstance needs a public parameterless
                                // constructor, and on failure the message box shows the error
                                // while Instance keeps its earlier value.
                                bnode.VendorAddOn.Instance = (IBiDiBAddOn)Activator.CreateInstance(bnode.VendorAddOn.AddOnAssembly.GetType(vendorAddOn.ToString()));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("PlugIn '" + bnode.VendorAddOn.VendorDLL + "' : " + ex.Message);
                            }
                            if (bnode.VendorAddOn.Instance != null)
                            {
                                bnode.VendorAddOn.Instance.BiDiBmh = GlobalMsg.BiDiBmh;
                                bnode.VendorAddOn.Instance.HexUID = bnode.HexUID;
                                bnode.VendorAddOn.Instance.NodeAdr = NodeAdr;
                                bnode.VendorAddOn.Instance.UID = UID;
                                bnode.VendorAddOn.Instance.NodeFeatureList = bnode.Fet;
                                // The holder is added once for each matching type that has an
                                // instance.
                                GlobalData.PlugInList.Add(bnode.VendorAddOn);
                            }
                        }
                    }
                }
            }
            return done;
        }
    }
}
