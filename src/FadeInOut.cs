/*
 * Fades an NGUI panel's alpha down from fully opaque when the scene starts, with FadeIn running
 * from Start. FadeOut is the reverse ramp, from 0 upward.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour
{
	public UIPanel fadePanel;

	[Range(0,10)]
	public float fadeOutDuration;
	[Range(0,10)]
	public float fadeInDuration;

	void Awake()
	{
		// Alpha is set to 1 in Awake, so the panel covers the scene before the fade begins.
		fadePanel = GetComponent<UIPanel>();
		fadePanel.alpha = 1;
	}

	void Start()
	{
		StartCoroutine(FadeIn());
	}

	IEnumerator FadeOut()
	{
		fadePanel.alpha = 0;

		float endTime = Time.timeSinceLevelLoad + fadeOutDuration;

		float rate = 1.0f / endTime;

		while(Time.timeSinceLevelLoad < endTime)
		{
			fadePanel.alpha += rate * Time.deltaTime;

			// Each step waits until the end of the frame, and the loop ends on elapsed time, not
			// on the alpha value.
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator FadeIn()
	{
		fadePanel.alpha = 1;

		float endTime = Time.timeSinceLevelLoad + fadeInDuration;
		
		float rate = 1.0f / endTime;
		
		while(Time.timeSinceLevelLoad < endTime)
		{
			fadePanel.alpha -= rate * Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
	}
}
