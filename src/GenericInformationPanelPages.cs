using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows page-indicator images for the information panel. Each content change hides all images and
/// shows one unselected image per page, up to the number of images. Then the current page's image
/// gets the selected sprite. When the current page lies beyond the images, the last image is marked
/// instead. Example: five pages, three images, current index 4 — images 0 to 2 are shown and image
/// 2 is selected.
/// </summary>
public class GenericInformationPanelPages : UnityBehaviour
{
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private Sprite selectedSprite;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Sprite unselectedSprite;
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private GenericInformationPanel panel;
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private List<Image> images;

    private void Awake()
    {
        panel.ContentChanged += PanelOnContentChanged;
    }

    private void PanelOnContentChanged(ContentChangedArgs args)
    {
        HideAll();
        ShowUnselectedPages(args.Pages);
        ShowSelectedPage(args.Pages);
    }

    private void HideAll()
    {
        for (int i = 0; i < images.Count; i++)
        {
            images[i].gameObject.SetActive(false);
            // Resetting every sprite here keeps a previous selection from lingering on an image
            // that stays visible.
            images[i].sprite = unselectedSprite;
        }
    }

    private void ShowUnselectedPages(Pages pages)
    {
        for (int i = 0; i < pages.PageCount && i < images.Count; i++)
        {
            images[i].gameObject.SetActive(true);
            images[i].sprite = unselectedSprite;
        }
    }

    private void ShowSelectedPage(Pages pages)
    {
        if (pages.CurrentPageIndex < images.Count)
        {
            images[pages.CurrentPageIndex].sprite = selectedSprite;
            images[pages.CurrentPageIndex].gameObject.SetActive(true);
        }
        else if (images.Count > 0)
        {
            images[images.Count - 1].sprite = selectedSprite;
            images[images.Count - 1].gameObject.SetActive(true);
        }
    }
}
