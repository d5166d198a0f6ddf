// Stand-in for UnityScript's dynamic Array (UnityScript.Lang.Array): a growable list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> m_Items;

        public Array(params object[] aItems)
        {
            m_Items = new List<object>(aItems ?? new object[0]);
        }

        /// <summary>A JavaScript-style array holding the items of a built-in array.</summary>
        public static implicit operator Array(System.Array aItems)
        {
            if (aItems == null)
            {
                return null;
            }
            Array lArray = new Array();
            foreach (object lItem in aItems)
            {
                lArray.m_Items.Add(lItem);
            }
            return lArray;
        }

        public int length
        {
            get { return m_Items.Count; }
        }

        public object this[int aIndex]
        {
            get { return m_Items[aIndex]; }
            set { m_Items[aIndex] = value; }
        }

        /// <summary>Adds aValue at the end and returns the new length.</summary>
        public int push(object aValue)
        {
            m_Items.Add(aValue);
            return m_Items.Count;
        }
    }
}
