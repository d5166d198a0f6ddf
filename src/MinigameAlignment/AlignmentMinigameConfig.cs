/*
 * A ScriptableObject asset that holds tuning numbers in four serializable sections: points,
 * trigger targets, look targets and the interior module. It holds data only. The field
 * initializers are the values a freshly created section starts with.
 */
using System;
using UnityEngine;

namespace MinigameAlignment
{
    public class AlignmentMinigameConfig : ScriptableObject
    {
        /// <summary>
        /// [Serializable] lets Unity save each nested section inside the asset and show it in the
        /// Inspector.
        /// </summary>
        [Serializable]
        public class PointConfigClass
        {
            public int MaximumPoints = 200;
            public int PointsPerSuccessfulLookTarget = 5;
            public int PointsPerSuccessfulLeverPressed = 7;
            public int PointsTresholdForAverageLanding = 100;
        }

        [Serializable]
        public class TriggerTargetConfigClass
        {
            public float Timeout = 3.0f;
            public float FadeOutTime = 0.5f;
            public int MinReplayTimes = 3;
            public int MaxReplayTimes = 4;
        }

        [Serializable]
        public class LookTargetConfigClass
        {
            public float MoveSpeed = 0.75f;
            public float Timeout = 5.0f;
            public float HoverTime = 3.0f;
            public int MinNumberObjectivesSequence = 2;
            public int MaxNumberObjectivesSequence = 3;
        }

        [Serializable]
        public class InteriorModuleConfigClass
        {
            public float StartHeight = 205.0f;
            public float ObservationHeight = 200.0f;
            public float StopSpawningTargetsHeight = 260.0f;
            public float Speed = 2.0f;
        }

        public PointConfigClass PointConfig;
        public TriggerTargetConfigClass TriggerTargetConfig;
        public LookTargetConfigClass LookTargetConfig;
        public InteriorModuleConfigClass InteriorModuleConfig;
    }
}
