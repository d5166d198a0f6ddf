/*
 * Holds serialized information panel content: a title, either plain content or a page set, and
 * flags for validity and permanent dismissal. It is presentable when a title or content exists and
 * it is not marked invalid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InformationPanelData
{
    [SerializeField]
    private LocalizableString title;
    [SerializeField]
    private LocalizableString content;
    [SerializeField]
    private LocalizablePages pages;
    [SerializeField]
    private bool isInvalidInformation;
    [SerializeField]
    private bool canBeDismissedForever;

    public static InformationPanelData NullState
    {
        get { return NullData; }
    }

    public bool DataIsPresentable 
    {
        get { return (title.HasValue || content.HasValue) && !isInvalidInformation; }
    }
    public string Title
    {
        get { return title.LocalizedString; }
    }

    public List<string> Content
    {
        get
        {
            // A page set with an id takes priority over the plain content text.
            if (pages.HasLocalizationId)
            {
                return pages.Pages;
            }
            return content.LocalizedStringList;
        }
    }
    public bool CanBeDismissedForever
    {
        get { return canBeDismissedForever; }
    }

    /// <summary>
    /// One shared instance built with default field values, returned by NullState.
    /// </summary>
    private static InformationPanelData NullData;

    static InformationPanelData()
    {
        NullData = new InformationPanelData();
    }
}
