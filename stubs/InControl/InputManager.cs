// Stand-in for InControl's InputManager: the attached devices and the active one, both set by the host or a test.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        static readonly ReadOnlyCollection<InputDevice> readOnlyDevices = devices.AsReadOnly();
        static InputDevice activeDevice;

        // Attached gamepads; empty means keyboard and mouse only.
        public static ReadOnlyCollection<InputDevice> Devices { get { return readOnlyDevices; } }

        // With no gamepad, a blank device that stays at rest unless set.
        public static InputDevice ActiveDevice
        {
            get { return activeDevice ?? (activeDevice = new InputDevice("None")); }
        }


        // Plugging a gamepad in makes it the active device.
        public static void AttachDevice(InputDevice device)
        {
            if (!devices.Contains(device)) devices.Add(device);
            activeDevice = device;
        }

        public static void DetachDevice(InputDevice device)
        {
            devices.Remove(device);
            if (activeDevice == device) activeDevice = devices.Count > 0 ? devices[devices.Count - 1] : null;
        }

        // No gamepads and a fresh blank device.
        public static void Reset()
        {
            devices.Clear();
            activeDevice = null;
        }

        // Counts finished frames; controls compare against it to find the frame their value changed in.
        internal static int FrameEpoch;
        static FrameDriver driver;

        internal static void EnsureFrameDriver()
        {
            if (driver != null) return;
            var go = new GameObject("InControl.FrameDriver");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<FrameDriver>();
            driver.StartCoroutine(driver.CountFrames());
        }

        class FrameDriver : MonoBehaviour
        {
            public IEnumerator CountFrames()
            {
                while (true)
                {
                    yield return new WaitForEndOfFrame();
                    FrameEpoch++;
                }
            }
        }
    }
}
