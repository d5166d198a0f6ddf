/*
 * Maps celestial bodies to minigame launchers through a list filled in the Inspector, and starts
 * the launcher for a given body. Lookups are linear scans where the first matching entry wins, so
 * a body listed twice always uses its earlier launcher.
 */
using System;
using BelmeZa;
using UnityEngine;
using System.Collections.Generic;

namespace SolarSystem
{
    public class Minigames : UnityBehaviour
    {
        #region Fields

        [SerializeField]
        private List<MinigameRelationMap> minigames;

        #endregion

        #region Public methods

        public bool ExistsMinigameFor(CelestialBody celestialBody)
        {
            for (int i = 0; i < this.minigames.Count; i++)
            {
                if (this.minigames[i].attachedBody == celestialBody)
                {
                    return true;
                }
            }

            return false;
        }

        public void LaunchMinigame(CelestialBody celestialBody)
        {
            // The existence check logs and returns for unmapped bodies, so this path never reaches
            // the exception in GetLauncherFor.
            if (this.ExistsMinigameFor(celestialBody) == false)
            {
                Debug.Log("Cannot find minigame for body " + celestialBody.name);
                return;
            }

            MinigameLauncher launcher = this.GetLauncherFor(celestialBody);
            launcher.LaunchMinigame();
        }

        #endregion

        #region Private methods

        private MinigameLauncher GetLauncherFor(CelestialBody celestialBody)
        {
            for (int i = 0; i < this.minigames.Count; i++)
            {
                if (this.minigames[i].attachedBody == celestialBody)
                {
                    return this.minigames[i].minigameLauncher;
                }
            }

            throw new ArgumentException("Could not find minigame launcher for " + celestialBody.name);
        }

        #endregion

        #region Private declarations

        /// <summary>
        /// One Inspector row pairing a body with the launcher it starts; it is serializable so
        /// Unity can store the list.
        /// </summary>
        [Serializable]
        struct MinigameRelationMap
        {
            public CelestialBody attachedBody;
            public MinigameLauncher minigameLauncher; 
        }

        #endregion
    }
}
