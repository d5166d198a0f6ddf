/*
 * Animates a UI element with DOTween: startLeverAnim snaps it to a fixed pose and starts endless
 * swing tweens, and stopLeverAnim kills them.
 */
using UnityEngine;
using DG.Tweening;
using DG;

public class LeverAnim : MonoBehaviour {

    private RectTransform rect;

	// Use this for initialization
	void Awake () {
        findComponents();
	}

    private void findComponents()
    {
        // Cached in Awake, and both public methods rely on it.
        rect = GetComponent<RectTransform>();
    }
	
	void Start () {
	
	}



    public void startLeverAnim()
    {
        rect.localPosition = new Vector3(313,30,rect.localPosition.z);
        rect.localEulerAngles = new Vector3(0, 0, 0);

        // Both tweens last 1 second each way and loop forever (-1) as yoyo, so the element swings
        // between the reset pose and (304, -25) tilted -35 degrees.
        rect.DOLocalMove(new Vector3(304,-25), 1, false).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
        rect.DOLocalRotate(new Vector3(0, 0, -35), 1, RotateMode.Fast).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    public void stopLeverAnim()
    {
        // Kills every tween on rect and leaves it wherever it is mid-swing.
        rect.DOKill();
    }
}
