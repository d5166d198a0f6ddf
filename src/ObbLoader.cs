/*
 * When the app runs from an expansion (.obb) package, copies the two target database files from
 * streaming assets into persistent storage, one after another. It then waits a second and marks
 * loading. Update starts that sequence only once, guarded by obbisok. Each copy is skipped if the
 * file already exists, unless replacefiles is set.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ObbLoader : MonoBehaviour
{
	private bool obbisok;
	private bool loading = false;
	private bool replacefiles = false;
	private string[] paths = new string[2]{
		"QCAR/View-Master-Target-Database.dat",
		"QCAR/View-Master-Target-Database.xml"
	};

	// Use this for initialization
	void Start ()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Application.dataPath.Contains (".obb") && !obbisok) {
			StartCoroutine (CheckSetUp ());
			obbisok = true;
		}
	}

	public void StartApp ()
	{
		loading = true;
	}

	public IEnumerator CheckSetUp ()
	{
		for (int i = 0; i < paths.Length; i++) {
			// Each copy finishes before the next starts; a failed copy ends only its own
			// coroutine, so the loop still continues.
			yield return StartCoroutine (PullStreamingAssetFromObb (paths [i]));
		}
		yield return new WaitForSeconds (1.0f);
		StartApp ();
	}

	public IEnumerator PullStreamingAssetFromObb (string sapath)
	{
		if (!File.Exists (Application.persistentDataPath + "/" + sapath) || replacefiles) {
			WWW unpackerWWW = new WWW (Application.streamingAssetsPath + "/" + sapath);

			// Polls once per frame until the read completes.
			while (!unpackerWWW.isDone) {
				yield return null;
			}

			if (!string.IsNullOrEmpty (unpackerWWW.error)) {
				string dpack = "Error unpacking:" + unpackerWWW.error + " path: " + unpackerWWW.url;
				Debug.Log(dpack);
				yield break; // Stop executing this coroutine
			} else {
				string dpack = "Extracting " + sapath + " to Persistant Data";
				Debug.Log(dpack);
			}
			if (!Directory.Exists(Path.GetDirectoryName(Application.persistentDataPath + "/" + sapath))) {
				Directory.CreateDirectory(Path.GetDirectoryName(Application.persistentDataPath + "/" + sapath));
			}
			File.WriteAllBytes (Application.persistentDataPath + "/" + sapath, unpackerWWW.bytes);
		}
		yield return 0;
	}
}
