/*
 * Counts MyText from 0 up to loopLength - 1, one number every 0.08 s, shown at 1.6x scale until
 * the count ends. With loopLength 0 the text is not changed, and the scale returns to 1 right
 * after the first 0.05 s wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterTyping : MonoBehaviour
{
	public Text MyText;

	public void startPrinting(int loopLength)
	{
		StartCoroutine (StartTextAnimation(loopLength));
	}

	IEnumerator StartTextAnimation(int loopLength)
	{
        yield return new WaitForSeconds(0.05f);
		MyText.gameObject.transform.localScale = new Vector3 (1.6f, 1.6f, 1.6f);
		for(int i = 0; i < loopLength; i++)
		{
			MyText.text = i.ToString();
			yield return new WaitForSeconds(0.08f);
		}

		MyText.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
