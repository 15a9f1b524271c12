using UnityEngine;

public class Particle : MonoBehaviour {

	public float force;

	public void Pushed() {
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * force);
	}

	/// <summary>
	/// A true isRight pushes toward -x, otherwise toward +x.
	/// </summary>
	public void Pushed(bool isRight) {
		GetComponent<Rigidbody2D>().AddForce(new Vector2(isRight ? -1 : 1, Random.Range(-1f, 1f)) * force);
	}

	/// <summary>
	/// Removed once the revive has pulled it back.
	/// </summary>
	public void MyDestroy() {
		Destroy(gameObject, GameObject.Find("GameManager").GetComponent<GameManager>().GetConfigPlayerPrefs().GetReviveDuration());
	}
}
