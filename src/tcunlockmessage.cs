/*
 * Hides or shows its GameObject's CanvasGroup by setting alpha. It starts hidden, and MenuManager
 * and MenuScreen send showUnlockMessage and hideUnlockMessage to it by name.
 */
using UnityEngine;
[System.Serializable]
public class tcUnlockMessage : MonoBehaviour
{
    private MenuManager menuManager;
    private CanvasGroup canvasGroup;
    public virtual void Start()
    {
        findComponents();
        hideUnlockMessage();
    }

    public virtual void findComponents()
    {
        canvasGroup = (CanvasGroup)GetComponent(typeof(CanvasGroup));
    }

    public virtual void hideUnlockMessage()
    {
        canvasGroup.alpha = 0f;
    }

    public virtual void showUnlockMessage()
    {
        canvasGroup.alpha = 1f;
    }

    public virtual void Update()
    {
    }
}
