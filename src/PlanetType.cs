/// <summary>
/// One per body the solar system viewer can stand on, from the sun outward; the value is the
/// body's index in SolarSystemViewer's planet viewpoint list, which follows this order.
/// </summary>
public enum PlanetType
{
    Mercury,
    Venus,
    Earth,
    Moon,
    Mars,
    Jupiter,
    Saturn,
    Uranus,
    Neptune
}
