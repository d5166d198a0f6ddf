/*
 * Launcher for the gravity minigame. It records which planet type started the minigame, loads the
 * minigame scene and keeps itself alive through that load, then destroys its object on the load
 * after.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    public class GravityGame : MinigameLauncher
    {
        #region Fields

        [SerializeField]
        private PlanetType planetType;

        private int surviveLevelLoads = 1;

        #endregion

        #region Public Properties

        public PlanetType PlanetType
        {
            get { return this.planetType; }
        }

        #endregion

        #region Public methods

        public override void LaunchMinigame()
        {
            SolarSystemViewer.SetMinigameSource(planetType);
            // The solar system's own load already counted down; the minigame load is the one to
            // survive.
            this.surviveLevelLoads = 1;
            ESceneMap.Value.VrLoadScene(EScene.MinigameGravity);

            // DontDestroyOnLoad acts only on root objects, so the object is detached first.
            this.transform.parent = null;
            DontDestroyOnLoad(this);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This runs on every scene load while the object lives. With the counter at 1, the
        /// minigame load drops it to 0, and the next load destroys the object.
        /// </summary>
        private void OnLevelWasLoaded(int level)
        {
            if (this.surviveLevelLoads <= 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                this.surviveLevelLoads--;
            }
        }

        #endregion
    }
}
