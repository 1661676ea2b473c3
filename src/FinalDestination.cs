/*
 * Ends the level in failure when an object tagged "Enemy" enters this trigger. The failure comes
 * either at once, or after a bomb sequence that shows a camera and a fire object before the fail
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalDestination : MonoBehaviour
{
	public GameObject FireObject;
	public GameObject Cam;
	public bool direct;

	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("Enemy")) {
			if(!direct)
				StartCoroutine (BombTrigger ());
			else
				Gameplay_Script_Handler.gsh.level_fail_dailoug("Ohh! you are late, Criminal has reached to his destination.");

		}
	}

	/// <summary>
	/// The fail dialog opens about 5 s after entry: 1 s until the fire shows, 2 s more until the
	/// camera hides, then 2 s more.
	/// </summary>
	IEnumerator BombTrigger()
	{
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		Cam.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		FireObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		Cam.SetActive (false);
		yield return new WaitForSeconds (2.0f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug("Ohh! you are late, Bomber has done his job.");
	}
}
