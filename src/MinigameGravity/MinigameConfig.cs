/*
 * Chooses the per-planet settings for the minigame and applies them to the scene. Awake saves the
 * global physics gravity and OnDestroy puts it back, since applying a configuration overwrites it.
 * Start uses the planet type of the first SolarSystem.GravityGame object it finds, or defaultType
 * when there is none. ChangeConfiguration looks that type up in perPlanetConfigs and stores it.
 * Unless only sampling, it also sets gravity, swaps the ground material and raises ConfigChanged.
 * Target and time settings are read straight from the scriptable asset.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class MinigameConfig : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        private TopographyGround ground;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private List<PerPlanetConfiguration> perPlanetConfigs;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private MinigameConfigScriptable minigameConfigScriptable;

        /// <summary>
        /// Null until a configuration is chosen; until then CurrentConfig falls back to the entry
        /// for defaultType.
        /// </summary>
        private PerPlanetConfiguration currentConfig;
        private Vector3 startGravity;

        [SerializeField]
        private PlanetType defaultType;

        public event Action<ConfigChangedArgs> ConfigChanged;

        public float TargetSweepDistance
        {
            get { return minigameConfigScriptable.TargetConfig.TargetSweepDistance; }
        }

        public int TotalTargetsToHit
        {
            get { return minigameConfigScriptable.TargetConfig.TotalTargetsToHit; }
        }

        public int NumberOfConcurrentTargets
        {
            get { return minigameConfigScriptable.TargetConfig.NumberOfConcurrentTargets; }
        }

        public bool UseTimeAsVictory
        {
            get { return minigameConfigScriptable.TimeConfig.UseTimeAsVictory; }
        }

        public float MinigameTime
        {
            get { return minigameConfigScriptable.TimeConfig.MinigameTime; }
        }

        public PlanetType CurrentPlanetType
        {
            get { return CurrentConfig.PlanetType; }
        }

        public float LaunchVelocity
        {
            get { return CurrentConfig.FiringStrength; }
        }

        public float Gravity
        {
            get { return CurrentConfig.Gravity; }
        }


        /// <summary>
        /// A read before any configuration is stored returns the defaultType entry without storing
        /// it, so each such read searches the list again.
        /// </summary>
        public PerPlanetConfiguration CurrentConfig
        {
            get
            {
                if (currentConfig == null)
                    return FindConfigFor(defaultType).Value;

                return currentConfig;
            }
            set { currentConfig = value; }
        }

        /// <summary>
        /// With sampleOnly true, only CurrentConfig changes, and gravity, ground and ConfigChanged
        /// listeners are left as they were. An unknown planet type only logs a message and keeps
        /// the previous configuration.
        /// </summary>
        public void ChangeConfiguration(PlanetType planetType, bool sampleOnly)
        {
            Optional<PerPlanetConfiguration> find = FindConfigFor(planetType);

            if (find.HasValue)
            {
                CurrentConfig = find.Value;

                if (!sampleOnly)
                {
                    ApplyConfig();
                }
            }
            else
            {
                Debug.Log("Could not find configuration for planet type " + planetType);
            }
        }

        private void ApplyConfig()
        {
            ChangePlanetGravity();
            ChangeGroundMaterial();
            InvokeConfigChanged();
        }

        private void ChangePlanetGravity()
        {
            // Gravity is stored as a positive magnitude pointing down: a Gravity of 3.7 gives (0,
            // -3.7, 0).
            Physics.gravity = new Vector3(0, -CurrentConfig.Gravity, 0);
        }

        private void ChangeGroundMaterial()
        {
            ground.SetMaterial(CurrentPlanetType);
        }

        private void InvokeConfigChanged()
        {
            ConfigChangedArgs args = new ConfigChangedArgs()
            {
                Config = CurrentConfig
            };

            ConfigChanged.SafeInvoke(args);
        }

        /// <summary>
        /// Linear search returning the first entry of the given type, so with duplicate types the
        /// earlier list entry wins. It returns an empty Optional when nothing matches.
        /// </summary>
        private Optional<PerPlanetConfiguration> FindConfigFor(PlanetType planetType)
        {
            for (int i = 0; i < perPlanetConfigs.Count; i++)
            {
                if (perPlanetConfigs[i].PlanetType == planetType)
                {
                    return new Optional<PerPlanetConfiguration>(perPlanetConfigs[i]);
                }
            }

            return new Optional<PerPlanetConfiguration>();
        }

        private void Awake()
        {
            SaveStartGravity();
        }

        private void Start()
        {
            FindSelectedPlanet();
        }

        private void SaveStartGravity()
        {
            startGravity = Physics.gravity;
        }

        private void FindSelectedPlanet()
        {
            ObjectFinder<SolarSystem.GravityGame> finder = new ObjectFinder<SolarSystem.GravityGame>();

            var iterator = finder.FindFromGameObjects();

            // With no GravityGame present, defaultType is still applied in full, not just sampled.
            if (iterator.MoveNext() == false)
            {
                Debug.Log("Could not find a planet configuration, this is ok if this scene is run standalone, config will be the current config");
                ChangeConfiguration(defaultType, false);
            }
            else
            {
                SolarSystem.GravityGame planetConfig = iterator.Current;
                ChangeConfiguration(planetConfig.PlanetType, false);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Physics.gravity is global, so it is restored here rather than left at the planet's
            // value.
            RestoreStartGravity();
        }

        private void RestoreStartGravity()
        {
            Physics.gravity = startGravity;
        }
    }
}
