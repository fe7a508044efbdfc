// Stand-in for the NGUI toolkit: widgets, labels, sprites, the buttons with the game's own touch
// fields (set by the host as a touch would), table, root, scroll bar, slider, camera selection,
// and the tweens, which advance in Update, apply their value each frame and on reaching the end
// disable themselves and call their onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public bool isPressed;
	public Vector2 deltaTotal;
	public Vector2 fingerPosition;
	public bool onDragStarted;
	public bool onDragEnded;
}

public class UITable : MonoBehaviour
{
	/// <summary>
	/// Rows are spaced by this fixed height here, while NGUI's UITable measures each child's bounds
	/// and supports columns and padding.
	/// </summary>
	public const float RowHeight = 40f;
	public bool sorted;

	// Orders the children (by name when sorted) and lays them out in a column.
	public void Reposition()
	{
		List<Transform> rows = new List<Transform>();
		foreach (Transform child in transform) rows.Add(child);
		if (sorted) rows.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < rows.Count; i++) rows[i].localPosition = new Vector3(0, -i * RowHeight, 0);
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>
	/// A plain field fixed at 1 here; in NGUI it is computed from the root's active height and the
	/// screen height.
	/// </summary>
	public float pixelSizeAdjustment = 1;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public void Execute() { if (callback != null) callback(); }

	// Two delegates are equal when their callbacks are.
	public override bool Equals(object obj) { return obj is EventDelegate && Equals(callback, ((EventDelegate)obj).callback); }
	public override int GetHashCode() { return callback == null ? 0 : callback.GetHashCode(); }
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public float delay;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	/// <summary>
	/// Tweens here only play once. There is no loop or ping-pong style as in NGUI's UITweener, so
	/// repeating a tween needs an onFinished callback that plays it again.
	/// </summary>
	float direction = 1;
	bool started;
	float startTime;

	protected abstract void Sample(float t);

	public void SetOnFinished(EventDelegate.Callback call) { SetOnFinished(new EventDelegate(call)); }

	public void SetOnFinished(EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	public void ResetToBeginning()
	{
		started = false;
		factor = direction < 0 ? 1 : 0;
		Sample(factor);
	}

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(float dir)
	{
		direction = dir;
		enabled = true;
		Update();
	}

	void Update()
	{
		float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!started)
		{
			started = true;
			startTime = now + delay;
		}
		if (now < startTime) return;
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += duration > 0 ? direction * delta / duration : direction;
		bool finished = duration <= 0 || (direction > 0 ? factor >= 1 : factor <= 0);
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!finished) return;
		started = false;
		enabled = false;
		foreach (EventDelegate del in onFinished.ToArray()) del.Execute();
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;
	public float value;

	protected override void Sample(float t)
	{
		value = Mathf.Lerp(from, to, t);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = value;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public Vector3 value;

	protected override void Sample(float t)
	{
		value = Vector3.Lerp(from, to, t);
		transform.localScale = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, t);
	}
}
