/*
 * Destroys its own object, after logging a message, once a collider tagged Player enters the
 * trigger.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag.Equals ("Player")) {

			Debug.Log ("New Level is going to be started ");
			Destroy (this.gameObject);
		
		}
	
	}

}
