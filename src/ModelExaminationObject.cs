/*
 * Base for objects that follow the examination state: SetState sends true to Activate with the
 * model and false to Deactivate, and subclasses implement both.
 */
using BelmeZa;
using Museum;

public abstract class ModelExaminationObject : UnityBehaviour
{
    public void SetState(bool state, ExaminableModel model)
    {
        if (state)
        {
            Activate(model);
        }
        else
        {
            Deactivate();
        }
    }

    public abstract void Activate(ExaminableModel model);
    public abstract void Deactivate();
}
