using UnityEngine;

public class rotatearound : MonoBehaviour {

    public GameObject sphereObject;

    //Change speed with this variable.
    public float speed;

    public bool isCylender;

    Vector3 rotate;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {

        //Rotate around the Vector3.up axis (0,1,0) using the speed variable. Multiply time to make the rotation usable with time.
		if (isCylender) {
			// Cylinder mode spins in place at a fixed 30 degrees per second and ignores speed.
			transform.Rotate (0, 30 * Time.deltaTime, 0);
		} else {
			transform.RotateAround(sphereObject.transform.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
