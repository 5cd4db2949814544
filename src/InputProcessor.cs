using UnityEngine;
using System;

/// <summary>
/// Reads the pointer. A press released close to where it began is a tap, raised with the sender
/// "TAP"; a longer drag is a swipe in its main direction.
/// </summary>
public class InputProcessor : MonoBehaviour
{
	public enum SwipeDirection
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public class TapEventArgs : EventArgs
	{
	}

	public class SwipeEventArgs : EventArgs
	{
		public SwipeDirection swipeDirection;

		public SwipeEventArgs (SwipeDirection swipeDirection)
		{
			this.swipeDirection = swipeDirection;
		}
	}

	public static event EventHandler<TapEventArgs> TapEvent;
	public static event EventHandler<SwipeEventArgs> SwipeEvent;

	public float minSwipeDistance = 50f;
	Vector3 pressPosition;

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			pressPosition = Input.mousePosition;
		} else if (Input.GetMouseButtonUp (0)) {
			Vector3 delta = Input.mousePosition - pressPosition;
			if (delta.magnitude < minSwipeDistance) {
				if (TapEvent != null)
					TapEvent ("TAP", new TapEventArgs ());
			} else if (SwipeEvent != null) {
				SwipeDirection direction;
				if (Mathf.Abs (delta.x) > Mathf.Abs (delta.y))
					direction = delta.x > 0 ? SwipeDirection.RIGHT : SwipeDirection.LEFT;
				else
					direction = delta.y > 0 ? SwipeDirection.UP : SwipeDirection.DOWN;
				SwipeEvent (this, new SwipeEventArgs (direction));
			}
		}
	}
}
