using UnityEngine;

public class RotateMe : MonoBehaviour {
	public Vector3 rotVector;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate(rotVector * Time.deltaTime);
	}

}
