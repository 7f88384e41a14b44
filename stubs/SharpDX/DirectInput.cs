// Stand-in for SharpDX.DirectInput (see PadFile.cs): the members thuks_config calls.
using System;
using System.Collections.Generic;

namespace SharpDX.DirectInput
{
    public enum DeviceType
    {
        Joystick
    }

    public enum DeviceEnumerationFlags
    {
        AttachedOnly
    }

    public class DeviceInstance
    {
        public string ProductName { get; set; }

        public Guid InstanceGuid { get; set; }
    }

    public class DirectInput
    {
        /// <summary>The pad file's pad when it says api=DirectInput; else none.</summary>
        public IList<DeviceInstance> GetDevices(DeviceType type, DeviceEnumerationFlags flags)
        {
            var devices = new List<DeviceInstance>();
            var pad = PadFile.Read();
            if (PadFile.Is(pad, "DirectInput"))
            {
                string name = PadFile.Get(pad, "name", "Game Pad");
                devices.Add(new DeviceInstance { ProductName = name, InstanceGuid = new Guid(name.GetHashCode(), 0, 0, new byte[8]) });
            }
            return devices;
        }
    }

    public class JoystickState
    {
        public bool[] Buttons { get; } = new bool[16];

        public int X { get; set; } = 32767;

        public int Y { get; set; } = 32767;
    }

    public class Joystick
    {
        private JoystickState state = new JoystickState();

        public Joystick(DirectInput directInput, Guid instanceGuid)
        {
        }

        public void Acquire()
        {
        }

        /// <summary>Reads the pad file again.</summary>
        public void Poll()
        {
            var pad = PadFile.Read();
            var polled = new JoystickState();
            foreach (string button in PadFile.Buttons(pad))
            {
                polled.Buttons[int.Parse(button)] = true;
            }
            polled.X = int.Parse(PadFile.Get(pad, "x", "32767"));
            polled.Y = int.Parse(PadFile.Get(pad, "y", "32767"));
            this.state = polled;
        }

        /// <summary>
        /// Unlike SharpDX, which reads the device, this returns the state the last Poll built;
        /// before any Poll it is centred at 32767 with no button pressed.
        /// </summary>
        public JoystickState GetCurrentState()
        {
            return this.state;
        }
    }
}
