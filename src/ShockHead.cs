/*
 * Makes this object blink and fire projectiles on a fixed cycle. Start sets the period from
 * config; a repeating timer then advances a tick counter, with ticks 10–15 swapping sprites and
 * tick 16 spawning a projectile.
 */
using UnityEngine;

public class ShockHead : MonoBehaviour 
{
	public GameObject projectile;
	public bool isRight;
	private GameManager manager;
	private ConfigPlayerPrefs configPrefs;
	public Sprite[] sprites;
	private int flashes;
	private float shootRate;
	private int tick = 1;

	void Start () 
	{
		manager = GameObject.Find ("GameManager").GetComponent <GameManager> ();
		configPrefs = manager.GetConfigPlayerPrefs ();
		shootRate = configPrefs.GetShockShootMinRate () + configPrefs.GetShockShootRateDecreaseModifier() * configPrefs.GetMaxDifficultyLevel ();
		// Each call is one sixteenth of shootRate, so one 16-tick cycle lasts shootRate seconds.
		InvokeRepeating ("FlashAndShoot", 0f, shootRate/16);
	}

	void FlashAndShoot ()
	{
		if (tick >= 10 && tick <= 15) 
		{
			Flash ();
		} 
		else if (tick == 16) 
		{
			Shoot ();
			// Reset to 0 so the increment below restarts the cycle at 1.
			tick = 0;
		}
		tick++;
	}

	void Flash () 
	{
		// Pre-increment alternates indices 1, 0, 1, …, so sprites needs at least two entries.
		GetComponent <SpriteRenderer> ().sprite = sprites [++flashes % 2];
	}

	void Shoot () 
	{
		// The sound plays only while a camera sees this object; the projectile spawns either way.
		if (GetComponent<Renderer>().isVisible)
		{
			GetComponent<AudioSource> ().Play ();
		}
		GameObject instanceProjectile = Instantiate (projectile, transform.position, transform.rotation);
		instanceProjectile.GetComponent <ShockProjectile> ().SetIsRight (isRight);
		instanceProjectile.transform.SetParent (transform);
	}
}
