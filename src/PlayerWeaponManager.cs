/*
 * Keeps at most one weapon from allWeapons visible and sets it as the vMeleeManager's right
 * weapon, or clears it for slot 0. The switch button's sprite and visibility are updated on each
 * assignment, and switchWeapon steps through the slots in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponManager : MonoBehaviour {

	public GameObject[] allWeapons;
	public Sprite BatonSprite;
	public Sprite PunchSprite;
	int currentWeapon=0;
	public Image SwitchBtn;

	// Use this for initialization
	void Start () {
	
	}

	public void assignWeapon(int weaponSlot){

		// Everything is hidden first, so only the chosen weapon can end up active.
		for (int a = 0; a < allWeapons.Length; a++) {
		
			allWeapons [a].SetActive (false);
		
		}

		// weaponSlot maps to allWeapons[weaponSlot-1]; its first child must hold a vMeleeWeapon.
		if (weaponSlot != 0) {

			this.gameObject.GetComponent<vMeleeManager> ().rightWeapon=allWeapons [weaponSlot - 1].transform.GetChild(0).
				GetComponent<vMeleeWeapon> ();
			allWeapons [weaponSlot - 1].SetActive (true);
			SwitchBtn.sprite = PunchSprite;

		} else {
		
			this.gameObject.GetComponent<vMeleeManager> ().rightWeapon = null;
			SwitchBtn.sprite = BatonSprite;
		
		}
		
		SwitchBtn.gameObject.SetActive (true);


	}
	public void switchWeapon(){
		currentWeapon += 1;
		// Slots run from 0 to Length, with 0 meaning no weapon; with three weapons the cycle goes
		// 1, 2, 3, 0.
		currentWeapon %= allWeapons.Length+1;
		assignWeapon (currentWeapon);
	}

}
