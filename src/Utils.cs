/*
 * Static helpers that show or hide GameObjects, canvas groups and sprites.
 */
using UnityEngine;

public static class Utils
{
  public static void hideAll(GameObject go){
        // Covers go itself and its active children; renderers on inactive children are not
        // returned.
        Component[] allChildren = go.GetComponentsInChildren(typeof(Renderer));
        foreach(Renderer child_rid in allChildren)
        {
            child_rid.enabled = false;
        }
  }
  
  public static void showAll(GameObject go){
        Component[] allChildren = go.GetComponentsInChildren(typeof(Renderer));
        foreach(Renderer child_rid in allChildren)
        {
            child_rid.enabled = true;
        }
  }
  
  public static void addGameObjectToParent(GameObject child, GameObject parent){
        // Setting transform.parent keeps the child's world position, so its local position values
        // change.
        child.transform.parent = parent.transform;
  }
  
  public static void hideCanvasGroup(CanvasGroup canvasGroup){
      // Changes alpha only: the group stays interactable and still blocks raycasts unless the
      // caller changes those, as MenuButton.checkDebug does.
      canvasGroup.alpha = 0;
  }
  
  public static void showCanvasGroup(CanvasGroup canvasGroup){
      canvasGroup.alpha = 1;
  }
  
  public static void hideSprite(GameObject go){
      SpriteRenderer spriteRenderer = (SpriteRenderer)go.GetComponent(typeof(SpriteRenderer));
      // Does nothing when go has no SpriteRenderer.
      if(spriteRenderer) spriteRenderer.enabled = false;
  } 
  
  public static void showSprite(GameObject go){
      SpriteRenderer spriteRenderer = (SpriteRenderer)go.GetComponent(typeof(SpriteRenderer));
      if(spriteRenderer) spriteRenderer.enabled = true;
  } 
  
}
