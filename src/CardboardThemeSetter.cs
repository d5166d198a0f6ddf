/*
 * Applies a scene's startup CardboardTheme to three cameras, a main one plus a left and a right
 * one, on Start and again after each level load. SetStartupTheme scans every CardboardTheme in the
 * scene and keeps the first one flagged as startup. It logs an error for each further flagged
 * theme, and also when none is found. SetSettings then gives all three cameras the same clear mode
 * and the same near and far clip planes.
 */
using BelmeZa;
using UnityEngine;

public class CardboardThemeSetter : UnityBehaviour
{
	#region SerializedFields

	[SerializationOptions(RequireNotNull = true)] [SerializeField] private Camera mainCamera;
	[SerializationOptions(RequireNotNull = true)] [SerializeField] private Camera leftCamera;
	[SerializationOptions(RequireNotNull = true)] [SerializeField] private Camera rightCamera;
	
	#endregion

	void Start()
	{
		SetStartupTheme();
	}

	void OnLevelWasLoaded(int level)
	{
		SetStartupTheme();
	}

	private void SetStartupTheme()
	{
		CardboardTheme[] aThemes = FindObjectsOfType<CardboardTheme>();
		CardboardTheme aStartUpTheme = null;

		for (int i = 0; i < aThemes.Length; i++)
		{
			// The first flagged theme found is the one used; later flagged ones only log an error,
			// so with duplicates the choice depends on the order FindObjectsOfType returns.
			if (aThemes[i].IsStartupTheme && aStartUpTheme == null)
			{
				aStartUpTheme = aThemes[i];
			}
			else if (aThemes[i].IsStartupTheme)
			{
				Debug.LogError(
					"Theres seems to be multiple startup themes in your scene, please ensure there's only one");
			}
		}

		if (aStartUpTheme)
		{
			SetSettings(aStartUpTheme);
		}
		else
		{
			Debug.LogError("There is not startup cardboard theme in this scene");
		}
	}

	public void SetSettings(CardboardTheme theme)
	{
		if (theme != null)
		{
			SetCameraSettings(theme);
		}
	}

	void SetCameraSettings(CardboardTheme theme)
	{
		ChangeCameraClearSettings(theme);
		ChangeClippingPanes(theme);
	}

	void ChangeCameraClearSettings(CardboardTheme theme)
	{
		if (theme.clearType == CardboardTheme.ClearType.Color)
		{
			ChangeToColorClear(mainCamera,theme);
			ChangeToColorClear(leftCamera,theme);
			ChangeToColorClear(rightCamera,theme);
			
		}
		if (theme.clearType == CardboardTheme.ClearType.Skybox)
		{
			ChangeToSkyboxClear(mainCamera,theme);
			ChangeToSkyboxClear(leftCamera,theme);
			ChangeToSkyboxClear(rightCamera,theme);
		} 
	}

	private void ChangeToColorClear(Camera camera, CardboardTheme theme)
	{
		camera.clearFlags = CameraClearFlags.SolidColor;
		camera.backgroundColor = theme.clearColor;
	}

	private void ChangeToSkyboxClear(Camera camera, CardboardTheme theme)
	{
		camera.clearFlags = CameraClearFlags.Skybox;
		// Skybox clearing needs a Skybox component on each camera's GameObject, whose material is
		// replaced by the theme's.
		camera.gameObject.GetComponent<Skybox>().material = theme.skybox;
	}

	void ChangeClippingPanes(CardboardTheme theme)
	{
		ChangeClippingPlane(mainCamera, theme);
		ChangeClippingPlane(leftCamera, theme);
		ChangeClippingPlane(rightCamera, theme);
	}

	void ChangeClippingPlane(Camera camera, CardboardTheme theme)
	{
		camera.nearClipPlane = theme.nearZ;
		camera.farClipPlane = theme.farZ;
	}
}
