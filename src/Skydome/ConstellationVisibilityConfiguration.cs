/*
 * Asset holding the constellation visibility items and a reset flag, and computing the largest
 * trigger count that any enabled rule refers to. The context-menu action adds an item for each
 * visibility type not yet listed and leaves existing items untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Skydome
{
    public class ConstellationVisibilityConfiguration : ScriptableObject
    {
        [SerializeField]
        private List<ConstellationVisibilityItem> items;

        [SerializeField]
        private bool resetWhenMaxTriggerCountReached;

        public List<ConstellationVisibilityItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Takes the maximum over the enabled exact lists (through ListExtensions.Max) and the
        /// enabled thresholds. Example: exact {1, 4} and threshold 3 give 4; with no enabled rule
        /// the result is 0.
        /// </summary>
        public int HighestTriggerCount
        {
            get
            {
                int highestTriggerCount = 0;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].ExactTriggerRules.UseRule)
                    {
                        highestTriggerCount = Mathf.Max(highestTriggerCount, ListExtensions.Max(items[i].ExactTriggerRules.ShowAtTriggerCount));
                    }

                    if (items[i].TriggerTresholdRules.UseRule)
                    {
                        highestTriggerCount = Mathf.Max(highestTriggerCount, items[i].TriggerTresholdRules.ShowAfterTriggerCount);
                    }
                }

                return highestTriggerCount;
            }
        }

        public bool ResetWhenMaxTriggerCountReached
        {
            get { return resetWhenMaxTriggerCountReached; }
        }

        [ContextMenu("PopulateList")]
        private void Populate()
        {
            foreach (ConstellationVisibilityType type in Enum.GetValues(typeof(ConstellationVisibilityType)))
            {
                // Copies the loop value so the lambda captures a per-iteration variable.
                var enumValue = type;
                if (!items.Exists(x => x.VisibilityType == enumValue))
                {
                    ConstellationVisibilityItem item = new ConstellationVisibilityItem { VisibilityType = enumValue };
                    items.Add(item);
                }
            }
        }
    }
}
