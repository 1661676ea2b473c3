/*
 * Reacts to an object tagged Player colliding with this one. Ladders show the action button, while
 * doors show the door-open button and record their indices in GameConstants.
 */
using UnityEngine;

public class CollisoinDetect : MonoBehaviour
{
	public bool Ladder;


		private void OnCollisionEnter(Collision other)
		{
			//interaction between player and door
			
			if (other.gameObject.CompareTag("Player") == true)
			{
				if (Ladder == true)
				{
					Gameplay_Script_Handler.gsh.ActionButton.SetActive(true);
				}
				else if (Ladder == false)
				{
					Gameplay_Script_Handler.gsh.showDoorOpenBtn();
					GameConstants.doorNo = gameObject.transform.GetSiblingIndex();
					// The house index is the grandparent's sibling position, so each door must sit
					// two levels below its house.
					GameConstants.HouseNo = gameObject.transform.parent.parent.GetSiblingIndex();
				}
			}
		}  
	
}
