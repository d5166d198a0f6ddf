/*
 * Describes a virtual scroll list's setup: scene objects (camera, canvas, mask), layout values
 * (padding, fill direction, display count), scrolling tuning (momentum, speed, wheel sensitivity,
 * scrollbar options) and typed access to the collaborating components. Callers get each component
 * through a generic accessor that is constrained to its own interface.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BelmeZa
{
    /// <summary>
    /// Interface for VirtualScrollList config.
    /// </summary>
    public interface IVirtualScrollListConfig
    {
        Camera Camera { get; }

        /// <summary>
        /// The lowercase name matches Unity's Component.gameObject, so a MonoBehaviour that
        /// implements this interface satisfies the member with no extra code.
        /// </summary>
        GameObject gameObject { get; }

        GameObject Mask { get; }


        [Obsolete("Use 'Scale' instead")]
        Vector3 CanvasScale { get; }

        Vector3 Scale { get; }

        Canvas Canvas { get; }

        CanvasScaler CanvasScaler { get; }

        Vector2 ScrollMultiplier { get; }

        bool AutoHideScrollbar { get; }

        bool AutoScaleHandle { get; }

        float MinHandleSize { get; }

        int MaxDisplayCount { get; }

        VirtualScrollListEnum.EFillDirection FillDirection { get; }

        float PaddingBetweenItems { get; }
        float PaddingTop { get; }
        float PaddingBottom { get; }
        float PaddingLeft { get; }
        float PaddingRight { get; }

        float OutOfBoundsTolerance { get; }
        float MomentumDecay { get; }
        float MomentumVelocity { get; }

        float ScrollSpeed { get; }

        float MouseWheelSensitivity { get; }

        Transform MaskTransform { get; }

        bool UseScrollbar { get; }
        bool UseMouseWheel { get; }

        /// <summary>
        /// T must be a reference type that implements the named interface, so a request for any
        /// other type is rejected at compile time.
        /// </summary>
        T ScrollList<T>() where T : class, IVirtualScrollListController;

        T ViewPort<T>() where T : class, IScrollListViewport;
        T ItemContainer<T>() where T : class, IVirtualScrollListItemContainer;

        T Scrollbar<T>() where T : class, IVirtualScrollbar;

        T MouseWheelController<T>() where T : class, IMouseWheelController;

        T Scroller<T>() where T : class, IVirtualScrollerController;
    }

}
