/*
 * Loads the scene whose name comes from the map's entry for the given EScene.
 */
using UnityEngine;

public static class LevelUtil
{
    public static void LoadLevel(this ESceneMap sceneMap, EScene scene)
    {
#pragma warning disable 618
        Application.LoadLevel(sceneMap[scene].name);
#pragma warning restore 618
    }
}
