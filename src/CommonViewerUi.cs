/*
 * Passes the viewer's head transform to the plate UI so the plate can update from it.
 */
using BelmeZa;
using UnityEngine;

public class CommonViewerUi : UnityBehaviour
{
    [SerializeField]
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    protected Plate.PlateUi plateUi;

    public void UpdateUi(Viewer viewer)
    {
        plateUi.UpdateUi(viewer.HeadTransform);
    }
}
