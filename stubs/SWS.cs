// Stand-in for SWS (Simple Waypoint System): splineMove walks its object in straight lines from
// waypoint to waypoint at a steady speed, and stops at the last.
using System.Collections;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5f;
		int next;
		bool paused;

		void Update ()
		{
			if (paused || next >= waypoints.Length)
				return;
			transform.position = Vector3.MoveTowards (transform.position, waypoints [next], speed * Time.deltaTime);
			if (Vector3.Distance (transform.position, waypoints [next]) == 0)
				next++;
		}

		// Stops for that long when over 0, else until Resume.
		public void Pause (float seconds)
		{
			paused = true;
			if (seconds > 0)
				StartCoroutine (ResumeAfter (seconds));
		}

		IEnumerator ResumeAfter (float seconds)
		{
			yield return new WaitForSeconds (seconds);
			Resume ();
		}

		public void Resume () { paused = false; }
	}
}
