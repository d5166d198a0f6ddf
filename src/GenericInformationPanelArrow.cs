/*
 * Drives one back or next arrow of the information panel. It listens to the panel's
 * ContentChanged. The arrow hides when there are no pages. Otherwise it shows, and its button is
 * disabled, and the image given the button's disabled colour, on the first page for a back arrow
 * or the last page for a next arrow.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class GenericInformationPanelArrow : UnityBehaviour
{
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private GenericInformationPanel infoPanel;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Image image;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Button button;
    [SerializeField]
    private ArrowType arrowType;

    private void Awake()
    {
        infoPanel.ContentChanged += InfoPanelOnContentChanged;
    }

    private void InfoPanelOnContentChanged(ContentChangedArgs args)
    {
        if (args.Pages.PageCount > 0)
        {
            ShowArrow(args.Pages);
        }
        else
        {
            HideArrow();
        }
    }

    private void ShowArrow(Pages pages)
    {
        gameObject.SetActive(true);
        // The button is enabled first and disabled afterwards only for the edge case. With a
        // single page, both arrows end up disabled.
        ChangeButtonState(true);

        if (pages.IsFirstPage && arrowType == ArrowType.BackArrow)
        {
            ChangeButtonState(false);
        }
        if (pages.IsLastPage && arrowType == ArrowType.NextArrow)
        {
            ChangeButtonState(false);
        }
    }

    private void ChangeButtonState(bool isEnabled)
    {
        button.interactable = isEnabled;

        // The button object is reactivated on every change, even when it is disabled.
        button.gameObject.SetActive(true);
        image.color = isEnabled ? Color.white : button.colors.disabledColor;
    }

    private void HideArrow()
    {
        gameObject.SetActive(false);
    }

    private enum ArrowType : int
    {
        BackArrow,
        NextArrow,
    }
}
