/*
 * Asset holding the time and target settings that MinigameConfig exposes. Unset targets default to
 * a sweep distance of 20 and 6 concurrent targets; the other fields default to zero or false.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class MinigameConfigScriptable : ScriptableObject
    {
        [Serializable]
        public class TimeConfigClass
        {
            public float MinigameTime;
            public bool UseTimeAsVictory;
        }

        [Serializable]
        public class TargetConfigClass
        {
            public int TotalTargetsToHit;
            public float TargetSweepDistance = 20;
            public int NumberOfConcurrentTargets = 6;
        }

        public TimeConfigClass TimeConfig;
        public TargetConfigClass TargetConfig;
    }
}
