/*
 * Fades six UI images in and out in turn. Awake packs the six image fields into imageStack. Start
 * hides them all, waits three seconds and starts playSeq. Each playSeq run fades in the image at
 * marker, then after one second starts the next run and fades its own image out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class UiImageSeq : MonoBehaviour
{
    public Image image1;

    public Image image2;

    public Image image3;

    public Image image4;

    public Image image5;

    public Image image6;

    public UnityScript.Lang.Array imageStack;

    public bool first = true;

    public int marker;

    public virtual void hideAllImages(){
        for(int x = 0; x < imageStack.length; x++) {
            var image  = (Image)imageStack[x];
             image.canvasRenderer.SetAlpha(0.0f);
        }
    }
    
    public virtual void Awake()
    {
        imageStack = new Image[]{image1, image2, image3, image4, image5, image6};
    }

    public virtual IEnumerator Start()
    {
        hideAllImages();
        yield return new WaitForSeconds(3);
        triggerSeq();
    }

    public virtual void triggerSeq()
    {
        StartCoroutine(playSeq());
    }

    public virtual IEnumerator playSeq()
    {
         var currentImage  = (Image)imageStack[marker];

         currentImage.canvasRenderer.SetAlpha(0.0f);
         // Fades from 0 to full over 0.5 seconds, ignoring Time.timeScale.
         currentImage.CrossFadeAlpha( 1.0f, 0.5f, true );
     
         yield return new WaitForSeconds(1);
         triggerSeq();
         marker++;
         // marker cycles from 0 to 5, one index per image, and wraps to 0 after 5.
         if(marker > 5) marker = 0;
         currentImage.canvasRenderer.SetAlpha(1.0f);
         currentImage.CrossFadeAlpha( 0.0f, 1.0f , false);
    }

    public virtual void Update()
    {
    }
    
    /// Void Main 
    public virtual void Main()
    {
    }
}
