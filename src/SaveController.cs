/*
 * Keeps unlock, purchase and sound settings in one record, persisted to a binary file behind a
 * lazily found-or-created singleton. Awake loads the record, clears a touchcode unlock stamped
 * with a different build version and applies the sound setting. Each private setter writes the
 * whole record to disk at once. Content counts as unlocked by a permanent touchcode, a temporary
 * one from the current build under the alternative logic, or a purchase.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BelmeZa;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
class VMBlob
{
    public bool iapPurchased;
    public int touchcodeState;
	public string unlockVersion;   // built version number of a temporary unlock
	public bool softConversion;    // record soft unlock conversion
	public bool soundOn = true;
}

/// <summary>
/// Only the VMBlob type name is accepted, and anything else throws. LoadAll catches that and falls
/// back to a fresh default record.
/// </summary>
sealed class VMBlobBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(VMBlob).FullName) return typeof(VMBlob);
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

public class SaveController : MonoBehaviour
{
    public static bool GoToStore = false;
    [SerializeField]
    static VMBlob blob = null;

    static SaveController _instance = null;

    public bool touchcodeScanned {
        get
        {
            if (blob.touchcodeState == 1) return true;

            // A temporary unlock (state 2) counts only under the alternative logic and only when
            // its stamp matches the running version. For example, a stamp of "1.2.3" while running
            // "1.2.4" returns false.
            if (useAlternativeTCLogic
                    && blob.touchcodeState == 2
                    && blob.unlockVersion == version) return true;

            return false;

        }

    }
    public bool iapPurchased {
        get { return blob.iapPurchased; }
        private set { blob.iapPurchased = value; SaveAll(); }
    }

    public bool soundOn { get { return blob.soundOn; } protected set { blob.soundOn = value; SaveAll(); } }

    public int touchcodeState {
        get { return blob.touchcodeState;  }
        private set { blob.touchcodeState = value; SaveAll(); }
    }

	public bool softConversion {
		get { return blob.softConversion; }
		private set { blob.softConversion = value; SaveAll (); }
	}

	public string unlockVersion {
		get { return blob.unlockVersion; }
		private set { blob.unlockVersion = value; SaveAll (); }
	}

    public bool contentUnlocked {
        get {
            return touchcodeScanned || iapPurchased;
        }
    }

	public string version {
		get {
				return CurrentBundleVersion.bundleVersion;
		}
	}


    bool _useAlternativeTCLogic = true;
    public bool useAlternativeTCLogic {
        get
        {
            return _useAlternativeTCLogic;
        }
        private set {
            _useAlternativeTCLogic = value;
        }
    }

    public UnityAction OnResetTouchCode { get; set; }


    public static SaveController instance {
        get
        {
            return GetInstance();
        }
    }


    private static SaveController GetInstance()
    {
        if (_instance == null)
        {
            // Uses an existing SaveController in the scene if there is one, otherwise creates a
            // GameObject carrying a new one, whose Awake then loads the record.
            _instance = GameObject.FindObjectOfType<SaveController>() ?? new
                GameObject("SaveController").AddComponent<SaveController>();
        }
        return _instance;
    }

    void Awake()
    {
		LoadAll ();
		// detect version and revert touchcode state for soft unlocks
		if (!string.IsNullOrEmpty (unlockVersion)) {
			// A non-empty stamp that differs from the current build resets the touchcode state to
			// none and reports the revert. The stamp itself is kept.
			if (unlockVersion != CurrentBundleVersion.bundleVersion) {
				touchcodeState = 0;
				MelteViaAnalytics.SetTouchcodeUserAttribute (MelteViaAnalytics.TouchcodeUnlockMode.demo);
				MelteViaAnalytics.ReportEvent ("soft_unlock.app_update_revert");
			} 
		}

		UpdateAudio();
    }

    public void SetupTheBlob()
    {
        blob = new VMBlob();
    }

    void SaveAll()
    {
        BinaryFormatter bf = new BinaryFormatter();
        var path = Application.persistentDataPath + "/vmBlobInfo.dat";
        // File.Create overwrites any existing file, so each save replaces the previous record.
        FileStream file = File.Create(path);
        
        bf.Serialize(file, blob);
        file.Close();
    }

    void LoadAll()
    {
        var path = Application.persistentDataPath + "/vmBlobInfo.dat";
        if (File.Exists(path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new VMBlobBinder();

            FileStream file = File.Open(path, FileMode.Open);
            try
            {
                blob = (VMBlob)bf.Deserialize(file);
            }
            catch
            {
                SetupTheBlob();
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            SetupTheBlob();
        }

    }

	// TOUCH STATES

	public void ARConvertSoftUnlock()
	{
		// Only a temporary unlock is promoted to permanent, with the conversion flag set. Each
		// assignment saves separately.
		if (touchcodeState == 2)
		{
			touchcodeState = 1;
			softConversion = true;
		}
	}

    public void SaveTouch()
    {
        touchcodeState = 1;
    }
    

    public void ResetTouch()
    {
        Debug.Log("[SaveController] Reset TouchCode State");
        touchcodeState = 0;
        // Clearing the stamp stops Awake from reverting the state after a later version change.
        unlockVersion = null;
        iapPurchased = false;
        OnResetTouchCode?.Invoke();
    }

    public void TouchCodeSuccess()
    {
        touchcodeState = (int)TouchCodeUnlockStates.Permanent;
    }

    public void TouchCodeTemporarySuccess()
    {
        touchcodeState = (int)TouchCodeUnlockStates.Temporary;
        unlockVersion = CurrentBundleVersion.bundleVersion;
    }

    public void IAPPurchaseSuccess()
    {
        iapPurchased = true;
    }

    public bool ToggleTouchCodeMode()
    {
        // Flipping the mode also resets all unlocks. The flag is not saved and starts true on each
        // new instance.
        useAlternativeTCLogic = !useAlternativeTCLogic;
        ResetTouch();
        return useAlternativeTCLogic;
    }

    public bool IsTemporaryTCUnlock()
    {
        return touchcodeState == 2;
    }


    // SOUND STATES

    public void ToggleMute()
    {
        SetSoundOn(!soundOn);
    }

    public void SetSoundOn(bool s = true)
    {
        soundOn = s;
        UpdateAudio();
    }

    void UpdateAudio()
    {
        // Mute works globally through the listener volume, which is set to either 0 or 1.
        AudioListener.volume = soundOn ? 1.0f : 0.0f;
    }
}
