/*
 * Builds a DOTween sequence: a move up to y=2 runs together with a rotation, followed by a Y
 * scale, while a relative X move of 4 spans the whole sequence from time 0; the sequence plays
 * yoyo four times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(target.DOMoveY(2, 1));
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        seq.Append(target.DOScaleY(0.2f, 1));
        // Duration(true) here is the 2 seconds of the two appended steps, so the X move lasts the
        // full sequence.
        seq.Insert(0, target.DOMoveX(4, seq.Duration(true)).SetRelative());

        seq.SetLoops(4, LoopType.Yoyo);
    }
}
