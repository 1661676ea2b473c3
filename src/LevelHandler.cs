/*
 * Sets up a level on Awake for either person or vehicle play, with person taking priority if both
 * flags are set. It activates the matching police object and controls, moves that object's first
 * child to the Player transform and points the minimap at it. Person levels also reset
 * RemainingTargets and report the count.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {

    public bl_MiniMap mapTarget;
    public Transform Player;
    public int TotalTargets;
    public int RemainingTargets;
    public GameObject policePerson;
    public GameObject policeVehicle;
    public GameObject personControls, vehicleControls;
    public bool personLevel;
    public bool vehicleLevel;
    public bool hasWeapon, hasCutScene;
    // Use this for initialization
    void Awake () {
        if (personLevel)
        {
			mapTarget.m_Target = policePerson.transform.GetChild(0).gameObject;
			policePerson.SetActive(true);
            personControls.SetActive(true);
            // The reset comes before the first report, so the HUD starts at "0 / TotalTargets".
            RemainingTargets = TotalTargets;
            policePerson.transform.GetChild(0).gameObject.transform.position = Player.transform.position;
            policePerson.transform.GetChild(0).gameObject.transform.rotation = Player.transform.rotation;

            // gsh must already be assigned, which holds when the level is activated from
            // Gameplay_Script_Handler's Awake.
            Gameplay_Script_Handler.gsh.UpdateTargets((TotalTargets - RemainingTargets), TotalTargets);
            if (hasWeapon)
            {
                policePerson.transform.GetChild(0).gameObject.GetComponent<PlayerWeaponManager>().switchWeapon();
            }
        }
         else if (vehicleLevel)
        {
            policeVehicle.transform.GetChild(0).gameObject.transform.position = Player.transform.position;
            policeVehicle.transform.GetChild(0).gameObject.transform.rotation = Player.transform.rotation;
            mapTarget.m_Target = policeVehicle.transform.GetChild(0).gameObject;

            if(SoundManager_Script._instance != null)
                SoundManager_Script._instance.PlaySirenSound();

            policeVehicle.SetActive(true);
            vehicleControls.SetActive(true);
        }
    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {
	
	}

    public void EnemyKilled()
    {
        // There is no lower bound. For example, with TotalTargets 3, a fourth kill reports "4 /
        // 3", and UpdateTargets only completes on exact equality.
        RemainingTargets--;
        Gameplay_Script_Handler.gsh.UpdateTargets((TotalTargets - RemainingTargets), TotalTargets);
    }
}
