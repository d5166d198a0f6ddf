/*
 * On Start, looks up the MenuManager object; hideTitle switches off the title object assigned in
 * the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MainMenu : MonoBehaviour
{
    private MenuManager menuManager;

    public GameObject title;

    public MainMenu()
    {
    }

    public virtual void Start()
    {
        findComponents();
        firstRun();
    }

    public virtual void firstRun()
    {
    }

    public virtual void hideTitle()
    {
        title.SetActive(false);
    }

    public virtual void findComponents()
    {
        // GameObject.Find returns null when no object is named MenuManager, and the GetComponent
        // call on it then throws.
        menuManager = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
    }

    public virtual void Update()
    {
    }

    /// Void Main 
    public virtual void Main()
    {
    }
}
