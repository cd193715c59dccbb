/*
 * Every 0.1 seconds, shifts this object's texture offset by a random 0 to 0.005 on each axis and
 * rolls it by up to 0.25 degrees, making it jitter.
 */
using UnityEngine;

public class BackImageJitter : MonoBehaviour {

	private Material mainMaterial;
	private float frameTimer = 0f;
	private float frameDelay = 0.1f; //10 frames per second

	void Start() {
		mainMaterial = renderer.material;
	}
	
	void Update() {
		frameTimer += Time.deltaTime;

		if (frameTimer >= frameDelay) {
			// Resetting to zero rather than subtracting the delay drops any leftover time, so the
			// pace depends on frame timing.
			frameTimer = 0f;

			float randX = Random.value * 0.005f;
			float randY = Random.value * 0.005f;

			mainMaterial.mainTextureOffset = new Vector2(randX, randY);
			transform.rotation = Quaternion.Euler(0f, 0f, randX*50);
		}
	}
}
