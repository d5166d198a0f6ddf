/*
 * Serializable description of when one kind of constellation element appears: a threshold rule, a
 * list of exact trigger counts and a hover rule. Each is switched on by its own flag, and
 * ConstellationVisibility combines them so that any enabled matching rule shows the element.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Skydome
{
    [Serializable]
    public class ConstellationVisibilityItem
    {
        public ConstellationVisibilityType VisibilityType;
        public TriggerTresholdRulesClass TriggerTresholdRules;
        public ExactTriggerRulesClass ExactTriggerRules;
        public HoverRulesClass HoverRules;

        [Serializable]
        public class TriggerTresholdRulesClass
        {
            public bool UseRule;
            public int ShowAfterTriggerCount;
        }

        [Serializable]
        public class ExactTriggerRulesClass
        {
            public bool UseRule;
            public List<int> ShowAtTriggerCount;
        }

        [Serializable]
        public class HoverRulesClass
        {
            public bool ShowUsingHover;
        }
    }
}
