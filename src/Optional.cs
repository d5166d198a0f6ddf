/// <summary>
/// Wraps a possibly null reference; HasValue is true when it is not null.
/// </summary>
public struct Optional<T> where T : class
{
    private T value;

    public Optional(T value)
    {
        this.value = value;
    }

    public bool HasValue
    {
        get { return this.value != null; }
    }

    public T Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
