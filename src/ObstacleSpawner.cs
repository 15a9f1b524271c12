using UnityEngine;

/// <summary>
/// Places an obstacle at a line's height: a simple one, or any one, double and fake ones too.
/// </summary>
public class ObstacleSpawner : MonoBehaviour {

	public GameObject[] simpleObstacles;
	public GameObject[] otherObstacles;

	public void SpawnSimpleObstacle(float y) {
		Spawn(simpleObstacles[Random.Range(0, simpleObstacles.Length)], y);
	}

	public void SpawnRandomObstacle(float y) {
		int i = Random.Range(0, simpleObstacles.Length + otherObstacles.Length);
		Spawn(i < simpleObstacles.Length ? simpleObstacles[i] : otherObstacles[i - simpleObstacles.Length], y);
	}

	private void Spawn(GameObject obstacle, float y) {
		Instantiate(obstacle, new Vector3(0, y, 0), transform.rotation);
	}
}
