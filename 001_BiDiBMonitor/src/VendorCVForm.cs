/*
 * Declares helper types nested in the partial form class FormVendorCV, a message item class and a
 * generic producer/consumer queue. The queue keeps its items in a Queue guarded by one lock object
 * and signals a manual-reset wait handle. Submit enqueues under the lock, sets the handle and
 * raises Enqueued. In blocking mode GetMessage waits on the handle, dequeues under the lock and
 * resets the handle once nothing is left. Close only sets the handle, and the Clear overloads
 * remove all items or only the matching ones under the same lock.
 */
namespace BiDiBMonitor {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.IO.Ports;
    using System.Timers;

    using BiDiBLib;
    using DecoderCVHandler;
    using FastColoredTextBoxNS;
    using BiDiBPNode;
    using BiDiBLCNode;

    /// <summary>
    /// Description of VendorCVForm.
    /// </summary>
    public partial class FormVendorCV : Form {

        #region Radiobuttongroup for Macro

        /// <summary>
        /// Plain pair of a display name and an integer id, with no behaviour of its own.
        /// </summary>
        public class RadioGroupTwoItem {
            public string Name { get; set; }
            public int id { get; set; }
        }

        #endregion

        #region Bitparser

        /// <summary>
        /// Sixteen parallel slots: for each index n, bitn, valuen, ToolTipTextn and ToolTipn belong
        /// together. All members are plain auto-properties with no validation or defaults beyond
        /// null and zero.
        /// </summary>
        public class BitText {
            public string bit0 { get; set; }
            public string bit1 { get; set; }
            public string bit2 { get; set; }
            public string bit3 { get; set; }
            public string bit4 { get; set; }
            public string bit5 { get; set; }
            public string bit6 { get; set; }
            public string bit7 { get; set; }
            public string bit8 { get; set; }
            public string bit9 { get; set; }
            public string bit10 { get; set; }
            public string bit11 { get; set; }
            public string bit12 { get; set; }
            public string bit13 { get; set; }
            public string bit14 { get; set; }
            public string bit15 { get; set; }
            public byte value0 { get; set; }
            public byte value1 { get; set; }
            public byte value2 { get; set; }
            public byte value3 { get; set; }
            public byte value4 { get; set; }
            public byte value5 { get; set; }
            public byte value6 { get; set; }
            public byte value7 { get; set; }
            public byte value8 { get; set; }
            public byte value9 { get; set; }
            public byte value10 { get; set; }
            public byte value11 { get; set; }
            public byte value12 { get; set; }
            public byte value13 { get; set; }
            public byte value14 { get; set; }
            public byte value15 { get; set; }

            public byte rbits { get; set; }  // number of read bits

            public string ToolTipText0 { get; set; }
            public string ToolTipText1 { get; set; }
            public string ToolTipText2 { get; set; }
            public string ToolTipText3 { get; set; }
            public string ToolTipText4 { get; set; }
            public string ToolTipText5 { get; set; }
            public string ToolTipText6 { get; set; }
            public string ToolTipText7 { get; set; }
            public string ToolTipText8 { get; set; }
            public string ToolTipText9 { get; set; }
            public string ToolTipText10 { get; set; }
            public string ToolTipText11 { get; set; }
            public string ToolTipText12 { get; set; }
            public string ToolTipText13 { get; set; }
            public string ToolTipText14 { get; set; }
            public string ToolTipText15 { get; set; }

            public ToolTip ToolTip0 { get; set; }
            public ToolTip ToolTip1 { get; set; }
            public ToolTip ToolTip2 { get; set; }
            public ToolTip ToolTip3 { get; set; }
            public ToolTip ToolTip4 { get; set; }
            public ToolTip ToolTip5 { get; set; }
            public ToolTip ToolTip6 { get; set; }
            public ToolTip ToolTip7 { get; set; }
            public ToolTip ToolTip8 { get; set; }
            public ToolTip ToolTip9 { get; set; }
            public ToolTip ToolTip10 { get; set; }
            public ToolTip ToolTip11 { get; set; }
            public ToolTip ToolTip12 { get; set; }
            public ToolTip ToolTip13 { get; set; }
            public ToolTip ToolTip14 { get; set; }
            public ToolTip ToolTip15 { get; set; }
        }
        #endregion

        private enum FatherNodeMode : byte
        {
            nofather = 0,
            adrlongfather = 1,
            longfather = 2,
            intfather = 3,
        }

        /// <summary>
        /// The underlying values are not contiguous: 1 to 4, then 0x20, 0x31 and 0x41. Any code
        /// that casts or compares these as bytes depends on these explicit numbers, so they must
        /// not be renumbered.
        /// </summary>
        private enum WAction : byte
        {
            Nothing = 0,
            ReadOneCV = 1,
            WriteOneCV = 2,
            ReadAllCVs = 3,
            WriteAllCVs = 4,
            ReadPerm = 0x20,
            ReadAllSubCVs = 0x31,   // passive subs
            WriteAllSubCVs = 0x41,  // not needed at the moment
        }
    }

    public class MessageQueueItem
    {
        public byte msgnenum { get; set; }

        // only needed for GetNode, SetNode and SetTrack Messages:
        public int position { get; set; }
        /// <summary>
        /// Both arrays are public fields allocated with fixed sizes for every new item: two bytes
        /// for AllowedAnswers and 256 for message.
        /// </summary>
        public byte[] AllowedAnswers = new byte[2];
        public byte[] message = new byte[256];

    }


    /// <summary>
    /// Inside this class the name MessageQueueItem is the generic type parameter, not the class
    /// declared above, so the queue accepts any item type.
    /// </summary>
    public class BiDiBMessageQueue<MessageQueueItem>
    {
        public BiDiBMessageQueue()
        {
            // The parameterless constructor makes GetMessage wait for the handle before dequeuing.
            IsBlocking = true;
        }

        public BiDiBMessageQueue(bool blocking)
        {
            this.IsBlocking = blocking;
        }
        // Producer/Consumer Queue.
        Queue<MessageQueueItem> MessageQueue = new Queue<MessageQueueItem>();
        /// <summary>
        /// Starts unsignaled, so a blocking GetMessage on a new, empty queue waits until Submit or
        /// Close sets it. As a manual-reset handle it stays set, and releases every waiter, until
        /// GetMessage resets it.
        /// </summary>
        EventWaitHandle FWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        public EventWaitHandle WaitHandle { get { return FWaitHandle; } }
        object LockObject = new object();
        bool IsBlocking;

        /// <summary>
        /// Gets fired everytime a message is enqueued.
        /// </summary>
        public event EventHandler Enqueued;

        /// <summary>
        /// Is called when a new message is enqueued.
        /// </summary>
        protected virtual void OnEnqueued()
        {
            // With no subscribers nothing is raised; handlers run on the thread that called
            // Submit.
            if (Enqueued != null)
            {
                Enqueued(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Makes the blocking Worker thread to exit.
        /// </summary>
        public void Close()
        {
            // Sets the handle without enqueuing anything, so consumers blocked at that moment wake
            // up. If the queue is empty they return default (null for reference types), and the
            // first of them resets the handle again, so later calls block once more.
            FWaitHandle.Set();
        }

        /// <summary>
        /// Submit a new message to the queue.
        /// </summary>
        /// <param name="msg">Message to be submitted.</param>
        public void Submit(MessageQueueItem msg)
        {
            lock (LockObject)
            {
                MessageQueue.Enqueue(msg);
            }
            // The handle is set and the event raised only after the lock is released, so the item
            // is already in the queue when a consumer wakes.
            FWaitHandle.Set();
            OnEnqueued();
        }

        /// <summary>
        /// Remove first enqueued message from the queue.
        /// </summary>
        /// <returns>First enqueued message.</returns>
        public MessageQueueItem GetMessage()
        {
            // In non-blocking mode there is no wait, and an empty queue yields default at once.
            if (IsBlocking)
            {
                FWaitHandle.WaitOne();
            }
            MessageQueueItem m = default(MessageQueueItem);
            lock (LockObject)
            {
                if (MessageQueue.Count > 0)
                {
                    m = MessageQueue.Dequeue();
                }
                // The handle is reset only when no items remain. With a backlog of three items,
                // three successive calls return without waiting, and only the third resets the
                // handle.
                if (IsBlocking && MessageQueue.Count < 1)
                {
                    FWaitHandle.Reset();
                }
            }
            return m;
        }

        /// <summary>
        /// Gets the number of mssages in the queue.
        /// </summary>
        /// <returns>Number of enqueued messages.</returns>
        public int Count()
        {
            int count = 0;
            lock (LockObject)
            {
                // The count is read under the lock, but it is only a snapshot; other threads can
                // change it right after the method returns.
                count = MessageQueue.Count;
            }
            return count;
        }

        /// <summary>
        /// Clears the entire message queue.
        /// </summary>
        public void Clear()
        {
            lock (LockObject)
            {
                // Neither Clear overload touches the wait handle. If the handle was set, a
                // blocking GetMessage after clearing returns default without waiting, then resets
                // it.
                BiDiBMessageQueue<MessageQueueItem>.Clear(MessageQueue);
            }
        }

        /// <summary>
        /// Clears the entire message queue according to a given criterion.
        /// </summary>
        /// <param name="removalCriterion">Messages adhering to this function shall be removed.</param>
        public void Clear(Func<MessageQueueItem, bool> removalCriterion)
        {
            lock (LockObject)
            {
                BiDiBMessageQueue<MessageQueueItem>.Clear(MessageQueue, removalCriterion);
            }
        }

        #region auxiliary methods for clearing message queues
        private static void Clear(Queue<MessageQueueItem> queue)
        {
            queue.Clear();
        }

        /// <summary>
        /// A null criterion clears everything. Otherwise every item is drained into a temporary
        /// queue and those kept are moved back, which preserves their order. Example: [a, b, c]
        /// with the criterion true only for b gives [a, c].
        /// </summary>
        private static void Clear(Queue<MessageQueueItem> queue, Func<MessageQueueItem, bool> removalCriterion)
        {
            if (removalCriterion == null)
            {
                queue.Clear();
                return;
            }
            var newqueue = new Queue<MessageQueueItem>();
            while (queue.Count > 0) {
                var msg = queue.Dequeue();
                if (!removalCriterion(msg))
                {
                    newqueue.Enqueue(msg);
                }
            }
            while (newqueue.Count > 0)
            {
                queue.Enqueue(newqueue.Dequeue());
            }
        }
        #endregion
    }
}
