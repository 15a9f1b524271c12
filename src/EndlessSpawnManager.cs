/*
 * Builds the endless level as a vertical stack of line prefabs, alternating right and left sides.
 * Each line sits one offset above the last and is parented to this object. Lines come in sets of
 * six: either simple (free or power-up lines on the right, hazards on the left) or, once enough
 * lines exist, a double-obstacle pattern. The spawned count sets each line's height and 1-based
 * index, and gates shocks, gaps, power-ups and double sets against minimum levels read from
 * ConfigPlayerPrefs in Start.
 */
using UnityEngine;

public class EndlessSpawnManager : MonoBehaviour {
	
	public GameObject freeLineRight;
	public GameObject freeLineLeft;
	public GameObject obstacleLineRight;
	public GameObject obstacleLineLeft;
	public GameObject gapLineRight;
	public GameObject gapLineLeft;
	public GameObject shockRight;
	public GameObject shockLeft;
	public float offset;
	public GameObject obstacles;
	public GameObject shield;
	public GameObject boost;
	
	/// <summary>
	/// Lines per set; the double pattern's switch on i % linesToBeSpawned assumes exactly six.
	/// </summary>
	private int linesToBeSpawned = 6;
	/// <summary>
	/// Number of lines placed so far; the next line's y is spawned * offset.
	/// </summary>
	private int spawned = 0;
	private bool isRight = false;
	private GameObject line;
	private GameManager manager;
	private ConfigPlayerPrefs configPrefs;
	private int powerUpPerCentChance;
	private int doubleObstacleLineMinLevel;
	private int gapMinLevel;
	private int shockMinLevel;
	private int powerUpMinLevel;
	
	private void Start() {
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		configPrefs = manager.GetConfigPlayerPrefs();
		powerUpPerCentChance = configPrefs.GetPowerUpPerCentChance();
		doubleObstacleLineMinLevel = configPrefs.GetDoubleObstacleLineMinLevel();
		gapMinLevel = configPrefs.GetGapMinLevel();
		shockMinLevel = configPrefs.GetShockMinLevel();
		powerUpMinLevel = configPrefs.GetPowerUpMinLevel();

		// Three sets give 18 lines at start; SpawnRandomLineSet is public, so more sets can be
		// appended later.
		for (int i=0; i<3; i++) {
			SpawnRandomLineSet();
		}
	}
	
	public void SpawnRandomLineSet() {
		// Integer Range excludes its upper bound, so each set type has a 50% chance.
		int rand = UnityEngine.Random.Range(0, 2);
		if (rand == 0) SpawnSimpleObstacleLineSet();
		else SpawnDoubleObstacleLineSet();
	}
	
	private void SpawnSimpleObstacleLineSet() {
		// Odd i (1, 3, 5) gives right-side free lines that may carry a power-up; even i gives
		// left-side hazard or obstacle lines.
		for (int i=1; i<=linesToBeSpawned; i++) {
			switch(i%2) {
			case 1:
				isRight = true;
				SpawnPowerUpOrFreeLine();
				break;
			case 0:
				isRight = false;
				SpawnRandomHazardOrObstacleLine();
				break;
			}
		}
	}
	
	private void SpawnDoubleObstacleLineSet() {
		if (spawned >= doubleObstacleLineMinLevel) {
			for (int i=1; i<=linesToBeSpawned; i++) {
				switch(i%2) {
				case 1:
					isRight = true;
					break;
				case 0:
					isRight = false;
					break;
				}
				// For i = 1..6 the pattern is free, obstacle, obstacle, free, obstacle, obstacle,
				// with i = 6 landing on case 0; sides still alternate right and left.
				switch(i%linesToBeSpawned) {
				case 1:
					SpawnPowerUpOrFreeLine();
					break;
				case 2:
					SpawnSimpleObstacleLine();
					break;	
				case 3:
					SpawnSimpleObstacleLine();
					break;
				case 4:
					SpawnPowerUpOrFreeLine();
					break;
				case 5:
					SpawnSimpleObstacleLine();
					break;
				case 0:
					SpawnSimpleObstacleLine();
					break;
				}
			}
		} else {
			// Below the minimum level, a simple set is spawned instead.
			SpawnSimpleObstacleLineSet();
		}
	}
	
	private void SpawnPowerUpOrFreeLine() {
		GameObject line = SpawnFreeLine();
		SpawnPowerUp(line.transform.position);
	}
	
	private void SpawnSimpleObstacleLine() {
		GameObject line = SpawnObstacleLine();
		obstacles.GetComponent<ObstacleSpawner>().SpawnSimpleObstacle(line.transform.position.y);
	}
	
	private void SpawnRandomHazardOrObstacleLine() {
		// Each branch has a one-in-three chance; a shock or gap not yet allowed by spawned falls
		// back to a simple obstacle line.
		int rand = UnityEngine.Random.Range(0,3);
		switch(rand) {
		case 0:
			if (spawned >= shockMinLevel) {
				GameObject line = SpawnFreeLine();
				// The shock is placed at the free line's position but is not parented to this
				// object.
				SpawnShock(line.transform.position);
			} else {
				SpawnSimpleObstacleLine();
			}
			break;
		case 1:
			if (spawned >= gapMinLevel) {
				SpawnGapLine();
			} else {
				SpawnSimpleObstacleLine();
			}
			break;
		case 2:
			GameObject line2 = SpawnObstacleLine();
			obstacles.GetComponent<ObstacleSpawner>().SpawnRandomObstacle(line2.transform.position.y);
			break;
		}
	}
		
	private GameObject SpawnFreeLine() {
		if (isRight) line = freeLineRight;
		else line = freeLineLeft;
		// The line is placed at the current count before the increment, so the first line sits at
		// y 0 with index 1.
		GameObject theLine = Instantiate(line, new Vector3(0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent(transform);
		theLine.GetComponent<Line>().index = ++spawned;
		return theLine;
	}
	
	private GameObject SpawnObstacleLine() {
		if (isRight) line = obstacleLineRight;
		else line = obstacleLineLeft;
		GameObject theLine = Instantiate(line, new Vector3(0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent(transform);
		theLine.GetComponent<Line>().index = ++spawned;
		return theLine;
	}
	
	private GameObject SpawnGapLine() {
		if (isRight) line = gapLineRight;
		else line = gapLineLeft;
		GameObject theLine = Instantiate(line, new Vector3(0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent(transform);
		// Gap prefabs carry Line on a child rather than on the root.
		theLine.GetComponentInChildren<Line>().index = ++spawned;
		return theLine;
	}
	
	private void SpawnShock(Vector3 pos) {
		if (isRight) Instantiate(shockRight, pos, transform.rotation);
		else Instantiate(shockLeft, pos, transform.rotation);
	}
	
	private void SpawnPowerUp(Vector3 pos) {
		// Range(1, 101) yields 1..100, so a chance of 25 passes on 25 of the 100 values, and a
		// chance of 0 never spawns one.
		int rand = UnityEngine.Random.Range (1, 101);
		if (rand <= powerUpPerCentChance && spawned >= powerUpMinLevel) {
			// Shield and boost are equally likely.
			int randType = UnityEngine.Random.Range (0, 2);
			if (randType == 0) Instantiate(shield, pos, transform.rotation);
			else Instantiate (boost, pos, transform.rotation);
		}
	}
}
