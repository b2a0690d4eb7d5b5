// Stand-in for the Windows Input Simulator (WindowsInput, not served by any registry): a keyboard simulator that sends no key to the operating system.
using WindowsInput.Native;

namespace WindowsInput.Native
{
    public enum VirtualKeyCode
    {
        RETURN = 0x0D
    }
}

namespace WindowsInput
{
    public class KeyboardSimulator
    {
        public KeyboardSimulator KeyDown(VirtualKeyCode keyCode)
        {
            return this;
        }
    }

    public class InputSimulator
    {
        public KeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }
}
