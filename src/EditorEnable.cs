using UnityEngine;

public class EditorEnable : MonoBehaviour
{
    void Awake()
    {
#if UNITY_EDITOR
        this.gameObject.SetActive(true);
#else
        this.gameObject.SetActive(false);
#endif
    }
}
