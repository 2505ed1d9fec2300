using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace BiDiBLib
{
    /// <summary>
    /// The type parameter is named MessageQueueItem and hides the class of that name, so this queue
    /// holds any T and never reads MessageQueueItem fields.
    /// </summary>
    public class BiDiBMessageQueue<MessageQueueItem>
    {
        // events
        private EventHandler g; // generic event

        // more fields
        private bool IsBlocking;
        private Queue<MessageQueueItem> MessageQueue = new Queue<MessageQueueItem>();
        /// <summary>
        /// Manual reset: the handle stays signaled while items remain, so every GetMessage call
        /// passes until the queue is drained and reset.
        /// </summary>
        private EventWaitHandle FWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        private object LockObject = new object();

        // constructor(s)
        public BiDiBMessageQueue()
        {
            IsBlocking = true;
        }

        public BiDiBMessageQueue(bool blocking)
        {
            IsBlocking = blocking;
        }

        // WaitHandle property
        public EventWaitHandle WaitHandle
        {
            get
            {
                return FWaitHandle;
            }
        }

        // events
        public event EventHandler Enqueued
        {
            // Lock-free subscribe: retries Delegate.Combine until no other thread swapped the
            // handler list in between.
            add
            {
                EventHandler e, x, ar;
                e = this.g;
                do
                {
                    x = e;
                    ar = (EventHandler)Delegate.Combine(x, value);
                    e = Interlocked.CompareExchange<EventHandler>(ref this.g, ar, x);
                }
                while (e != x);
            }
            // Lock-free unsubscribe, same retry loop as add so concurrent add and remove never
            // lose a handler.
            remove
            {
                EventHandler e, x, ar;
                e = this.g;
                do
                {
                    x = e;
                    ar = (EventHandler)Delegate.Remove(x, value);
                    e = Interlocked.CompareExchange<EventHandler>(ref this.g, ar, x);
                }
                while (e != x);
            }
        }

        // event handling
        protected virtual void OnEnqueued()
        {
            // The handler is raised on the thread that called Submit, not the thread that reads
            // the queue.
            if (g != null)
            {
                g(this, EventArgs.Empty);
            }

        }

        // methods
        public void Close()
        {
            // set WaitHandle to break blocking GetMessage()
            // (for example when shutting down the GUI)
            FWaitHandle.Set();
        }

        /// <summary>
        /// The item is enqueued under the lock before the handle is set, so a woken reader always
        /// finds it.
        /// </summary>
        public void Submit(MessageQueueItem msg)
        {
            lock (LockObject)
            {
                // enqueue message
                MessageQueue.Enqueue(msg);
            }


            // signal WaitHandle so that GetMessage() can take the 
            // message from the queue and let it be processed
            // when GetMessage() passes the WaitHandle.WaitOne() statement
            FWaitHandle.Set();

            // signal Enqueued event
            OnEnqueued();
        }

        // gets a message from the queue and returns that message to the caller
        public MessageQueueItem GetMessage()
        {
            // wait for WaitHandle to be signaled
            if (IsBlocking)
                FWaitHandle.WaitOne();

            // Stays default (null for reference types) when Close released the wait on an empty
            // queue or when not blocking.
            MessageQueueItem m = default(MessageQueueItem);

            lock (LockObject)
            {
                // get message from queue
                if (MessageQueue.Count > 0)
                    m = MessageQueue.Dequeue();

                // reset WaitHandle if queue is empty
                if (IsBlocking && MessageQueue.Count < 1)
                    FWaitHandle.Reset();

                // Reset happens inside the lock, so a Submit racing with it either lands before
                // (count above zero, no reset) or sets the handle again after.
                return m;
            }
        }

        /// <summary>
        /// Snapshot only; the count can change as soon as the lock is released.
        /// </summary>
        public int Count()
        {
            int i = 0;

            lock (LockObject)
            {
                i = MessageQueue.Count;
            }

            return i;
        }

        public void Clear()
        {
            lock (LockObject)
            {
                Clear(MessageQueue);
            }

        }

        /// <summary>
        /// Removes every item for which removalCriterion returns true and keeps the rest in their
        /// order; null clears all.
        /// </summary>
        public void Clear(Func<MessageQueueItem, bool> removalCriterion)
        {
            lock (LockObject)
            {
                Clear(MessageQueue, removalCriterion);
            }
        }

        private static void Clear(Queue<MessageQueueItem> queue)
        {
            queue.Clear();
        }

        private static void Clear(Queue<MessageQueueItem> queue, Func<MessageQueueItem, bool> removalCriterion)
        {
            if (removalCriterion == null)
            {
                // no parameter assigned: same as Clear(queue)
                queue.Clear();
                return;
            }

            // temporary queue for the items that are kept
            Queue<MessageQueueItem> temp = new Queue<MessageQueueItem>();

            // transfer all items of the queue to the temporary queue
            // discard these items that match removalCriterion
            while (queue.Count > 0)
            {
                // Items are cycled through a second queue because Queue has no removal from the
                // middle.
                MessageQueueItem o = queue.Dequeue();
                if (!removalCriterion(o))
                    temp.Enqueue(o);
            }

            // transfer back
            while (temp.Count > 0)
            {
                queue.Enqueue(temp.Dequeue());
            }

        }

    }

}
