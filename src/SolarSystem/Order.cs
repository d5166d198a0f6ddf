namespace SolarSystem
{
    /// <summary>
    /// The order in which TaskRunner applies an orbit's rotations: inclination, then the parent's
    /// rotation, then the orbit's yaw.
    /// </summary>
    public enum Order
    {
        AddLocalInclinationAngle,
        AddLocalParentRotation,
        AddLocalOrbitYawAngle
    }
}
