using UnityEngine;

/// <summary>
/// A line the character can stand on; the character hops to the line whose index is one higher.
/// </summary>
public class Line : MonoBehaviour {

	public int index;
}
