using UnityEngine;

 /// <summary>
 /// ATTENTION : This script is made for VolumetricFireballs
 /// </summary>
 public class LookatCamera : MonoBehaviour
 {
    private Camera cam; 
    
    void Update ()
    {
        // Camera.current is null outside rendering, so the last seen camera is kept and used.
        if (Camera.current)
        {
            cam = Camera.current;
        }

        if (cam)
        {
            //  rotate the transform to face the camera 
            Vector3 targetPos = cam.transform.position - transform.position;
            transform.rotation = Quaternion.LookRotation(targetPos);
        }
    }
 }
