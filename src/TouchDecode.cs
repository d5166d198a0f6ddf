/*
 * Tracks multi-finger touch patterns and relays decoder results through static events. Each frame,
 * Update maps 3, 4 or 5 simultaneous touches to a pre-phase state, averages their positions into
 * touchCodeCenter and raises OnVerificationUpdate; any other count resets everything. The string
 * methods re-raise their events, the result methods also mark the state verified, and InitTC and
 * DeInitTC start and stop the Android decoder.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class TouchDecode : MonoBehaviour
{
    /// <summary>
    /// Native functions linked into the app itself through the __Internal library name.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _TD_EAGL_init(string database, string key, bool isNativeHelpZone);
    [DllImport("__Internal")]
    private static extern void _TouchDetected();

    public string DataBaseName = "calvirel_meltevia";
    public string Key = "YOUR_TOUCHCODE_KEY";
    public bool IsNativeHelpZone = true;

    public delegate void TouchDecodeAction(string arg);
    public static event TouchDecodeAction OnDidReceiveSafeResult;
    public static event TouchDecodeAction OnDidReceiveUnsafeResult;
    public static event TouchDecodeAction OnLostTouchCode;
    public static event TouchDecodeAction OnCapturedTouchCode;
    public static event TouchDecodeAction OnChangedTouchCode;

    public enum TouchCodeState
    {
        none = 0,
        verified = 1,
        unknown = 2,
        prePhaseOne = 601,
        prePhaseTwo = 602,
        prePhaseThree = 603
    };

    /// <summary>
    /// Shared by all instances; a verified state survives while 3 to 5 touches remain and ends once
    /// the count leaves that range.
    /// </summary>
    public static TouchCodeState state;

    public delegate void TouchAction();
    public static event TouchAction OnFirstContact;
    public static event TouchAction OnResetContact;
    public static event TouchAction OnVerificationUpdate;

    public static Vector2 touchCodeCenter;
    public static string code_id = string.Empty;

    static TouchDecode _instance;

    /// <summary>
    /// Returns the cached instance, else any instance in the scene, else a new GameObject with this
    /// component; the object is renamed to a fixed name in every case.
    /// </summary>
    public static TouchDecode Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<TouchDecode>();
                if (!_instance)
                {
                    _instance = new GameObject().AddComponent<TouchDecode>();
                }
                _instance.gameObject.name = "PTResponder";
            }
            return _instance;
        }
    }

    // MonoBehaviour
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // From none, the first frame with 3 to 5 touches raises OnFirstContact before the state
        // moves to a pre-phase. Once verified, the count can change within 3 to 5 without losing
        // verification.
        switch (Input.touchCount)
        {
            case 3:
                if (state == TouchCodeState.none)
                {
                    firstContact();
                }
                if (state != TouchCodeState.verified)
                {
                    state = TouchCodeState.prePhaseOne;
                }
                break;
            case 4:
                if (state == TouchCodeState.none)
                {
                    firstContact();
                }
                if (state != TouchCodeState.verified)
                {
                    state = TouchCodeState.prePhaseTwo;
                }
                break;
            case 5:
                if (state == TouchCodeState.none)
                {
                    firstContact();
                }
                if (state != TouchCodeState.verified)
                {
                    state = TouchCodeState.prePhaseThree;
                }
                break;
            // Fewer than 3 or more than 5 touches drop the state to none, and resetContact below
            // then runs, raising OnResetContact on every such frame.
            default:
                state = TouchCodeState.none;
                break;
        }

        if (state != TouchCodeState.none)
        {
            int size = 0;
            touchCodeCenter = Vector2.zero;

            foreach (Touch touch in Input.touches)
            {
                touchCodeCenter += touch.position;
                ++size;
            }
            // Touches at (0,0), (2,0) and (1,3) give a centre of (1,1).
            touchCodeCenter /= size;

            verificationUpdate();
        }

        if (state == TouchCodeState.none)
        {
            resetContact();
        }
    }

    private void firstContact()
    {
        if (OnFirstContact != null)
            OnFirstContact();
    }

    private void resetContact()
    {
        state = TouchCodeState.none;
        touchCodeCenter = Vector2.zero;
        code_id = string.Empty;

        if (OnResetContact != null)
            OnResetContact();
    }

    public void verificationUpdate()
    {
        if (OnVerificationUpdate != null)
            OnVerificationUpdate();
    }

    // Touch Code

    public void capturedTouchCode(string arg)
    {
        if (OnCapturedTouchCode != null)
            OnCapturedTouchCode(arg);
    }

    public void changedTouchCode(string arg)
    {
        if (OnChangedTouchCode != null)
            OnChangedTouchCode(arg);
    }

    public void lostTouchCode(string arg)
    {
        if (OnLostTouchCode != null)
            OnLostTouchCode(arg);
    }

    /// <summary>
    /// The safe handler runs first, so state and code_id are updated before unsafe subscribers are
    /// told.
    /// </summary>
    public void didReceiveUnsafeResult(string arg)
    {
        didReceiveSafeResult(arg);
        if (OnDidReceiveUnsafeResult != null)
            OnDidReceiveUnsafeResult(arg);
    }

    /// <summary>
    /// Null or empty results are ignored. code_id is set only from a pre-phase state, so a repeat
    /// result while verified keeps the first id, yet any non-empty result sets the state to
    /// verified.
    /// </summary>
    public void didReceiveSafeResult(string arg)
    {
        if (!string.IsNullOrEmpty(arg))
        {
            if (state == TouchCodeState.prePhaseOne || state == TouchCodeState.prePhaseTwo || state == TouchCodeState.prePhaseThree)
            {
                code_id = arg;
            }

            state = TouchCodeState.verified;

            if (OnDidReceiveSafeResult != null)
            {
                OnDidReceiveSafeResult(arg);
            }
        }
    }

    //------------------------------------------------------------------------//
    void OnGUI()
    {

    }

    /// <summary>
    /// Passes DataBaseName with an _Android.bin suffix, together with Key, to the Android decoder;
    /// the call is forwarded only on Android.
    /// </summary>
    public void InitTC()
    {
        TouchcodeAndroid.Init(DataBaseName + "_Android.bin", Key);
    }

    public void DeInitTC()
    {
        TouchcodeAndroid.DeInit();
    }

    public void TouchDetected()
    {
    }
}
