/*
 * Implements a LIFO stack whose newest items sit in an in-memory deque while older ones spill,
 * Capacity at a time, to binary page files under WorkDir\\Name. Push pages out the full buffer
 * before adding, and Pop and Peek page in the newest file only when the buffer is empty, so the
 * buffer never exceeds Capacity items; a Capacity of 0 keeps everything in memory.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ContourTool.Editor
{
    public class ExternalStack<T>
    {
        private string Name;
        private int Capacity;
        private string WorkDir;
        private int PageCount;
        private Deque<T> PageBuffer;

        /// <summary>
        /// An empty name becomes a millisecond timestamp, and construction wipes any page directory
        /// left under the same name.
        /// </summary>
        public ExternalStack(string name = "", int capacity = 0, string workDir = ".\\Temp")
        {
            if (name == "")
            {
                name = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
            Name = name;
            Capacity = capacity;
            WorkDir = workDir;
            PageBuffer = new Deque<T>(Capacity);
            PageClear();
        }

        public int Count
        {
            get
            {
                return PageCount + PageBuffer.Count;
            }
        }

        public void Clear()
        {
            PageBuffer.Clear();
            PageClear();
        }

        /// <summary>
        /// Reading SaveDir creates the directory, which is then deleted recursively with all its
        /// pages; the next access recreates it.
        /// </summary>
        private void PageClear()
        {
            if (Capacity > 0)
            {
                Directory.Delete(SaveDir, true);
                PageCount = 0;
            }
        }

        /// <summary>
        /// Writes the Capacity oldest items from the buffer front into a file named by PageCount
        /// before the write, e.g. with Capacity 10 the eleventh Push writes items 1 to 10 to
        /// 0000000000, leaving PageCount 10 and one item buffered.
        /// </summary>
        private void PageOut()
        {
            if (Capacity > 0 && PageBuffer.Count >= Capacity)
            {
                using (FileStream fileStream = new FileStream(
                    System.IO.Path.Combine(SaveDir, String.Format("{0:D10}", PageCount)), FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    for (int i = 0; i < Capacity; ++i)
                    {
                        binFormatter.Serialize(fileStream, PageBuffer.RemoveFront());
                        ++PageCount;
                    }
                }
            }
        }

        public void Push(T anObject)
        {
            PageOut();
            PageBuffer.AddBack(anObject);
        }

        private void PageIn()
        {
            if (Capacity > 0 && PageBuffer.Count <= 0 && PageCount > 0)
            {
                // The newest page is named PageCount minus Capacity, e.g. 0000000000 when
                // PageCount is 10.
                string filePath = System.IO.Path.Combine(SaveDir, String.Format("{0:D10}", PageCount - Capacity));
                using (FileStream fileStream = new FileStream(
                    filePath, FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    Deque<T> buffer = new Deque<T>(Capacity);
                    for (int i = 0; i < Capacity; ++i)
                    {
                        buffer.AddBack((T)(binFormatter.Deserialize(fileStream)));
                    }
                    // Moving items from the temporary buffer's back to PageBuffer's front keeps
                    // file order, so the last item written ends up on top.
                    for (int i = 0; i < Capacity; ++i)
                    {
                        PageBuffer.AddFront(buffer.RemoveBack());
                        --PageCount;
                    }
                }
                File.Delete(filePath);
            }
        }

        public T Pop()
        {
            PageIn();
            return PageBuffer.RemoveBack();
        }

        public T Peek()
        {
            PageIn();
            return PageBuffer[PageBuffer.Count - 1];
        }

        public override string ToString()
        {
            return Name;
        }

        private string SaveDir
        {
            get
            {
                string path;
                path = System.IO.Path.Combine(WorkDir, Name);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
    }
}
