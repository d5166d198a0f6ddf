namespace Museum
{
    /// <summary>
    /// The museum's models; the value is also the model's index in the museum's examinable list.
    /// </summary>
    public enum ArModelType
    {
        Apollo,
        Columbia,
        ISS
    }
}
