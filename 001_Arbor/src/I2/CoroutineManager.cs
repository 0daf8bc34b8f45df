/*
 * Runs coroutines on a single hidden host object created on first use, so code without its own
 * MonoBehaviour can start them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace I2
{
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager mInstance;

        public static Coroutine Start(IEnumerator coroutine)
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("_Coroutiner");
                go.hideFlags = HideFlags.HideAndDontSave;
                mInstance = go.AddComponent<CoroutineManager>();
                // The host is marked to survive scene loads only when it is created in play mode.
                if (Application.isPlaying)
                    DontDestroyOnLoad(go);
            }

            return mInstance.StartCoroutine(coroutine);
        }
    }
}
