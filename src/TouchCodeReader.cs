using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Listens to TouchDecode events while enabled and drives one scan at a time through wait,
/// scanning, then failed, incorrect or success. Each outcome sets the text, sound and statistics.
/// </summary>
public class TouchCodeReader : MonoBehaviour {
	[SerializeField]
	public TouchCodeDataSet dataset;
	
	public Text outputText;
	public GameObject touchCodeBtn;
	public GameObject tryAgainBtn;
	public GameObject troubleshootBtn;
	public GameObject troubleshootText;

	// When we return to the TC screen, we don't scan until after we see the "start tc screen" instructions phrase
	// This code is currently unused, because tc returns to the NRT button
	private bool troubleshootMode;

	public bool AcceptAllTouchcodes = false;


	/// <summary>
	/// Used to record behavioral details of a scan to help us optimize some things in the future.
	/// </summary>
	private TouchcodeStatistics statistics;
	
	#region Enums
	public enum TouchCodeScanState {
		none,
		wait,
		scanning,
		incorrect,
		success,
		failed
	}
	
	#endregion
	
	/// <summary>
	/// SetState ignores a change to the current state, so this starting value must differ from wait
	/// or the first text refresh in Start would be skipped.
	/// </summary>
	private TouchCodeScanState currentState = TouchCodeScanState.none;
	
	private string scanResult = null;
	
	private bool isEnabled = false;

	private bool wrongCardScanned;
	
	private int scanCount = 0;
	private int consecutiveFails = 0;
	
	private AudioClip soundScan;		// play while TC is scanning
	private AudioClip soundFail;		// play if TC scanning fails
	private AudioClip soundIncorrect;	// play when TC scan results in incorrect code
	private AudioClip soundCorrect;		// play when TC scan result is correct

	/// <summary>
	/// Static, so the native decoder is initialised once per process and not once per reader
	/// instance; DeInitTouchCode sets it back so a later init runs again.
	/// </summary>
	private static bool _firstInit = true;

	#region MonoBehaviour
	// Use this for initialization
	void Start() {
		soundScan = Resources.Load<AudioClip>("Sounds/UI/scan");
		soundFail = Resources.Load<AudioClip>("Sounds/UI/confirm - button clicked_01");
		soundIncorrect = Resources.Load<AudioClip>("Sounds/UI/confirm - button clicked_01");
		soundCorrect = Resources.Load<AudioClip>("Sounds/UI/successful card scan");
		
		// start with wait, so it doesnt' display 'initializing' incorrectly
		SetState(TouchCodeScanState.wait);

		// Clears scanCount and consecutiveFails whenever the saved touch code data is reset.
		SaveController.instance.OnResetTouchCode += OnTouchCodeBlobReset;

		// The button starts disabled and not interactable. TouchDecodeSuccess still fires its
		// onClick directly, which does not depend on either flag.
		touchCodeBtn.GetComponent<Button>().enabled = false;
		touchCodeBtn.GetComponent<Button>().interactable = false;

		InitTouchCode();
	}

	public void Update() {
		if (!isEnabled) return;
	}

	private void OnTouchCodeBlobReset() {
		Reset();
	}

	public void Reset() {
		scanCount = 0;
		consecutiveFails = 0;
	}

	#endregion

	#region Init / DeInit
    private void InitTouchCode() {
		if (_firstInit) {
			_firstInit = false;
			TouchDecode.Instance.InitTC();
		}
	}
	private void DeInitTouchCode() {
		if (!_firstInit) {
			_firstInit = true;
			TouchDecode.Instance.DeInitTC();
		}
	}

	/// <summary>
	/// Scans don't survive being a part of the stack history, and since tc starts out as its own menu, other screens need to do this when they leave.
	/// </summary>
	public void LeaveTouchcodeScreen() {
		troubleshootMode = false;
		DisableTouchCode();
	}

	#endregion
	
	#region Input
	public void EnableTouchCode() {
		EnableTouchCode(true);
	}
	
	/// <summary>
	/// Guarded by isEnabled so handlers are never subscribed twice. Passing false keeps scanCount,
	/// which feeds the soft unlock dice roll across re-entries to the screen.
	/// </summary>
	public void EnableTouchCode(bool resetFailCount) {
		if (isEnabled) {
			return;
		}
		
		isEnabled = true;
		Log("[TouchCodeReader] Enabled");
		Log("[TouchCodeReader] usingAlternativeLogic? " + SaveController.instance.useAlternativeTCLogic);
		
		if (resetFailCount) {
			scanCount = 0;
		}
		
		consecutiveFails = 0;

		// A new statistics object per enable, so attempt counts and time on screen restart each
		// time the screen is entered.
		statistics = new TouchcodeStatistics();

		SetState(TouchCodeScanState.wait);
		
		TouchDecode.OnCapturedTouchCode += capturedTouchCode;
		TouchDecode.OnChangedTouchCode += changedTouchCode;
		TouchDecode.OnLostTouchCode += lostTouchCode;
		TouchDecode.OnDidReceiveSafeResult += didReceiveSafeResult;
	}
	
	/// <summary>
	/// Every handler subscribed in EnableTouchCode must be removed here, or a disabled reader would
	/// keep reacting to scans.
	/// </summary>
	public void DisableTouchCode() {
		if(isEnabled) {
			isEnabled = false;
			Log("[TouchCodeReader] Disabled");
			
			TouchDecode.OnCapturedTouchCode -= capturedTouchCode;
			TouchDecode.OnChangedTouchCode -= changedTouchCode;
			TouchDecode.OnLostTouchCode -= lostTouchCode;
			TouchDecode.OnDidReceiveSafeResult -= didReceiveSafeResult;
		}
	}
	#endregion

	#region Support
	public void Log(String msg) {
		msg = "[TouchCodeReader] " + msg;
		Debug.Log(msg);
	}

	public void logFromAndroid(String msg) {
		Log("[Android] " + msg);
	}

	private bool IsCodeCorrect(string code) {
		if (AcceptAllTouchcodes) return true;

		return dataset.DoesCodeUnlock(code);
	}

    #endregion

    #region Texts
    ////////////////////////////////////////////////////////////////////
    //just to access/change the different stated
    private void SetState(TouchCodeScanState r) {
		// Repeated requests for the same state do not refresh the text or log again.
		if (currentState == r) return;
		
		currentState = r;
		
		string s = RefreshText();
		Log(s);
	}

	//change text
	private string RefreshText() {
		String s = null;
		if(currentState == TouchCodeScanState.scanning) {
			s = "touchcode_instruction_scanning";
		}
		else if(currentState == TouchCodeScanState.failed) {
			s = "touchcode_instruction_on_failed";
		}
		else if(currentState == TouchCodeScanState.incorrect) {
			s = "touchcode_instruction_on_incorrect";
		}
		else if(currentState == TouchCodeScanState.success) {
			s = "touchcode_instruction_on_success";
		}
		else if(currentState == TouchCodeScanState.wait) {
			s = "touchcode_instruction_wait";
		}

		try {
			// SendMessage with DontRequireReceiver does nothing if no component handles SetKey.
			// For the none state the key is null.
			outputText.SendMessage("SetKey", s, SendMessageOptions.DontRequireReceiver);
		}
		catch(NullReferenceException n) {
			Debug.Log("Null Reference:" + n);
		}

		return s;
	}
	#endregion
    #region TouchDecode Callbacks

	public class TCScan
	{
		public int startTime;
		public int endTime;

		/// <summary>
		/// Milliseconds from GetTime. A scan completed without StartScan has startTime 0, so its
		/// duration is the full unscaled time since launch.
		/// </summary>
		public int Duration  {
			get {
				return endTime - startTime;
			}
		}

		public string ReportEventName {
			get {
				switch(result) {
					case TCScanResult.SUCCESS:
						return "touchcode.success";
					case TCScanResult.INCORRECT:
						return "touchcode.incorrect";
					case TCScanResult.FAILED:
						return "touchcode.fail";
				}
				// Null for NONE, so only completed scans produce an analytics event name.
				return null;
			}

		}

		public TCScanResult result = TCScanResult.NONE;
	}

	/// <summary>
	/// Controls the equivalent of analytics fialed/incorrect/success events and also provides an estimate of how long TC screen has been visible.
	/// </summary>
	public class TouchcodeStatistics
	{
		private List<TCScan> scans;
		public int timeGotToScreen;

		public TouchcodeStatistics() {
			scans = new List<TCScan>();
			timeGotToScreen = GetTime();
		}

		public int ScanAttemptsTotal {
			get {
				return scans.Count;
			}
		}

		public int FailedScans { 
			get {
				return scans.FindAll((TCScan s) => { return s.result == TCScanResult.FAILED; }).Count;
			}
		}

		public int IncorrectScans {
			get {
				return scans.FindAll((TCScan s) => { return s.result == TCScanResult.INCORRECT; }).Count;
			}
		}

		/// <summary>
		/// Gets the amount of time spent since we created this object.
		/// </summary>
		public int TimeOnScreen {
			get {
				// GetTime can be 0 if the object is created in the first frame, and that case
				// reports zero time on screen.
				if (timeGotToScreen == 0) {
					return 0;
				}
				return GetTime() - timeGotToScreen;
			}
		}

		/// The most recent scan. Will always return an incomplete scan, or otherwise add a new scan and return it.
		public TCScan CurrentScan {
			get { 
				if (scans.Count == 0) {
					scans.Add(new TCScan());
				}

				if (scans[scans.Count - 1].result != TCScanResult.NONE) {
					scans.Add(new TCScan());
				}
				return scans[scans.Count - 1];
			}
		}

		public TCScan StartScan() {
			CurrentScan.startTime = GetTime();
			return CurrentScan;
		}

		public int GetTime() {
			// Unscaled seconds converted to whole milliseconds, e.g. 12.3456 s gives 12345, so
			// pausing via timeScale does not affect durations.
			return (int)(Time.unscaledTime * 1000);
		}

		public TCScan CompleteScan(TCScanResult result, bool report = false) {
			// Completing with NONE would leave the scan looking unfinished and CurrentScan would
			// reuse it, so this is refused.
			if (result == TCScanResult.NONE) {
				Debug.LogError("Can't report on an incomplete scan.");
				return null;
			}

			TCScan scan = CurrentScan;
			scan.endTime = GetTime();
			scan.result = result;
			if (report) {
				var reportparams = new Dictionary<string,object>();
				reportparams.Add("scan_duration", scan.Duration);
				if (scan.result == TCScanResult.SUCCESS) {
					// ScanAttemptsTotal includes this scan, e.g. two fails then a success reports
					// 3.
					reportparams.Add("session_attempt_count", ScanAttemptsTotal);
				}
				Debug.Log("Reporting: " + result + ", " + scan.result + ", " + scan.ReportEventName + ", " + reportparams);
				MelteViaAnalytics.ReportEvent(scan.ReportEventName, reportparams);
			}
			return scan;
		}
	}

	public enum TCScanResult {
		NONE,
		FAILED,
		SUCCESS,
		INCORRECT
	};

	//scanning
	public void capturedTouchCode(String arg) {
		SetState( TouchCodeScanState.scanning );
		statistics.StartScan();

		//~ Play scan sound
		SoundsPool.instance.PlaySound2D(soundScan, true);
	}

	//we got past the initial frame and the "feature points" are now useful
	public void changedTouchCode(String arg) {
	}

	// lost the camera read.. can happen..
	public void lostTouchCode(String arg) {

		// somehow this event can be fired twice... so straight up ignore an event when we're not in scanning state

		if (currentState != TouchCodeScanState.scanning) return;

		scanResult = null;

		TCScan scan = statistics.CompleteScan(TCScanResult.FAILED, true);
		Debug.Log("[TouchCodeReader] Result: " + scan.ReportEventName);

		// no more wacky alternative approach - just fail as usual
		if (!SaveController.instance.useAlternativeTCLogic) {
			TouchDecodeFail();
			return;
		}


		// someone scanned a card with the wrong code, so fail immediately
		if (wrongCardScanned) {
			TouchDecodeFail();
			return;
		}

		// Incremented before the roll, so the first eligible failure passes 1.
		scanCount++;

		if (SoftUnlockSettings.Instance.TCScanFailDiceroll(scanCount)) {
			
			// TOUCH CODE SUCCESS!
			SaveController.instance.TouchCodeTemporarySuccess();

			MelteViaAnalytics.SetTouchcodeUserAttribute(MelteViaAnalytics.TouchcodeUnlockMode.SucceededTouchcodeScan);

			var reportData = new Dictionary<string, object>();
			reportData.Add("scan_count", scanCount);
			MelteViaAnalytics.ReportEvent("soft_unlock.granted", reportData);

			TouchDecodeSuccess();
		}
		else {
			// TOUCH CODE FAILED
			TouchDecodeFail();
		}
	}

	//got a legit, correct touchcode result, or not.
	public void didReceiveSafeResult(String arg) {
		// Results arriving outside a scan are ignored so a late result cannot unlock after a
		// failure or success.
		if (currentState != TouchCodeScanState.scanning) return;
		
		consecutiveFails = 0;
		scanResult = arg;
		Debug.Log("Got Scan: " + scanResult);

		// someone scanned a CORRECT card
		if(IsCodeCorrect(scanResult)) {
			MelteViaAnalytics.SetTouchcodeUserAttribute(MelteViaAnalytics.TouchcodeUnlockMode.SucceededTouchcodeScan);
			statistics.CompleteScan(TCScanResult.SUCCESS, true);
			SaveController.instance.TouchCodeSuccess();
			TouchDecodeSuccess();
		}
		// someone scanned an INCORRECT card
		else {
			statistics.CompleteScan(TCScanResult.INCORRECT, true);
			wrongCardScanned = true;
			TouchDecodeIncorrect();
		}
	}

	public void TouchDecodeFail() {
		SetState(TouchCodeScanState.failed);

		SoundsPool.instance.CancelSound(soundScan, true);
		SoundsPool.instance.PlaySound2D(soundFail, false);

		consecutiveFails++;
	}

	public void RetryTouchcode() {
	}
	
	public void TouchDecodeIncorrect() {
		SetState(TouchCodeScanState.incorrect);
		
		SoundsPool.instance.CancelSound(soundScan, true);
		SoundsPool.instance.PlaySound2D(soundFail, false);
	}
	
	public void TouchDecodeSuccess() {
		try {
			Log("Scan Success! Result: " + scanResult);
			
			SoundsPool.instance.CancelSound(soundScan, true);
			SoundsPool.instance.PlaySound2D(soundCorrect, false);
			
			SetState(TouchCodeScanState.success);
			
			// Disabled before the button is invoked so any screen change triggered by the click
			// sees no active scan handlers.
			DisableTouchCode();
			
			touchCodeBtn.GetComponent<Button>().onClick.Invoke();
		}
		catch(NullReferenceException n) {
			Log("Scan Success NULLREF: " + n);
		}
	}
	#endregion
}
