using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// Plug-in DLLs (BiDiBLib.IBiDiBAddOn): each add-on in GlobalConfig.BaseAndAddOnDir in the menu
    /// "AddOn", which gets every message while it runs; a node's own plug-in, BaseAndPlugInDir +
    /// "BiDiB-VendorID-PID.dll" (decimal), in the node's context menu, which gets the node's
    /// messages while it runs.
    /// </summary>
    public partial class MainForm
    {
        private List<AddOnHandler> AddOns = new List<AddOnHandler>();

        private void LoadAddOns()
        {
            if (!Directory.Exists(GlobalConfig.BaseAndAddOnDir))
                return;
            foreach (string f in Directory.GetFiles(GlobalConfig.BaseAndAddOnDir, "*.dll"))
            {
                AddOnHandler ah = new AddOnHandler();
                try
                {
                    ah.AddAddOn(Path.GetFileNameWithoutExtension(f), GlobalData.SimpleNodeList);
                }
                catch (Exception ex)
                {
                    Log("%%ERROR: AddOn " + f + ": " + ex.Message + "\n");
                }
                if (ah.Instance == null)
                    continue;
                HookPlugIn(ah.Instance);
                AddOns.Add(ah);
                addOnToolStripMenuItem.DropDownItems.Add(ah.Instance.MenuName, ah.Instance.MenuImage, (s, e) =>
                {
                    if (Gone(ah.Instance) && ah.AddAddOn(ah.VendorDLL, GlobalData.SimpleNodeList))
                        HookPlugIn(ah.Instance);
                    // the add-ons load before the tree is read: the node list as read now
                    if (ah.Instance != null)
                        ah.Instance.BiDiBSimpleNodeList = GlobalData.SimpleNodeList.Count != 0 ? GlobalData.SimpleNodeList : null;
                    ah.StartAddOn();
                });
                addOnToolStripMenuItem.Visible = true;
            }
        }

        private void FindPlugIn(BiDiBnode bn)
        {
            string name = "BiDiB-" + bn.VendorID + "-" + bn.PID;
            if (bn.VendorAddOn.loaded || !File.Exists(GlobalConfig.BaseAndPlugInDir + name + ".dll"))
                return;
            try
            {
                new NodePlugInService().AddPlugin(name, bn);
            }
            catch (Exception ex)
            {
                Log("%%ERROR: PlugIn " + name + ": " + ex.Message + "\n");
            }
            IBiDiBAddOn p = bn.VendorAddOn.Instance;
            bn.VendorDLLStatus = p != null;
            if (p != null)
            {
                bn.VendorDLL = name;
                bn.VendorMenuText = p.MenuName;
                bn.VendorMenuImage = p.MenuImage;
                HookPlugIn(p);
            }
        }

        private void HookPlugIn(IBiDiBAddOn p)
        {
            p.NewMessage += NewMessageHandler;
            p.NewMessageList += NewMessageListHandler;
            p.TxtMessage += TxtMessageHandler;
        }

        // a plug-in form that was closed
        private static bool Gone(IBiDiBAddOn p)
        {
            Control c = p as Control;
            return c != null && c.IsDisposed;
        }

        private void contextMenuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            vendorPlugInToolStripMenuItem.Visible = bn.VendorDLLStatus;
            vendorPlugInToolStripMenuItem.Text = bn.VendorMenuText;
            vendorPlugInToolStripMenuItem.Image = bn.VendorMenuImage;
        }

        private void vendorPlugInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BiDiBnode bn = GlobalData.SelectedNode;
            if (Gone(bn.VendorAddOn.Instance))
            {
                GlobalData.PlugInList.Remove(bn.VendorAddOn);
                bn.VendorAddOn.loaded = false;
                FindPlugIn(bn);
            }
            bn.VendorAddOn.Instance.StartAddOn();
            bn.VendorPlugInStarted = true;
        }

        /// <summary>
        /// A message of a node whose plug-in runs goes to the plug-in too, and to each running add-on,
        /// which is tied to no single node; its parameters start at m[pos].
        /// </summary>
        private void ForwardToPlugIn(BiDiBnode bn, byte type, byte[] m, int pos)
        {
            if (bn.VendorPlugInStarted && bn.VendorAddOn.Instance.Running)
                bn.VendorAddOn.Instance.ForwardMessageToPlugIn(m, type, pos);
            foreach (AddOnHandler ah in AddOns)
                if (ah.Instance != null && !Gone(ah.Instance) && ah.Instance.Running)
                    ah.Instance.ForwardMessageToPlugIn(m, type, pos);
        }

        private void PlugInNodeLost(BiDiBnode bn)
        {
            GlobalData.PlugInList.Remove(bn.VendorAddOn);
            if (bn.VendorPlugInStarted && bn.VendorAddOn.Instance.Running)
                bn.VendorAddOn.Instance.NodeLost();
            bn.VendorPlugInStarted = false;
        }
    }
}
