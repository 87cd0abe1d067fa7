using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What a user does, handed to the host a frame at a time as the device and Unity's EventSystem
/// would: a button press invokes the handler that the scene wired to it.
/// </summary>
public static class Player {

	public static void Say(string line) {
		if (Host.Echo) {
			Console.WriteLine("  >> " + line);
		}
	}

	/// <summary>Presses a button; a disabled or hidden one does not answer.</summary>
	public static bool Press(string name) {
		Button button = Scenes.Get<Button>(name);
		bool answers = button.enabled && button.gameObject.activeInHierarchy;
		Say("presses " + name + (answers ? "" : " (no answer)"));
		if (answers) {
			button.onClick.Invoke();
		}
		Host.Step();
		return answers;
	}

	public static void Key(KeyCode key) {
		Say("presses the " + key + " key");
		Host.PressKey(key);
		Host.Step();
	}

	/// <summary>Moves a slider, which calls the handler that the scene wired to it.</summary>
	public static void Slide(string name, float value, Action<float> onValueChanged) {
		Say("slides " + name + " to " + value);
		Scenes.Get<Slider>(name).value = value;
		onValueChanged(value);
		Host.Step();
	}

	/// <summary>
	/// A touch that begins, moves by (dx, dy) and ends, a frame each. While the swipe panel is up, the
	/// touch lands on it and starts the game.
	/// </summary>
	public static void Swipe(float dx, float dy) {
		Say("swipes by (" + dx + ", " + dy + ")");
		Vector2 start = new Vector2(200f, 400f);
		Vector2 end = new Vector2(start.x + dx, start.y + dy);
		GameObject panel;
		if (Scenes.Named.TryGetValue("SwipePanel", out panel) && panel.activeInHierarchy) {
			panel.GetComponent<Button>().onClick.Invoke();
		}
		Host.AddTouch(0, TouchPhase.Began, start);
		Host.Step();
		Host.AddTouch(0, TouchPhase.Moved, end);
		Host.Step();
		Host.AddTouch(0, TouchPhase.Ended, end);
		Host.Step();
	}

	/// <summary>Drags a scroll view: its content follows the finger while its ScrollRect is on.</summary>
	public static void Drag(string name, float dx, float dy) {
		Say("drags " + name + " by (" + dx + ", " + dy + ")");
		GameObject target = Scenes.Named[name];
		IBeginDragHandler begin = target.GetComponent<IBeginDragHandler>();
		if (begin != null) {
			begin.OnBeginDrag(new PointerEventData());
		}
		ScrollRect scroll = target.GetComponent<ScrollRect>();
		if (scroll.enabled) {
			scroll.content.localPosition = scroll.content.localPosition + new Vector3(dx, dy, 0f);
		}
		Host.Step();
		IEndDragHandler end = target.GetComponent<IEndDragHandler>();
		if (end != null) {
			end.OnEndDrag(new PointerEventData());
		}
		Host.Step();
	}

	public static void PointerDown(string name) {
		Say("touches " + name);
		Scenes.Named[name].GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
		Host.Step();
	}

	/// <summary>Plays on until the condition holds or the seconds run out; says whether it held.</summary>
	public static bool PlayUntil(Func<bool> condition, float seconds) {
		for (float t = 0f; t < seconds; t += Host.FrameTime) {
			if (condition()) {
				return true;
			}
			Host.Step();
		}
		return condition();
	}
}
