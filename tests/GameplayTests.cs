/*
 * Drives the gameplay scene through whole flows and checks the handler's objects, saved
 * preferences and log lines after each step. Load stores the level choice, hooks scene loading so
 * that a fresh GameplayScene is kept only for build index 2, loads that scene and runs one frame
 * before the handler and the chosen level are read. Play builds on Load: it runs past the 2.1 s
 * loading wait, closes the objective, then runs another 2.1 s so the buttons are back. Count
 * tallies exact log lines, so a sound, ad or vibration can be checked to have happened exactly
 * once. Each delay is checked by running just short of it and then just past it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The gameplay jobs, in the scene that the example builds, loaded as the program loads it.
/// </summary>
public class GameplayTests : EngineTest
{
	/// <summary>
	/// Replaced on every load of build index 2. After a restart, read scene.handler, because gsh
	/// still points at the old scene's handler.
	/// </summary>
	GameplayScene scene;
	Gameplay_Script_Handler gsh;
	LevelHandler level;

	/// <summary>
	/// Read through the static instance each time. MenuButtonsLoadTheirScenes relies on this to see
	/// that the same instance survives a reload.
	/// </summary>
	SoundManager_Script sound { get { return SoundManager_Script._instance; } }

	void Load (int selected)
	{
		// Stored before loading so the scene sees it. The same number also indexes totalLevels
		// below, so Load(2) reads totalLevels[2].
		PlayerPrefs.SetInt ("Selected_level", selected);
		// A load of any other build index sets scene to null, and a reload of index 2, as restart
		// does, replaces it with a new wrapper.
		SceneManager.sceneLoaded += (loaded, mode) => scene = loaded.buildIndex == 2 ? new GameplayScene () : null;
		SceneManager.LoadScene (2);
		// As in Unity, LoadScene takes effect on the next frame, so one frame is run before scene
		// is read.
		PlayerLoop.Frame (1 / 60f);
		gsh = scene.handler;
		level = gsh.totalLevels [selected].GetComponent<LevelHandler> ();
	}

	// Loads the level, waits out the loading screen and closes the objective.
	void Play (int selected)
	{
		Load (selected);
		// After 2.1 s the loading screen has ended, and a level with no cut scene shows its
		// objective.
		PlayerLoop.Run (2.1f);
		gsh.Ok_dailoug_pressed ();
		// The buttons return 2 s after the objective closes, so another 2.1 s leaves the player in
		// control.
		PlayerLoop.Run (2.1f);
	}

	int Count (string line)
	{
		// Matches whole trimmed lines, so a longer line that contains the text is not counted, and
		// Trim drops the carriage return that Windows line ends leave after Split.
		return log.Split ('\n').Count (l => l.Trim () == line);
	}

	[Fact]
	public void StartLoadsTheLevelThenCutSceneThenObjective ()
	{
		Load (1);
		// Setting this after Load still takes effect, because the flag is read only once the
		// loading wait ends.
		level.hasCutScene = true;
		Assert.Equal (1f, Time.timeScale);
		Assert.True (level.gameObject.activeSelf);
		Assert.False (gsh.totalLevels [2].activeSelf);
		Assert.True (gsh.loadingScreenObject.activeSelf);

		// At 2.1 s the loading screen is off and cut scene child 1 plays for level 1, while the
		// buttons and the objective stay hidden.
		PlayerLoop.Run (2.1f);
		Assert.False (gsh.loadingScreenObject.activeSelf);
		Assert.True (gsh.CutScenes.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (gsh.gp_3.activeSelf);
		Assert.False (gsh.objective_dailoug.activeSelf);

		// 6.8 s and then 0.2 s bracket the end of the cut scene: about 7 s after it starts, it
		// turns off and the buttons and objective turn on together.
		PlayerLoop.Run (6.8f);
		Assert.False (gsh.gp_3.activeSelf);
		PlayerLoop.Run (0.2f);
		Assert.False (gsh.CutScenes.transform.GetChild (1).gameObject.activeSelf);
		Assert.True (gsh.gp_1.activeSelf && gsh.gp_2.activeSelf && gsh.gp_3.activeSelf);
		Assert.True (gsh.objective_dailoug.activeSelf);
		// objectiveText is zero-based: level 1 shows objectiveText[0], and level 2 shows
		// objectiveText[1].
		Assert.Equal (gsh.objectiveText [0], scene.objective.text);

		// The level after the last one: none is loaded, and the start still ends its loading screen.
		PlayerPrefs.SetInt ("Selected_level", gsh.totalLevels.Length);
		// The reload replaces scene, so from here on the test reads scene.handler, not gsh.
		SceneManager.LoadScene (2);
		PlayerLoop.Run (2.1f);
		// With no level to load, the start still hides the loading screen and shows no objective.
		Assert.False (scene.handler.totalLevels [1].activeSelf || scene.handler.totalLevels [2].activeSelf);
		Assert.False (scene.handler.loadingScreenObject.activeSelf || scene.handler.objective_dailoug.activeSelf);
	}

	[Fact]
	public void ObjectiveClosesAndButtonsComeBackTwoSecondsLater ()
	{
		Load (2);
		PlayerLoop.Run (2.1f);
		Assert.Equal (gsh.objectiveText [1], scene.objective.text);

		// Closing the objective shows the minimap at once and plays one click. The buttons come
		// back after 2 s, checked at 1.9 s and at 2.1 s.
		gsh.Ok_dailoug_pressed ();
		Assert.False (gsh.objective_dailoug.activeSelf);
		Assert.True (gsh.map_Player.activeSelf);
		Assert.Equal (1, Count ("Sound: Click"));
		PlayerLoop.Run (1.9f);
		Assert.False (gsh.gp_1.activeSelf);
		PlayerLoop.Run (0.2f);
		Assert.True (gsh.gp_1.activeSelf && gsh.gp_2.activeSelf && gsh.gp_3.activeSelf);

		// A secondary objective replaces the text in the same call, with no typing delay.
		gsh.showSecondaryObjective ("Follow the van.");
		Assert.Equal ("Follow the van.", scene.objective.text);
	}

	[Fact]
	public void PersonLevelPutsTheArmedOfficerAtTheMarker ()
	{
		Load (1);

		// On a person level, the minimap follows the officer, who is moved to the level's Player
		// marker.
		Assert.Same (scene.police, level.mapTarget.m_Target);
		Assert.Equal (level.Player.position, scene.police.transform.position);
		Assert.Equal (level.Player.rotation, scene.police.transform.rotation);
		Assert.True (level.policePerson.activeSelf && level.personControls.activeSelf);
		// The counter starts at 0 out of this level's target count, which is 2 for level 1.
		Assert.Equal ("0 / 2", gsh.Targets.text);
		Assert.True (scene.police.transform.GetChild (0).gameObject.activeSelf);
		Assert.NotNull (scene.police.GetComponent<vMeleeManager> ().rightWeapon);
	}

	[Fact]
	public void VehicleLevelPutsTheCarAtTheMarkerWithItsSiren ()
	{
		Load (2);
		// Child 0 is the car that gets placed and tracked, not policeVehicle itself.
		GameObject car = level.policeVehicle.transform.GetChild (0).gameObject;

		Assert.Equal (level.Player.position, car.transform.position);
		Assert.Equal (level.Player.rotation, car.transform.rotation);
		Assert.Same (car, level.mapTarget.m_Target);
		// The siren starts once, as the car is placed.
		Assert.Equal (1, Count ("Sound: Siren"));
		Assert.True (level.policeVehicle.activeSelf && level.vehicleControls.activeSelf);
		Assert.False (gsh.totalLevels [1].activeSelf);
	}

	[Fact]
	public void LastTargetCompletesTheLevelThreeSecondsLater ()
	{
		Play (1);

		// Each kill updates the counter at once. The completion dialog follows 3 s after the last
		// kill, checked at 2.9 s and at 3.1 s.
		level.EnemyKilled ();
		Assert.Equal ("1 / 2", gsh.Targets.text);
		level.EnemyKilled ();
		Assert.Equal ("2 / 2", gsh.Targets.text);
		PlayerLoop.Run (2.9f);
		Assert.False (gsh.level_complete.activeSelf);
		PlayerLoop.Run (0.2f);

		Assert.True (gsh.level_complete.activeSelf);
		Assert.False (gsh.rate_us_dialoug.activeSelf);
		// Completing level 1 with nothing unlocked yet raises unlockLevel to 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.False (gsh.map_Player.activeSelf || gsh.gp_1.activeSelf);
		// Completion gives one vibration, the completion clip and one interstitial at place 2.
		Assert.Equal (1, Count ("Vibrate"));
		Assert.Same (sound.levelComplete, sound.effectsSource.clip);
		Assert.Equal (1, Count ("Ad: interstitial at place 2"));
	}

	[Fact]
	public void ReplayUnlocksNothingAndLevelThreeAsksForARatingOnce ()
	{
		// At 5, unlockLevel is already above level 3, so this completion must leave it unchanged.
		PlayerPrefs.SetInt ("unlockLevel", 5);
		Load (1);
		// Selected_level is read at completion, not at load, so changing it here makes this a
		// level 3 completion.
		PlayerPrefs.SetInt ("Selected_level", 3);
		gsh.level_complete_dailoug ();
		// On level 3, the rating dialog comes up in place of the completion dialog.
		Assert.True (gsh.rate_us_dialoug.activeSelf);
		Assert.False (gsh.level_complete.activeSelf);
		Assert.Equal (5, PlayerPrefs.GetInt ("unlockLevel"));

		gsh.not_now_rate ();
		Assert.False (gsh.rate_us_dialoug.activeSelf);
		Assert.True (gsh.level_complete.activeSelf);

		PlayerPrefs.SetInt ("Selected_level", 1);
		// After the restart, a second level 3 completion skips the rating, so the once-only record
		// outlives the scene reload.
		gsh.restart_game_play ();
		PlayerLoop.Frame (1 / 60f);
		PlayerPrefs.SetInt ("Selected_level", 3);
		scene.handler.level_complete_dailoug ();
		Assert.False (scene.handler.rate_us_dialoug.activeSelf);
		Assert.True (scene.handler.level_complete.activeSelf);
	}

	[Fact]
	public void DeathFailsTheLevelThreeSecondsLater ()
	{
		Play (1);

		// Death follows the same timing as the last kill: the fail dialog appears 3 s later.
		gsh.PlayerDied ();
		PlayerLoop.Run (2.9f);
		Assert.False (gsh.level_fail.activeSelf);
		PlayerLoop.Run (0.2f);

		Assert.True (gsh.level_fail.activeSelf);
		Assert.Equal ("You have got killed by enemies, Better luck next time.", gsh.failText.text);
		Assert.Equal (1, Count ("Vibrate"));
		// A fail sets timeScale to the same tiny value that pause uses, not to 0.
		Assert.Equal (0.0000001f, Time.timeScale);
		Assert.Equal (1, Count ("Ad: interstitial at place 2"));

		// A completion after a failure shows no dialog and unlocks nothing, so unlockLevel stays
		// at its default of 1.
		gsh.level_complete_dailoug ();
		Assert.False (gsh.level_complete.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockLevel", 1));
	}

	[Fact]
	public void CriminalAtTheDestinationFailsAtOnce ()
	{
		Play (2);

		// The player's car entering does not count; only the criminal reaching the destination
		// fails the level.
		scene.destination.gameObject.SendMessage ("OnTriggerEnter", level.policeVehicle.transform.GetChild (0).gameObject.AddComponent<BoxCollider> ());
		Assert.False (gsh.level_fail.activeSelf);

		scene.destination.gameObject.SendMessage ("OnTriggerEnter", scene.criminal.GetComponent<Collider> ());
		Assert.True (gsh.level_fail.activeSelf);
		Assert.Equal ("Ohh! you are late, Criminal has reached to his destination.", gsh.failText.text);
	}

	[Fact]
	public void BomberAtTheDestinationSetsOffTheBomb ()
	{
		Play (2);
		// With direct false the bomber path runs: a camera shows the blast, and the fail comes
		// later.
		scene.destination.direct = false;

		scene.destination.gameObject.SendMessage ("OnTriggerEnter", scene.criminal.GetComponent<Collider> ());
		Assert.False (gsh.gp_1.activeSelf);
		Assert.True (scene.destination.Cam.activeSelf);
		Assert.False (scene.destination.FireObject.activeSelf);
		// Counting from the trigger: fire appears by 1.1 s, the camera is off by 3.1 s, and the
		// fail, with the bomber message, comes between 3.1 s and 5.1 s.
		PlayerLoop.Run (1.1f);
		Assert.True (scene.destination.FireObject.activeSelf);
		PlayerLoop.Run (2f);
		Assert.False (scene.destination.Cam.activeSelf);
		Assert.False (gsh.level_fail.activeSelf);
		PlayerLoop.Run (2f);
		Assert.Equal ("Ohh! you are late, Bomber has done his job.", gsh.failText.text);
	}

	[Fact]
	public void EscapePausesAndResumeUndoesIt ()
	{
		Play (1);

		// Escape is read in the per-frame update, so one frame runs before the checks.
		Input.Press (KeyCode.Escape);
		PlayerLoop.Frame (1 / 60f);
		Assert.True (gsh.pause_dailoug.activeSelf);
		Assert.Equal (0.0000001f, Time.timeScale);
		Assert.False (gsh.map_Player.activeSelf || gsh.gp_1.activeSelf);
		// The joystick at child 2 of gp_3 is told to stop, so movement input is held during the
		// pause.
		Assert.True (gsh.gp_3.transform.GetChild (2).GetComponent<Invector.InvectorJoystick> ().stopMovement);
		Assert.Equal (1, Count ("Ad: interstitial at place 3"));

		// Resume restores timeScale 1 and brings back the map and buttons at once, without the 2 s
		// wait used after the objective.
		gsh.resume_game_play ();
		Assert.False (gsh.pause_dailoug.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (gsh.map_Player.activeSelf && gsh.gp_1.activeSelf);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes ()
	{
		Load (1);
		SoundManager_Script kept = sound;
		GameplayScene first = scene;
		// Pausing first shows that restart puts timeScale back to 1 before it reloads.
		gsh.pause_game_play ();
		gsh.restart_game_play ();
		PlayerLoop.Frame (1 / 60f);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.NotSame (first, scene);
		// The old handler is destroyed along with its scene. Unity's overloaded == reports
		// destroyed objects as null, which is why this uses Assert.True rather than Assert.Null.
		Assert.True (first.handler == null);
		Assert.Same (kept, sound);

		scene.handler.rateUSButton ();
		// The rating button logs a store address built from this app's identifier.
		Assert.Contains ("Open URL: market://details?id=" + Application.identifier, log);

		// Next, pressed after completion, stops the effect, saves Coming_From_GP as Yes and
		// ChartBoastPart as 0, then loads build index 1 on the next frame.
		scene.handler.level_complete_dailoug ();
		scene.handler.next_button_pressed ();
		Assert.False (sound.effectsSource.isPlaying);
		Assert.Equal ("Yes", PlayerPrefs.GetString ("Coming_From_GP"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ChartBoastPart"));
		PlayerLoop.Frame (1 / 60f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);

		// Scene 1 has replaced scene, so the test loads again. Home, pressed from pause, also
		// restores timeScale 1 and goes to index 1.
		Load (1);
		gsh.pause_game_play ();
		gsh.home ();
		PlayerLoop.Frame (1 / 60f);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void PlayerAtADoorOpensItAndAtALadderClimbs ()
	{
		Play (1);
		// Builds a second house beside the scene's first one and stores its Doors as Door[1]. Back
		// door, the third child, therefore reports HouseNo 1 and doorNo 2.
		GameObject doors = GameplayScene.Make ("Doors", GameplayScene.Make ("House 2", scene.door.transform.parent.parent.parent.gameObject));
		gsh.Door = new [] { gsh.Door [0], doors };
		GameplayScene.Make ("Front door", doors);
		GameplayScene.Make ("Side door", doors);
		GameObject back = GameplayScene.Make ("Back door", doors);
		back.AddComponent<CollisoinDetect> ();
		// The animator starts disabled so the test can see the open button enable it.
		back.AddComponent<Animator> ().enabled = false;
		back.AddComponent<BoxCollider> ();

		// A collision from the criminal offers no button; only the player's collision does.
		back.SendMessage ("OnCollisionEnter", new Collision (scene.criminal));
		Assert.False (gsh.DoorOpenBtn.activeSelf);
		back.SendMessage ("OnCollisionEnter", new Collision (scene.police));
		Assert.True (gsh.DoorOpenBtn.activeSelf);
		Assert.Equal (1, GameConstants.HouseNo);
		Assert.Equal (2, GameConstants.doorNo);

		// Opening enables only the remembered door's animator and turns its collider into a
		// trigger, leaving the first house's door untouched.
		gsh.DoorOpenBtnPressed ();
		Assert.True (back.GetComponent<Animator> ().enabled);
		Assert.True (back.GetComponent<BoxCollider> ().isTrigger);
		Assert.False (scene.door.GetComponent<Animator> ().enabled);
		Assert.False (gsh.DoorOpenBtn.activeSelf);

		GameObject ladder = new GameObject ("Ladder");
		// A ladder collision offers the action button instead of the door button.
		ladder.AddComponent<CollisoinDetect> ().Ladder = true;
		ladder.SendMessage ("OnCollisionEnter", new Collision (scene.police));
		Assert.True (gsh.ActionButton.activeSelf);
		Assert.False (gsh.DoorOpenBtn.activeSelf);
	}

	[Fact]
	public void ParkingMeterShowsTheFillOnlyInside ()
	{
		Load (2);

		// Inside the spot, the image shows the fill it is given. Outside, the image is hidden and
		// its fill reset to 0, whatever value is passed.
		gsh.UpdateParking (true, 0.4f);
		Assert.True (gsh.parkingImage.gameObject.activeSelf);
		Assert.Equal (0.4f, gsh.parkingImage.fillAmount);

		gsh.UpdateParking (false, 0.9f);
		Assert.False (gsh.parkingImage.gameObject.activeSelf);
		Assert.Equal (0f, gsh.parkingImage.fillAmount);
	}

	[Fact]
	public void SoundFollowsTheGame ()
	{
		Load (2);
		// Gameplay music loops from the moment the scene loads, together with the one siren of the
		// vehicle level.
		Assert.Same (sound.gpSound, sound.musicSource.clip);
		Assert.True (sound.musicSource.isPlaying && sound.musicSource.loop);
		Assert.Equal (1, Count ("Sound: Siren"));

		gsh.pause_game_play ();
		Assert.False (sound.musicSource.isPlaying);
		gsh.resume_game_play ();
		Assert.True (sound.musicSource.isPlaying);
		// Two clicks are logged: one from pause and one from resume.
		Assert.Equal (2, Count ("Sound: Click"));

		// A fail stops the music and plays the fail clip on the effects source, and next then
		// stops that effect.
		gsh.level_fail_dailoug ("late");
		Assert.False (sound.musicSource.isPlaying);
		Assert.True (sound.effectsSource.isPlaying);
		Assert.Same (sound.levelFail, sound.effectsSource.clip);
		gsh.next_button_pressed ();
		Assert.False (sound.effectsSource.isPlaying);
	}

	[Fact]
	public void ScreensAreLoggedAndAdsAsked ()
	{
		Load (1);
		// Starting a level logs its screen with the level number and hides the banner once.
		Assert.Contains ("Screen: User started playing : 1", log);
		Assert.Equal (1, Count ("Ad: banner hidden"));

		gsh.pause_game_play ();
		Assert.Contains ("Screen: Game Paused.", log);
		// Pause asks for an interstitial at place 3, while completion asks at place 2.
		Assert.Equal (1, Count ("Ad: interstitial at place 3"));

		gsh.level_complete_dailoug ();
		Assert.Contains ("Screen: User Completed LevelNo : 1", log);
		Assert.Equal (1, Count ("Ad: interstitial at place 2"));
	}
}
