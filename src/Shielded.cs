/*
 * Breaks the shield circle: it spawns nrOfParticles particles at the circle and deactivates it.
 */
using UnityEngine;

public class Shielded : MonoBehaviour
{

	public GameObject particle;
	public int nrOfParticles;

	public void Destroyed() {
		for (int i = 0; i < nrOfParticles; i++) {
			Instantiate (particle, transform.position, transform.rotation);
		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// For a right-flagged hit, particles spawn 0.5 units left of center, otherwise to the right,
	/// and are pushed with the same flag.
	/// </summary>
	public void Destroyed(bool isRight) {
		Vector2 pos;
		float offset = 0.5f;

		if (isRight) {
			pos = new Vector2 (transform.position.x - offset, transform.position.y);
		} else {
			pos = new Vector2 (transform.position.x + offset, transform.position.y);
		}

		for (int i = 0; i < nrOfParticles; i++) {
			GameObject part = Instantiate (particle, pos, transform.rotation);
			part.GetComponent<Particle> ().Pushed (isRight);
		}
		gameObject.SetActive (false);
	}

}
