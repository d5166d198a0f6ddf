// The scenes the start composes, as the engine would load them from scene files: each scene's
// objects and the prefabs they reference, with their inspector values.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        private static GameObject s_ManagerPrefab;

        public static void Register()
        {
            Engine.RegisterScene("Splash", ComposeSplash);
        }

        /// <summary>The manager prefab: ApplicationManager with the manager prefabs it creates.</summary>
        public static GameObject ManagerPrefab
        {
            get
            {
                if (s_ManagerPrefab == null)
                {
                    s_ManagerPrefab = Engine.CreatePrefab("ApplicationManager");
                    ApplicationManager lManager = s_ManagerPrefab.AddComponent<ApplicationManager>();
                    Engine.SetField(lManager, "managerPrefabs", new List<GameObject>());
                }
                return s_ManagerPrefab;
            }
        }

        /// <summary>Every scene holds a spawner that creates the ApplicationManager once per run.</summary>
        public static GameObject Spawner()
        {
            GameObject lSpawner = new GameObject("ApplicationManagerSpawner");
            lSpawner.SetActive(false);
            Engine.SetField(lSpawner.AddComponent<ApplicationManagerSpawner>(), "manager", ManagerPrefab);
            SerializationOptionsInjector.Apply(lSpawner);
            lSpawner.SetActive(true);
            return lSpawner;
        }

        private static void ComposeSplash()
        {
            Spawner();
        }
    }
}
