// Stand-in for InControl's InputDevice: a gamepad whose controls the host or a test sets; rumble is recorded.
using System.Collections.Generic;

namespace InControl
{
    public enum InputDeviceStyle
    {
        Unknown,
        Xbox360,
        XboxOne,
        PlayStation3,
        PlayStation4,
        NintendoSwitch,
    }

    public enum InputControlType
    {
        Action1, Action2, Action3, Action4,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger,
        LeftStickButton, RightStickButton,
        Command, Minus, Plus, Capture, Home,
    }

    public class InputDevice
    {
        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        /// <summary>
        /// The name argument is dropped in this stub, while InControl keeps it as the device's
        /// Name.
        /// </summary>
        public InputDevice(string name = "Gamepad", InputDeviceStyle style = InputDeviceStyle.Unknown)
        {
            DeviceStyle = style;
        }

        public InputDeviceStyle DeviceStyle { get; set; }

        // How many times Vibrate was called.
        public int VibrateCount;

        /// <summary>
        /// Both intensities are ignored here, whereas InControl passes them to the gamepad's
        /// motors.
        /// </summary>
        public void Vibrate(float leftIntensity, float rightIntensity)
        {
            VibrateCount++;
        }

        // Every button type has a control (made on first use), which stays at 0 until set.
        public InputControl GetControl(InputControlType controlType)
        {
            // A type the device never had still gets a fresh control here, unlike InControl, which
            // gives InputControl.Null for a control the device lacks.
            InputControl control;
            if (!controls.TryGetValue(controlType, out control))
            {
                control = new InputControl();
                controls[controlType] = control;
            }
            return control;
        }

        public bool AnyButtonIsPressed
        {
            get
            {
                foreach (var control in controls.Values)
                    if (control.IsPressed) return true;
                return false;
            }
        }

        public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
        public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
        public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
        public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
        public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
        public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
        public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
        public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
        public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
        public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
        public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
        public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
        public InputControl LeftStickButton { get { return GetControl(InputControlType.LeftStickButton); } }
        public InputControl RightStickButton { get { return GetControl(InputControlType.RightStickButton); } }
        public InputControl Command { get { return GetControl(InputControlType.Command); } }

        public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl();
        public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();

        public OneAxisInputControl LeftStickLeft { get { return LeftStick.Left; } }
        public OneAxisInputControl LeftStickRight { get { return LeftStick.Right; } }
        public OneAxisInputControl LeftStickUp { get { return LeftStick.Up; } }
        public OneAxisInputControl LeftStickDown { get { return LeftStick.Down; } }
        public OneAxisInputControl RightStickLeft { get { return RightStick.Left; } }
        public OneAxisInputControl RightStickRight { get { return RightStick.Right; } }
        public OneAxisInputControl RightStickUp { get { return RightStick.Up; } }
        public OneAxisInputControl RightStickDown { get { return RightStick.Down; } }
    }
}
