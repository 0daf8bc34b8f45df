// Stand-in for InControl's input controls: values that the host or a test sets; edges last for one frame.
using System;
using UnityEngine;

namespace InControl
{
    public class OneAxisInputControl
    {
        float value;
        float lastValue;
        int frame = -1;

        // At the first touch in a new frame, the value at the end of the previous frame becomes LastValue.
        void Sync()
        {
            if (frame == InputManager.FrameEpoch) return;
            lastValue = value;
            frame = InputManager.FrameEpoch;
        }

        public float Value { get { Sync(); return value; } }
        public float LastValue { get { Sync(); return lastValue; } }

        public bool IsPressed { get { Sync(); return value != 0f; } }
        public bool WasPressed { get { Sync(); return value != 0f && lastValue == 0f; } }
        public bool WasReleased { get { Sync(); return value == 0f && lastValue != 0f; } }

        // Set by the host or a test; set between frames, it is seen in the next frame.
        public void SetValue(float newValue)
        {
            InputManager.EnsureFrameDriver();
            Sync();
            value = newValue;
        }

    }

    public class InputControl : OneAxisInputControl
    {
    }

    // A stick: four one-way halves, each holding the positive part of its axis (Up is +Y).
    public class TwoAxisInputControl
    {
        public OneAxisInputControl Left { get; } = new OneAxisInputControl();
        public OneAxisInputControl Right { get; } = new OneAxisInputControl();
        public OneAxisInputControl Up { get; } = new OneAxisInputControl();
        public OneAxisInputControl Down { get; } = new OneAxisInputControl();

        public float X { get { return Right.Value - Left.Value; } }
        public float Y { get { return Up.Value - Down.Value; } }

        public void SetValue(Vector2 v)
        {
            Left.SetValue(Math.Max(0f, -v.x));
            Right.SetValue(Math.Max(0f, v.x));
            Up.SetValue(Math.Max(0f, v.y));
            Down.SetValue(Math.Max(0f, -v.y));
        }

        public static implicit operator Vector2(TwoAxisInputControl c) { return new Vector2(c.X, c.Y); }
    }
}
