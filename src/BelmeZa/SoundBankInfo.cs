using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// A sound bank to load: the reference to its asset and the name of its category.
    /// </summary>
    public class SoundBankInfo
    {
        public readonly RData m_RData;
        public readonly string m_Category;

        public SoundBankInfo(RData aData, string aCategory)
        {
            m_RData = aData;
            m_Category = aCategory;
        }

        public override string ToString()
        {
            return m_RData + " [" + m_Category + "]";
        }
    }

    /// <summary>
    /// A sound bank asset: its name and its sounds, each an id with the clip it plays.
    /// </summary>
    public class SoundBankData : ScriptableObject
    {
        [Serializable]
        public class Sound
        {
            public string m_Id;
            public AudioClip m_Clip;
            public bool m_Loop;
        }

        public string m_BankName;
        public List<Sound> m_Sounds = new List<Sound>();
    }
}
