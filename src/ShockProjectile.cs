/*
 * Moves the projectile horizontally at the configured speed, in a direction set through
 * SetIsRight. It destroys itself once it is more than 5 units sideways from the main camera. The
 * character reads isRight to direct its break particles.
 */
using UnityEngine;

public class ShockProjectile : MonoBehaviour {
	
	private GameManager manager;
	private ConfigPlayerPrefs configPrefs;
	private float speed;

	private bool right;

	// Use this for initialization
	void Start () {
		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		configPrefs = manager.GetConfigPlayerPrefs();
		speed = configPrefs.GetShockProjectileSpeed();
	}
	
	// Update is called once per frame
	void Update () {
		if (right) {
			// Right-flagged projectiles move opposite to the transform's right vector.
			transform.Translate(-transform.right * speed * Time.deltaTime, Space.Self);
		} else {
			transform.Translate(transform.right * speed * Time.deltaTime, Space.Self);
		}		

		if (Mathf.Abs (transform.position.x - Camera.main.transform.position.x) > 5f) {
			Destroy (gameObject);
		}
	}

	public void SetIsRight(bool isRight) {
		right = isRight;
	}

	public bool isRight() {
		return right;
	}
}
