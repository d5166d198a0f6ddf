/// <summary>
/// Concrete ViewpointSocket subtype that adds no members of its own.
/// </summary>
public class ViewpointOverviewSocket : ViewpointSocket
{
}
