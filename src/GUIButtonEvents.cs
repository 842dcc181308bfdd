/*
 * Plays every click tween forward on click, and Awake adds each tween's own PlayReverse to its
 * onFinished, so each click animation plays out and then back.
 */
using UnityEngine;

public class GUIButtonEvents : MonoBehaviour
{
	public UITweener[] onClickTweens;
	public UITweener[] onHoverTweens;
	public UITweener[] onPressedTweens;

	void Awake()
	{
		for(int i = 0; i < onClickTweens.Length; i++)
		{
			EventDelegate ev = new EventDelegate(onClickTweens[i], "PlayReverse");
			onClickTweens[i].onFinished.Add(ev);
		}
	}

	void OnHover(bool isHover)
	{

	}

	void OnPress(bool isPressed)
	{

	}

	void OnClick()
	{		
		for(int i = 0; i < onClickTweens.Length; i++)
		{
			onClickTweens[i].PlayForward();
		}
	}
}
