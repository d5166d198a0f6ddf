/// <summary>
/// Raised by the information panel when its page or text changes.
/// </summary>
public class ContentChangedArgs
{
    public Pages Pages;
}

/// <summary>
/// Raised by the information panel when it is shown (State true) or hidden (State false).
/// </summary>
public class ShowEventArgs
{
    public bool State;
}
