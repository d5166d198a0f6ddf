// Stand-in for NGUI's UIButton: keeps whether it accepts clicks; nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    [SerializeField] private bool m_IsEnabled = true;

    public bool isEnabled
    {
        get { return m_IsEnabled && enabled; }
        set { m_IsEnabled = value; }
    }
}
