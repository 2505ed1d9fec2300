/*
 * Attaches the shared XpressNet handler GlobalMsg.XPmh to this window. InitXpressNet, run from the
 * constructor, loads the handler's address file, reads its port from the registry, routes its send
 * and text events to Send and Log, and opens the port. StopXpressNet, run on closing, undoes these
 * steps. XpressNet requests therefore reach BiDiB through the same Send as the monitor's own
 * messages.
 */
using System;

namespace BiDiBMonitor
{
    /// <summary>
    /// The XpressNet PC throttle (GlobalMsg.XPmh): its port is the registry value "simulation"
    /// (x:COM number:baud) under GlobalConfig.XPressNetConfig; without it the throttle stays off.
    /// </summary>
    public partial class MainForm
    {
        private void InitXpressNet()
        {
            XPressNetHandler xp = GlobalMsg.XPmh;
            GlobalConfig.XPressNetConfig = "Software\\BiDiB-Monitor\\XPressNet";
            if (xp.Init(GlobalConfig.BaseDataDir + "XPMelderAddress.xml") != 1)
                return;
            string port = xp.InitSerialPortReg(GlobalConfig.XPressNetConfig);
            // A "%%NO" answer means no port is configured: nothing is logged. Any other "%%"
            // answer is logged as an error and also stops here.
            if (port.StartsWith("%%NO"))
                return;
            Log("XPressNet: " + port);
            if (port.StartsWith("%%"))
                return;
            xp.MainForm = this;
            xp.ProceedMSG = ProcessMSG;
            xp.DefSendMsg += XPSendMsg;
            xp.UpdateText += XPUpdateText;
            try
            {
                xp.XPSerialPort.XPPort.Open();
                GlobalConfig.XPressNet = true;
            }
            catch (Exception ex)
            {
                Log("%%ERROR: " + xp.XPSerialPort.XPPort.PortName + ": " + ex.Message + "\n");
            }
        }

        private void StopXpressNet()
        {
            XPressNetHandler xp = GlobalMsg.XPmh;
            xp.DefSendMsg -= XPSendMsg;
            xp.UpdateText -= XPUpdateText;
            // Only the form that attached the handler detaches it and closes the port, so a form
            // that never attached it leaves another form's link untouched.
            if (xp.MainForm == this)
            {
                xp.MainForm = null;
                GlobalConfig.XPressNet = false;
                if (xp.XPSerialPort.XPPort.IsOpen)
                    xp.XPSerialPort.XPPort.Close();
            }
        }

        // Both come on the window's thread (the handler parses there).
        private void XPSendMsg(object sender, XPressNetHandler.MsgEventArgs e)
        {
            Send(e.AAdr, e.MsgNum, e._Param);
        }

        private void XPUpdateText(object sender, XPressNetHandler.TextEventArgs e)
        {
            Log(e.Meldung);
        }
    }
}
