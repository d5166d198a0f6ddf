/// <summary>
/// The bodies the gravity minigame can be played on; the value is also the body's index in the
/// solar system's planet viewpoint list.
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
