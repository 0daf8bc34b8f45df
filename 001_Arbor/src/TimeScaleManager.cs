/*
 * Pauses or resumes gameplay by setting Unity's time scale to 0 or 1. Each switch first calls
 * DInputManager.InputStopMoment and, if a deer manager exists, tells its head controller and rider
 * about the change. It then stops controller vibration.
 */
using UnityEngine;
using InControl;

public class TimeScaleManager : SingletonMonoBehaviour<TimeScaleManager>
{
	public static float TimeScale
	{
		get { return Time.timeScale; }
	}


	public static void ToOne()
	{
		DInputManager.InputStopMoment();
		if (DeeeerManager.Instance)
		{
			DeeeerManager.Instance.HeadControllerScript.TimeScaleChange(false);
			DeeeerManager.Instance.DRiderScript.TimeScaleChange(false);
		}
		else
			print("ないone！！");

		Time.timeScale = 1f;
		InputManager.ActiveDevice.Vibrate(0, 0);
	}

	public static void ToZero()
	{
		DInputManager.InputStopMoment();
		if (DeeeerManager.Instance)
		{
			DeeeerManager.Instance.HeadControllerScript.TimeScaleChange(true);
			DeeeerManager.Instance.DRiderScript.TimeScaleChange(true);
		}
		else
			print("ないzero！！");

		Time.timeScale = 0f;
		InputManager.ActiveDevice.Vibrate(0, 0);
	}
}
