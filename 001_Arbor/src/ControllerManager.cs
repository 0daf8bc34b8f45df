/*
 * Tracks which input style the on-screen prompts should show and pushes each change to every
 * registered ControllerTypeUGUI and ControllerDropDown. Each frame, Update records when the mouse
 * last moved. When the InControl device count changes, it rescans the devices and calls ChangeCTRL
 * with the style of the first recognised pad, or KEYBOARD when none is found. ChangeCTRL is
 * public, so other code can also switch the style directly.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

/// <summary>
/// Input style shown in the prompts. Values are the dropdown option indices and the indices of
/// ControllerTypeUGUI.UGUIs. KEYBOARD is first, so the keyboard prompts show until a pad is found.
/// </summary>
public enum CTRLType
{
    KEYBOARD,
    XBOX,
    PS4,
    Switch,
}

public class ControllerManager : SingletonMonoBehaviour<ControllerManager>
{
    public CTRLType CurrentCTRL;

    public List<ControllerTypeUGUI> ControllerTypeUGUIs = new List<ControllerTypeUGUI>();
    public List<ControllerDropDown> ControllerDropDowns = new List<ControllerDropDown>();

    void Start()
    {
        
    }

    /// <summary>
    /// Device count seen at the last scan. It starts at 0, so with no pads attached no scan runs
    /// and CurrentCTRL keeps its inspector value.
    /// </summary>
    int lastDeviceCount;

    float lastMouseMovedTime;
    Vector3 lastMousePosition;

    public void Update()
    {
        Update_Mouse();
        Update_CheckGamePad();
    }

    void Update_CheckGamePad()
    {
        var devices = InputManager.Devices;
        int count = devices.Count;

        // Only a change in count triggers a rescan, so swapping one pad for another between frames
        // leaves the style as it was.
        if(count == lastDeviceCount)
        {
            return;
        }

        lastDeviceCount = count;

        print("デバイス数が変わった");

        bool isXbox = false;
        bool isPS4 = false;
        bool isSwitch = false;

        // The loop stops at the first device with an Xbox, PlayStation or Switch style and skips
        // devices of other styles. With two known pads attached, their order in
        // InputManager.Devices decides the style.
        foreach (var device in devices)
        {
            if (device.DeviceStyle == InputDeviceStyle.XboxOne || device.DeviceStyle == InputDeviceStyle.Xbox360)
            {
                isXbox = true;
                break;
            }
            else if (device.DeviceStyle == InputDeviceStyle.PlayStation4 || device.DeviceStyle == InputDeviceStyle.PlayStation3)
            {
                isPS4 = true;
                break;
            }
            else if (device.DeviceStyle == InputDeviceStyle.NintendoSwitch)
            {
                isSwitch = true;
                break;
            }
        }

        if(isXbox)
        {
            ChangeCTRL(CTRLType.XBOX);
        }
        else if(isPS4)
        {
            ChangeCTRL(CTRLType.PS4);
        }
        else if(isSwitch)
        {
            ChangeCTRL(CTRLType.Switch);
        }
        else
        {
            ChangeCTRL(CTRLType.KEYBOARD);
        }
    }

    void Update_Mouse()
    {
        if (lastMousePosition != Input.mousePosition)
        {
            lastMouseMovedTime = Time.time;
            lastMousePosition = Input.mousePosition;
        }
    }

    public bool IsMovedMouse()
    {
        float spanTime = Time.time - lastMouseMovedTime;
        // True for 0.1 s of scaled game time after the last frame in which Update_Mouse saw the
        // pointer move.
        return spanTime < 0.1f;
    }

    public void ChangeCTRL(CTRLType ctrl)
    {
        // The early return keeps listeners from being notified again with the style they already
        // show.
        if(CurrentCTRL == ctrl) return;

        print("ChangeCTRL " + ctrl);

        CurrentCTRL = ctrl;

        foreach (var typeUGUI in ControllerTypeUGUIs)
        {
            typeUGUI.ChangeCTRL(ctrl);
        }

        foreach (var dropDown in ControllerDropDowns)
        {
            dropDown.ChangeCTRL(ctrl);
        }
    }
}
