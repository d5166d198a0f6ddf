/*
 * Runs a swipe check for MenuManager. newSwipeDetect adds a SwipeDetector component. swipeSuccess
 * and swipeFail complete or dismiss the URL open in MenuManager, then remove the detector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Swiper : MonoBehaviour
{
    private MenuManager menuManager;

    public Swiper()
    {
    }

    public virtual void Start()
    {
        findComponents();
    }

    public virtual void findComponents()
    {
        menuManager = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
    }

    public virtual void Update()
    {
    }

    public virtual void newSwipeDetect()
    {
        gameObject.AddComponent("SwipeDetector");
    }

    public virtual void removeSwipeDetect()
    {
        // Destroy removes the detector at the end of the frame, so newSwipeDetect can add a fresh
        // one for the next swipe.
        Destroy(GetComponent("SwipeDetector"));
    }

    public virtual void swipeSuccess()
    {
        Debug.Log("WE GOT A SWIPE!");
        menuManager.completeUrlOpen();
        removeSwipeDetect();
    }

    public virtual void swipeFail()
    {
        Debug.Log("SWIPE FAIL");
        menuManager.dismissUrlOpen();
        removeSwipeDetect();
    }

    /// Void Main 
    public virtual void Main()
    {
    }
}
