/*
 * Holds one scene's camera look: clear mode with its color or skybox, clip distances and
 * orientation. CardboardThemeSetter applies the theme flagged as the startup theme.
 */
using BelmeZa;
using UnityEngine;

public class CardboardTheme : UnityBehaviour
{
    [SerializeField] private bool sceneStartupTheme = true;

    public ClearType clearType;
    public Color clearColor;
    public Material skybox;

    public float nearZ = 0.95f;
    public float farZ = 5000f;

    public bool forceOrientation;

    public DeviceManager.EScreenOrientation orientation;

    public bool IsStartupTheme
    {
        get { return sceneStartupTheme; }
    }
    
    public enum ClearType
    {
        Skybox,
        Color
    }
}
