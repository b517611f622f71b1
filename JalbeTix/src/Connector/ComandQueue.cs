/*
 * Holds Packed commands in first-in, first-out order as a thin wrapper around a generic queue.
 */
using System.Collections.Generic;

namespace JalbeTix.Connector
{
    /// <summary>
    /// Хранит в себе последовательность команд
    /// </summary>
    class ComandQueue
    {

        private Queue<Packed> packQueue = new Queue<Packed>(); //очередь команд

        public void Enqueue(Packed pack)
        {
            packQueue.Enqueue(pack);
        }

        /// <summary>
        /// Queue&lt;T&gt;.Dequeue throws InvalidOperationException when the queue is empty, so
        /// check Count first.
        /// </summary>
        public Packed Dequeue()
        {
            return packQueue.Dequeue();
        }

        public int Count
        {
            get
            {
                return packQueue.Count;
            }
        }

    }
}
