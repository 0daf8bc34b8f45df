/*
 * Polls InControl's active device on every UpdateMe call and writes to the console. Buttons are
 * logged by label only on the frame WasPressed is true. The stick axis values are printed on every
 * call, so the console fills steadily while this component runs.
 */
using UnityEngine;

/// <summary>
/// InControl example
/// </summary>
public class InControlExample : UpdateFromEx
{
    /// <summary>
    /// InControlの例です。
    /// </summary>
    public override void UpdateMe()
    {
        InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;
        if (inputDevice.DPadLeft.WasPressed) print($"十字ボタンの左");
        if (inputDevice.DPadRight.WasPressed) print($"十字ボタンの右");
        if (inputDevice.DPadUp.WasPressed) print($"十字ボタンの上");
        if (inputDevice.DPadDown.WasPressed) print($"十字ボタンの下");

        // Labels are paired crosswise with InControl's numbering: Action2 prints A, Action1 prints
        // B, Action4 prints X and Action3 prints Y.
        if (inputDevice.Action2.WasPressed) print($"A");
        if (inputDevice.Action1.WasPressed) print($"B");
        if (inputDevice.Action4.WasPressed) print($"X");
        if (inputDevice.Action3.WasPressed) print($"Y");

        if (inputDevice.LeftBumper.WasPressed) print($"L");
        if (inputDevice.RightBumper.WasPressed) print($"R");

        if (inputDevice.LeftTrigger.WasPressed) print($"ZL");
        if (inputDevice.RightTrigger.WasPressed) print($"ZR");

        if (inputDevice.LeftStickButton.WasPressed) print($"L スティック");
        if (inputDevice.RightStickButton.WasPressed) print($"R スティック");


        // These four buttons are looked up by InputControlType through GetControl, and their
        // WasPressed is checked the same way as the named buttons above.
        if (inputDevice.GetControl(InControl.InputControlType.Minus).WasPressed) print($"-");
        if (inputDevice.GetControl(InControl.InputControlType.Plus).WasPressed) print($"+");
        if (inputDevice.GetControl(InControl.InputControlType.Capture).WasPressed) print($"キャプチャー");
        if (inputDevice.GetControl(InControl.InputControlType.Home).WasPressed) print($"HOME ");


        print(inputDevice.LeftStick.X);
        print(inputDevice.LeftStick.Y);

        // Each directional control reports one half of the stick's range, separately from the
        // signed X and Y values printed just above.
        print(inputDevice.LeftStickLeft.Value);
        print(inputDevice.LeftStickRight.Value);
        print(inputDevice.LeftStickUp.Value);
        print(inputDevice.LeftStickDown.Value);

        
        print(inputDevice.RightStick.X);
        print(inputDevice.RightStick.Y);

        print(inputDevice.RightStickLeft.Value);
        print(inputDevice.RightStickRight.Value);
        print(inputDevice.RightStickUp.Value);
        print(inputDevice.RightStickDown.Value);
    }
}
