/*
 * Slides an obstacle back and forth horizontally between markers, faster as the character
 * progresses. Start picks the start and end markers from myObstacle and places the obstacle. Move
 * then runs one out-and-back tween and calls itself again, rereading the character's reached value
 * each round trip.
 */
using UnityEngine;
using DG.Tweening;

public class EndlessObstacleMovement : MonoBehaviour {

	/// <summary>
	/// The single variants cross from one side to the other; the double variants stop at the center
	/// marker.
	/// </summary>
	public enum obstacle {left, right, doubleLeft, doubleRight};
	public obstacle myObstacle;
	public Transform leftMarker;
	public Transform centerMarker;
	public Transform rightMarker;

	private Transform startMarker;
	private Transform endMarker;
	private float duration;
	private float minDuration;	
	private int maxSpeedReached;
	private float durationDecreaseMultiplier;

	private int reached;

	public EndlessCharacter character;
	private GameManager manager;
	private ConfigPlayerPrefs configPrefs;

	// Use this for initialization
	void Start () {

		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		configPrefs = manager.GetConfigPlayerPrefs ();

		minDuration = configPrefs.GetObstacleMovementMinDuration();
		maxSpeedReached = configPrefs.GetMaxDifficultyLevel();
		durationDecreaseMultiplier = configPrefs.GetObstacleMovementDurationDecreaseModifier();

		if (myObstacle == obstacle.left) {
			startMarker = leftMarker;
			endMarker = rightMarker;
		}

		if (myObstacle == obstacle.right) {
			startMarker = rightMarker;
			endMarker = leftMarker;
		}

		if (myObstacle == obstacle.doubleLeft) {
			startMarker = leftMarker;
			endMarker = centerMarker;
		}

		if (myObstacle == obstacle.doubleRight) {
			startMarker = rightMarker;
			endMarker = centerMarker;
		}

		transform.position = startMarker.position;

		Move ();
	}

	private void Move() {
		reached = character.reached;

		// Duration is minDuration plus (maxSpeedReached - reached) times the multiplier while
		// reached is below the maximum. For example, min 1, max 20, multiplier 0.1 and reached 5
		// give 2.5 seconds per leg; from 20 on, it stays at 1.
		duration = minDuration;

		if (reached < maxSpeedReached) {
			duration += (maxSpeedReached - reached) * durationDecreaseMultiplier;
		}

		// Two Yoyo loops make one out-and-back trip. The restart in OnComplete recomputes the
		// speed.
		transform.DOMoveX (endMarker.position.x, duration).SetLoops (2, LoopType.Yoyo).OnComplete (()
		                                                                                          => {
			                                                                                          Move ();
		});
	}
}
