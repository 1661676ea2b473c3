/*
 * Runs one gameplay scene. On Awake it registers itself as the static gsh, reads the selected and
 * unlocked level from PlayerPrefs, activates the matching entry of totalLevels and starts the
 * loading, cutscene and objective sequence. Other scripts drive it through gsh: LevelHandler
 * reports target counts, triggers call level_fail_dailoug, and UI buttons call pause, resume,
 * restart, home and next. The end of a level is guarded by level_complete_or_fail_event, so only
 * the first fail or complete takes effect, and showAds fires at most one ad per scene. Pausing and
 * ending set Time.timeScale near zero; resume, restart and home set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Invector;

public class Gameplay_Script_Handler : MonoBehaviour
{
	public GameObject map_Player;
	public GameObject objective_dailoug;
	public string[] objectiveText;

	public GameObject CutScenes;

	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;

	public GameObject loadingScreenObject;
	public GameObject pause_dailoug;
	public GameObject level_fail;
	public Text failText;
	public GameObject level_complete;

	public GameObject[] totalLevels;

	/// <summary>
	/// Set by whichever end dialog runs first; it stays true for the rest of the scene, which
	/// blocks both dialogs from running again.
	/// </summary>
	public bool level_complete_or_fail_event;
	public bool displayAdsOnce;
	public bool level_complete_test;
	public bool level_fail_test;

	public GameObject rate_us_dialoug;

	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;
	public int tatooNumber;
	public Text Targets;
	public Image parkingImage;
    public GameObject DoorOpenBtn;
    public GameObject[] Door;
    public GameObject ActionButton;

    public static Gameplay_Script_Handler gsh;

	void Awake ()
	{
		// gsh is assigned before loadNextLevel activates a level, so a LevelHandler whose Awake
		// runs on that activation can already reach it.
		gsh = this;
        if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.gpSound);
		}

		// Selected_level defaults to 1 and is used directly as the totalLevels and CutScenes
		// index, but minus 1 for objectiveText, so level 1 uses totalLevels[1] and
		// objectiveText[0].
		selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level",1);
        unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel",1);
		Time.timeScale = 1.0f;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        ConsoliGSSUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        ConsoliGSSUtills.hideBanner();

        // A selected level at or beyond totalLevels.Length activates nothing.
        if (selectedLevel_Prefs < totalLevels.Length) {
			loadNextLevel (selectedLevel_Prefs);
		}

		StartCoroutine (loadScreenDisplay ());
	}

	void Start ()
	{
	}

	/// <summary>
	/// The objective shows 2 s after load, or 9 s when the level has a 7 s cutscene; with no such
	/// level, none.
	/// </summary>
	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		loadingScreenObject.SetActive (false);
		if (selectedLevel_Prefs >= totalLevels.Length)
			yield break;

		if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler> ().hasCutScene) {
			hide_all_game_play_buttons ();
			// The cutscene child is picked by the same index as totalLevels, so CutScenes needs a
			// child at every selected level index whose level has hasCutScene set.
			CutScenes.transform.GetChild (selectedLevel_Prefs).gameObject.SetActive (true);
			yield return new WaitForSeconds (7.0f);
			CutScenes.transform.GetChild (selectedLevel_Prefs).gameObject.SetActive (false);
			show_all_game_play_buttons ();
		}
		initializeObjective_Text ();
	}

    /// <summary>
    /// Shows the parking image filled to amount while inside the collider, and hides it and resets
    /// it to 0 otherwise; the activeSelf checks skip SetActive when the state already matches.
    /// </summary>
    public void UpdateParking(bool inCollider, float amount)
    {
        if(inCollider)
        {
            if (parkingImage.gameObject.activeSelf == false)
                parkingImage.gameObject.SetActive(true);
            parkingImage.fillAmount = amount;
        }
        else
        {
            if (parkingImage.gameObject.activeSelf == true)
                parkingImage.gameObject.SetActive(false);
            parkingImage.fillAmount = 0;
        }
    }

    public void showDoorOpenBtn()
    {
        DoorOpenBtn.SetActive(true);
    }

    /// <summary>
    /// For example, UpdateTargets(3, 3) shows "3 / 3" and starts completion. Only exact equality
    /// triggers it, so a count past the total does not, and TotalTargets 0 completes at the first
    /// call with (0, 0).
    /// </summary>
    public void UpdateTargets(int TargetKilled, int TotalTargets)
    {
        Targets.text = TargetKilled.ToString() + " / " + TotalTargets.ToString();

        if(TargetKilled == TotalTargets)
        {
            EnemyAllDied();
        }
    }

    public void DoorOpenBtnPressed()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();

        Debug.Log("HouseNo: " + GameConstants.HouseNo);
        Debug.Log("DoorNo: " + GameConstants.doorNo);
        // Door is indexed by GameConstants.HouseNo and its child by doorNo, both set outside this
        // class. The door's Animator is enabled, and its collider becomes a trigger so it no
        // longer blocks movement.
        Door[GameConstants.HouseNo].transform.GetChild(GameConstants.doorNo).GetComponent<Animator>().enabled = true;
        Door[GameConstants.HouseNo].transform.GetChild(GameConstants.doorNo).GetComponent<BoxCollider>().isTrigger = true;
        DoorOpenBtn.SetActive(false);
    }
    public void PlayerDied()
    {
        StartCoroutine(DelayWaitDied(false));
    }

    public void EnemyAllDied()
    {
        StartCoroutine(DelayWaitDied(true));
    }

    /// <summary>
    /// Both outcomes wait 3 s and then go through the guarded dialogs, so whichever reaches its
    /// dialog first decides the level. WaitForSeconds runs on scaled time, so a pause stretches
    /// this delay.
    /// </summary>
    public IEnumerator DelayWaitDied(bool allEnemiesDied)
    {
        yield return new WaitForSeconds(3.0f);

        if (allEnemiesDied)
        {
            this.level_complete_dailoug();
        }
        else
        {
            this.level_fail_dailoug("You have got killed by enemies, Better luck next time.");
        }

    }

	void initializeObjective_Text()
	{
		// Throws if objectiveText has fewer than selectedLevel_Prefs entries.
		objective_text (objectiveText [selectedLevel_Prefs - 1]);
		objective_dailoug.SetActive (true);
	}

	void Update ()
	{
		// Escape only pauses; pressing it while already paused runs pause_game_play again.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			pause_game_play ();
		}
	}
		
	public void rateUSButton()
	{
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.buttonClickSound ();
        ConsoliGSSUtills.logScreen("User Rated from Gameplay");
        Application.OpenURL (ConsoliAds.Instance.RateUsURL());
    }
	
	public void hide_all_game_play_buttons()
	{
		//input sucks doesn't completely stop joystick from working so even if key pressed it still moves
		gp_3.transform.GetChild(2).GetComponent<InvectorJoystick>().OnPointerUp(null);
		// gp_3's third child must carry an InvectorJoystick; stopMovement stays true until
		// show_all_game_play_buttons clears it.
		gp_3.transform.GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;

		gp_1.SetActive(false);
		gp_2.SetActive(false);
		gp_3.SetActive(false);
	}

	public void show_all_game_play_buttons()
	{
		gp_3.transform.GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;

		gp_1.SetActive(true);
		gp_2.SetActive(true);
		gp_3.SetActive(true);
	}
		
	void objective_text(string objective)
	{
		objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = objective;
	}

	/// <summary>
	/// Writes to the same text as objective_text but leaves the dialog's visibility unchanged.
	/// </summary>
	public void showSecondaryObjective(string objective)
	{
		objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = objective;
	}
		
	public void Ok_dailoug_pressed()
	{
		objective_dailoug.SetActive(false);
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.buttonClickSound();
		// The gameplay buttons return 2 s after the objective is dismissed, while the minimap
		// shows at once.
		StartCoroutine(disable_game_play_buttons_on_start(2.0f));
		map_Player.SetActive (true);
	}

	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		yield return new WaitForSeconds(disable_time);
		show_all_game_play_buttons();
	}

	public void pause_game_play()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop ();
		}
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.logScreen("Game Paused.");
        ConsoliGSSUtills.showAd(3);
		hide_all_game_play_buttons ();

		map_Player.SetActive (false);
		// A tiny non-zero scale rather than 0 keeps the game effectively frozen; scaled-time waits
		// stall until resume restores 1.
		Time.timeScale = 0.0000001f;

		pause_dailoug.SetActive (true);
	}

	public void resume_game_play()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}

		map_Player.SetActive (true);
		show_all_game_play_buttons();
		Time.timeScale = 1.0f;

		pause_dailoug.SetActive (false);
	}

	public void restart_game_play()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void home()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (1);
	}

	public void not_now_rate()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		rate_us_dialoug.SetActive (false);
		level_complete.SetActive (true);
	}

	public void level_fail_dailoug(string failMessage)
	{
		// Only the first end event runs; for example, a death reported after completion is
		// ignored.
		if (!level_complete_or_fail_event) {
            ConsoliGSSUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelFail);
			}
			map_Player.SetActive (false);
			hide_all_game_play_buttons();
			Handheld.Vibrate ();
			Time.timeScale = 0.0000001f;

			failText.text = failMessage;
			level_fail.SetActive (true);
			showAds ();
		}
	}

	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event) {
			level_complete_or_fail_event = true;
            ConsoliGSSUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);
            // The unlock advances only when the level just played is the highest unlocked. For
            // example, Selected 4 with unlock 4 gives unlock 5, while replaying level 2 leaves it
            // unchanged.
            if (PlayerPrefs.GetInt("Selected_level",1) == PlayerPrefs.GetInt("unlockLevel",1)) {
				PlayerPrefs.SetInt("unlockLevel",PlayerPrefs.GetInt("unlockLevel",1)+1);
				unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel",1);
			}
			map_Player.SetActive (false);
			Handheld.Vibrate ();
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelComplete);
			}
			hide_all_game_play_buttons();
			// Completing level 3 shows the rate-us dialog once, recorded by rateDialoug_show;
			// not_now_rate then opens level_complete. Every other completion shows level_complete
			// directly.
			if (PlayerPrefs.GetInt ("Selected_level", 1) == 3 && PlayerPrefs.GetInt ("rateDialoug_show") != 1) {
				PlayerPrefs.SetInt ("rateDialoug_show", 1);
				rate_us_dialoug.SetActive (true);
			} else {
				rate_us_dialoug.SetActive (false);
				level_complete.SetActive (true);
			}
			showAds ();
		}
	}

	public void next_button_pressed()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound ();
		}

		// These values are left in PlayerPrefs for the scene at build index 1, which is loaded
		// next.
		PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene(1);
	}

	void loadNextLevel(int levelNumber)
	{
        // No bounds check here; Awake only calls this with an index below totalLevels.Length.
        totalLevels [levelNumber].SetActive (true);
	}

    void showAds()
    {
        // displayAdsOnce is never reset in this class, so fail and complete together request one
        // ad per scene load.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliGSSUtills.showAd(2);
        }
    }
}
