// Stand-in for NGUI (widgets, panel, button, play tween, scroll view, tweeners and event delegates),
// written from the game's calls and the example host's: only the members they use.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	private float panelAlpha = 1f;

	// Kept within 0..1, as NGUI's panel does.
	public float alpha
	{
		get { return panelAlpha; }
		set { panelAlpha = Mathf.Clamp01(value); }
	}
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Sent by the host's click, as NGUI's camera does; a disabled button ignores it.
	private void OnClick()
	{
		if (enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

// The game only turns it on and off with its button.
public class UIPlayTween : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
	private Vector3 startPosition;

	private void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float factor;
	private bool forward = true;
	private bool playing;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	private void Play(bool playForward)
	{
		forward = playForward;
		playing = true;
		enabled = true;
	}

	// Puts the value back at its start and leaves the tween at rest.
	public void ResetToBeginning()
	{
		forward = true;
		playing = false;
		factor = 0f;
		OnUpdate(factor);
	}

	private void Update()
	{
		if (!playing)
		{
			return;
		}

		float before = factor;
		factor = Math.Clamp(factor + (forward ? 1f : -1f) * Time.deltaTime / duration, 0f, 1f);
		OnUpdate(factor);

		if (factor == (forward ? 1f : 0f))
		{
			playing = false;
			// A tween asked to play toward the end it already stands at stops without finishing
			// again, so an onFinished that replays it does not repeat every frame.
			if (factor != before)
			{
				EventDelegate.Execute(onFinished);
			}
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float value = from + (to - from) * factor;
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		UIPanel panel = GetComponent<UIPanel>();
		UIWidget widget = GetComponent<UIWidget>();
		if (sprite != null)
		{
			Color spriteColor = sprite.color;
			spriteColor.a = value;
			sprite.color = spriteColor;
		}
		else if (panel != null)
		{
			panel.alpha = value;
		}
		else if (widget != null)
		{
			widget.alpha = value;
		}
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private readonly MonoBehaviour target;
	private readonly string methodName;
	private readonly Callback call;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback call)
	{
		this.call = call;
	}

	// Runs the callback, or the target's parameterless method of that name, public or not.
	public void Execute()
	{
		if (call != null)
		{
			call();
			return;
		}

		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(methodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, Type.EmptyTypes, null);
			if (method != null)
			{
				((Action)Delegate.CreateDelegate(typeof(Action), target, method))();
				return;
			}
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Execute();
		}
	}
}
