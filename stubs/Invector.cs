// Stand-in for Invector's melee system and joystick: they hold what the scripts set, nothing more.
using UnityEngine;
using UnityEngine.EventSystems;

public class vMeleeManager : MonoBehaviour
{
	public vMeleeWeapon rightWeapon;
}

public class vMeleeWeapon : MonoBehaviour { }

namespace Invector
{
	public class InvectorJoystick : MonoBehaviour
	{
		public bool stopMovement;
		public bool pressed;

		public void OnPointerUp (PointerEventData eventData) { pressed = false; }
	}
}
