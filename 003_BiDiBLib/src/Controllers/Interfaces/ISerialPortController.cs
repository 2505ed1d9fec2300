/*
 * Declares a serial link: set port and baud rate, open, close, send bytes, and a settable callback
 * for received bytes.
 */
using BiDiBLib;
using System;

namespace BiDiBLib.Controllers.Interfaces
{
    public interface ISerialPortController
    {
        void Initialize(string comPort, int baudRate);
        bool SendMessage(byte[] messageBytes, int byteCount, bool simulate = false);
        bool Open();
        void Close();
        

        Action<byte[]> ProcessReceivedData { get; set; }
    }
}
