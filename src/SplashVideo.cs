/*
 * Plays a single full-screen splash movie, picked by the first flag set to true in field order,
 * and then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour {

	public bool vitalSplash, gssSplash, titanSplash, whiplashSplash, tFGSplash;

	// Use this for initialization
	void Start () 
	{
		if (vitalSplash) 
		{
			// CancelOnInput lets player input end the movie early.
			Handheld.PlayFullScreenMovie("Vital.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
		}
		else if (gssSplash) 
		{
			Handheld.PlayFullScreenMovie("GSS.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
		}
		else if (titanSplash) 
		{
			Handheld.PlayFullScreenMovie("Titan.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
		}
		else if (whiplashSplash) 
		{
			Handheld.PlayFullScreenMovie("Whiplash.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
		}
		else if (tFGSplash) 
		{
			Handheld.PlayFullScreenMovie("TGF.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput);
		}

		// This line runs whether or not any flag is set.
		SceneManager.LoadScene (1);

	}

}
