/*
 * A double-ended queue kept in a ring buffer. The front element sits at startOffset, and logical
 * index i maps to slot (startOffset + i) % buffer.Length. Both Add methods grow the buffer before
 * writing. Growing copies the elements in logical order to the start of the new array and resets
 * startOffset to 0. Both Remove methods reset the freed slot to default.
 */
using System;

namespace ContourTool.Editor
{
    /// <summary>
    /// 両端から出し入れできるリングバッファ。満杯になると2のべき乗の容量に広げる。
    /// </summary>
    public class Deque<T>
    {
        private T[] buffer;
        /// <summary>
        /// The slot of the front element. It is only meaningful while Count &gt; 0.
        /// </summary>
        private int startOffset;

        public Deque(int capacity)
        {
            buffer = new T[capacity];
        }

        public int Count { get; private set; }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                // With Length 8, startOffset 6 and index 3, the slot is (6 + 3) % 8 = 1.
                return buffer[(startOffset + index) % buffer.Length];
            }
        }

        public void Clear()
        {
            Array.Clear(buffer, 0, buffer.Length);
            startOffset = 0;
            Count = 0;
        }

        public void AddBack(T item)
        {
            EnsureCapacity(Count + 1);
            buffer[(startOffset + Count) % buffer.Length] = item;
            Count++;
        }

        public void AddFront(T item)
        {
            EnsureCapacity(Count + 1);
            // Adding buffer.Length before the modulo keeps the result non-negative: startOffset 0
            // with Length 8 becomes 7.
            startOffset = (startOffset - 1 + buffer.Length) % buffer.Length;
            buffer[startOffset] = item;
            Count++;
        }

        public T RemoveFront()
        {
            if (Count == 0)
                throw new InvalidOperationException("The Deque is empty");
            T item = buffer[startOffset];
            // Resetting the slot stops the buffer from still holding the removed item.
            buffer[startOffset] = default(T);
            startOffset = (startOffset + 1) % buffer.Length;
            Count--;
            return item;
        }

        public T RemoveBack()
        {
            if (Count == 0)
                throw new InvalidOperationException("The Deque is empty");
            // The back element is the last of Count slots counted from startOffset, wrapped around
            // the buffer.
            int index = (startOffset + Count - 1) % buffer.Length;
            T item = buffer[index];
            buffer[index] = default(T);
            Count--;
            return item;
        }

        private void EnsureCapacity(int count)
        {
            if (count <= buffer.Length)
                return;
            // The copy reads through the indexer, so a wrapped sequence is unrolled with its front
            // at slot 0. That is why startOffset is set to 0 afterwards.
            T[] newBuffer = new T[DequeUtility.ClosestPowerOfTwoGreaterThan(count)];
            for (int i = 0; i < Count; i++)
                newBuffer[i] = this[i];
            buffer = newBuffer;
            startOffset = 0;
        }
    }
}
