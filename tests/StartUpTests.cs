/*
 * Checks that the application manager survives a level load and stays unique. ManagerPrefab builds
 * a prefab whose ApplicationManager lists the manager prefabs to create. Spawner places a spawner
 * pointing at it, and both registered scenes place one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartUpTests : EngineTest
    {
        private static GameObject ManagerPrefab(params GameObject[] aManagers)
        {
            // The manager prefab holds one DeviceManager prefab, which the test later expects as
            // the manager's only child.
            GameObject lPrefab = Engine.CreatePrefab("ApplicationManager");
            Engine.SetField(lPrefab.AddComponent<ApplicationManager>(), "managerPrefabs", aManagers.ToList());
            return lPrefab;
        }

        private static void Spawner(GameObject aManagerPrefab)
        {
            GameObject lSpawner = new GameObject("Spawner");
            // The object is kept inactive so the prefab field is set before the spawner wakes.
            lSpawner.SetActive(false);
            Engine.SetField(lSpawner.AddComponent<ApplicationManagerSpawner>(), "manager", aManagerPrefab);
            lSpawner.SetActive(true);
        }

        [Fact]
        public void ASpawnerInEachLevelYieldsOneManagerKeptAcrossTheLoad()
        {
            GameObject lPrefab = ManagerPrefab(Engine.CreatePrefab("DeviceManager"));
            Engine.RegisterScene("First", () => Spawner(lPrefab));
            Engine.RegisterScene("Second", () => Spawner(lPrefab));

            Application.LoadLevel("First");
            Engine.Step();
            ApplicationManager lManager = ApplicationManager.Instance;
            Application.LoadLevel("Second");
            Engine.Step();

            Assert.Equal("Second", Application.loadedLevelName);
            // After the second level loads, the manager from the first level is the only one, with
            // a single DeviceManager child and no spawners left.
            Assert.Same(lManager, Object.FindObjectsOfType<ApplicationManager>().Single());
            Assert.Equal(new[] { "DeviceManager(Clone)" }, lManager.transform.Cast<Transform>().Select(t => t.name));
            Assert.Empty(Object.FindObjectsOfType<ApplicationManagerSpawner>());
        }
    }
}
