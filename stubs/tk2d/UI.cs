// Stand-in for 2D Toolkit's UI classes (tk2dUIItem, tk2dUIScrollableArea, tk2dUIProgressBar, tk2dUITextInput,
// tk2dUIManager): a plain stand-in, no touches arrive. tk2dUIItem.Click() does what a tap on the button does; a Click
// message to a text input opens the on-screen keyboard (TouchScreenKeyboard), whose text it takes when done.
using System;
using System.Reflection;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	// A property, so that a scene's blank placeholder never stands in for the target: unset, it is this object.
	// A prefab may wire it (its stored field is serialized).
	[field: SerializeField] public GameObject sendMessageTarget { get; set; }
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
	// The game's own addition: when set, the button does nothing while DeadHunter.is_ui_window_opened is true.
	public bool dont_work_if_ui_window_opened;

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;

	static FieldInfo windowOpened;

	// A tap: down, up (still over the button), click, release; each raises its event and sends its message.
	public void Click()
	{
		if (Press()) Release();
	}

	// A finger held on the button (down), until Release lifts it (up, click, release).
	public bool Press()
	{
		if (dont_work_if_ui_window_opened)
		{
			windowOpened ??= Engine.FindType("DeadHunter")?.GetField("is_ui_window_opened");
			if (windowOpened != null && (bool)windowOpened.GetValue(null)) return false;
		}
		Raise(OnDown, SendMessageOnDownMethodName);
		return true;
	}

	public void Release()
	{
		Raise(OnUp, SendMessageOnUpMethodName);
		Raise(OnClick, SendMessageOnClickMethodName);
		Raise(OnRelease, SendMessageOnReleaseMethodName);
	}

	void Raise(Action e, string method)
	{
		e?.Invoke();
		if (!string.IsNullOrEmpty(method))
			(sendMessageTarget ? sendMessageTarget : gameObject).SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	[SerializeField] float value;

	public float Value { get => value; set => this.value = Mathf.Clamp01(value); }

	public void SetScrollPercentWithoutEvent(float percent) { Value = percent; }
}

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float value;

	public float Value { get => value; set => this.value = Mathf.Clamp01(value); }
}

public class tk2dUITextInput : MonoBehaviour
{
	public tk2dTextMesh inputLabel;
	[SerializeField] string text = "";
	TouchScreenKeyboard keyboard;

	public string Text
	{
		get => text;
		set
		{
			text = value ?? "";
			if (inputLabel)
			{
				inputLabel.text = text;
				inputLabel.Commit();
			}
		}
	}

	// A tap on the field opens the on-screen keyboard, as on a phone; what is typed there becomes its text.
	void Click() { keyboard = TouchScreenKeyboard.Open(text); }

	void Update()
	{
		if (keyboard == null || !keyboard.done) return;
		Text = keyboard.text;
		keyboard = null;
	}
}

public class tk2dUIManager : MonoBehaviour
{
	public bool UseMultiTouch;
}
