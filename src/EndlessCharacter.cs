/*
 * Runs the player in endless mode. A tap tweens the character up to the next target line found
 * under the spawn manager, the score becomes that line's index, and the camera follows. Taps made
 * during a jump are held and fired as one chained jump. Trigger contacts with obstacles,
 * projectiles and gaps either break the shield or kill the character, record a higher endless
 * score and pass the score to EndlessGameOver, which may call Revive later. The dead flag also
 * locks input while paused or reviving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EndlessCharacter : MonoBehaviour 
{
	public Text scoreTxt;
	
	private int targetIndex;
	/// <summary>
	/// Only the y component is used by Jump. If FindTarget finds no line with the index, the
	/// previous target is kept.
	/// </summary>
	private Vector3 target;
	/// <summary>
	/// True from the start of a jump until a landing with no buffered jump. While it is true,
	/// Update buffers taps instead of jumping.
	/// </summary>
	private bool moving;
	public float duration;

	/// <summary>
	/// Index of the last line landed on. It is shown as the score and read by
	/// EndlessObstacleMovement to scale obstacle speed.
	/// </summary>
	public int reached;

	/// <summary>
	/// Only one jump is buffered; several taps during one jump collapse into a single extra jump.
	/// </summary>
	private bool preparedJump;
	public GameObject cam;

	public GameObject circle;
	private bool shielded;
	/// <summary>
	/// Blocks taps and hazard damage. Pause sets it too, so Resume has to clear it.
	/// </summary>
	private bool dead;
	public GameObject particle;
	public int nrOfParticles;

	private GameManager manager;
	private GameServicesManager gameServices;
	private AdmobManager admob;
	private UnityCustomEvents customEvents;

	private bool isFadingOut;
	private bool isFadingIn;
	/// <summary>
	/// Shared by the fade-out and fade-in in FixedUpdate, each changing it by fadeSpeed per physics
	/// step.
	/// </summary>
	private float alpha;
	private float fadeSpeed;

	public GameObject gameOver;

	public GameObject pause;
	private bool paused;

	private AudioSource music;
	public AudioSource jumpSound;
	public AudioSource levelCompleteSound;
	public AudioSource breakSound;
	private bool musicIsOn;
	private bool sfxIsOn;

	private UserPlayerPrefs userPrefs;
	private EndlessSpawnManager spawnManager;
	private ConfigPlayerPrefs configPrefs;

	void Awake() {
		spawnManager = GameObject.Find ("SpawnManager").GetComponent<EndlessSpawnManager>();

		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		gameServices = manager.GetGameServicesManager();
		admob = manager.GetAdmobManager ();
		customEvents = manager.GetUnityCustomEvents ();

		music = manager.GetGameplaySoundTrack ();
		userPrefs = manager.GetUserPlayerPrefs();
		configPrefs = manager.GetConfigPlayerPrefs ();
		fadeSpeed = configPrefs.GetCharacterFadeSpeed ();

		if (userPrefs.isMusicEnabled()) {
			musicIsOn = true;
		}

		if (userPrefs.isSfxEnabled()) {
			sfxIsOn = true;
		}

		// When music is off, the else branch still runs and only resets the pitch.
		if (musicIsOn && !music.isPlaying) {
			music.Play();
		} else {
			music.pitch = 1.0f;
		}

		// timeScale is global and survives scene loads, so any frozen value left from earlier is
		// cleared here.
		Time.timeScale = 1;
	}

	void Start() 
	{
		customEvents.EndlessMode_Start ();
		admob.SetBannerVisible (true);
		// Sets the first target so the first tap has somewhere to go.
		FindTarget ();
	}

	void Jump() 
	{	
		moving = true;
		if (sfxIsOn) {
			jumpSound.Play ();
		}	

		// Only y is tweened. OutBack overshoots slightly before settling. The callback is the
		// landing.
		transform.DOMoveY (target.y, duration).SetEase (Ease.OutBack).OnComplete (() => {

			// Kept so the multiple-of-six check can compare the old score with the new one.
			int lastReached = reached;
			reached = targetIndex;
			scoreTxt.text = reached.ToString ();

			FindTarget ();
			
			// Keeps the camera at least 2.66 units above the character and only ever moves it up.
			// For example, a landing at y 10 with the camera at 11 tweens the camera to 12.66.
			if (transform.position.y + 2.66f > cam.transform.position.y) {
				cam.transform.DOMoveY(transform.position.y + 2.66f, duration);
			}
			
			// A new line set each time reached passes a multiple of six, e.g. 6, 12 and 18, also when
			// a double jump skips it.
			if (reached / 6 > lastReached / 6) {
				spawnManager.SpawnRandomLineSet();
			}

			// A buffered jump starts at once, so moving stays true across both jumps.
			if (preparedJump) {
				preparedJump = false;
				Jump ();
			} else {
				moving = false;
			}
		});		
	}

	void Update() 
	{	
		// && binds tighter than ||, so this reads as (touch began) or (mouse pressed).
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown (0)) {
			if (!dead) {

				if (!moving) {				
					Jump ();
				} else {
					preparedJump = true;
				}

			}
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Paused is checked first because Pause also sets dead. Otherwise Escape while paused
			// would load the menu.
			if (paused) {
				Resume();
			} else if (dead) {
				SceneManager.LoadScene("1MainMenu");
			} else {
				Pause();
			}
		}
	}

	/// <summary>
	/// The fades advance per fixed step, so they stop while timeScale is 0. For example, a
	/// fadeSpeed of 0.05 takes 20 steps from 1 to 0.
	/// </summary>
	void FixedUpdate()
	{
		if (isFadingOut) {
			alpha -= fadeSpeed;
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,alpha);
			circle.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alpha);
			if (alpha <= 0) {
				shielded = false;
				circle.SetActive (false);
				isFadingOut = false;
			}
		}

		// The circle stays unchanged during the fade-in and is made opaque only at the end. Alpha
		// starts from its current value, which is at or below 0 after a gap fall.
		if (isFadingIn) {
			alpha += fadeSpeed;
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,alpha);
			if (alpha >= 1) {
				circle.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				isFadingIn = false;
			}
		}
	}

	/// <summary>
	/// Searches every Line under the spawn manager for the next index. A doubleJump pickup calls
	/// this a second time, so the next jump skips a line.
	/// </summary>
	void FindTarget()
	{
		targetIndex ++;

		foreach (Line line in spawnManager.GetComponentsInChildren<Line>()) {
			if (line.index == targetIndex) {
				target = line.transform.position;
				return;
			}
		}
	}





	void OnTriggerEnter2D(Collider2D other)
	{	
		if (other.CompareTag ("obstacle")) {		

			// The obstacle's Destroyed runs on any contact, even when the character is dead or the
			// parent is tagged fake. Damage applies only when neither is true.
			other.gameObject.GetComponent<Obstacle>().Destroyed();

			if (!dead && !other.transform.parent.CompareTag("fake")) {
				
				if (sfxIsOn) {
					breakSound.Play ();
				}
				
				// A shield absorbs exactly one hit.
				if (shielded) {
					shielded = false;
					circle.GetComponent<Shielded>().Destroyed();
				} else {

					// Death hides the sprite, shrinks the character instantly, bursts particles,
					// saves a higher score and starts the game-over flow.
					dead = true;
					GetComponent<SpriteRenderer>().enabled = false;
					transform.DOScale(0,0);

					for (int i = 0; i < nrOfParticles; i++) {
						GameObject part = Instantiate (particle, transform.position, transform.rotation);
						part.GetComponent<Particle>().Pushed();
					}
					
					if (reached > userPrefs.GetEndlessHighscore()) {
						userPrefs.SetEndlessHighscore (reached);
						gameServices.PostEndlessScore (userPrefs.GetEndlessHighscore ());
					}
					
					gameOver.GetComponent<EndlessGameOver>().Revive(reached);
					
				}
			}

		} else if (other.CompareTag ("projectile")) {
			Destroy (other.transform.parent.gameObject);

			if (!dead) {
				if (sfxIsOn) {
					breakSound.Play ();
				}

				if (shielded) {
					shielded = false;
					// The projectile's direction flag is inverted before being passed to the
					// shield's directional break.
					circle.GetComponent<Shielded>().Destroyed(!other.GetComponent<ShockProjectile>().isRight());
				} else {

					dead = true;
					GetComponent<SpriteRenderer> ().enabled = false;
					transform.DOScale (0, 0);

					for (int i = 0; i < nrOfParticles; i++) {
						if (other.GetComponent<ShockProjectile>().isRight()) {
							GameObject part = Instantiate (particle, transform.position, transform.rotation);
							part.GetComponent<Particle> ().Pushed (true);
						} else {
							GameObject part = Instantiate (particle, transform.position, transform.rotation);
							part.GetComponent<Particle> ().Pushed (false);
						}
					}
					
					if (reached > userPrefs.GetEndlessHighscore()) {
						userPrefs.SetEndlessHighscore (reached);
						gameServices.PostEndlessScore (userPrefs.GetEndlessHighscore ());
					}
					
					gameOver.GetComponent<EndlessGameOver>().Revive(reached);
					
				}		
			}
			
			
		} else if (other.CompareTag ("doubleJump")) {
			// Advances the target one extra line; the pickup itself is removed in OnTriggerExit2D.
			FindTarget();
		} else if (other.CompareTag ("shield")) {
			// On entry, a shield pickup is only destroyed when a shield is already held. It is
			// collected in OnTriggerStay2D instead.
			if (shielded) {
				other.gameObject.GetComponent<Shield>().Destroyed();
			}
		} else if (other.CompareTag ("particle")) {
			if (!dead) {
				other.gameObject.GetComponent<Particle>().Pushed();
			}
		} else if (other.CompareTag ("characterParticle")) {
			if (!dead) {
				other.gameObject.GetComponent<Particle>().Pushed();
			}
		}
	}

	/// <summary>
	/// Runs every physics step while overlapping and is ignored while dead, so a shield touched
	/// during death or revive is not collected.
	/// </summary>
	void OnTriggerStay2D( Collider2D other ) 
	{
		if (!dead) {
			if (other.CompareTag ("gap")) {
				dead = true;
				
				other.GetComponent<Gap>().MyStop();
				alpha = 1;
				isFadingOut = true;
				
				gameOver.GetComponent<EndlessGameOver>().Revive(reached);
				
				// This path reads and writes the endless score through PlayerPrefs key "endless"
				// directly.
				if (reached > PlayerPrefs.GetInt ("endless")) {
					PlayerPrefs.SetInt ("endless", reached);
					gameServices.PostEndlessScore (PlayerPrefs.GetInt ("endless"));
				}
			}

			if (other.CompareTag ("shield")) {
				other.gameObject.GetComponentInChildren<Shield>().Destroyed();
				circle.SetActive (true);
				shielded = true;
			}

			if (other.CompareTag ("particle")) {
				other.gameObject.GetComponent<Particle>().Pushed();
			}
		}		
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.CompareTag ("doubleJump")) {
			Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// Called by EndlessGameOver.Yes. dead stays true until Revive2 runs after the revive duration,
	/// so taps and hazards are ignored while the character scales back to 0.4 and its particles fly
	/// back.
	/// </summary>
	public void Revive() {
		Time.timeScale = 1;

		GetComponent<SpriteRenderer>().enabled = true;		
		isFadingIn = true;
		transform.DOScale (0.4f, configPrefs.GetReviveDuration());

		foreach (GameObject item in GameObject.FindGameObjectsWithTag ("characterParticle")) {
			item.GetComponent<Rigidbody2D> ().isKinematic = true;
			item.GetComponent<BoxCollider2D> ().enabled = false;
			item.GetComponent<Particle> ().MyDestroy ();
			item.transform.DOMove (transform.position, configPrefs.GetReviveDuration ());
		}

		// Invoke uses scaled time, which works here because timeScale was set to 1 above.
		Invoke ("Revive2", configPrefs.GetReviveDuration ());
		admob.SetBannerVisible (true);
	}

	private void Revive2() {
		dead = false;
	}

	private void Pause() {
		admob.SetBannerVisible (false);
		Time.timeScale = 0;
		paused = true;
		dead = true;
		pause.SetActive (true);
	}

	/// <summary>
	/// Clears dead unconditionally.
	/// </summary>
	public void Resume() {
		pause.SetActive (false);
		paused = false;
		dead = false;
		Time.timeScale = 1;
		admob.SetBannerVisible (true);
	}

}
