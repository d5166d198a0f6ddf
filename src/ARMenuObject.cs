/*
 * Menu entry that, when activated, raises Activated and then asks the scene map to load its
 * configured scene in VR; in demo mode its container is shown only if it is flagged for the demo.
 */
using System;
using UnityEngine;

public class ARMenuObject : BelmeZa.UnityBehaviour {

    [SerializeField]
    GameObject container;

    [SerializeField]
    bool enabledInDemo;

    public event Action Activated;

    [SerializeField]
    EScene sceneToLoad;

    // Use this for initialization
    void Start() {
        container.SetActive(!DemoManager.IsInDemo || enabledInDemo);
    }

    public void Highlight(bool isActive)
    {
	    
    }

    public void Activate()
    {
	    FunctionUtil.SafeInvoke(Activated);

        ESceneMap.Value.VrLoadScene(sceneToLoad);
    }
}
