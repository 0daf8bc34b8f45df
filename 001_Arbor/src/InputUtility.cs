/*
 * Merges Unity's legacy Input with the active InControl device, so each query is true if either
 * the keyboard and mouse or the controller reports it. Keyboard and mouse are checked first. Named
 * buttons fall back to a device control through InputControlByName, which maps them to gamepad
 * controls or null.
 */
using UnityEngine;

public static class InputUtility
{
    static InControl.InputDevice activeDevice;

    public static InControl.InputDevice ActiveDevice
    {
        get { return InControl.InputManager.ActiveDevice; }
    }

    public static Vector2 RightStick
    {
        get
        {
            // Mouse movement wins when it is non-zero and is scaled down; a mouse delta of (10,
            // -5) returns (2, -1).
            Vector2 rightStick = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            if (rightStick != Vector2.zero)
            {
                return rightStick/5;
            }

            rightStick = ActiveDevice.RightStick;
            // The stick's Y is up-positive, as mouse Y is.
            return new Vector2(rightStick.x, rightStick.y);
        }
    }

    public static Vector2 LeftStick
    {
        get
        {
            // WASD only counts when the pad stick is exactly zero. Opposite keys cancel each
            // other, and W plus D gives (1, 1) without normalizing.
            Vector2 leftStick = ActiveDevice.LeftStick;
            if (leftStick == Vector2.zero)
            {
                if (Input.GetKey(KeyCode.W))
                {
                    leftStick.y += 1;
                }
                if (Input.GetKey(KeyCode.S))
                {
                    leftStick.y -= 1;
                }
                if (Input.GetKey(KeyCode.A))
                {
                    leftStick.x -= 1;
                }
                if (Input.GetKey(KeyCode.D))
                {
                    leftStick.x += 1;
                }
            }

            return leftStick;
        }
    }

    public static bool GetButtonDown_OK(bool isPointerIn = false)
    {
        // The non-short-circuit & still evaluates both sides, but a mouse click counts only when
        // the caller says the pointer is over the target.
        return GetButtonDown("Jump") || (Input.GetMouseButtonDown(0) & isPointerIn);
    }
    public static bool GetButton_OK(bool isPointerIn)
    {
        return GetButton("Jump") || (Input.GetMouseButton(0) & isPointerIn);
    }
    public static bool GetButtonDown_Cancel()
    {
        // Cancel is the device's Action2 control, which is mapped to "Jump2", or the Backspace
        // key.
        return InputControlByName("Jump2").WasPressed || Input.GetKeyDown(KeyCode.Backspace);
    }


    /// <summary>
    /// Only the four arrow keys have a D-pad fallback; any other key is true only through the
    /// keyboard.
    /// </summary>
    public static bool GetKeyDown(KeyCode key)
    {
        if (Input.GetKeyDown(key))
        {
            return true;
        }

        // 十字キー
        if (key == KeyCode.UpArrow)
        {
            return ActiveDevice.DPadUp.WasPressed;
        }
        if (key == KeyCode.DownArrow)
        {
            return ActiveDevice.DPadDown.WasPressed;
        }
        if (key == KeyCode.RightArrow)
        {
            return ActiveDevice.DPadRight.WasPressed;
        }
        if (key == KeyCode.LeftArrow)
        {
            return ActiveDevice.DPadLeft.WasPressed;
        }

        Debug.Log("false !!");
        return false;
    }

    public static bool GetButtonDown(string buttonName)
    {
        if (Input.GetButtonDown(buttonName))
        {
            return true;
        }

        // Names with no device mapping, such as "Photo", give null and so return false.
        var buttonControl = InputControlByName(buttonName);

        if (buttonControl != null)
        {
            return buttonControl.WasPressed;
        }

        return false;
    }

    public static bool GetButton(string buttonName)
    {
        if (Input.GetButton(buttonName))
        {
            return true;
        }

        var buttonControl = InputControlByName(buttonName);

        if (buttonControl != null)
        {
            return buttonControl.IsPressed;
        }

        return false;
    }

    public static bool GetButtonUp(string buttonName)
    {
        if (Input.GetButtonUp(buttonName))
        {
            return true;
        }

        var buttonControl = InputControlByName(buttonName);

        if (buttonControl != null)
        {
            return buttonControl.WasReleased;
        }

        return false;
    }

    /// <summary>
    /// Maps the button names used across the game to InControl controls; "Photo" and unknown names
    /// have no controller equivalent.
    /// </summary>
    public static InControl.InputControl InputControlByName(string buttonName)
    {
        switch (buttonName)
        {
            case "Jump":    return ActiveDevice.Action1;
            case "Jump2":   return ActiveDevice.Action2;
            case "Neck":    return ActiveDevice.LeftBumper;
            case "Attack":  return ActiveDevice.RightTrigger;
            case "Mount":   return ActiveDevice.Action4;
            case "Human":   return ActiveDevice.LeftTrigger;
            case "Menu":    return ActiveDevice.Command;
            case "Photo":    return null;
            default: return null;
        }
    }
}
