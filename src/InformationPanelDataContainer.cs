/// <summary>
/// Anything that holds information panel content, such as a help source.
/// </summary>
public interface InformationPanelDataContainer
{
    InformationPanelData InformationPanelData { get; }
}
