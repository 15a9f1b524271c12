/*
 * Builds a level's column of lines as children, all during Start. Each line takes the next value
 * of the countdown toBeSpawnedInTotal as its Line index. The start line gets level plus 5, and the
 * end line gets 0. Lines are spaced by offset times the number already spawned. Levels 1 and 3 use
 * fixed layouts. Other levels chain random six-line sets, where each set calls the next, until the
 * countdown reaches 1 and the end line is placed. The level comes from the arcade highscore.
 */
using UnityEngine;
using System;

public class SpawnManager : MonoBehaviour {

	private int level;

	private int linesToBeSpawned = 6;
	private int toBeSpawnedInTotal;
	/// <summary>
	/// Starts at -1 so the start line brings it to 0 and the first regular line sits at y 0.
	/// </summary>
	private int spawned = -1;

	public GameObject freeLineRight;
	public GameObject freeLineLeft;
	public GameObject obstacleLineRight;
	public GameObject obstacleLineLeft;
	public GameObject gapLineRight;
	public GameObject gapLineLeft;
	public GameObject shockRight;
	public GameObject shockLeft;
	public float offset;
	public float endLineOffset;

	public GameObject lineStart;
	public float lineStartOffset;
	public GameObject lineEndRight;
	public GameObject lineEndLeft;

	public GameObject obstacles;

	public GameObject shield;
	public GameObject boost;

	private GameObject line;

	private bool isRight;

	private GameManager manager;
	private UserPlayerPrefs userPrefs;
	private ConfigPlayerPrefs configPrefs;

	private int powerUpPerCentChance;
	private int doubleObstacleLineMinLevel;
	private int shockMinLevel;
	private int gapMinLevel;
	private int powerUpMinLevel;

	// Use this for initialization
	void Start () {	
		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		userPrefs = manager.GetUserPlayerPrefs ();
		configPrefs = manager.GetConfigPlayerPrefs();

		powerUpPerCentChance = configPrefs.GetPowerUpPerCentChance();
		doubleObstacleLineMinLevel = configPrefs.GetDoubleObstacleLineMinLevel();
		shockMinLevel = configPrefs.GetShockMinLevel();
		gapMinLevel = configPrefs.GetGapMinLevel();
		powerUpMinLevel = configPrefs.GetPowerUpMinLevel();

		level = userPrefs.GetArcadeHighscore ();

		// For example, level 1 gives 7. The start line takes 6 and SpawnLevel1 uses 5 down to 0.
		toBeSpawnedInTotal = level + 6;

		GameObject startLine = Instantiate (lineStart, new Vector3 (0, lineStartOffset, 0), transform.rotation);
		spawned++;

		startLine.GetComponent<Line> ().index = --toBeSpawnedInTotal;

		startLine.transform.SetParent (this.transform);	

		if (level == 1) {
			SpawnLevel1();
		} else if (level == 3) {
			SpawnLevel3();
		} else {
			SpawnRandomLineSet ();
		}

	}

	/// <summary>
	/// There is a 50% chance of a double set once the level allows it; otherwise a simple set is
	/// built.
	/// </summary>
	public void SpawnRandomLineSet() {
		int mod = UnityEngine.Random.Range (0, 2);

		if (mod == 0 && level >= doubleObstacleLineMinLevel) {
			SpawnDoubleObstacleLineSet ();
		} else {
			SpawnSimpleObstacleLineSet ();
		}
	}

	private void SpawnSimpleObstacleLineSet() {
		for (int i = 1; i <= linesToBeSpawned; i++) {

			// Odd steps go on the right, even steps on the left.
			switch (i % 2) {
			case 1:		// allways the boolean that decides if the line should be spawned at the right or the left side
				{
					isRight = true;
					break;
				}
			case 0:
				{
					isRight = false;
					break;
				}
			}

			// Checked before each line, so the end line can interrupt a set partway and the
			// recursion stops there.
			if (toBeSpawnedInTotal == 1) {
				SpawnEndLine();
				return;
			}

			switch (i % 2) {
			case 1:		// allways the line to be spawned
				{	
					SpawnPowerUpOrFreeLine ();
					break;
				}
			case 0:
				{				
					// In a simple set, each free line on the right is followed by a hazard or
					// obstacle line on the left.
					SpawnRandomHazardOrObstacleLine ();
					break;
				}
			}

		}
		SpawnRandomLineSet ();
	}

	private void SpawnDoubleObstacleLineSet() {		
		for (int i = 1; i <= linesToBeSpawned; i++) {
			
			switch (i % 2) {
			case 1:		// allways the boolean that decides if the field should be spawned at the right or the left side
				{
					isRight = true;
					break;
				}
			case 0:
				{
					isRight = false;
					break;
				}
			}

			if (toBeSpawnedInTotal == 1) {
				SpawnEndLine();
				return;
			}
			
			// Over six steps the pattern is free, obstacle, obstacle, free, obstacle, obstacle,
			// while sides still alternate by i % 2.
			switch (i % linesToBeSpawned) {
			case 1:		// allways the line to be spawned
				{	
					SpawnPowerUpOrFreeLine();
					break;
				}
			case 2:
				{				
					SpawnSimpleObstacleLine();
					break;
				}
			case 3:
				{ 
					SpawnSimpleObstacleLine ();
					break;
				}
			case 4:
				{
					SpawnPowerUpOrFreeLine();
					break;
				}
			case 5:
				{ 
					SpawnSimpleObstacleLine();
					break;
				}
			case 0:
				{
					SpawnSimpleObstacleLine();
					break;
				}
			}
			
		}
		SpawnRandomLineSet ();
	}
	
	private void SpawnPowerUpOrFreeLine() {
		GameObject free = SpawnFreeLine ();
		SpawnPowerUp (free.transform.position);
	}

	private void SpawnSimpleObstacleLine() {
		GameObject obstacle = SpawnObstacleLine ();
		obstacles.GetComponent<ObstacleSpawner> ().SpawnSimpleObstacle (obstacle.transform.position.y);
	}

	private void SpawnRandomHazardOrObstacleLine() {
		// Each of the three cases has equal odds. Shock and gap fall back to a simple obstacle
		// line below their minimum level.
		int random = UnityEngine.Random.Range (0, 3);

		switch (random) {
		case (0) :
			{
				if (level >= shockMinLevel) {
					GameObject free = SpawnFreeLine ();
					SpawnShock (free.transform.position);
				} else {
					SpawnSimpleObstacleLine();
				}
				break;
			}
		case (1) :
			{
				if (level >= gapMinLevel) {
					SpawnGapLine ();
				} else {
					SpawnSimpleObstacleLine();
				}
				break;
			}
		case (2) :
			{
				GameObject obstacle = SpawnObstacleLine ();
				obstacles.GetComponent<ObstacleSpawner> ().SpawnRandomObstacle (obstacle.transform.position.y);
				break;
			}
		}
	}

	private GameObject SpawnFreeLine() {
		if (isRight) {
			line = freeLineRight;
		} else {
			line = freeLineLeft;
		}
		GameObject theLine = Instantiate (line, new Vector3 (0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent (this.transform);
		spawned++;

		theLine.GetComponent<Line> ().index = --toBeSpawnedInTotal;

		return theLine;
	}

	private GameObject SpawnObstacleLine() {
		if (isRight) {
			line = obstacleLineRight;
		} else {
			line = obstacleLineLeft;
		}

		GameObject theLine = Instantiate (line, new Vector3 (0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent (this.transform);
		spawned++;

		theLine.GetComponent<Line> ().index = --toBeSpawnedInTotal;

		return theLine;
	}

	private GameObject SpawnGapLine() {
		if (isRight) {
			line = gapLineRight;
		} else {
			line = gapLineLeft;
		}
		GameObject theLine = Instantiate (line, new Vector3 (0, spawned * offset, 0), transform.rotation);
		theLine.transform.SetParent (this.transform);
		spawned++;

		// The Line component is looked up on the object or its children, since here it may not be
		// on the root.
		theLine.GetComponentInChildren<Line> ().index = --toBeSpawnedInTotal;

		return theLine;
	}

	private void SpawnEndLine() {

		if (isRight) {
			line = lineEndRight;
		} else {
			line = lineEndLeft;
		}

		// The end line sits endLineOffset beyond the regular spacing and keeps its prefab's
		// rotation.
		GameObject last = Instantiate (line, new Vector3 (0, ((spawned) * offset) + endLineOffset, 0), line.transform.rotation);
		last.transform.SetParent (this.transform);
		spawned++;

		last.GetComponentInChildren<Line> ().index = --toBeSpawnedInTotal;
	}

	private void SpawnShock(Vector3 pos) {
		if (isRight) {
			Instantiate(shockRight, pos, transform.rotation);
		} else {
			Instantiate(shockLeft, pos, transform.rotation);
		}
	}

	private void SpawnPowerUp(Vector3 pos) {		
		// Range(1, 101) yields 1 to 100, so a chance of 20 means 20%. A hit then picks shield or
		// boost evenly.
		int powerUp = UnityEngine.Random.Range (1, 101);
		if (powerUp <= powerUpPerCentChance && level >= powerUpMinLevel) {
			int r = UnityEngine.Random.Range (0, 2);
			if (r == 0) {
				Instantiate (shield, pos, transform.rotation);
			} else {
				Instantiate (boost, pos, transform.rotation);
			}
		}
	}

	private void SpawnLevel1() {
		// Counting down means even i is on the right. The layout is four free lines with an
		// obstacle at i 3, then the end line.
		for (int i = 6; i > 0; i--) {
			switch (i % 2) {
			case 0:
				{ 
					isRight = true;
					break;
				}
			case 1:
				{
					isRight = false;
					break;
				}
			}

			if (i == 1) {
				SpawnEndLine();
			} else if (i == 3) {
				SpawnSimpleObstacleLine();
			} else {
				SpawnFreeLine();
			}

		}
	}

	private void SpawnLevel3() {
		for (int i = 8; i > 0; i--) {
			switch (i % 2) {
			case 0:
			{ 
				isRight = true;
				break;
			}
			case 1:
			{
				isRight = false;
				break;
			}
			}
			
			if (i == 1) {
				SpawnEndLine();
			} else if (i == 7 || i == 5 || i == 3 ) {
				SpawnSimpleObstacleLine();
			} else {
				GameObject free = SpawnFreeLine();
				// Level 3 puts a shield on the first free line and a boost on the second.
				if (i == 6) {
					Instantiate(shield, free.transform.position, transform.rotation);
				} else if (i == 4) {
					Instantiate(boost, free.transform.position, transform.rotation);
				}
			}			
		}
	}

}
