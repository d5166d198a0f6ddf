using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SplashCurtain : MonoBehaviour {

	/// <summary>
	/// Both flags are read once on Awake and then cleared, so each request shows a splash only in
	/// the next loaded scene.
	/// </summary>
	public static bool ShowReturnSplashOnStart = false;

	public static bool ShowBootSplashOnStart = false;

	void Awake() {
		if (ShowReturnSplashOnStart) {
			//turn blackness of screen black before showing, prevescent flicker
			var img = GetComponentInChildren<Image>();
			// The image is set to black before the canvas is shown so the first frame is not drawn
			// with its previous colour.
			img.color = Color.black;
			HideMainCanvas();
			Show();
			DelayShowMainCanvas();
		}
		else if (ShowBootSplashOnStart) {
			Show();
		}

		ShowReturnSplashOnStart = ShowBootSplashOnStart = false;
	}

	void Start () {
	}

	//when a scene loads
	void OnLevelWasLoaded( int level ) {
	}

	private void HideMainCanvas() {
		var controller = transform.parent.GetComponentInParent<Canvas>();
		controller.enabled = false;
	}

	private void DelayShowMainCanvas() {
		StartCoroutine( ShowMainCanvasAfterABit() );
	}

	private IEnumerator ShowMainCanvasAfterABit() {
		//wait a bit before showing control canvas, this is hack needed to synchronize the entry with the main menu canvas
		//otherwise it flickers overlapping
		yield return new WaitForSeconds(0.1f); 

		Canvas mainCanvas = transform.parent.GetComponentInParent<Canvas>();

		CanvasGroup gr = mainCanvas.GetComponent<CanvasGroup>();
		// Alpha is zeroed before the canvas is enabled so it fades in from transparent.
		gr.alpha = 0f;
		gr.DOFade(1f, 0.5f);
		mainCanvas.enabled = true;
	}


	//enable a black empty screen to hide the transition of changing scene in case some image or menu loads to late
	public void Show() {
		GetComponent<Canvas>().enabled = true;

		// Stays fully visible for 1 s, then Hide waits another 0.5 s and fades over 0.2 s.
		DOVirtual.DelayedCall(1f, Hide);
	}

	public void Hide() {
		Sequence s = DOTween.Sequence();

		s.AppendInterval(0.5f);
		s.Append( GetComponent<CanvasGroup>().DOFade(0f, 0.2f) );
		s.OnComplete( CompleteHide );
	}

	private void CompleteHide() {
		// The object may lose its canvas before the delayed tween ends.
		if (GetComponent<Canvas>() != null) {
			GetComponent<Canvas>().enabled = false;
		}
	}

}
