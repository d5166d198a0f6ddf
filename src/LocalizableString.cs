/*
 * Serializable wrapper around a localization id. It fetches the text from Localization.Get on the
 * first read and keeps it until RefreshLocalizedString runs again. The cache fields are not
 * serialized; only the id is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocalizableString
{
    [SerializeField]
    private string id;

    [NonSerialized]
    private bool hasGottenString;

    [NonSerialized]
    private string cachedString = string.Empty;

    [NonSerialized]
    private List<string> cachedStringList = new List<string>();

    public bool HasLocalizationId
    {
        get
        {
            return !string.IsNullOrEmpty(id);
        }
    }

    public string LocalizedString
    {
        get
        {
            if (!this.hasGottenString)
            {
                RefreshLocalizedString();
            }
            return cachedString;
        }
    }

    public List<string> LocalizedStringList
    {
        get
        {
            // Each read clears and refills the same list instance, so a list kept from an earlier
            // read changes too. It holds either zero entries or one.
            cachedStringList.Clear();
            
            if (!string.IsNullOrEmpty(this.LocalizedString))
            {
                cachedStringList.Add(this.LocalizedString);
            }

            return cachedStringList;
        }
    }

    public void RefreshLocalizedString()
    {
        hasGottenString = true;
        cachedString = Localization.Get(id);
    }

    public bool HasValue
    {
        get
        {
            return !string.IsNullOrEmpty(LocalizedString);
        }
    }

}
