// Stand-in for More Mountains' Highroad Engine (vehicle controls, input, skid marks): plain, keeps values.
using UnityEngine;

namespace MoreMountains
{
    // Only so that `using MoreMountains;` resolves.
    internal static class MoreMountainsNamespacePlaceholder { }
}

namespace MoreMountains.Tools
{
    // Only so that `using MoreMountains.Tools;` resolves.
    internal static class ToolsNamespacePlaceholder { }
}

namespace MoreMountains.HighroadEngine
{
    public class BaseController : MonoBehaviour
    {
        public bool ControlsEnabled { get; private set; }
        public int ControllerId { get; private set; }

        public void EnableControls(int controllerId)
        {
            ControlsEnabled = true;
            ControllerId = controllerId;
        }
    }

    public class InputManager : MonoBehaviour
    {
        public static InputManager Instance { get; private set; }

        public Vector2 Handle { get; private set; }

        void Awake() => Instance = this;

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        // Steering is kept; there is no vehicle physics to drive.
        public void Update_Handle(Vector2 leftStick) => Handle = leftStick;
    }

    public class SkidmarksManager : MonoBehaviour
    {
        public int SetupCount { get; private set; }

        public void Setup() => SetupCount++;
    }
}
