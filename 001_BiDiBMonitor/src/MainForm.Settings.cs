/*
 * Reads the model clock values and the vendor product files at start-up, and handles the menu
 * items for settings, model clock and the look-up lists. The clock values come from the current
 * user's registry key, with a default for each value when the key or the value is absent. The
 * settings dialog's return code decides whether to reconnect to the interface, redraw the node
 * tree, or both. Each list or about window is built and shown through ShowForm, so that an error
 * while building it is logged rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace BiDiBMonitor
{
    /// <summary>
    /// Settings, model clock, about and the look-up lists of the main window.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// At the start: the model clock's values as ModelClockSetup stores them, and the product
        /// files data/Products/Products_VendorID.xml for ProductListForm.
        /// </summary>
        private void ReadStoredSettings()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\BiDiB-Monitor");
            // A missing key gives the default, and GetValue gives it for a missing value too; for
            // example, without a stored ClockFaktor the factor is 1. Convert.ToByte throws for a
            // stored value outside 0 to 255.
            Func<string, int, byte> clock = (name, def) => Convert.ToByte(rk == null ? def : rk.GetValue(name, def));
            GlobalConfig.ClockStartHour = clock("ClockStartHour", 0);
            GlobalConfig.ClockStartMin = clock("ClockStartMin", 0);
            GlobalConfig.ClockEndeHour = clock("ClockEndeHour", 0);
            GlobalConfig.ClockEndeMin = clock("ClockEndeMin", 0);
            GlobalConfig.ClockFaktor = clock("ClockFaktor", 1);
            GlobalConfig.ClockWeekday = clock("ClockWeekday", 0);
            GlobalConfig.ClockEndless = clock("ClockEndless", 0);
            if (rk != null)
            {
                rk.Close();
            }
            // Cleared first, so a second call does not add each file twice.
            GlobalData.ProductsXMLList.Clear();
            string dir = GlobalConfig.BaseDataDir + "Products/";
            foreach (string f in Directory.Exists(dir) ? Directory.GetFiles(dir, "Products_*.xml") : new string[0])
            {
                BiDiBProductsXMLFile pf = new BiDiBProductsXMLFile();
                // Substring(9) skips "Products_": "Products_13.xml" gives vendor 13. A file whose
                // rest is not a number from 0 to 255 is left out.
                if (byte.TryParse(Path.GetFileNameWithoutExtension(f).Substring(9), out pf._VendorID))
                {
                    pf._XmlFile = f;
                    pf._XmlDoc = new XmlDocument();
                    pf._XmlDoc.Load(f);
                    GlobalData.ProductsXMLList.Add(pf);
                }
            }
        }

        /// <summary>
        /// ConfigReturn 1 (+10 per view change): connect anew with the stored port, baud rate or
        /// interface; a view change shows the nodes anew.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int ret;
            using (ConfigurationForm cf = new ConfigurationForm())
            {
                cf.ShowDialog(this);
                ret = cf.ConfigReturn;
            }
            // The new stored values are read before reconnecting, so Connect uses them.
            ReadConfig();
            // 1 or 11 reconnects and 10 does not; 11 also shows the nodes anew below.
            if (ret % 10 == 1)
            {
                // The serial port is set up again with the new port and baud rate only after the
                // old connection is closed.
                Disconnect();
                if (GlobalConfig.Interface_Technology == (byte)InterfaceTechnology.BiDiB_Serial)
                {
                    Log(GlobalMsg.BiDiBmh.InitSerPort(GlobalComPort.ComPort, GlobalComPort.Baudrate));
                }
                Connect();
            }
            if (ret >= 10)
            {
                TreeHandler.RenewAllNodes(GlobalData.NodeList);
            }
        }

        private void modelClockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ModelClockSetup mc = new ModelClockSetup())
            {
                mc.ShowDialog(this);
            }
        }

        /// <summary>
        /// The lists read their data file when they are built: a missing one is logged.
        /// </summary>
        private void ShowForm(Func<Form> create)
        {
            try
            {
                create().Show();
            }
            catch (Exception ex)
            {
                Log("%%ERROR: " + ex.Message + "\n");
            }
        }

        private void dccManufacturerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(() => new DCCMListForm());
        }

        private void productsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(() => new ProductListForm());
        }

        private void featuresToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(() => new FeatureListForm());
        }

        private void messagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(() => new MessageListForm());
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(() => new AboutForm());
        }
    }
}
