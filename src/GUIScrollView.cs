/*
 * Resets an NGUI scroll view's position on demand; if Awake found no view, the call only looks it
 * up again.
 */
using UnityEngine;

public class GUIScrollView : MonoBehaviour
{
	private UIScrollView scroll;

	void Awake()
	{
		scroll = GetComponent<UIScrollView>();
	}

	public void Reset()
	{
		if(scroll != null)
		{
			scroll.ResetPosition();
		}
		else
		{
			scroll = GetComponent<UIScrollView>();
		}
	}
}
