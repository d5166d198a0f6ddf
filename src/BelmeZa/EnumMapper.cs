using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// A data asset mapping each value of an enum to a value; an unmapped key gives default.
    /// </summary>
    public class EnumMapper<TKey, TValue> : ScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public TKey m_Key;
            public TValue m_Value;
        }

        [SerializeField]
        private List<Entry> m_Entries = new List<Entry>();

        public TValue this[TKey aKey]
        {
            get
            {
                Entry lEntry = m_Entries.Find(e => EqualityComparer<TKey>.Default.Equals(e.m_Key, aKey));
                return lEntry != null ? lEntry.m_Value : default(TValue);
            }
        }
    }
}
