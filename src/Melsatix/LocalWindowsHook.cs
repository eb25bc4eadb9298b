using System;

namespace Melsatix
{
  public class LocalWindowsHook
  {
    /// <summary>
    /// The callback SetWindowsHookEx calls; it returns CallNextHookEx's result.
    /// </summary>
    public delegate int HookProc( int code, IntPtr wParam, IntPtr lParam );
  }
}
