/*
 * Base for visual log objects. Setup renames the GameObject, stores the label flag and marks the
 * object so the editor does not save it into the scene.
 */
using BelmeZa;
using UnityEngine;

public class VisualLogObject : UnityBehaviour 
{

    private bool showLabel;

    protected void SetupLogObject(string name, bool showLabel)
    {
        this.name = name;
        this.showLabel = showLabel;
        this.gameObject.hideFlags = HideFlags.DontSaveInEditor;
    }

    public bool ShowLabel
    {
        get
        {
            return showLabel;
        }
    }
}
