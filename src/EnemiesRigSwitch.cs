using UnityEngine;

public class EnemiesRigSwitch : MonoBehaviour
{
	
	/// <summary>
	/// Child triggerIndex is removed and child triggerIndex+1 is shown in its place, so the rig at
	/// triggerIndex+1 must start inactive.
	/// </summary>
	public void ActiveAIComponent(int triggerIndex)
    {
		Destroy(gameObject.transform.GetChild(triggerIndex).gameObject);
		// Destroy only takes effect at the end of the frame, so child triggerIndex can still be read
		// here.
		gameObject.transform.GetChild(triggerIndex).GetComponent<bl_MiniMapItem>().DestroyItem(true);
		gameObject.transform.GetChild(triggerIndex + 1).gameObject.SetActive(true);
    }
}
