/*
 * Tracks a chosen screen orientation mode and applies it to Unity's Screen settings. Init and
 * every level load read the scene's CardboardTheme and, when it forces an orientation, pass it to
 * SetScreenOrientation, whose setters store the mode and call UpdateScreenOrientation.
 */
using BelmeZa;
using UnityEngine;

public class DeviceManager : MonoSingleton<DeviceManager> 
{
    public enum EScreenOrientation
    { 
        PORTRAIT,
        LANDSCAPE,
        BOTH
    } 

    public EScreenOrientation CurrentScreenOrientation { get; private set; }
	
	/// <summary>
	/// BOTH counts as both portrait and landscape, so in auto-rotate mode both properties are true.
	/// </summary>
	public bool IsPortrait { get { return CurrentScreenOrientation == EScreenOrientation.PORTRAIT || CurrentScreenOrientation == EScreenOrientation.BOTH; } }
	public bool IsLandscape { get { return CurrentScreenOrientation == EScreenOrientation.LANDSCAPE || CurrentScreenOrientation == EScreenOrientation.BOTH; } }

	protected override void Init()
	{
		SetSceneDesiredOrientation();
	}

	public void SetScreenToPortrait()
	{
		Debug.Log("Setting to Portrait");
		CurrentScreenOrientation = EScreenOrientation.PORTRAIT;
		UpdateScreenOrientation();
	}

	public void SetScreenToLandscape()
	{
		Debug.Log("Setting to Landscape");
		CurrentScreenOrientation = EScreenOrientation.LANDSCAPE;
		UpdateScreenOrientation();
	}

	public void SetScreenToAutoRotate()
	{
		Debug.Log("Setting to AutoRotate");
		CurrentScreenOrientation = EScreenOrientation.BOTH;
		UpdateScreenOrientation();
	}

    public void SetScreenOrientation(EScreenOrientation orientation)
    {
        // The three values are distinct, so at most one setter runs even though the checks are
        // separate ifs.
        if (orientation == EScreenOrientation.BOTH)
        {
            SetScreenToAutoRotate();
        }

        if (orientation == EScreenOrientation.LANDSCAPE)
        {
            SetScreenToLandscape();
        }

        if (orientation == EScreenOrientation.PORTRAIT)
        {
            SetScreenToPortrait();
        }
    }
		
	private void UpdateScreenOrientation()
	{
		// BOTH also satisfies IsPortrait, so auto-rotate first assigns Portrait before
		// AutoRotation is enabled.
		if(IsPortrait)
		{
			Screen.orientation = UnityEngine.ScreenOrientation.Portrait;
		}
		else if (IsLandscape)
		{
			Screen.orientation = UnityEngine.ScreenOrientation.Landscape;
		}

		// For BOTH, portrait, upside-down and landscape-left are allowed; for LANDSCAPE only
		// landscape-left; landscape-right is off in every mode.
		Screen.autorotateToPortrait = IsPortrait;
		Screen.autorotateToPortraitUpsideDown = IsPortrait;
		Screen.autorotateToLandscapeLeft = IsLandscape;
		Screen.autorotateToLandscapeRight = false;

		Screen.orientation = UnityEngine.ScreenOrientation.AutoRotation;
	}

	private void OnLevelWasLoaded(int level)
	{
		SetSceneDesiredOrientation();
	}

	private void SetSceneDesiredOrientation()
	{
		LazyFindComponent<CardboardTheme> theme;
		theme = new LazyFindComponent<CardboardTheme>();
		// A missing CardboardTheme converts to false, so the orientation stays unchanged when none
		// is found or it does not force one.
		if(theme.Component && theme.Component.forceOrientation)
		{
			SetScreenOrientation(theme.Component.orientation);
		}
	}
}
