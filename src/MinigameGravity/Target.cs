using System;
using BelmeZa;
using UnityEngine;
using UnityEngine.Serialization;

namespace MinigameGravity {
   /// <summary>
   /// This is a potential target for the soccer ball.
   /// </summary>
   public class Target : UnityBehaviour {
      /// <summary>
      /// Notification that the first soccer ball has hit me
      /// </summary>
      public event Action<Target> FirstSoccerBallHit;

      /// <summary>
      /// If the sphere cast at spawn time at location spawnPosition shows any overlaps, we can't spawn here.
      /// </summary>
      [SerializeField]
      private float overlapRadius = 7.5f;

      /// <summary>
      /// The model we hide after being hit.
      /// </summary>
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField] 
      private MeshRenderer targetRenderer;

      private bool hasBeenHit;

      /// <summary>
      /// How long after getting hit we self-destruct.
      /// </summary>
      [SerializeField]
      private float lifespanAfterHit = .2f;

      /// <summary>
      /// Check to see if we can do a sphere and a box test at this location.
      /// </summary>
      /// <param name="spawnPosition"></param>
      /// <returns></returns>
      public bool CanSpawnAt(Vector3 spawnPosition, Transform cannonTransform, MinigameConfig configuration) {
         // A true result means something occupies the sphere, which blocks spawning here.
         bool success = SphereOverlap(spawnPosition);
               
         if(success)
            return false;

         // A true result means the path toward the cannon is obstructed within the sweep distance.
         success = SweepTest(spawnPosition, cannonTransform, configuration);
         
         if(success)
            return false;
         
         return true;
      }

      /// <summary>
      /// Check to see if we are currently overlapping with anything at this location.
      /// </summary>
      /// <returns></returns>
      private bool SphereOverlap(Vector3 spawnPosition) {
         Collider[] overlaps = Physics.OverlapSphere(spawnPosition, overlapRadius);
         // Guards a null result; an empty array also means the spot is free.
         if (overlaps == null)
            return false;
         return overlaps.Length > 0;
      }

      /// <summary>
      /// Check to see if moving towards the cannon with this test would result in a hit withih the defined sweep distance.
      /// </summary>
      /// <returns></returns>
      private bool SweepTest(Vector3 spawnPosition, Transform cannonTransform, MinigameConfig configuration) {
         bool status;

         Vector3 currentTargetPosition = this.transform.position;
         // SweepTest casts from the rigidbody's current position, so the target is moved to the
         // candidate spot and moved back at the end.
         this.transform.position = spawnPosition;
         Vector3 directionToCannon = (cannonTransform.position - spawnPosition).normalized;
         RaycastHit hit;
         status = rigidbody.SweepTest(directionToCannon * configuration.TargetSweepDistance, out hit);
         // Restored before returning so the test leaves the target where it was.
         this.transform.position = currentTargetPosition;

         // The extra distance check rejects hits reported exactly at the sweep length.
         return status && hit.distance < configuration.TargetSweepDistance;
      }

      /// <summary>
      /// Spawn the target at this location, also looking at the point shown.
      /// </summary>
      /// <param name="location"></param>
      /// <param name="lookAtLocation"></param>
      public void SpawnAt(Vector3 location, Vector3 lookAtLocation) {
         SpawnPosition(location);
         SpawnRotation(lookAtLocation);
      }

      /// <summary>
      /// Set our spawn position
      /// </summary>
      /// <param name="location"></param>
      private void SpawnPosition(Vector3 location) {
         this.transform.position = location;
      }

      /// <summary>
      /// Set our spawn rotation.
      /// This involves saving off the rotation we want to keep, doing a look at to find the goal rotation,
      /// then re-applying the rotation we wanted to keep, into a new rotation.
      /// </summary>
      /// <param name="lookAtLocation"></param>
      private void SpawnRotation(Vector3 lookAtLocation) {
         // Only the yaw from LookAt is kept; the original pitch and roll stay, so the target turns
         // toward the cannon without tilting.
         Vector3 currentTargetRotation = transform.eulerAngles;
         transform.LookAt(lookAtLocation);
         Vector3 goalTargetRotation = transform.eulerAngles;
         goalTargetRotation.x = currentTargetRotation.x;
         goalTargetRotation.z = currentTargetRotation.z;
         transform.rotation = Quaternion.Euler(goalTargetRotation);
      }

      /// <summary>
      /// Enable destructor and set the hasBeenHit flag
      /// </summary>
      /// <param name="collision"></param>
      private void OnCollisionEnter(Collision collision) {
         // has rigidbody or not cause we have targets as children.
         if (collision.rigidbody && collision.rigidbody.gameObject.tag == "SoccerBall" && !hasBeenHit) {
            // Listeners run before the flag is set; the flag still stops later hits from invoking
            // again.
            FunctionUtil.SafeInvoke(FirstSoccerBallHit, this);

            hasBeenHit = true;
            // The renderer hides at once while the object lingers for lifespanAfterHit seconds,
            // 0.2 by default.
            LifeSpan.SetLifespan(gameObject, lifespanAfterHit);
            targetRenderer.enabled = false;
            MinigameGravitySounds.PlayTargetHit(transform.position);
         }
      }

      /// <summary>
      /// Destroy method for use by TargetSpawner.
      /// </summary>
      public void DestroyTarget() {
         Destroy(gameObject);
      }
   }
}
