using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity {
   /// <summary>
   /// A helper class to try to pick valid locations for the target spawner to use.
   /// </summary>
   public class TargetSpawnerLocationPicker : UnityBehaviour {
      /// <summary>
      /// The list of locations to try to find on our parent object.
      /// </summary>
      [SerializeField]
      [SerializationOptions(FindAll = true, RequireNotNull = true)]
      private List<TargetSpawnLocation> spawnLocations;
      
      /// <summary>
      /// We keep the list of remaining unused locations and pick from that list.
      /// </summary>
      private List<TargetSpawnLocation> unusedLocations = new List<TargetSpawnLocation>();

      /// <summary>
      /// Reset the unused locations list to be full.
      /// </summary>
      public void Reset() {
         // A copy, so removing used spots never empties the serialized list.
         unusedLocations = new List<TargetSpawnLocation>(spawnLocations);
      }

      /// <summary>
      /// Pick a valid location from the list.
      /// </summary>
      /// <param name="target"></param>
      /// <param name="cannonTransform"></param>
      /// <param name="configuration"></param>
      /// <returns></returns>
      public Vector3 PickLocation(Target target, Transform cannonTransform, MinigameConfig configuration) {

         // first -- try!
         TargetSpawnLocation location = TryPickLocation(target, cannonTransform, configuration);
         if (location) {
            // A used spot is taken out so the next target goes elsewhere until the list is reset.
            unusedLocations.Remove(location);
            return location.transform.position;
         }

         // When no unused spot passes, the whole list is restored and tried once more.
         Reset();
         location = TryPickLocation(target, cannonTransform, configuration);
         // If the retry also fails, a random spot from the full list is used regardless of the check.
         if (!location) {
            location = unusedLocations[Random.Range(0, unusedLocations.Count)];
         }
         unusedLocations.Remove(location);
         return location.transform.position;
      }


      /// <summary>
      /// Try to pick a valid location for a target to spawn at.
      /// </summary>
      /// <param name="target"></param>
      /// <param name="cannonTransform"></param>
      /// <param name="configuration"></param>
      /// <returns></returns>
      private TargetSpawnLocation TryPickLocation(Target target, Transform cannonTransform, MinigameConfig configuration) {
         // Candidates are drawn at random without repeats; failed ones are dropped from the copy
         // only.
         List<TargetSpawnLocation> tempUnused = new List<TargetSpawnLocation>(unusedLocations);
         for (int i = 0; i < unusedLocations.Count; i++) {
            // The loop runs once per unused spot, so every spot is tried at most once.
            int index = Random.Range(0, tempUnused.Count);
            TargetSpawnLocation location = tempUnused[index];
            if (target.CanSpawnAt(location.transform.position, cannonTransform, configuration)) {
               return location;
            }
            tempUnused.RemoveAt(index);
         }
         return null;
      }
   }
}
