namespace Museum
{
    public partial class Museum
    {
        /// <summary>
        /// Static, so a model chosen elsewhere survives the scene load and is consumed once in
        /// Start.
        /// </summary>
        static ArModelType? minigameSource = null;

        public static void SetMinigameSource(ArModelType? modelType)
        {
            minigameSource = modelType;
        }
    }
}
