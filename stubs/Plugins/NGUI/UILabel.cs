// Stand-in for NGUI's UILabel: keeps the text set on it; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    [SerializeField] private string m_Text = "";

    public string text
    {
        get { return m_Text; }
        set { m_Text = value ?? ""; }
    }
}
