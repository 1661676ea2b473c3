using UnityEngine;

public class EnemiesRigSwitch : MonoBehaviour
{
	
	/// <summary>
	/// Child a is removed and child a+1 is shown in its place, so the rig at a+1 must start
	/// inactive.
	/// </summary>
	public void ActiveAIComponent(int a)
    {
		Destroy(gameObject.transform.GetChild(a).gameObject);
		// Destroy only takes effect at the end of the frame, so child a can still be read here.
		gameObject.transform.GetChild(a).GetComponent<bl_MiniMapItem>().DestroyItem(true);
		gameObject.transform.GetChild(a + 1).gameObject.SetActive(true);
    }
}
