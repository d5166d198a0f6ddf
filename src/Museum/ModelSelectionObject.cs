/*
 * Base for selection-state objects tracked through a static instance list; SetState maps true to
 * Activate and false to Deactivate.
 */
namespace Museum
{
    public abstract class ModelSelectionObject : StaticInstances<ModelSelectionObject>
    {
        public void SetState(bool state)
        {
            if (state)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }

        public abstract void Activate();
        public abstract void Deactivate();
    }
}
