/*
 * Scrolls the renderer's main texture horizontally, completing one full offset cycle every
 * loopDuration seconds.
 */
using BelmeZa;
using UnityEngine;

public class ScrollUV : UnityBehaviour
{

    [SerializeField]
    private float loopDuration;

    private float currentTime;

    void Update()
    {
        currentTime += Time.deltaTime;
        currentTime %= loopDuration;

        renderer.material.mainTextureOffset = new Vector2(currentTime / loopDuration, 0);
    }
}
