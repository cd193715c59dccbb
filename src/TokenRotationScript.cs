using UnityEngine;

public class TokenRotationScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 75 degrees per second about Y, only while a renderer exists and is visible.
		if(GetComponent<Transform>().renderer != null && GetComponent<Transform>().renderer.isVisible == true) {
			transform.Rotate(new Vector3(0,75,0) * Time.deltaTime);
		}
	}
}
