/*
 * Enums for the GUI state and the directions MenuScreen buttons slide.
 */
using UnityEngine;
using System;

[Serializable]
public enum GUIState
{
    Loading,
    MainUI,
}

[Serializable]
public enum TweenDirection
{
    UP = 0,
    DOWN = 1,
    LEFT = 2,
    RIGHT = 3
}
