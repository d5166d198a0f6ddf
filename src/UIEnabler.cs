using BelmeZa;
using UnityEngine;

public class UIEnabler : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Applied once at scene start; nothing here restores the previous orientation setting.
        DeviceManager.Instance.SetScreenToAutoRotate();
	}
}
