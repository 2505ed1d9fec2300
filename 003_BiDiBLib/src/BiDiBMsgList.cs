using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BiDiBLib
{
    /// Argument class of the "new msg in received list" event
    public class MsgListEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the whole received list, not only the newest entry.
        /// </summary>
        public List<MessageParam> MessageList; //full list of all received messages
        /// <summary>
        /// Handlers pass ThreadID back so the matching queue item can be removed.
        /// </summary>
        public int ThreadID = 0; //id to find the correct queue item which can be deleted
    }

    /// Argument class of the "new msg in received" event
    public class MsgEventArgs : EventArgs
    {
        public string _newmessagestring; //text of the message with formatted output
        public byte[] _newmessageparam; //message received as binary
        public byte[] _adr; //Adress of the node received message
        public byte _MsgNum; //internal ENUM of the message
        /// <summary>
        /// Toggles with each received message, so a repeated value marks a message seen twice.
        /// </summary>
        public byte MsgSeqNum; //Sequence number of the message (toggles per received message)
        public int ThreadID = 0; //id to find the correct queue item which can be deleted
    }
    /// Argument class of the specified command events
    public class CommandEventArgs : EventArgs
    {
        public byte[] _adr; //Adress of command
        /// <summary>
        /// For mirror nodes this carries the open or closed event value.
        /// </summary>
        public byte Command; //internal ENUM of the command BiDiB_EVENT_OPEN or CLOSED for mirror nodes
        public byte param;
        public int ThreadID = 0; //id to find the correct queue item which can be deleted
    }
    /// Arguments class of the "new info text" event
    public class TxtEventArgs : EventArgs
    {
        public string _newmessage; //string to display in textbox
        public byte[] _adr;
        /// <summary>
        /// When true the display adds a timestamp before the text.
        /// </summary>
        public bool _TimeStamp; //Control if the a timestamp is added or not
        /// <summary>
        /// When true the text goes both to the log file and to the textbox.
        /// </summary>
        public bool _LogToFileAndTextbox; //Control if the text is logged to the file and control "textboxData"
        public int ThreadID = 0; //id to find the correct queue item which can be deleted
    }
}
