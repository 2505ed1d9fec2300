using System;
using System.Windows.Forms;
using DecoderCVHandler;

namespace BiDiBMonitor
{
    /// <summary>
    /// The user's decoder list (UserData/DccDevices.bidib, which the throttle shows) and the
    /// decoder definition tree.
    /// </summary>
    public partial class MainForm
    {
        private const string UserDeviceFile = "DccDevices.bidib";

        private static string UserDeviceDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/UserData/"; }
        }

        /// <summary>
        /// Reads the list anew; a throttle's list that is open is bound to it again and keeps its choice.
        /// </summary>
        private static void ReadUserDevices()
        {
            UserDeviceHandler uh = GlobalData._UserDeviceHandler;
            ComboBox cb = uh._CB_UserDevice;
            bool live = cb != null && !cb.IsDisposed;
            string sel = live ? cb.Text : null;
            uh.FillUserDeviceList(UserDeviceDir, UserDeviceFile, live);
            UserDeviceInfo ud = uh.UserDeviceList.Find(i => i.Name == sel);
            if (ud != null)
                cb.SelectedValue = ud.id;
        }

        /// <summary>
        /// The device chosen in the throttle's list, if a throttle shows one.
        /// </summary>
        private static UserDeviceInfo SelectedUserDevice()
        {
            ComboBox cb = GlobalData._UserDeviceHandler._CB_UserDevice;
            if (cb == null || cb.IsDisposed || cb.SelectedValue == null)
                return null;
            int id = Convert.ToInt32(cb.SelectedValue);
            return GlobalData._UserDeviceHandler.UserDeviceList.Find(i => i.id == id && i.Name != "_New");
        }

        private void EditDecoder(DecoderAddChange dlg)
        {
            dlg.ShowDialog(this);
            ReadUserDevices();
        }

        private void decoderToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            editDecoderToolStripMenuItem.Enabled = SelectedUserDevice() != null;
        }

        private void addDecoderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditDecoder(new DecoderAddChange(1, "", 0, 0, 0));
        }

        private void editDecoderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserDeviceInfo ud = SelectedUserDevice();
            if (ud != null)
                EditDecoder(new DecoderAddChange(2, ud.Name, Convert.ToInt32(ud.POMAdr), (byte)ud.SpeedSteps, 0));
        }

        private void decoderDefinitionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new DecoderForm().Show(this);
        }
    }
}
