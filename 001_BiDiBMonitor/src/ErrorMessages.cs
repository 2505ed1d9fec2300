/*
 * Declares a class whose only member is a public one-element byte array.
 */
using System.Windows.Forms;

namespace BiDiBMonitor
{
    class ErrorMessages
    {
        public byte[] types = new byte[1];
    }
}
