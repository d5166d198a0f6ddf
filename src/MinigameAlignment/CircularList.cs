/*
 * A fixed-capacity ring buffer of value types. Once every slot has been written, Add overwrites
 * the oldest one. GetFirstPoint returns the oldest item, and GetLinearList copies the items out
 * oldest first. currentIndex is the next slot to write, hasDoneCycle records a wrap, and maxIndex
 * counts the filled slots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MinigameAlignment
{
    public class CircularList<T> where T : struct
    {
        private List<T> list;
        private int currentIndex;
        private bool hasDoneCycle;
        private int maxIndex;

        public CircularList(int capacity)
        {
            list = new List<T>(capacity);

            // Pre-filling with default(T) is needed because the List indexer used by Add only
            // accepts positions that already exist.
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

            // maxIndex records how many slots are filled and bounds how many items
            // GetLinearList returns.
            maxIndex = hasDoneCycle ? list.Count : Mathf.Max(currentIndex, maxIndex);
        }

        public T GetFirstPoint()
        {
            if (!hasDoneCycle)
                return list[0];

            // After a wrap, currentIndex is the oldest slot.
            return list[Index(currentIndex)];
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

            // Example with capacity 3: adding a, b, c, d leaves slots [d, b, c] with currentIndex
            // 1, so the walk yields b, c, d; adding only a and b yields a, b.
            int index = currentIndex;
            if (!hasDoneCycle)
                index = 0;

            // The index is advanced after reading, so the walk starts at the start index.
            for (int i = 0; i < maxIndex; i++)
            {
                linearList.Add(list[index]);

                index++;
                if (index >= list.Count)
                    index = 0;
            }

            return linearList.GetEnumerator();
        }
    }
}
