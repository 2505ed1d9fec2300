/*
 * Keeps a list of accessory entries keyed by accessory number, bound to an ObjectListView, and
 * passes outgoing message batches, single messages and text log lines to subscribers through
 * events. InitHandler should run first: it resets the state and binds the view to the same list
 * object, so BuildList later shows any changes to that list. addset inserts or updates an entry
 * and can refresh the view. AskNode_MSG_ACCESSORY_GET sends one MSG_ACCESSORY_GET per accessory
 * index through the message-list event, in batches.
 */
using System;
using System.Collections.Generic;
using BiDiBLib;
using BrightIdeasSoftware;

namespace BiDiBAccessoryMacroPlugIn
{
    public class AccessoryHandler
    {
        /// <summary>
        /// Per-accessory state; aspects holds a state code per aspect index, which addset sets to 1
        /// (cleared) or 2 (start aspect).
        /// </summary>
        public class Accessory
        {
            public byte num;
            public byte total;
            public byte execute;
            public byte wait;
            public byte aspect;
            public byte setaspect;
            public byte start;
            public byte[] aspects = new byte[50];
        }

        public List<Accessory> AccessoryList = new List<Accessory>();

        /// <summary>
        /// Wrapper whose add and remove forward to NewMsgListEvent, so handlers subscribed under
        /// either name receive the same raises.
        /// </summary>
        public event EventHandler<MsgListEventArgs> NewMessageList
        {
            add { NewMsgListEvent += value; }
            remove { NewMsgListEvent -= value; }
        }

        public event EventHandler<MsgListEventArgs> NewMsgListEvent;
        protected virtual void OnNewMessageList(List<MessageParam> ml)
        {
            MsgListEventArgs e = new MsgListEventArgs();
            e.MessageList = ml;
            // With no subscribers the list is dropped silently.
            if (NewMsgListEvent != null)
                NewMsgListEvent(this, e);
        }
        public void SendMessageList(List<MessageParam> ml)
        {
            OnNewMessageList(ml);
        }

        public event EventHandler<MsgEventArgs> NewMessage
        {
            add { NewMsgEvent += value; }
            remove { NewMsgEvent -= value; }
        }

        public event EventHandler<MsgEventArgs> NewMsgEvent;
        protected virtual void OnNewMessage(byte[] adr,string mname, byte[] nm)
        {
            MsgEventArgs e = new MsgEventArgs();
            e._newmessagestring = mname;
            e._newmessageparam = nm;
            e._adr = adr;
            if (NewMsgEvent != null)
                NewMsgEvent(this, e);
        }
        public void OnRemoteNewMessage(byte[] adr, string mname, byte[] nm)
        {
            OnNewMessage(adr, mname, nm);
        }


        public event EventHandler<TxtEventArgs> TxtMessage
        {
            add { TxtMsgEvent += value; }
            remove { TxtMsgEvent -= value; }
        }

        public event EventHandler<TxtEventArgs> TxtMsgEvent;
        protected virtual void OnTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            TxtEventArgs e = new TxtEventArgs();
            e._newmessage = nm;
            e._adr = adr;
            e._TimeStamp = timestamp;
            e._LogToFileAndTextbox = bothlogs;
            if (TxtMsgEvent != null)
                TxtMsgEvent(this, e);
        }
        public void OnRemoteTxtMessage(string nm, byte[] adr, bool timestamp, bool bothlogs)
        {
            byte[] localadr = new byte[4];
            // A null address is replaced by a new four-byte array, so text subscribers always
            // receive a non-null address.
            if (adr == null)
                adr = localadr;
            OnTxtMessage(nm, adr, timestamp, bothlogs);
        }

        public bool AlreadyRead;
        public uint DebugLevel;
        public bool delang;
        public byte MaxAccessories;

        private ObjectListView OLVAcc;

        public void InitHandler(bool _delang, uint _debuglevel, ObjectListView MainOLV)
        {
            // Clearing rather than replacing the list keeps the instance the view was given by
            // SetObjects.
            AccessoryList.Clear();
            AlreadyRead = false;
            DebugLevel = _debuglevel;
            delang = _delang;
            MaxAccessories = 0;

            OLVAcc = MainOLV;
            OLVAcc.ShowGroups = false;
            OLVAcc.SetObjects(AccessoryList);
        }

        public bool addset(byte _num, byte _aspect, byte _total, byte _execute, byte _wait, bool OLVRefresh)
        {
            Accessory Entr;
            bool NewEntry = false;
            // Lookup by num makes addset an upsert, so addset never creates two entries with the
            // same number.
            Entr = AccessoryList.Find(Item => Item.num == _num);
            if (Entr == null)
            {
                Entr = new Accessory();
                Entr.num = _num;
                NewEntry = true;
            }
            Entr.total = _total;
            Entr.execute = _execute;
            Entr.aspect = _aspect;
            Entr.setaspect = _aspect;
            Entr.start = 1;
            Entr.wait = _wait;
            // Resets at most the first 50 aspects. For example, total = 3 and aspect = 1 give
            // aspects[0..2] = 1, 2, 1. Indexes at or above total keep their earlier values.
            for (int i = 0; i < _total && i < Entr.aspects.Length; i++)
                Entr.aspects[i] = 1; //clear all stats
            if (_aspect < 50)
                Entr.aspects[_aspect] = 2; //set to start value
            // Debug text is produced only for levels 3 to 29.
            if (DebugLevel > 2 && DebugLevel < 30)
                OnRemoteTxtMessage("%%ACCESSORY: addset - num = " + _num + ", Aspect = " + _aspect +
                                   ", total = " + _total + ", execute = " + _execute + ", wait = " + _wait + "\n", null,
                    true, true);
            // New entries are appended only after all their fields are set.
            if (NewEntry)
                AccessoryList.Add(Entr);
            // The view is rebuilt only on request and only after InitHandler has supplied it.
            if (OLVRefresh && (OLVAcc!=null)) OLVAcc.BuildList();
            return NewEntry;
        }

        /// <summary>
        /// Removes the first entry with that number and returns whether one was found. The view is
        /// not rebuilt here.
        /// </summary>
        public bool remove(byte _num)
        {
            bool ret = false;
            Accessory Entr;
            Entr = AccessoryList.Find(Item => Item.num == _num);
            if (Entr != null)
            {
                AccessoryList.Remove(Entr);
                ret = true;
            }
            return ret;
        }

        public bool AskNode_MSG_ACCESSORY_GET(byte adr1, byte adr2, byte adr3, byte adr4, byte maxacc)
        {
            bool ret = false;
            int precount = 0;
            List<MessageParam> NL = new List<MessageParam>();
            // Because i is a byte and maxacc at most 255, the loop ends. maxacc = 0 sends nothing.
            for (byte i = 0; i < maxacc; i++)
            {
                MessageParam LNMsg = new MessageParam();
                LNMsg.adr[0] = adr1;
                LNMsg.adr[1] = adr2;
                LNMsg.adr[2] = adr3;
                LNMsg.adr[3] = adr4;
                LNMsg.Param = new byte[1];
                LNMsg.Param[0] = i;
                LNMsg.ParamCount = 1;
                LNMsg.MsgENUM = 0x39; //MSG_ACCESSORY_GET
                LNMsg.MessageString = "MSG_ACCESSORY_GET";
                NL.Add(LNMsg);
                precount++;
                // Sends in batches of four. For example, maxacc = 10 sends batches of 4, 4 and 2
                // messages.
                if (precount > 3)
                {
                    // The same list object is cleared and refilled after this call, so handlers
                    // must read or copy it before returning.
                    SendMessageList(NL);
                    precount = 0;
                    NL.Clear();
                }
            }
            // Sends the last batch when maxacc is not a multiple of four.
            if (NL.Count > 0)
            {
                SendMessageList(NL);
                precount = 0;
                NL.Clear();
            }
            return ret;
        }
    }
}
