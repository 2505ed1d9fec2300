/*
 * Provides a FIFO of outgoing items guarded by a lock, along with the item type it holds. Submit
 * enqueues under the lock, sets a manual-reset wait handle and raises Enqueued synchronously on
 * the submitting thread. A blocking GetMessage waits on that handle, dequeues under the lock and
 * resets the handle once the queue is empty. Close sets the handle so waiting readers wake and
 * receive the default value if nothing is queued, and Clear empties the queue or removes only the
 * items a predicate matches.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace BiDiBLib
{
    public class NetOutClientMessageQueueItem
    {
        /// <summary>
        /// Number of valid bytes at the start of msg; the sender copies only that many.
        /// </summary>
        public byte len { get; set; }
        public byte[] msg = new byte[64];
    }
    /// <summary>
    /// The type parameter shares its name with the item class, so inside this class that name means
    /// the type argument, not the class above; default(...) is null for reference types.
    /// </summary>
    public class NetOutClientMessageQueue<NetOutClientMessageQueueItem>
    {
        public event EventHandler Enqueued;
        bool IsBlocking;
        Queue<NetOutClientMessageQueueItem> MessageQueueClientNetOut = new Queue<NetOutClientMessageQueueItem>();
        /// <summary>
        /// Manual reset: it stays set while items may be waiting, so several readers can pass until
        /// one empties the queue and resets it.
        /// </summary>
        EventWaitHandle FWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        Object LockObject = new Object();

        public NetOutClientMessageQueue()
            : this(true)
        {
        }

        public NetOutClientMessageQueue(bool blocking)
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

        public void Submit(NetOutClientMessageQueueItem msg)
        {
            lock (LockObject)
                MessageQueueClientNetOut.Enqueue(msg);

            FWaitHandle.Set();
            // Raised after the lock is released, so other threads can submit or read while
            // handlers run.
            OnEnqueued();
        }

        public NetOutClientMessageQueueItem GetMessage()
        {
            // Blocking readers wait here until Submit or Close sets the handle; after Close on an
            // empty queue the result is the default value.
            if (IsBlocking) FWaitHandle.WaitOne();
            NetOutClientMessageQueueItem msg = default(NetOutClientMessageQueueItem);
            lock (LockObject)
            {
                if (MessageQueueClientNetOut.Count > 0)
                    msg = MessageQueueClientNetOut.Dequeue();
                // Checked and reset while holding the lock, so an item enqueued by Submit is
                // either counted here or followed by Submit's own Set.
                if (IsBlocking && (MessageQueueClientNetOut.Count < 1)) FWaitHandle.Reset();
                return msg;
            }
        }

        public int Count()
        {
            int queueLen = 0;
            lock (LockObject)
            {
                queueLen = MessageQueueClientNetOut.Count;
            }

            return queueLen;
        }

        public void Clear()
        {
            lock (LockObject)
            {
                Clear(MessageQueueClientNetOut);
            }
        }

        /// <summary>
        /// A null predicate clears everything.
        /// </summary>
        public void Clear(Func<NetOutClientMessageQueueItem, bool> removalCriterion)
        {
            lock (LockObject)
            {
                Clear(MessageQueueClientNetOut, removalCriterion);
            }
        }

        static void Clear(Queue<NetOutClientMessageQueueItem> queue)
        {
            queue.Clear();
        }

        /// <summary>
        /// Rebuilds the queue through a second queue so kept items keep their order. The wait
        /// handle is not touched, so a blocking GetMessage may still pass and return the default
        /// value.
        /// </summary>
        static void Clear(Queue<NetOutClientMessageQueueItem> queue, Func<NetOutClientMessageQueueItem, bool> removalCriterion)
        {
            if (removalCriterion == null)
            {
                queue.Clear();
                return;
            }

            // keep items that don't match the removal criterion
            Queue<NetOutClientMessageQueueItem> keeperQueue = new Queue<NetOutClientMessageQueueItem>();
            while (queue.Count > 0)
            {
                NetOutClientMessageQueueItem item = queue.Dequeue();
                if (!removalCriterion(item))
                    keeperQueue.Enqueue(item);
            }

            // put back the keeper items
            while (keeperQueue.Count > 0)
                queue.Enqueue(keeperQueue.Dequeue());
        }
    }
}
