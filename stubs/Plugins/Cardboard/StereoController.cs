// Stand-in for the Google Cardboard SDK's StereoController: nothing is drawn, so there are no eye
// cameras whose stereo values need updating.
using UnityEngine;

public class StereoController : MonoBehaviour
{
    public void UpdateStereoValues()
    {
    }
}
