/*
 * Holds outgoing items in a FIFO guarded by a lock, with a manual-reset wait handle. Submit
 * enqueues, sets the handle and raises Enqueued on the submitting thread; a blocking GetMessage
 * waits for the handle, dequeues, and resets it when the queue runs empty. Close wakes waiting
 * readers, who then receive the default value if nothing is queued. Clear drops all items or only
 * those a predicate matches, keeping the rest in order, in the same way as
 * NetOutClientMessageQueue but over its own item type.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace BiDiBLib
{
    public class NetOutMessageQueueItem
    {
        /// <summary>
        /// Count of valid bytes at the start of msg, which begins as a 64-byte array.
        /// </summary>
        public byte len { get; set; }
        public byte[] msg = new byte[64];
    }
    /// <summary>
    /// The type parameter's name matches the item class, so within this class it denotes the type
    /// argument; default(...) yields null for reference types.
    /// </summary>
    public class NetOutMessageQueue<NetOutMessageQueueItem>
    {
        public event EventHandler Enqueued;
        bool IsBlocking;
        Queue<NetOutMessageQueueItem> MessageQueueNetOut = new Queue<NetOutMessageQueueItem>();
        EventWaitHandle FWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        Object LockObject = new Object();

        public NetOutMessageQueue()
            : this(true)
        {
        }

        public NetOutMessageQueue(bool blocking)
        {
            IsBlocking = blocking;
        }

        public EventWaitHandle WaitHandle
        {
            get { return FWaitHandle; }
        }

        protected virtual void OnEnqueued()
        {
            if (Enqueued != null)
                Enqueued(this, EventArgs.Empty);
        }

        public void Close()
        {
            FWaitHandle.Set();
        }

        public void Submit(NetOutMessageQueueItem msg)
        {
            lock (LockObject)
                MessageQueueNetOut.Enqueue(msg);

            FWaitHandle.Set();
            OnEnqueued();
        }

        public NetOutMessageQueueItem GetMessage()
        {
            // When blocking, this returns only after Submit or Close sets the handle; non-blocking
            // readers get the default value from an empty queue without waiting.
            if (IsBlocking) FWaitHandle.WaitOne();
            NetOutMessageQueueItem msg = default(NetOutMessageQueueItem);
            lock (LockObject)
            {
                if (MessageQueueNetOut.Count > 0)
                    msg = MessageQueueNetOut.Dequeue();
                // Non-blocking queues never reset the handle here.
                if (IsBlocking && (MessageQueueNetOut.Count < 1)) FWaitHandle.Reset();
                return msg;
            }
        }

        public int Count()
        {
            int queueLen = 0;
            lock (LockObject)
            {
                queueLen = MessageQueueNetOut.Count;
            }

            return queueLen;
        }

        public void Clear()
        {
            lock (LockObject)
            {
                Clear(MessageQueueNetOut);
            }
        }

        public void Clear(Func<NetOutMessageQueueItem, bool> removalCriterion)
        {
            lock (LockObject)
            {
                Clear(MessageQueueNetOut, removalCriterion);
            }
        }

        static void Clear(Queue<NetOutMessageQueueItem> queue)
        {
            queue.Clear();
        }

        /// <summary>
        /// Kept items keep their order because they are dequeued and re-enqueued in sequence; the
        /// wait handle is left as it was.
        /// </summary>
        static void Clear(Queue<NetOutMessageQueueItem> queue, Func<NetOutMessageQueueItem, bool> removalCriterion)
        {
            if (removalCriterion == null)
            {
                queue.Clear();
                return;
            }

            // keep items that don't match the removal criterion
            Queue<NetOutMessageQueueItem> keeperQueue = new Queue<NetOutMessageQueueItem>();
            while (queue.Count > 0)
            {
                NetOutMessageQueueItem item = queue.Dequeue();
                if (!removalCriterion(item))
                    keeperQueue.Enqueue(item);
            }

            // put back the keeper items
            while (keeperQueue.Count > 0)
                queue.Enqueue(keeperQueue.Dequeue());
        }
    
    }

}
