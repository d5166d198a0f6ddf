using BelmeZa;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Floating arrow which fades in and out, and has a specific target.
/// It's pretty Basic.
/// </summary>
public class Arrow : UnityBehaviour {
   /// <summary>
   /// We need a default behaviour
   /// </summary>
   [SerializationOptions(RequireNotNull = true)]
   [SerializeField]
   protected Fading.ImageFader leftFader;

   /// <summary>
   /// We need a default behaviour
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   protected Fading.ImageFader rightFader;

   /// <summary>
   /// We need a default behaviour
   /// </summary>
   [SerializationOptions(RequireNotNull = true)]
   [SerializeField]
   [FormerlySerializedAs("target")]
   private GameObject defaultTarget;

   /// <summary>
   /// Assuming rotating around Z at this point to pad's facing.
   /// Magic number hacking since the arrows are kinda jacked in the first place.
   /// </summary>
   [SerializeField]
   private float z;

   /// <summary>
   /// An arrow is visible if it has a target.
   /// </summary>
   protected virtual bool IsVisible {
      // The base arrow is visible whenever it has a target.
      get { return Target.HasValue; }
   }

   /// <summary>
   /// Returns the target to point at.
   /// </summary>
   protected virtual Optional<GameObject> Target {
      // Wraps defaultTarget even when it is destroyed or unset.
      get { return new Optional<GameObject>(defaultTarget); }
   }

   /// <summary>
   /// Subclass callback to cull a target based on dot products
   /// </summary>
   /// <param name="dot"></param>
   /// <returns></returns>
   protected virtual bool ShouldCullTargetWithDot(float dot) {
      // The base arrow never hides based on direction.
      return false;
   }

   /// <summary>
   /// Set the fader visibilities
   /// </summary>
   /// <param name="isVisible"></param>
   private void SetVisibility(bool isVisible) {
      // Both halves fade together on every frame, whether the visibility changed or not.
      leftFader.Fade(isVisible, FadeValues.Instance.ArrowFadeTime);
      rightFader.Fade(isVisible, FadeValues.Instance.ArrowFadeTime);
   }

   /// <summary>
   /// When we're dying LateUpdate gets called but our isVisible may not be
   /// being changed to an invisible state.
   /// </summary>
   protected virtual void LateUpdate() {
      // Read before the cull check, which may only turn it off, never on.
      bool isVisible = IsVisible;

      // no need to calculate since we're staying put.
      if (Target.HasValue) {
         // Rotation is reset so the plane below is built in the parent's frame.
         transform.localRotation = Quaternion.identity;

         // create a plane to project point to.
         Vector3 cPlanePoint = transform.position;
         Vector3 xPlanePoint = transform.position + transform.rotation*new Vector3(1, 0, 0);
         Vector3 yPlanePoint = transform.position + transform.rotation*new Vector3(0, 1, 0);
         // The plane is the arrow's own local XY plane through its position.
         Plane plane = new Plane(cPlanePoint, xPlanePoint, yPlanePoint);

         // create a ray from the target to the plane.
         Ray ray = new Ray(Target.Value.transform.position, plane.normal);

         // compute the dot product
         Vector3 toVector = (Target.Value.transform.position - transform.position).normalized;

         // Positive when the target lies on the side the plane normal points to.
         float dot = Vector3.Dot(toVector, plane.normal);
         if (ShouldCullTargetWithDot(dot)) {
            isVisible = false;
         }

         // compute the intersection point
         float enter;
         // The returned bool is ignored; enter is used even when the ray runs away from the plane.
         plane.Raycast(ray, out enter);
         Vector3 closestPoint = enter*plane.normal + Target.Value.transform.position;

         // compute vector to the intersection point.
         Vector3 localPoint = transform.InverseTransformPoint(closestPoint);
         // Angle of the projected target within the arrow's plane, in radians from the local x
         // axis.
         float zRotation = Mathf.Atan2(localPoint.y, localPoint.x);

         // z is added in degrees as a fixed offset for how the arrow art is drawn.
         leftFader.transform.localRotation = Quaternion.Euler(0f, 0f, zRotation*Mathf.Rad2Deg + z);
         rightFader.transform.localRotation = Quaternion.Euler(0f, 0f, zRotation*Mathf.Rad2Deg + z);
      }

      SetVisibility(isVisible);
   }

   /// <summary>
   /// Only the right half is hidden at start.
   /// </summary>
   private void Start() {
      // fade us out but not in.
      rightFader.FadeOutInstantly();
   }
}
