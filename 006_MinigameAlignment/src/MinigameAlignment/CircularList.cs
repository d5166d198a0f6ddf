using System.Collections.Generic;
using UnityEngine;

namespace MinigameAlignment
{
    /// <summary>
    /// Fixed-size ring buffer, pre-filled with default values. Add overwrites the oldest slot once
    /// full.
    /// </summary>
    public class CircularList<T> where T : struct
    {
        private List<T> list;
        private int currentIndex;
        private bool hasDoneCycle;
        private int maxIndex;

        public CircularList(int capacity)
        {
            list = new List<T>(capacity);

            for (int i = 0; i < capacity; i++)
            {
                list.Add(default(T));
            }
        }

        public void Add(T item)
        {
            list[currentIndex] = item;
            IncrementCurrentIndex();
        }

        private void IncrementCurrentIndex()
        {
            currentIndex++;

            if (currentIndex >= list.Count)
            {
                currentIndex = 0;
                hasDoneCycle = true;
            }

            // maxIndex records the highest filled slot index and bounds how many items
            // GetLinearList returns.
            maxIndex = Mathf.Max(currentIndex - 1, maxIndex);
        }

        public T GetFirstPoint()
        {
            if (!hasDoneCycle)
                return list[0];

            // After a wrap, the slot after currentIndex is returned. currentIndex is itself the
            // oldest slot.
            return list[Index(currentIndex + 1)];
        }

        private int Index(int index)
        {
            index %= list.Count;
            if (index < 0)
                index = 0;
            return index;
        }

        public IEnumerator<T> GetLinearList()
        {
            if (list.Count == 0)
                return new List<T>().GetEnumerator();

            List<T> linearList = new List<T>();

            int index = currentIndex;
            if (!hasDoneCycle)
                index = 0;

            // The index is advanced before reading, so the walk starts one slot after the start
            // index.
            for (int i = 0; i < maxIndex; i++)
            {
                index++;
                if (index >= list.Count)
                    index = 0;

                linearList.Add(list[index]);
            }

            return linearList.GetEnumerator();
        }
    }
}
