/*
 * Scene object for one logged cube. Setup names it and places it at the cube's center, and
 * OnDrawGizmos draws the cube from the stored log.
 */
using UnityEngine;

public class VisualLogCube : VisualLogObject
{
    private CubeLog cubeLog;

    public void SetupLogCube(CubeLog log)
    {
        SetupLogObject(log.name, log.showLabel);
        cubeLog = log;

        this.transform.position = log.center;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = cubeLog.color;
        Gizmos.DrawCube(cubeLog.center, cubeLog.size);
    }
}
