/*
 * Extension methods on ESceneMap that ask ScreenManager to change level, either by name, by an
 * EScene looked up through ESceneMap.Value, or by RData. Right after each ChangeLevel request,
 * Cleanup sets Enabled to false on each ViewerInteraction that FindObjectsOfType returns.
 */
using UnityEngine;

public static class ESceneMapExtensions
{
    public static void VrLoadScene(this ESceneMap map, string level)
    {
        BelmeZa.ScreenManager.Instance.ChangeLevel(level);
        Cleanup(map);
    }

    public static void VrLoadScene(this ESceneMap map, EScene scene)
    {
        // The EScene is turned into the level argument through the static ESceneMap.Value lookup.
        BelmeZa.ScreenManager.Instance.ChangeLevel(ESceneMap.Value[scene]);
        Cleanup(map);
    }

    public static void VrLoadScene(this ESceneMap map, BelmeZa.RData rdata)
    {
        BelmeZa.ScreenManager.Instance.ChangeLevel(rdata);
        Cleanup(map);
    }

    private static void Cleanup(this ESceneMap map)
    {
        ViewerInteraction[] interactions = Object.FindObjectsOfType<ViewerInteraction>();
        if (interactions != null)
        {
            for (int i = 0; i < interactions.Length; i++)
            {
                interactions[i].Enabled = false;
            }
        }
    }
}
