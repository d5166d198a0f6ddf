namespace MinigameAssembly
{
    /// <summary>
    /// Defines the position and rotation for the module if we are not examining it and using gaze input mode (HeadRotationDelta)
    /// to interact
    /// </summary>
    public class ViewpointModuleSocket : ViewpointSocket
    {
    }
}
