using System;
using System.Windows.Forms;

namespace BiDiBLib
{
    public class MessageQueueItem
    {
        /// <summary>
        /// Two slots for the message numbers accepted as follow-up answers while this item is
        /// processed.
        /// </summary>
        public byte[] AllowedAnswers = new byte[2]; //Array für erlaubte Folgenachrichten während der Bearbeitung
        public byte msgnenum { get; set; }
        public int position { get; set; }
        public int MsgStart { get; set; }
        public int MsgLen { get; set; }
        /// <summary>
        /// Fixed 256-byte buffer; MsgStart and MsgLen select the part in use.
        /// </summary>
        public byte[] message = new byte[256]; //Array für allgemeinen Zugriff
        public byte CommandForTread { get; set; }
    }
}
