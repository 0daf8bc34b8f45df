/*
 * Gives static up, down, left and right checks that combine the arrow keys with the left stick of
 * the active InControl device. Each check is true when an arrow key goes down this frame, through
 * either Unity Input or InputUtility, or when the stick direction passes the 0.5 threshold.
 */
using UnityEngine;
using InControl;

public class StickInputManager : SingletonMonoBehaviour<StickInputManager>
{
	public static StickInputManager Initiate()
	{
		// Creates a new empty GameObject and attaches this component to it, for use where none
		// exists yet.
		GameObject StickInputManagerObject = new GameObject();
		return StickInputManagerObject.AddComponent<StickInputManager>();
	}

	public static bool IsPressed_LeftStick_Left
	{
		get
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow)||InputUtility.GetKeyDown(KeyCode.LeftArrow))
				return true;

			// The stick counts as pressed at 0.5, half of the axis range.
			if (InControl.InputManager.ActiveDevice.LeftStick.Left.IsDown(0.5f))
				return true;

			return false;
		}
	}

	public static bool IsPressed_LeftStick_Right
	{
		get
		{
			if (Input.GetKeyDown(KeyCode.RightArrow) || InputUtility.GetKeyDown(KeyCode.RightArrow))
				return true;

			if (InControl.InputManager.ActiveDevice.LeftStick.Right.IsDown(0.5f))
				return true;

			return false;
		}
	}

	public static bool IsPressed_LeftStick_Up
	{
		get
		{
			if (Input.GetKeyDown(KeyCode.UpArrow) || InputUtility.GetKeyDown(KeyCode.UpArrow))
				return true;

			if (InControl.InputManager.ActiveDevice.LeftStick.Up.IsDown(0.5f))
				return true;

			return false;
		}
	}

	public static bool IsPressed_LeftStick_Down
	{
		get
		{
			if (Input.GetKeyDown(KeyCode.DownArrow) || InputUtility.GetKeyDown(KeyCode.DownArrow))
				return true;

			if (InControl.InputManager.ActiveDevice.LeftStick.Down.IsDown(0.5f))
				return true;

			return false;
		}
	}
}
