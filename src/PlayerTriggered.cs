/*
 * When a Player-tagged collider enters, tells the parent's EnemiesRigSwitch to activate AI,
 * passing this object's sibling index.
 */
using UnityEngine;

public class PlayerTriggered : MonoBehaviour {

	void OnTriggerEnter(Collider other){
	
		if (other.gameObject.CompareTag ("Player")) {
		
			transform.parent.GetComponent<EnemiesRigSwitch> ().ActiveAIComponent (this.gameObject.transform.GetSiblingIndex ());
		
		}
	
	}
}
