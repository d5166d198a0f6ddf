/*
 * Keeps this object alive across scene loads and, on singleton initialization, instantiates the
 * configured manager prefabs and parents them under itself.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

[AllalorManagerLauncher]
public class ApplicationManager : MonoSingleton<ApplicationManager>
{
    [SerializeField] private List<GameObject> managerPrefabs;
    
    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);

        var managerObjs = managerPrefabs.Instantiate();
        managerObjs.ParentTo(gameObject);
    }
}
