using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class is just a stub needed for proper component deserialization
    /// </summary>
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }
}
