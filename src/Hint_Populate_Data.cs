/*
 * Shows a random hint on this object's Text component every two seconds while the static
 * enableHints flag is set. If the roll repeats the last hint, it rolls again on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hint_Populate_Data : MonoBehaviour {
	public string[] hint_data;
	public int display_hintNumber;
	public int previousHint;

	public static bool enableHints;
	// Use this for initialization
	void Start () {
		if (enableHints == true) {
			// No array index is -1, so the first roll always shows a hint.
			previousHint = -1;
			StartCoroutine (showHint ());	
		}	
	}
	
	IEnumerator showHint () {
		display_hintNumber = Random.Range (0, hint_data.Length);
		if (display_hintNumber != previousHint) {
			GetComponent<Text> ().text = "Hint: " + hint_data [display_hintNumber];
			previousHint = display_hintNumber;
			yield return new WaitForSeconds (2f);
			StartCoroutine (showHint ());
		} else {
			yield return null;
			StartCoroutine (showHint ());
		}
	}
}
