/*
 * Loads a sequence of localized pages whose keys share an id with a two-digit page suffix. The
 * load happens on first access and can be repeated with RefreshLocalizedString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class LocalizablePages
{
    [SerializeField]
    private string id;

    [NonSerialized]
    private bool hasGottenString = false;
    [NonSerialized]
    private List<string> pages = new List<string>();

    public bool HasLocalizationId
    {
        get { return !string.IsNullOrEmpty(id); }
    }
    public List<string> Pages
    {
        get
        {
            if (!hasGottenString)
            {
                RefreshLocalizedString();
            }
            return pages;
        }
    }

    public void RefreshLocalizedString()
    {
        // Set before touching Pages, whose getter would otherwise call this method again.
        hasGottenString = true;
        Pages.Clear();
        int currentPage = 0;
        StringBuilder builder = new StringBuilder();
        string page;
        // Counting stops at the first missing key. Example: id "help" reads help_00 and help_01
        // and stops if help_02 is missing.
        while (LocalizationKeyFromNb(id, currentPage++, builder, out page))
        {
            Pages.Add(page);
        }
    }

    private bool LocalizationKeyFromNb(string id, int page, StringBuilder builder, out string result)
    {
        builder.Length = 0;
        // The "00" format pads to two digits: page 3 gives "03", and page 100 gives "100".
        builder.Append(id).Append("_").Append(page.ToString("00"));
        string localizationId = builder.ToString();
        if (!Localization.Exists(localizationId))
        {
            result = null;
            return false;
        }
        result = Localization.Get(localizationId);
        return true;
    }

    public bool HasValue
    {
        // Reading Pages here triggers the lazy load.
        get { return Pages != null && Pages.Count > 0; }
    }
}
