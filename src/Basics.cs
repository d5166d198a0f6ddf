/*
 * Starts two endless yoyo tweens that move by (-2, 2, 0) relative to each cube's start over one
 * second: cubeA through the DOMove shortcut and cubeB through a generic getter and setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1)
             .SetRelative().SetLoops(-1, LoopType.Yoyo);

        DOTween.To(() => cubeB.position,
                   x => cubeB.position = x,
                   new Vector3(-2, 2, 0), 1)
               .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
