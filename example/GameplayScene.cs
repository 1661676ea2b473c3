/*
 * Builds the gameplay scene in code: one root holds a canvas of dialogs and buttons, a house door
 * and two levels. Every object the scripts need is stored on Gameplay_Script_Handler, on each
 * level's LevelHandler, or in this class's public fields, where a driver such as Program can poke
 * and read it. The root is activated only after all of this is set.
 */
using Invector;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene (scene 2), built in code as Unity would load it: inactive, its fields set,
/// then activated. totalLevels[1] is a person level, totalLevels[2] a vehicle level. Scenes are
/// not written, so art is blank.
/// </summary>
public class GameplayScene
{
	public Gameplay_Script_Handler handler;
	public Text objective;
	public GameObject police, door, enemyTrigger, enemyRig, criminal;
	public FinalDestination destination;
	GameObject canvas;

	public GameplayScene ()
	{
		// SoundManager_Script's Awake sets _instance and keeps its object across scene loads, so a
		// later build of this scene reuses the first manager instead of making another.
		if (SoundManager_Script._instance == null)
			BuildSound ();

		GameObject root = new GameObject ("Gameplay");
		root.SetActive (false);
		handler = root.AddComponent<Gameplay_Script_Handler> ();
		canvas = Make ("Canvas", root);
		handler.map_Player = Make ("Map", canvas, false);
		handler.objective_dailoug = Make ("Objective", canvas, false);
		objective = Make ("Text", Make ("Panel", handler.objective_dailoug)).AddComponent<Text> ();
		handler.objectiveText = new [] { "Arrest the two wanted men in the town.", "Stop the criminal before he reaches his destination." };
		handler.CutScenes = Make ("CutScenes", root);
		for (int i = 0; i < 3; i++)
			Make ("CutScene " + i, handler.CutScenes, false);
		handler.gp_1 = Make ("Buttons 1", canvas, false);
		handler.gp_2 = Make ("Buttons 2", canvas, false);
		handler.gp_3 = Make ("Buttons 3", canvas, false);
		Make ("Fire", handler.gp_3);
		Make ("Jump", handler.gp_3);
		Make ("Joystick", handler.gp_3).AddComponent<InvectorJoystick> ();
		handler.loadingScreenObject = Make ("Loading", canvas, false);
		handler.pause_dailoug = Make ("Pause", canvas, false);
		handler.level_fail = Make ("Fail", canvas, false);
		handler.failText = Make ("Fail text", handler.level_fail).AddComponent<Text> ();
		handler.level_complete = Make ("Complete", canvas, false);
		handler.rate_us_dialoug = Make ("Rate us", canvas, false);
		handler.Targets = Make ("Targets", canvas).AddComponent<Text> ();
		handler.parkingImage = Make ("Parking", canvas, false).AddComponent<Image> ();
		handler.DoorOpenBtn = Make ("Open door", canvas, false);
		handler.ActionButton = Make ("Climb", canvas, false);

		// A door sits two levels below its house: Door[house] holds the doors.
		handler.Door = new [] { Make ("Doors", Make ("House", Make ("Houses", root))) };
		door = Make ("Door", handler.Door [0]);
		door.AddComponent<CollisoinDetect> ();
		// The animator starts disabled; Program reads its enabled flag after pressing the door
		// button to tell whether the door opened.
		door.AddComponent<Animator> ().enabled = false;
		door.AddComponent<BoxCollider> ();

		bl_MiniMap map = handler.map_Player.AddComponent<bl_MiniMap> ();
		// Index 0 is left null so the level number stored as Selected_level, 1 or 2, indexes this
		// array directly; both levels share the one minimap component.
		handler.totalLevels = new [] { null, PersonLevel (Level (root, map, 1)), VehicleLevel (Level (root, map, 2)) };
		root.SetActive (true);
	}

	/// <summary>
	/// Creates a named child of parent and sets its own active flag; parent must not be null, since
	/// its transform is read. A child made with active false stays asleep even after its parent is
	/// activated.
	/// </summary>
	public static GameObject Make (string name, GameObject parent, bool active = true)
	{
		GameObject obj = new GameObject (name);
		obj.transform.SetParent (parent.transform);
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// Builds the sound manager on a root of its own, outside the gameplay root, and activates it
	/// only after both sources and all five clips are set; each clip carries nothing but a name.
	/// </summary>
	static void BuildSound ()
	{
		GameObject sound = new GameObject ("Sound");
		sound.SetActive (false);
		SoundManager_Script manager = sound.AddComponent<SoundManager_Script> ();
		manager.musicSource = sound.AddComponent<AudioSource> ();
		manager.effectsSource = sound.AddComponent<AudioSource> ();
		manager.gpSound = new AudioClip { name = "Gameplay" };
		manager.levelFail = new AudioClip { name = "Fail" };
		manager.levelComplete = new AudioClip { name = "Complete" };
		manager.buttonClick = new AudioClip { name = "Click" };
		manager.siren = new AudioClip { name = "Siren" };
		sound.SetActive (true);
	}

	/// <summary>
	/// Makes an inactive level object with a player spawn: number 1 puts the spawn at (10, 0, 5),
	/// number 2 at (20, 0, 5), both turned 90 degrees about y.
	/// </summary>
	static LevelHandler Level (GameObject root, bl_MiniMap map, int number)
	{
		LevelHandler level = Make ("Level " + number, root, false).AddComponent<LevelHandler> ();
		level.mapTarget = map;
		level.Player = Make ("Player spawn", level.gameObject).transform;
		level.Player.position = new Vector3 (10 * number, 0, 5);
		level.Player.eulerAngles = new Vector3 (0, 90, 0);
		return level;
	}

	GameObject PersonLevel (LevelHandler level)
	{
		level.personLevel = level.hasWeapon = true;
		level.TotalTargets = 2;
		level.policePerson = Make ("Police person", level.gameObject, false);
		// The officer is tagged Player and given a box collider; Program sends this collider to
		// the enemy trigger and the officer itself to the door.
		police = Make ("Police", level.policePerson);
		police.tag = "Player";
		police.AddComponent<BoxCollider> ();
		police.AddComponent<vMeleeManager> ();
		PlayerWeaponManager weapons = police.AddComponent<PlayerWeaponManager> ();
		GameObject baton = Make ("Baton", police, false);
		Make ("Baton mesh", baton).AddComponent<vMeleeWeapon> ();
		weapons.allWeapons = new [] { baton };
		level.personControls = Make ("Person controls", canvas, false);
		weapons.SwitchBtn = Make ("Switch weapon", level.personControls, false).AddComponent<Image> ();
		weapons.BatonSprite = new Sprite { name = "Baton" };
		weapons.PunchSprite = new Sprite { name = "Punch" };

		GameObject enemies = Make ("Enemies", level.gameObject);
		enemies.AddComponent<EnemiesRigSwitch> ();
		enemyTrigger = Make ("Enemy trigger", enemies);
		enemyTrigger.AddComponent<PlayerTriggered> ();
		enemyTrigger.AddComponent<bl_MiniMapItem> ();
		// The enemy rig starts inactive; Program checks whether it is active after the officer
		// enters the trigger.
		enemyRig = Make ("Enemy rig", enemies, false);
		return level.gameObject;
	}

	GameObject VehicleLevel (LevelHandler level)
	{
		level.vehicleLevel = true;
		level.policeVehicle = Make ("Police vehicle", level.gameObject, false);
		Make ("Police car", level.policeVehicle).tag = "Player";
		level.vehicleControls = Make ("Vehicle controls", canvas, false);

		criminal = Make ("Criminal", level.gameObject);
		criminal.tag = "Enemy";
		criminal.AddComponent<BoxCollider> ();
		// The criminal starts at the origin and moves 10 units a second: 20 units to the first
		// waypoint, then 30 more to the second, so 5 seconds or 300 frames of 1/60 s.
		splineMove route = criminal.AddComponent<splineMove> ();
		route.waypoints = new [] { new Vector3 (0, 0, 20), new Vector3 (30, 0, 20) };
		route.speed = 10;
		GameObject end = Make ("Destination", level.gameObject);
		// The destination sits exactly on the last waypoint, where the mover comes to rest, so
		// Program's loop ends at a distance of exactly zero.
		end.transform.position = route.waypoints [1];
		destination = end.AddComponent<FinalDestination> ();
		destination.direct = true;
		destination.FireObject = Make ("Fire", end, false);
		destination.Cam = Make ("Bomb camera", end, false);
		return level.gameObject;
	}
}
