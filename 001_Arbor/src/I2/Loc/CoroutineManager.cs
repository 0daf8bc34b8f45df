/*
 * Lazily creates one hidden host component and exposes it through pInstance. The host object is
 * never marked to survive scene loads.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;
		public static CoroutineManager pInstance
		{
			get { 
				if (mInstance == null)
				{
					GameObject go = new GameObject("GoogleTranslation");
					go.hideFlags = HideFlags.HideAndDontSave;
					mInstance = go.AddComponent<CoroutineManager>();
				}

				return mInstance; 
			}
		}
	}
}
