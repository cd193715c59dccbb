/*
 * Spins the attached object about its local forward axis at speed degrees per second, and
 * togglePauseRotation stops or resumes the spin.
 */
using UnityEngine;


public class CubeRotator : MonoBehaviour {

	private Transform cube;
	public float speed = 15;
	private bool shouldRotate = true;

	void Start ()
	{
		cube = GetComponent<Transform>();
	}

	void Update () {
		if(shouldRotate)
		cube.Rotate(Vector3.forward, Time.deltaTime * speed);
	}


	public void togglePauseRotation() {
		Debug.Log("toggle pause");
	    shouldRotate = !shouldRotate;
	}


}
