/*
 * Persists one AR model type as an integer player preference under a fixed key; if nothing is
 * saved, GetModel returns the enum value for 0.
 */
namespace Museum
{
    public class SavedArModel
    {
        PlayerPrefInt prefInt;

        public SavedArModel()
        {
            prefInt = new PlayerPrefInt("SavedMuseumArModel");
        }

        public void Save(ArModelType modelType)
        {
            prefInt.Save((int)modelType);
        }

        public ArModelType GetModel()
        {
            return (ArModelType) prefInt.ValueOrDefault(0);
        }
    }
}
