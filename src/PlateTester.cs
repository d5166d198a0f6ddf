/*
 * Test harness for the plate UI: Awake sets the configured floor plate type and Start subscribes
 * to the plate's hover events. Each frame, Update either aligns the UI with a given transform or
 * resets its alignment, as chosen by testType.
 */
using System;
using BelmeZa;
using UnityEngine;

public class PlateTester : UnityBehaviour
{
    [SerializeField]
    [SerializationOptions(RequireNotNull = true, AutoInject = true)]
    private Plate.PlateUi plateUi;

    [SerializeField]
    [SerializationOptions(RequireNotNull = true, AutoInject = true)]
    private Plate.PlateAdapter plate;

    [SerializeField]
    [SerializationOptions(RequireNotNull = true, AutoInject = true)]
    private Crosshair.CrosshairAdapter crosshair;

    [SerializeField]
    private Plate.FloorPlateType type;

    public enum TestType
    {
        AlignWith,
        ResetAlignment,
        DoNothing
    }

    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private TestType testType;

    /// <summary>
    /// Read only in the AlignWith mode.
    /// </summary>
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Transform alignWith;

    public void Awake()
    {
        plateUi.SetPlateType(type);
    }

    private void Start()
    {
        BindPlateEvents();
    }

    /// <summary>
    /// Done in Start rather than Awake; the handlers stay attached, since nothing here unsubscribes
    /// them.
    /// </summary>
    private void BindPlateEvents()
    {
        plate.ButtonHovered += OnButtonHovered;
        plate.ButtonHoverLost += OnButtonHoverLost;
    }

    /// <summary>
    /// Every known button type is accepted and ignored; only a value outside the enum reaches the
    /// default branch and throws ArgumentOutOfRangeException.
    /// </summary>
    private void OnButtonHovered(Plate.ButtonHoverEventArguments args)
    {
        switch (args.Type)
        {
            case Plate.ButtonType.None:
                break;
            case Plate.ButtonType.Information:
                break;
            case Plate.ButtonType.TimeController:
                break;
            case Plate.ButtonType.Mute:
                break;
            case Plate.ButtonType.Home:
                break;
            case Plate.ButtonType.Exit:
                break;
            case Plate.ButtonType.Minigame:
                break;
            case Plate.ButtonType.ViewInAr:
                break; 
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void OnButtonHoverLost(Plate.ButtonHoverEventArguments buttonHoverEventArguments)
    {
    }

    /// <summary>
    /// AlignWith is reapplied every frame, so the UI follows a moving alignWith transform;
    /// DoNothing leaves the UI untouched.
    /// </summary>
    private void Update()
    {
        if (testType == TestType.AlignWith)
        {
            plateUi.AlignWith(alignWith);
        }
        else if (testType == TestType.ResetAlignment)
        {
            plateUi.ResetAlignment();
        }
    }
}
