using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's start, doing Unity's part: builds each scene in code when it loads, runs the loop,
/// and plays level 1 (person) or 2 (vehicle) as a player would, printing what happens.
/// Usage: dotnet run --project example -- [level]
/// </summary>
static class Program
{
	static void Main (string[] args)
	{
		int selected = args.Length > 0 ? int.Parse (args [0]) : 1;
		GameplayScene scene = null;
		SceneManager.sceneLoaded += (loaded, mode) => {
			Debug.Log ("Scene " + loaded.buildIndex + " loaded");
			if (loaded.buildIndex == 0) {
				new GameObject ("Splash").AddComponent<SplashVideo> ().gssSplash = true;
			} else if (loaded.buildIndex == 1) {
				// The menu, whose scripts are not in this project, picks the level.
				PlayerPrefs.SetInt ("Selected_level", selected);
				SceneManager.LoadScene (2);
			} else {
				scene = new GameplayScene ();
			}
		};
		SceneManager.LoadScene (0);
		PlayerLoop.Frame (1 / 60f);
		PlayerLoop.Frame (1 / 60f);

		Gameplay_Script_Handler gsh = scene.handler;
		LevelHandler level = gsh.totalLevels [selected].GetComponent<LevelHandler> ();
		PlayerLoop.Run (2.1f);
		Debug.Log ("After 2 s of loading, the objective: " + scene.objective.text);
		Debug.Log ("OK pressed");
		gsh.Ok_dailoug_pressed ();
		PlayerLoop.Run (2.1f);

		if (selected == 1) {
			scene.enemyTrigger.SendMessage ("OnTriggerEnter", scene.police.GetComponent<Collider> ());
			PlayerLoop.Frame (1 / 60f);
			Debug.Log ("The police officer walks into the enemies; their rig wakes: " + scene.enemyRig.activeSelf);
			scene.door.SendMessage ("OnCollisionEnter", new Collision (scene.police));
			Debug.Log ("At the door; open button shown: " + gsh.DoorOpenBtn.activeSelf);
			gsh.DoorOpenBtnPressed ();
			Debug.Log ("Door opens: " + scene.door.GetComponent<Animator> ().enabled);
			for (int i = 0; i < level.TotalTargets; i++) {
				level.EnemyKilled ();
				Debug.Log ("Targets: " + gsh.Targets.text);
			}
			PlayerLoop.Run (3.1f);
			Debug.Log ("Level complete shown: " + gsh.level_complete.activeSelf + "; unlockLevel: " + PlayerPrefs.GetInt ("unlockLevel"));
		} else {
			Debug.Log ("The police car stands at " + level.policeVehicle.transform.GetChild (0).position);
			Transform criminal = scene.criminal.transform;
			for (int frame = 0; frame < 6000 && Vector3.Distance (criminal.position, scene.destination.transform.position) > 0; frame++)
				PlayerLoop.Frame (1 / 60f);
			Debug.Log ("The criminal reaches " + criminal.position);
			scene.destination.gameObject.SendMessage ("OnTriggerEnter", scene.criminal.GetComponent<Collider> ());
			Debug.Log ("Level failed: " + gsh.failText.text);
		}
	}
}
