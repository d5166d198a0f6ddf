/*
 * Drives every CrosshairUi in the list from one place: it keeps the current palette and crosshair
 * type, resolves the sprite through the palettes asset, and either swaps the sprite at once or
 * triggers each UI's change animation. Each frame, when enabled, it merges the viewer's
 * interaction-based type with the states reported by all CrosshairVisibility objects found in
 * Awake, then applies visibility, type and any temporary type. The first UI's events feed back in:
 * ShouldChangeSprite swaps the sprite partway through the animation, and AnimationFinished
 * schedules the return to the previous type after a temporary one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Crosshair
{
    public class CrosshairAdapter : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        private CrosshairType defaultCrosshairType;

        [SerializeField]
        private CrosshairPaletteType defaultPaletteType;

        [SerializeField]
        private CrosshairPalettes palettes;

        [SerializeField]
        [SerializationOptions(FindAll = true, RequireNotNull = true)]
        private List<CrosshairUi> crosshairUi;

        [SerializeField]
        private bool useCrosshairVisibilityInterface = true;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private List<ViewerInteractionCrosshairType> viewerCrosshairTypes;

        /// <summary>
        /// Filled in Awake through ObjectFinder; ComputeCrosshairState reads each entry's
        /// CrosshairState every frame.
        /// </summary>
        private List<CrosshairVisibility> crosshairVisibility;
        private Viewer viewer;

        private CrosshairPaletteType currentPaletteType;

        private CrosshairType currentCrosshairType;
        /// <summary>
        /// Type to return to once a temporary type's duration runs out.
        /// </summary>
        private CrosshairType previousCrosshairType;

        /// <summary>
        /// Last visibility sent to the UIs; it starts false, so an initial FadeCrosshair(false)
        /// sends nothing.
        /// </summary>
        private bool currentState;

        /// <summary>
        /// Seconds to keep the current type after its change animation ends; 0 means the type
        /// stays.
        /// </summary>
        private float temporaryTypeDuration;

        private void Update()
        {
            if (useCrosshairVisibilityInterface)
            {
                ComputeCrosshairState();
            }
        }

        private void ComputeCrosshairState()
        {
            var isVisible = true;
            // Starting type comes from the viewer's interaction type; it is null when there is no
            // viewer or no matching entry.
            var type = ViewerInteractionCrosshairType.GetCrosshairType(viewerCrosshairTypes, viewer);

            CrosshairType? temporaryCrosshairType = null;
            var temporaryCrosshairDuration = 0f;

            for (var i = 0; i < crosshairVisibility.Count; ++i)
            {
                var state = crosshairVisibility[i].CrosshairState;

                if (state.IsCrosshairVisible != null)
                {
                    // Visibility is ANDed: one source reporting false hides the crosshair, and
                    // sources reporting null are ignored.
                    isVisible = isVisible && state.IsCrosshairVisible.Value;
                }

                if (state.CrosshairType != null)
                {
                    // Later sources in the list override earlier ones, both for the type and for
                    // the temporary type below.
                    type = state.CrosshairType;
                }

                if (state.TemporaryCrosshairType != null)
                {
                    var temporaryCrosshair = state.TemporaryCrosshairType.Value;
                    temporaryCrosshairType = temporaryCrosshair.CrosshairType;
                    temporaryCrosshairDuration = state.TemporaryCrosshairType.Value.Time;
                }
            }

            FadeCrosshair(isVisible);

            if (type != null)
            {
                SetCrosshairType(type.Value);
            }

            // Applied after the regular type, so within this call the temporary type ends up
            // current and the regular type becomes the one to return to.
            if (temporaryCrosshairType != null)
            {
                SetTemporaryCrosshairType(
                    temporaryCrosshairType.Value,
                    temporaryCrosshairDuration);
            }
        }

        private void SetPaletteType(CrosshairPaletteType paletteType)
        {
            currentPaletteType = paletteType;
            // Forced and instant, so the new palette's sprite is applied even though the type is
            // unchanged.
            SetCrosshairType(currentCrosshairType, true, true);
        }

        public void SetCrosshairType(CrosshairType type, bool isInstant = false, bool isForced = false)
        {
            // A duration of 0 means OnAnimationFinished schedules no revert.
            SetTemporaryCrosshairType(type, 0, isInstant, isForced);
        }

        public void SetTemporaryCrosshairType(CrosshairType type, float duration, bool isInstant = false, bool isForced = false)
        {
            // Unless forced, asking for the type already current does nothing, so the per-frame
            // calls from ComputeCrosshairState do not restart the animation.
            if (isForced || type != currentCrosshairType)
            {
                previousCrosshairType = currentCrosshairType;
                currentCrosshairType = type;
                temporaryTypeDuration = duration;

                // Cancels any pending SetTypeDelayed revert, so it cannot overwrite this newer
                // type.
                StopAllCoroutines();

                if (isInstant)
                {
                    ChangeSprite();
                }
                else
                {
                    // A non-instant change only starts the animations; the sprite changes when the
                    // first UI raises ShouldChangeSprite.
                    for (var i = 0; i < crosshairUi.Count; ++i)
                    {
                        crosshairUi[i].TriggerAnimation();
                    }
                }
            }
        }

        private void SetDefaultPalette()
        {
            SetPaletteType(defaultPaletteType);
        }

        private void SetDefaultCrosshairImage(bool isInstant)
        {
            SetCrosshairType(defaultCrosshairType, isInstant);
        }

        private IEnumerator SetTypeDelayed(CrosshairType type, float delay, bool isInstant = false)
        {
            yield return new WaitForSeconds(delay);
            // Not forced and with zero duration, so the revert is permanent and is skipped if that
            // type is already current.
            SetCrosshairType(type, isInstant);
        }

        public void FadeCrosshair(bool state)
        {
            // Fades are sent only when the visibility changes, so the per-frame call does not
            // restart them.
            if (currentState != state)
            {
                for (var i = 0; i < crosshairUi.Count; ++i)
                {
                    crosshairUi[i].FadeCrosshair(state);
                }

                currentState = state;
            }
        }

        private Sprite GetCrosshairImage(CrosshairType crosshairType)
        {
            // Throws ArgumentException, here or in GetCrosshairSprite, when the palette or its
            // sprite entry is missing.
            var palette = palettes.GetPalette(currentPaletteType);

            return palette.GetCrosshairSprite(crosshairType);
        }

        private void Awake()
        {
            // SetPaletteType already applies the current type instantly and forced; the
            // default-image call then switches instantly to the default type if it differs.
            SetDefaultPalette();
            SetDefaultCrosshairImage(true);
            // Only the first UI's events are subscribed, so its animation timing drives sprite
            // swaps and reverts for all UIs; an empty list throws here.
            crosshairUi[0].AnimationFinished += OnAnimationFinished;
            crosshairUi[0].ShouldChangeSprite += ChangeSprite;

            var finder = new ObjectFinder<CrosshairVisibility>();
            crosshairVisibility = finder.FindListFromGameObject();

            // May be null; GetCrosshairType then returns null, and only the visibility sources set
            // the type.
            viewer = FindObjectOfType<Viewer>();
        }

        private void ChangeSprite()
        {
            var sprite = GetCrosshairImage(currentCrosshairType);

            for (var i = 0; i < crosshairUi.Count; ++i)
            {
                crosshairUi[i].SetCrosshairImage(sprite);
            }
        }

        private void OnAnimationFinished()
        {
            // After a temporary change, waits its duration and then returns to the previous type;
            // for example, with a duration of 2, the previous type comes back 2 seconds after the
            // animation ends.
            if (temporaryTypeDuration > 0.0f)
            {
                StartCoroutine(SetTypeDelayed(previousCrosshairType, temporaryTypeDuration));
            }
        }
    }
}
