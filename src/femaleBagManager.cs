using UnityEngine;

public class femaleBagManager : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside; nothing in this class sets it.
    /// </summary>
    public GameObject handbag;

    public void handlebag1()
    {
        // Only shows the bag; repeated calls leave it active.
        handbag.SetActive(true);
    }

}
