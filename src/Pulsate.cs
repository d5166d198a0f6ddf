/*
 * Tweens scale to 1.15 and back, 0.65 seconds each way, looping forever.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent (typeof (RectTransform))]
public class Pulsate : MonoBehaviour {
	
	void Start () {
		this.transform.DOScale(1.15f, 0.65f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutSine);
	}

}
