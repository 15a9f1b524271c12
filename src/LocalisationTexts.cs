/*
 * An empty component; the main menu adds it to GameManager.
 */
using UnityEngine;

public class LocalisationTexts : MonoBehaviour {
}
