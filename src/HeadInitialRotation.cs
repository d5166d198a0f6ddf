/*
 * On Awake, the main camera's rotation is copied onto the injected CardboardHead's transform.
 */
using UnityEngine;

public class HeadInitialRotation : BelmeZa.UnityBehaviour {

    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    [SerializeField]
    private CardboardHead head;
    
    private void Awake()
    {
        head.transform.rotation = Camera.main.transform.rotation;
    }
}
