// Stand-in for the UGUI MiniMap package: the map follows its target; an item can be taken off it.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	public bool onMap = true;

	public void DestroyItem (bool immediate) { onMap = false; }
}
