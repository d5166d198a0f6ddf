using System;

/// <summary>
/// Marks the manager that a scene's spawner launches once per run (ApplicationManagerSpawner).
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class AllalorManagerLauncherAttribute : Attribute
{
}
