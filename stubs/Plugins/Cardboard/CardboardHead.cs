// Stand-in for the Google Cardboard SDK's CardboardHead: while enabled, its transform turns to the
// fed head rotation (Cardboard.SDK.SetHeadRotation) at the start of every frame.
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    private void OnEnable()
    {
        Cardboard.SDK.AddHead(this);
        transform.localRotation = Cardboard.SDK.HeadPose.Orientation;
    }

    private void OnDisable()
    {
        Cardboard.SDK.RemoveHead(this);
    }
}
