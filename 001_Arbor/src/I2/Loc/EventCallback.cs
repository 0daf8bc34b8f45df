/*
 * Sends MethodName as a message to Target's GameObject, with the sender as the argument, only in
 * play mode and while Target exists.
 */
using UnityEngine;
using UnityEngine.Events;

namespace I2.Loc
{
	[System.Serializable]
	public class EventCallback
	{
		public MonoBehaviour Target;
		public string MethodName = string.Empty;

		public void Execute(Object Sender=null)
		{
			if (Target && Application.isPlaying)
				Target.gameObject.SendMessage (MethodName, Sender, SendMessageOptions.DontRequireReceiver);
		}
	}
}
