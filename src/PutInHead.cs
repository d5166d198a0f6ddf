using UnityEngine;

/// <summary>
/// On Start, reparents this object under the Cardboard head with an identity local transform, so it
/// moves with the head.
/// </summary>
public class PutInHead : MonoBehaviour
{
    [SerializeField]
    [SerializationOptions(RequireNotNull = true, AutoInject = true)]
    private CardboardHead head;

    void Start()
    {
        transform.parent = head.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
