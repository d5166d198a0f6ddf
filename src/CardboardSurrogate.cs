/*
 * Stands in for the Cardboard rig: position and rotation calls act on this component's own
 * transform, and Start caches the Cardboard SDK instance in the Cardboard property.
 */
using AllalorTools.Annotations;
using UnityEngine;

public class CardboardSurrogate : BelmeZa.UnityBehaviour
{
    public Cardboard Cardboard { get; private set; }

    [UsedImplicitly]
    void Start()
    {
        // The property stays null until Start has run.
        Cardboard = Cardboard.SDK;
    }

    public void MoveCardboardTo(Vector3 position)
    {
        transform.position = position;
    }

    public Vector3 GetCardboardPosition()
    {
        return transform.position;
    }

    public void MakeCardboardLookAt(Transform target)
    {
        transform.LookAt(target);
    }

    public void SetCardboardRotation(Quaternion rotation)
    {
        transform.rotation = rotation;
    }
}
