/*
 * Fades an overlay: ShowScreen makes the black Image opaque and fades the group in after 0.2 s;
 * HideScreen fades the black out and then disables the canvas; SuperHide does the same instantly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RemoveScreen : MonoBehaviour {

	public CanvasGroup me;
	public CanvasGroup group;
	public Image black;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Kills pending fades so an earlier hide cannot disable the canvas after a later show.
	/// </summary>
	private void ClearTweens() {
		group.DOKill();
		black.DOKill();
	}

	private void ShowScreen() {
		ClearTweens();
		EnableCanvas();

		black.color = new Color(0f, 0f, 0f, 1f);
		group.alpha = 0f;
		me.alpha = 1f;
		group.DOFade( 1f, 0.2f ).SetDelay( 0.2f );
	}

	private void SuperHide() {
		group.alpha = 0f;
		black.color = new Color(0f, 0f, 0f, 0f);
		DisableCanvas();
	}

	private void HideScreen() {
		ClearTweens();
		
		group.alpha = 0f;
		me.alpha = 1f;
		black.DOFade( 0f, 0.2f ).SetDelay( 0.2f ).OnComplete( DisableCanvas );
	}

	private void EnableCanvas() {
		GetComponent<Canvas>().enabled = true;
	}

	private void DisableCanvas() {
		GetComponent<Canvas>().enabled = false;
	}
}
