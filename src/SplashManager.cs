/*
 * Plays a splash video and then hands over to the next scene. While the video player on the same
 * object becomes ready, the canvas shows for a few frames. When the video ends, the canvas stays
 * up while the level loads asynchronously. The object survives the load, shows the SplashCurtain
 * found in the new scene, and then destroys itself three frames later.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour
{
    private Canvas canvas;
    public int levelToLoad = 1;

    void Awake()
    {
        canvas = GetComponentInChildren<Canvas>();
        // Kept across the load so that LoadNextScene can carry on after the new level is active.
        DontDestroyOnLoad(gameObject);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void Start()
    {
        GetComponent<MediaPlayerCtrl>().OnEnd += OnVideoEnded;
        GetComponent<MediaPlayerCtrl>().OnReady += OnVideoReady;
    }

    void OnVideoReady()
    {
        this.canvas.enabled = true;
        StartCoroutine(HideCanvas());
    }

    IEnumerator HideCanvas()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.08f);

        this.canvas.enabled = false;
    }

	void OnVideoEnded()
	{
        this.canvas.enabled = true;
		StartCoroutine(LoadNextScene());
	}

    IEnumerator LoadNextScene()
    {
        yield return new WaitForEndOfFrame();
        this.renderer.enabled = false;
        // The flag and the curtain call come only after loading finishes, so FindObjectOfType
        // searches the new scene.
        yield return Application.LoadLevelAsync(levelToLoad);
        SplashCurtain.ShowBootSplashOnStart = true;
        OnMenuComplete();
    }

    void OnMenuComplete()
    {
        FindObjectOfType<SplashCurtain>().Show();
        StartCoroutine(KillMe());
    }

    IEnumerator KillMe()
    {
        yield return null;
        yield return null;
        yield return null;
        Destroy(gameObject);
    }
}
