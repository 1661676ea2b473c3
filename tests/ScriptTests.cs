/*
 * Tests the smaller scripts one at a time, on objects built by hand, without loading the gameplay
 * scene. Each test adds a component to a new object, feeds it messages, direct calls or frames
 * through PlayerLoop, and then reads object states, the log or the static fields the script sets.
 * Checks for destroyed objects compare with == null, because Unity reports a destroyed object as
 * null only through its overloaded equality. Watch records each change of a value, so typed text,
 * hint timing and counter steps can each be compared as one list.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs that need no gameplay scene: each script gets the few objects that it is given.
/// </summary>
public class ScriptTests : EngineTest
{
	[Fact]
	public void SplashPlaysTheFirstFlaggedMovieThenLoadsTheMenu ()
	{
		// A value of -1 means no scene has loaded yet.
		int loaded = -1;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
		SplashVideo splash = new GameObject ("Splash").AddComponent<SplashVideo> ();
		// Both flags are set, yet only one movie plays, GSS, and the splash with no flags plays
		// nothing.
		splash.gssSplash = splash.whiplashSplash = true;
		new GameObject ("No splash").AddComponent<SplashVideo> ();

		PlayerLoop.Frame (0.1f);

		Assert.Equal (new [] { "Movie: GSS.mp4" }, log.Split ('\n').Where (line => line.StartsWith ("Movie")).Select (line => line.Trim ()));
		// Once the movie has played, the menu at build index 1 loads.
		Assert.Equal (1, loaded);
	}

	[Fact]
	public void ParkingTriggerStartsTheNewLevelOnceForThePlayerOnly ()
	{
		GameObject parking = new GameObject ("Parking");
		parking.AddComponent<ParkingTrigger> ();

		// A body that is not the player is ignored: the trigger survives and nothing is logged.
		parking.SendMessage ("OnTriggerEnter", Body ("Traffic"));
		PlayerLoop.Frame (0.1f);
		Assert.True (parking != null);
		Assert.Equal ("", log);

		// The player's entry logs the new level and destroys the trigger by the next frame, so it
		// can fire only once.
		parking.SendMessage ("OnTriggerEnter", Body ("Player"));
		PlayerLoop.Frame (0.1f);
		Assert.True (parking == null);
		Assert.Contains ("New Level is going to be started ", log);
	}

	[Fact]
	public void PlayerTriggerWakesTheRigAfterIt ()
	{
		GameObject group = new GameObject ("Enemies");
		group.AddComponent<EnemiesRigSwitch> ();
		GameObject[] children = new GameObject[4];
		// Builds pairs of an active trigger followed by its inactive rig: children 0 and 1, then
		// children 2 and 3.
		for (int i = 0; i < 4; i += 2) {
			children [i] = GameplayScene.Make ("Trigger " + i, group);
			children [i].AddComponent<PlayerTriggered> ();
			children [i].AddComponent<bl_MiniMapItem> ();
			children [i + 1] = GameplayScene.Make ("Rig " + i, group, false);
		}

		// An enemy entering wakes nothing.
		children [2].SendMessage ("OnTriggerEnter", Body ("Enemy"));
		Assert.False (children [3].activeSelf);

		// The player at trigger 2 wakes only the next sibling, rig 3, and leaves rig 1 off.
		// Trigger 2 is then gone, leaving 3 children, and only its minimap item is off the map.
		children [2].SendMessage ("OnTriggerEnter", Body ("Player"));
		PlayerLoop.Frame (0.1f);

		Assert.True (children [2] == null);
		Assert.False (children [2].GetComponent<bl_MiniMapItem> ().onMap);
		Assert.True (children [0].GetComponent<bl_MiniMapItem> ().onMap);
		Assert.True (children [3].activeSelf);
		Assert.False (children [1].activeSelf);
		Assert.Equal (3, group.transform.childCount);
	}

	[Fact]
	public void WeaponSwitchCyclesThroughTheWeaponsThenFists ()
	{
		GameObject person = new GameObject ("Police");
		vMeleeManager melee = person.AddComponent<vMeleeManager> ();
		PlayerWeaponManager weapons = person.AddComponent<PlayerWeaponManager> ();
		weapons.allWeapons = new [] { new GameObject ("Baton"), new GameObject ("Bat") };
		foreach (GameObject weapon in weapons.allWeapons)
			GameplayScene.Make ("Mesh", weapon).AddComponent<vMeleeWeapon> ();
		weapons.SwitchBtn = new GameObject ("SwitchBtn").AddComponent<Image> ();
		weapons.SwitchBtn.gameObject.SetActive (false);
		weapons.BatonSprite = new Sprite ();
		weapons.PunchSprite = new Sprite ();

		// Press 1 shows Baton and press 2 shows Bat. Each press sets that weapon mesh's
		// vMeleeWeapon as the right weapon and switches the button to the punch sprite.
		for (int slot = 1; slot <= 2; slot++) {
			weapons.switchWeapon ();
			GameObject weapon = weapons.allWeapons [slot - 1];
			Assert.Equal (new [] { slot == 1, slot == 2 }, weapons.allWeapons.Select (w => w.activeSelf));
			Assert.Same (weapon.transform.GetChild (0).GetComponent<vMeleeWeapon> (), melee.rightWeapon);
			Assert.Same (weapons.PunchSprite, weapons.SwitchBtn.sprite);
			Assert.True (weapons.SwitchBtn.gameObject.activeSelf);
		}

		// A third press hides every weapon, clears the right weapon and switches the button to the
		// baton sprite, meaning fists.
		weapons.switchWeapon ();
		Assert.DoesNotContain (weapons.allWeapons, w => w.activeSelf);
		Assert.Null (melee.rightWeapon);
		Assert.Same (weapons.BatonSprite, weapons.SwitchBtn.sprite);
	}

	[Fact]
	public void WeaponWearsOutBelowOneHealth ()
	{
		GameObject baton = new GameObject ("Baton");
		WeaponHealth_Handler health = baton.AddComponent<WeaponHealth_Handler> ();
		health.haveWeapon = true;
		health.setHealth (5);

		// Health 5 minus a hit of 4 leaves 1, so the weapon is still held. A further hit of 1
		// brings health to 0, which is below one: the weapon is dropped at once and destroyed on
		// the next frame.
		health.weaponCollided (4);
		PlayerLoop.Frame (0.1f);
		Assert.Equal (1, health.getHealth ());
		Assert.True (health.haveWeapon);
		Assert.True (baton != null);

		health.weaponCollided (1);
		Assert.False (health.haveWeapon);
		PlayerLoop.Frame (0.1f);
		Assert.True (baton == null);
	}

	[Fact]
	public void CarStopsForACivilianAndGoesOnHalfASecondAfterItLeaves ()
	{
		GameObject car = new GameObject ("Car");
		// One waypoint 100 units ahead gives the mover somewhere to go once it is released.
		car.AddComponent<SWS.splineMove> ().waypoints = new [] { new Vector3 (0, 0, 100) };
		TrafficAI traffic = car.AddComponent<TrafficAI> ();
		traffic.wheels = Enumerable.Range (0, 4).Select (i => GameplayScene.Make ("Wheel " + i, car)).ToArray ();
		Collider civilian = Body ("Civillians");

		// While a civilian is inside the trigger, the car stays in place and its wheels do not
		// turn.
		car.SendMessage ("OnTriggerEnter", civilian);
		PlayerLoop.Run (1f);
		Assert.Equal (new Vector3 (), car.transform.position);
		Assert.All (traffic.wheels, wheel => Assert.Equal (0f, wheel.transform.eulerAngles.x));

		// On exit the wheels turn at once, to 25° after one 1/60 s frame, but the car waits half a
		// second: it is still in place at 0.45 s and has moved by 0.6 s.
		car.SendMessage ("OnTriggerExit", civilian);
		PlayerLoop.Frame (1 / 60f);
		Assert.All (traffic.wheels, wheel => Assert.Equal (25f, wheel.transform.eulerAngles.x));
		PlayerLoop.Run (0.45f);
		Assert.Equal (new Vector3 (), car.transform.position);
		PlayerLoop.Run (0.15f);
		Assert.NotEqual (new Vector3 (), car.transform.position);
	}

	[Fact]
	public void HintsChangeEveryTwoSecondsNeverTwiceRunning ()
	{
		string[] hints = { "Stay in cover", "Use the baton" };
		Text off = new GameObject ("Hint off").AddComponent<Text> ();
		// Hints stay off while the static enableHints is false, so this text is never filled.
		off.gameObject.AddComponent<Hint_Populate_Data> ().hint_data = hints;
		PlayerLoop.Frame (0.1f);
		Assert.Equal ("", off.text);

		// enableHints is static and shared, so it is set back to false right after watching, and
		// later tests start with hints off.
		Hint_Populate_Data.enableHints = true;
		Text text = new GameObject ("Hint").AddComponent<Text> ();
		text.gameObject.AddComponent<Hint_Populate_Data> ().hint_data = hints;
		List<float> times = new List<float> ();
		// Over 19 s, the list gets the starting text plus ten changes, each 2 to 2.5 s after the
		// one before.
		List<string> shown = Watch (() => text.text, 19f, times);
		Hint_Populate_Data.enableHints = false;

		// A repeat would leave the text unchanged for 4 s.
		Assert.Equal (11, shown.Count);
		// Each shown text is "Hint: " followed by one of the given hints.
		Assert.All (shown.Skip (1), hint => Assert.Contains (hint.Substring ("Hint: ".Length), hints));
		Assert.All (times.Zip (times.Skip (1), (a, b) => b - a), gap => Assert.InRange (gap, 2f, 2.5f));
		Assert.Equal ("", off.text);
	}

	[Fact]
	public void TypewriterAddsALetterEachStep ()
	{
		Text text = new GameObject ("Objective").AddComponent<Text> ();
		text.text = "Go: ";
		LetterTyping_Handler typing = text.gameObject.AddComponent<LetterTyping_Handler> ();
		typing.MyText = text;

		// Each step appends the next letter to the existing text, keeping its "Go: " prefix, and
		// all three steps fit within 0.2 s.
		typing.startPrinting ("ABC");

		Assert.Equal (new [] { "Go: A", "Go: AB", "Go: ABC" }, Watch (() => text.text, 0.2f));
	}

	[Fact]
	public void CounterCountsUpEnlargedThenShrinks ()
	{
		Text text = new GameObject ("Counter").AddComponent<Text> ();
		LetterTyping counter = text.gameObject.AddComponent<LetterTyping> ();
		counter.MyText = text;

		// Counting to 3: first the empty text at scale 1, then 0, 1 and 2 enlarged to 1.6, then 2
		// shrunk back to 1.
		counter.startPrinting (3);

		Assert.Equal (new [] { " 1", "0 1.6", "1 1.6", "2 1.6", "2 1" }, Watch (() => text.text + " " + text.transform.localScale.x, 0.35f));
	}

	[Fact]
	public void HandbagIsShown ()
	{
		GameObject handbag = new GameObject ("Handbag");
		handbag.SetActive (false);
		femaleBagManager woman = new GameObject ("Woman").AddComponent<femaleBagManager> ();
		woman.handbag = handbag;

		woman.handlebag1 ();

		Assert.True (handbag.activeSelf);
	}

	[Fact]
	public void RemoveBodyLogs ()
	{
		new GameObject ("Body").AddComponent<RemoveBody> ().remove_Body ();

		Assert.Contains ("In remove_Body() function", log);
	}

	[Fact]
	public void GameCenterSignsInWhenNeededThenShows ()
	{
		// Starting the component makes the play-games platform the active social platform.
		new GameObject ("GameCenter").AddComponent<GoogleGameCenter> ();
		PlayerLoop.Frame (0.1f);
		Assert.Same (PlayGamesPlatform.Instance, Social.Active);

		// Show calls sign in by themselves when signed out: after signOut, showAcievements leaves
		// the player signed in again.
		GoogleGameCenter.beginSignIn ();
		Assert.True (GoogleGameCenter.isSignedIn ());
		GoogleGameCenter.signOut ();
		Assert.False (GoogleGameCenter.isSignedIn ());
		GoogleGameCenter.showAcievements ();
		Assert.True (GoogleGameCenter.isSignedIn ());
		GoogleGameCenter.signOut ();
		GoogleGameCenter.showLeaderboard (GoogleGameCenter.leaderboard_most_kills__easy_mode);
		GoogleGameCenter.signOut ();
		// Unlocking while signed out still records the achievement at 100.
		GoogleGameCenter.unlockAchievement (GoogleGameCenter.achievement_1_First_kill);

		Assert.Contains ("Showing achievements", log);
		Assert.Contains ("Showing leaderboard LEADERBOARD_ID_EASY_MODE", log);
		Assert.Equal (100.0, PlayGamesPlatform.Instance.achievements [GoogleGameCenter.achievement_1_First_kill]);
	}

	[Fact]
	public void GameCenterFetchesTheTopScore ()
	{
		// Activates the platform directly, signs out and clears topScoreInfo, so getTopScore has
		// to work signed out and from null.
		PlayGamesPlatform.Activate ();
		GoogleGameCenter.signOut ();
		GoogleGameCenter.topScoreInfo = null;

		// An empty board logs the error and falls back to Alex with a score of 100.
		GoogleGameCenter.getTopScore ("EMPTY_BOARD");
		Assert.Equal ("Alex", GoogleGameCenter.topScoreInfo.name);
		Assert.Equal (100, GoogleGameCenter.topScoreInfo.score);
		Assert.Contains ("Error retrieving leaderboardi", log);

		// Of the scores 40, 70 and 55, the highest, 70, is returned under the name Player.
		GoogleGameCenter.SubmitScore ("KILLS", 40);
		GoogleGameCenter.SubmitScore ("KILLS", 70);
		GoogleGameCenter.SubmitScore ("KILLS", 55);
		GoogleGameCenter.getTopScore ("KILLS");
		Assert.Equal ("Player", GoogleGameCenter.topScoreInfo.name);
		Assert.Equal (70, GoogleGameCenter.topScoreInfo.score);
	}
}
