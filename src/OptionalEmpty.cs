/// <summary>
/// Makes Optional values.
/// </summary>
public static class Optional
{
    public static Optional<T> Empty<T>() where T : class
    {
        return new Optional<T>();
    }
}
