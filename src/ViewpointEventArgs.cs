/// <summary>
/// Raised by a viewpoint when it becomes the active one.
/// </summary>
public class ViewpointActivatedArgs
{
    public AbstractViewpoint Viewpoint;
}

/// <summary>
/// Raised by a viewpoint when it stops being the active one.
/// </summary>
public class ViewpointDeactivatedArgs
{
    public AbstractViewpoint Viewpoint;
}
