/*
 * Plays the theme sting one second after the first Start of any instance; the static flag stops
 * repeats.
 */
using UnityEngine;

public class MenuTheme : MonoBehaviour {

    private static bool hasPlayed = false;

    private void Start()
    {
        if (!hasPlayed)
        {
            hasPlayed = true;
            DG.Tweening.DOVirtual.DelayedCall(1.0f, PlayTheme);
        }
    }

    private void PlayTheme()
    {
        SoundsPool.instance.PlayThemeSting();
    }
}
