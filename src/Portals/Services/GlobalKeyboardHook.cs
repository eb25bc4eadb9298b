using Portals.Win32.PInvoke;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Portals.Services
{
    public class GlobalKeyboardHookEventArgs : EventArgs
    {
        public GlobalKeyboardHook.KeyboardState KeyboardState { get; }
        public GlobalKeyboardHook.LowLevelKeyboardInputEvent KeyboardData { get; }

        public GlobalKeyboardHookEventArgs(GlobalKeyboardHook.LowLevelKeyboardInputEvent keyboardData, GlobalKeyboardHook.KeyboardState keyboardState)
        {
            KeyboardData = keyboardData;
            KeyboardState = keyboardState;
        }
    }

    /// <summary>
    /// A low-level keyboard hook (WH_KEYBOARD_LL) over the whole desktop: raises KeyboardPressed
    /// for each key event on the thread that created it, which needs a message loop. The owner
    /// keeps the instance alive: the delegate handed to Windows lives in a field of it.
    /// </summary>
    public class GlobalKeyboardHook
    {
        public enum KeyboardState
        {
            KeyDown = 0x0100,
            KeyUp = 0x0101,
            SysKeyDown = 0x0104,
            SysKeyUp = 0x0105
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct LowLevelKeyboardInputEvent
        {
            public int VirtualCode;
            public int HardwareScanCode;
            public int Flags;
            public int TimeStamp;
            public IntPtr AdditionalInformation;
        }

        private const int WH_KEYBOARD_LL = 13;

        public event EventHandler<GlobalKeyboardHookEventArgs> KeyboardPressed;

        private readonly User32.HookProc _hookProc;
        private IntPtr _hookHandle;

        public GlobalKeyboardHook()
        {
            _hookProc = LowLevelKeyboardProc;
            _hookHandle = User32.SetWindowsHookEx(WH_KEYBOARD_LL, _hookProc, Kernel32.LoadLibrary("User32"), 0);
            if (_hookHandle == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Failed to set the keyboard hook.");
        }

        private IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && Enum.IsDefined(typeof(KeyboardState), wParam.ToInt32()))
                KeyboardPressed?.Invoke(this, new GlobalKeyboardHookEventArgs(Marshal.PtrToStructure<LowLevelKeyboardInputEvent>(lParam), (KeyboardState)wParam.ToInt32()));
            // The key always goes on to the next hook and the focused window.
            return User32.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
        }
    }
}
