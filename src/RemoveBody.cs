/*
 * Only logs messages: remove_Body logs at once, and delay_removeBody, when run as a coroutine,
 * logs the object's name after a one-second wait.
 */
using UnityEngine;
using System.Collections;
public class RemoveBody : MonoBehaviour {

	public void remove_Body(){
		Debug.Log("In remove_Body() function");
	}
	
	IEnumerator delay_removeBody(){
		Debug.Log("In delay_removeBody() ruotine");
		yield return new WaitForSeconds(1);
		Debug.Log ("The Gameobject to be destroyed is :" + this.gameObject.name);
	}
	
}
