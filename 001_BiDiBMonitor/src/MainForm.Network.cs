using System;
using System.Net;
using System.Threading;
using BiDiBLib;

namespace BiDiBMonitor
{
    /// <summary>
    /// InterfaceTechnology 2: the interface is reached through the library's UDP client at
    /// Interface_IPAdress; what it receives goes into the same parser as the serial bytes.
    /// </summary>
    public partial class MainForm
    {
        private bool ConnectNet()
        {
            IPAddress ip;
            if (GlobalConfig.Interface_Technology != (byte)InterfaceTechnology.BiDiB_Network)
            {
                return false;
            }
            if (!IPAddress.TryParse(GlobalConfig.Interface_IPAdress, out ip))
            {
                Log("%%ERROR: invalid IP address " + GlobalConfig.Interface_IPAdress + "\n");
                return false;
            }
            // a client's thread runs once: a new one for each connection
            BiDiBNetUDPClientHandler uc = new BiDiBNetUDPClientHandler();
            uc.Interface_IPAdress = GlobalConfig.Interface_IPAdress;
            uc.TxtMessage += TxtMessageHandler;
            uc.NewMessage += NetMessageHandler;
            uc.SetEnqueuedEventRoutine();
            uc.Start();
            // its thread opens the socket, starts reading and ends
            for (int i = 0; i < 300 && uc.IsAlive(); i++)
            {
                Thread.Sleep(10);
            }
            if (uc.ClientSocket == null)
            {
                Log("%%ERROR: no UDP socket to " + uc.Interface_IPAdress + "\n");
                return false;
            }
            GlobalMsg.BiDiBUdpClient = uc;
            GlobalMsg.BiDiBmh.NetSend = uc.MsgToQueue;
            return true;
        }

        private void DisconnectNet()
        {
            if (GlobalMsg.BiDiBmh.NetSend != null)
            {
                GlobalMsg.BiDiBmh.NetSend = null;
                GlobalMsg.BiDiBUdpClient.Abort();
            }
        }

        /// <summary>
        /// One packet (FE ... FE) from the UDP client's thread.
        /// </summary>
        private void NetMessageHandler(object sender, MsgEventArgs e)
        {
            byte[] p = e._newmessageparam;
            if (!IsDisposed)
            {
                BeginInvoke((EventHandler)delegate { GlobalMsg.BiDiBmh.ExtractMsg(p); });
            }
        }
    }
}
