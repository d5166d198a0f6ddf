/*
 * Shows a black overlay with two lever animations and two texts. show enables the canvas, turns
 * the background opaque and fades the group in; hide hides the group at once, fades the background
 * out, and then HideComplete stops both lever animations and disables the canvas. The spinner
 * methods show the eye groups in place of the texts and lever panels, and back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RotateScreen : MonoBehaviour {

	public CanvasGroup group;
	public CanvasGroup eyeLeft;
	public CanvasGroup eyeRight;
	public Image blackBg;
	public Image dividerLine;

	public CanvasGroup animLeft;
	public CanvasGroup animRight;
	
	public Text text1;
	public Text text2;
		
	// Use this for initialization
	void Start () {
		hide();

		blackBg.color = new Color(0f, 0f, 0f, 0f);
		group.alpha = 0f;

	}

	bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) {
		return false;
	}

	/// <summary>
	/// Kills group and blackBg tweens, so a pending blackBg fade from hide cannot disable the
	/// canvas after show runs.
	/// </summary>
	private void cancelTweens() {
		group.DOKill();
		blackBg.DOKill();
	}

	private void show() {
		cancelTweens();

		GetComponent<Canvas>().enabled = true;
		
		group.interactable = true;
		group.blocksRaycasts = true;
		text1.enabled = true;
		text2.enabled = true;
			
		animLeft.alpha = 1f;
		animRight.alpha = 1f;
		animLeft.GetComponentInChildren<LeverAnim>().startLeverAnim();
		animRight.GetComponentInChildren<LeverAnim>().startLeverAnim();
		
		blackBg.color = new Color(0f, 0f, 0f, 1f);
		
		group.alpha = 0f;
		// The group stays clear for 0.34 s, then fades in over 0.2 s, so it is fully shown about
		// 0.54 s after show.
		group.DOFade( 1f, 0.2f ).SetDelay( 0.34f );
	}

	private void hide() {
		cancelTweens();

		group.alpha = 0f;
		group.interactable = false;
		group.blocksRaycasts = false;


		text1.enabled = true;
		text2.enabled = true;
		
		// The canvas stays enabled until this fade completes, about 0.54 s after hide.
		blackBg.DOFade( 0f, 0.2f ).SetDelay( 0.34f ).OnComplete( HideComplete );

		hideSpinners ();
	}

	private void HideComplete() {
		animLeft.GetComponentInChildren<LeverAnim>().stopLeverAnim();
		animRight.GetComponentInChildren<LeverAnim>().stopLeverAnim();
		
		GetComponent<Canvas>().enabled = false;
	}
	
	private void showSpinners() {
		eyeLeft.alpha = 1f;
		eyeRight.alpha = 1f;

		text1.enabled = false;
		text2.enabled = false;
		
		animLeft.alpha = 0f;
		animRight.alpha = 0f;
	}

	private void hideSpinners() {
		eyeLeft.alpha = 0f;
		eyeRight.alpha = 0f;

		text1.enabled = true;
		text2.enabled = true;
		
		animLeft.alpha = 1f;
		animRight.alpha = 1f;
	}
}
