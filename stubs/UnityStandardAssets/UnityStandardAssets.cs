// Stand-in for Unity Standard Assets (CrossPlatformInputManager, the sample PauseMenu): plain.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        // On a desktop the cross-platform input is the engine's own input.
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

public class PauseMenu : MonoBehaviour
{
    public bool MenuIsOn { get; private set; }

    public void MenuOff() => MenuIsOn = false;
}
