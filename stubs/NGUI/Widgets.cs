// Stand-in for the NGUI widget kit: widgets, labels, sprites, textures, panels, buttons, grids and
// event delegates, with only the members the game calls (not NGUI itself; no drawing).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Base of every drawn element: colour (alpha is its a), size in pixels and draw order.</summary>
public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth;
	[SerializeField] int mHeight;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Evens the size so the centre falls on a pixel. There is no art to take a size from,
	/// and no pixel grid to snap to, so the size is otherwise kept and the position left as placed.</summary>
	public virtual void MakePixelPerfect()
	{
		width = mWidth + (mWidth & 1);
		height = mHeight + (mHeight & 1);
	}
}

public static class NGUIText
{
	public enum Alignment { Automatic, Center }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	[SerializeField] float mFill = 1f;
	/// <summary>How much of the texture is drawn, 0..1 (the HUD clock).</summary>
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIWidget { }

/// <summary>Groups widgets; its alpha multiplies theirs when drawn.</summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

/// <summary>Lets a list item drag its scroll view; nothing to drag here.</summary>
public class UIDragScrollView : MonoBehaviour { }

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

/// <summary>A clickable object: the OnClick message (a tap) runs its onClick list.</summary>
public class UIButton : MonoBehaviour
{
	/// <summary>The state colours; nothing is drawn, so all start white.</summary>
	public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white, disabledColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Lays its active children out in a row or a column, one cell each, in child order.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth;
	public float cellHeight;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(i * cellWidth, 0f, z) : new Vector3(0f, -i * cellHeight, z);
			i++;
		}
	}
}

/// <summary>A call kept in a list (button clicks, tween ends): a delegate, or a method by name on a
/// behaviour (kept by copies of the object).</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call != null && call.Target is MonoBehaviour && !call.Method.IsStatic)
		{
			target = (MonoBehaviour)call.Target;
			methodName = call.Method.Name;
		}
	}

	public void Execute()
	{
		if (mCallback != null && (!(mCallback.Target is MonoBehaviour) || target != null))
		{
			mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = target.GetType().GetMethod(methodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m != null) m.Invoke(target, null);
	}

	bool Matches(Callback call)
	{
		if (mCallback != null) return mCallback.Equals(call);
		return call != null && (object)call.Target == target && call.Method.Name == methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		return Add(list, call);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		foreach (EventDelegate d in list) if (d != null && d.Matches(call)) return d;
		EventDelegate ed = new EventDelegate(call);
		list.Add(ed);
		return ed;
	}

	public static bool Remove(List<EventDelegate> list, Callback call)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].Matches(call)) { list.RemoveAt(i); return true; }
		}
		return false;
	}
}
