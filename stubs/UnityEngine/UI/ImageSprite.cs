// Stand-in for the Unity engine's Image sprite: the image keeps the sprite set on it; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Image
    {
        public Sprite sprite { get; set; }
    }
}
