// Stand-in for SharpDX.XInput (see PadFile.cs): the members thuks_config calls.
using System;

namespace SharpDX.XInput
{
    public enum UserIndex
    {
        One,
        Two,
        Three,
        Four
    }

    [Flags]
    public enum GamepadButtonFlags
    {
        None = 0,
        A = 1,
        B = 2,
        X = 4,
        Y = 8,
        LeftShoulder = 16,
        RightShoulder = 32,
        Start = 64,
        Back = 128
    }

    public struct Gamepad
    {
        public GamepadButtonFlags Buttons;
        public short LeftThumbX;
        public short LeftThumbY;
        public short RightThumbX;
        public short RightThumbY;
    }

    public struct State
    {
        public Gamepad Gamepad;
    }

    public class Controller
    {
        private readonly UserIndex userIndex;

        public Controller(UserIndex userIndex)
        {
            this.userIndex = userIndex;
        }

        /// <summary>The pad file's pad sits in slot One when it says api=XInput.</summary>
        public bool IsConnected
        {
            get { return this.userIndex == UserIndex.One && PadFile.Is(PadFile.Read(), "XInput"); }
        }

        /// <summary>Reads the pad file again.</summary>
        public State GetState()
        {
            // GetState ignores the slot, unlike SharpDX, which reads the controller in that slot,
            // so a slot other than One still gets the pad file's buttons and sticks.
            var pad = PadFile.Read();
            var state = new State();
            foreach (string button in PadFile.Buttons(pad))
            {
                state.Gamepad.Buttons |= (GamepadButtonFlags)Enum.Parse(typeof(GamepadButtonFlags), button);
            }
            state.Gamepad.LeftThumbX = short.Parse(PadFile.Get(pad, "lx", "0"));
            state.Gamepad.LeftThumbY = short.Parse(PadFile.Get(pad, "ly", "0"));
            state.Gamepad.RightThumbX = short.Parse(PadFile.Get(pad, "rx", "0"));
            state.Gamepad.RightThumbY = short.Parse(PadFile.Get(pad, "ry", "0"));
            return state;
        }
    }
}
