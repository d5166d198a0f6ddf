/*
 * Inspector pairing of a viewer interaction type with a crosshair type. GetCrosshairType returns
 * the crosshair of the first pair that matches the viewer's current interaction type. It returns
 * null when the viewer is null, and also when no pair matches, in which case it logs the unmatched
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Crosshair
{
    [Serializable]
    public class ViewerInteractionCrosshairType
    {
        public ViewerInteractionType InteractionType;

        public CrosshairType CrosshairType;

        public static CrosshairType? GetCrosshairType(List<ViewerInteractionCrosshairType> list, Viewer viewer)
        {
            if (viewer == null)
            {
                return null;
            }

            // A null list throws here; an empty list logs and returns null.
            for (var i = 0; i < list.Count; ++i)
            {
                if (list[i].InteractionType == viewer.InteractionType)
                {
                    return list[i].CrosshairType;
                }
            }

            Debug.Log("Could not find crosshair for viewer interaction type " + viewer.InteractionType);

            return null;
        }
    }
}
