using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the localised text of its key in the Text beside it.
/// </summary>
public class VMTextFieldLocalizer : MonoBehaviour
{
    [SerializeField]
    private string m_Key;

    public void SetKey(string aKey)
    {
        m_Key = aKey;
        Text lText = GetComponent<Text>();
        if (lText != null)
        {
            lText.text = GetText();
        }
    }

    /// <summary>The key's text in the current language (the key itself when the table lacks it).</summary>
    public string GetText()
    {
        return Localization.Get(m_Key);
    }
}
