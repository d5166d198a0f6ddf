namespace Skydome
{
    /// <summary>
    /// Raised by the sky dome viewer after it switched from one viewpoint to another.
    /// </summary>
    public class ViewpointChangedArgs
    {
        public SkydomeViewer viewer;
        public Viewpoint oldViewpoint;
        public Viewpoint newViewpoint;
    }
}
