using System;

namespace Plate
{
    public enum ButtonType
    {
        None,
        Information,
        TimeController,
        Mute,
        Home,
        Exit,
        Minigame,
        ViewInAr,
        Gap,
        ExploreIss,
        GotoAr,
        Help,
        Poi,
        Reset,
        SelectLocation
    }

    public enum ButtonStateType
    {
        Normal,
        On,
        Off
    }

    public enum FloorPlateType
    {
        FloorPlate,
        StandingPlate,
        BehindPlate
    }

    public enum PaletteType
    {
        Default
    }

    /// <summary>
    /// Inspector entry naming the palette asset of one palette type.
    /// </summary>
    [Serializable]
    public class PaletteMapItem
    {
        public PaletteType Type;

        public Palette palette;
    }

    /// <summary>
    /// What a plate kind asks of the adapter after an input; a page set here is shown at once.
    /// </summary>
    public struct PlateInputReturn
    {
        public int? SetPageInstantly;
    }

    public class ButtonHoverEventArguments
    {
        public int Index;

        public ButtonType Type;

        public string Text;

        public FloorPlateType PlateType;
    }

    public class ButtonPressedEventArguments
    {
        public ButtonType ButtonType;
    }

    public class PlateRefreshEventArguments
    {
    }
}
