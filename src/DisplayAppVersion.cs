/*
 * Shows a localized version label with the bundle version and code in the sibling Text, rebuilding
 * it at Start and on each localization change while enabled.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent (typeof (Text))]
public class DisplayAppVersion : MonoBehaviour {

	private Text _textfield;
	public Text textfield {
		get {
			if( _textfield == null ) {
				_textfield = GetComponent<Text>();
				NGUITools.AddMissingComponent<VMTextFieldLocalizer>(_textfield.gameObject);
			}
			return _textfield;
		}
	}

	// Use this for initialization
	void Start () {
		Refresh();
	}

	void OnEnable() {
		Localization.onLocalize += OnLocalize;
	}

	void OnDisable() {
		Localization.onLocalize -= OnLocalize;
	}

	private void OnLocalize() {
		Refresh();
	}

	private void Refresh() {
		var localizer = textfield.GetComponent<VMTextFieldLocalizer>();
		localizer.SetKey("version_text");
		string myText = localizer.GetText();
		// For a label "Version", version 1.2 and code 7, this yields "Version 1.2 (7)".
		textfield.text = string.Format( "{0} {1} ({2})", myText, CurrentBundleVersion.bundleVersion, CurrentBundleVersion.bundleVersionCode );
	}

}
