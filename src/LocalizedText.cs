/*
 * On Start, copies the localized string once into the Text component on the same GameObject.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : UnityBehaviour 
{
    [SerializeField]
    private LocalizableString localizableString;

    void Start()
    {
        Text text = GetComponent<Text>();

        text.text = localizableString.LocalizedString;
    }
}
