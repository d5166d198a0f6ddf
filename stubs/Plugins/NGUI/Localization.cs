// Stand-in for NGUI's Localization: a key -> text table per language, read from a plain CSV file.
//
// Table: Resources.Load<TextAsset>("Localization"), i.e. a file "Resources/Localization.csv" (any
// extension) shipped with the game. Format: comma-separated values, UTF-8; the first row is the
// header "KEY,<language 1>,<language 2>,...", e.g. "KEY,English,French"; every following row is
// "<key>,<text in language 1>,<text in language 2>,...". A field may be quoted ("...") to hold
// commas, line breaks or doubled quotes (""). Blank lines are skipped. The first language column
// is the default language and the fallback for empty cells.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public const string TablePath = "Localization";

    private static string[] s_Languages;
    private static Dictionary<string, string[]> s_Table;
    private static int s_LanguageIndex;

    /// <summary>Raised after the language changes.</summary>
    public static event Action onLocalize;

    static Localization()
    {
        Engine.Resetting += () =>
        {
            s_Table = null;
            s_Languages = null;
            s_LanguageIndex = 0;
            onLocalize = null;
        };
    }

    /// <summary>The current language; setting one the table lacks is ignored.</summary>
    public static string language
    {
        get
        {
            Load();
            return s_Languages.Length > 0 ? s_Languages[s_LanguageIndex] : "";
        }
        set
        {
            Load();
            int lIndex = Array.IndexOf(s_Languages, value);
            if (lIndex < 0 || lIndex == s_LanguageIndex)
            {
                return;
            }
            s_LanguageIndex = lIndex;
            onLocalize?.Invoke();
        }
    }

    public static bool Exists(string aKey)
    {
        Load();
        return aKey != null && s_Table.ContainsKey(aKey);
    }

    /// <summary>The text of aKey in the current language, or aKey itself when the table lacks it.</summary>
    public static string Get(string aKey)
    {
        Load();
        if (aKey == null || !s_Table.TryGetValue(aKey, out string[] lValues))
        {
            return aKey;
        }
        string lValue = s_LanguageIndex < lValues.Length ? lValues[s_LanguageIndex] : "";
        if (string.IsNullOrEmpty(lValue) && lValues.Length > 0)
        {
            lValue = lValues[0];
        }
        return lValue;
    }

    private static void Load()
    {
        if (s_Table != null)
        {
            return;
        }
        s_Table = new Dictionary<string, string[]>();
        s_Languages = new string[0];
        TextAsset lAsset = Resources.Load<TextAsset>(TablePath);
        if (lAsset == null)
        {
            Debug.LogWarning("Localization: no table at Resources/" + TablePath);
            return;
        }
        List<List<string>> lRows = ParseCsv(lAsset.text);
        if (lRows.Count == 0)
        {
            return;
        }
        s_Languages = lRows[0].GetRange(1, Math.Max(0, lRows[0].Count - 1)).ToArray();
        for (int i = 1; i < lRows.Count; i++)
        {
            List<string> lRow = lRows[i];
            if (lRow.Count == 0 || string.IsNullOrEmpty(lRow[0]))
            {
                continue;
            }
            s_Table[lRow[0]] = lRow.GetRange(1, lRow.Count - 1).ToArray();
        }
    }

    private static List<List<string>> ParseCsv(string aText)
    {
        List<List<string>> lRows = new List<List<string>>();
        List<string> lRow = new List<string>();
        StringBuilder lField = new StringBuilder();
        bool lQuoted = false;
        bool lRowHasContent = false;
        for (int i = 0; i < aText.Length; i++)
        {
            char lChar = aText[i];
            if (lQuoted)
            {
                if (lChar == '"' && i + 1 < aText.Length && aText[i + 1] == '"')
                {
                    lField.Append('"');
                    i++;
                }
                else if (lChar == '"')
                {
                    lQuoted = false;
                }
                else
                {
                    lField.Append(lChar);
                }
                continue;
            }
            switch (lChar)
            {
                case '"':
                    lQuoted = true;
                    lRowHasContent = true;
                    break;
                case ',':
                    lRow.Add(lField.ToString());
                    lField.Clear();
                    lRowHasContent = true;
                    break;
                case '\r':
                    break;
                case '\n':
                    EndRow(lRows, ref lRow, lField, ref lRowHasContent);
                    break;
                default:
                    lField.Append(lChar);
                    lRowHasContent = true;
                    break;
            }
        }
        EndRow(lRows, ref lRow, lField, ref lRowHasContent);
        return lRows;
    }

    private static void EndRow(List<List<string>> aRows, ref List<string> aRow, StringBuilder aField, ref bool aHasContent)
    {
        if (aHasContent)
        {
            aRow.Add(aField.ToString());
            aRows.Add(aRow);
        }
        aRow = new List<string>();
        aField.Clear();
        aHasContent = false;
    }
}
