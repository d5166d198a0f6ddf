/*
 * Decides whether a constellation's flares, segments and image should show for a given input
 * state, using the matching item from a visibility configuration. Each public check looks up its
 * item by type and answers false when that item is missing. Otherwise it passes the item to a
 * shared rule evaluation, in which any enabled rule that matches is enough.
 */
using System.Linq;
using Random = UnityEngine.Random;

namespace Skydome
{
    public class ConstellationVisibility
    {
        private ConstellationVisibilityConfiguration config;

        public ConstellationVisibility(ConstellationVisibilityConfiguration config)
        {
            this.config = config;
        }

        public bool ShouldShowFlares(ConstellationInputState inputState)
        {
            if (!GetItem(ConstellationVisibilityType.Flares).HasValue)
            {
                return false;
            }

            return ShouldShowItem(GetItem(ConstellationVisibilityType.Flares).Value, inputState);
        }

        public bool ShouldShowSegments(ConstellationInputState inputState)
        {
            if (!GetItem(ConstellationVisibilityType.Segments).HasValue)
            {
                return false;
            }

            return ShouldShowItem(GetItem(ConstellationVisibilityType.Segments).Value, inputState);
        }

        public bool ShouldShowImage(ConstellationInputState inputState)
        {
            if (!GetItem(ConstellationVisibilityType.Image).HasValue)
            {
                return false;
            }

            return ShouldShowItem(GetItem(ConstellationVisibilityType.Image).Value, inputState);
        }

        /// <summary>
        /// The rules are ORed: exact counts are checked first, then the threshold, then hover.
        /// Example: with exact counts {2} and threshold 5 both enabled, trigger counts 2, 5 and 6
        /// show the item, while 3 hides it unless hover is enabled and the item is hovered.
        /// </summary>
        private bool ShouldShowItem(ConstellationVisibilityItem item, ConstellationInputState inputState)
        {
            if (item.ExactTriggerRules.UseRule)
            {
                if (item.ExactTriggerRules.ShowAtTriggerCount.Contains(inputState.TriggerCount))
                {
                    return true;
                }
            }

            if (item.TriggerTresholdRules.UseRule)
            {
                if (inputState.TriggerCount >= item.TriggerTresholdRules.ShowAfterTriggerCount)
                {
                    return true;
                }
            }

            if (item.HoverRules.ShowUsingHover)
            {
                if (inputState.IsHovered)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first item of the requested type, so any later duplicates are ignored; a
        /// missing type logs an error and yields an empty Optional.
        /// </summary>
        private Optional<ConstellationVisibilityItem> GetItem(ConstellationVisibilityType type)
        {
            for (int i = 0; i < config.Items.Count; i++)
            {
                if (config.Items[i].VisibilityType == type)
                {
                    return new Optional<ConstellationVisibilityItem>(config.Items[i]);
                }
            }

            Debug.LogError("Could not find visibility type " + type);
            return new Optional<ConstellationVisibilityItem>();
        }
    }
}
