namespace SolarSystem
{
    /// <summary>
    /// Raised by the solar system viewer after it has switched from one viewpoint to another.
    /// </summary>
    public class ViewpointChangedArgs
    {
        public SolarSystemViewer Viewer;
        public Viewpoint OldViewpoint;
        public Viewpoint NewViewpoint;
        public ViewpointTransition Transition;
    }
}
