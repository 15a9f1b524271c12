using UnityEngine;

public class ShockHolder : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Removed once the camera is more than 10 units above it; nothing above the camera is
		// removed here.
		if (Camera.main.transform.position.y - transform.position.y > 10f) {
			Destroy (gameObject);
		}
	}
}
