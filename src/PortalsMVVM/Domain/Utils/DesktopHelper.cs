/*
 * Detects a double left click on the Windows desktop through a global low-level mouse hook and
 * reports it through onDesktopDoubleClick. The constructor installs the hook. OnMouseEvent then
 * sees mouse messages system-wide and keeps only left-button presses made while the desktop is the
 * foreground window and the hide-all setting is on. It pairs those presses by time into double
 * clicks.
 */
using Melsatix;
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace PortalsMVVM.Domain.Utils
{
    class DesktopHelper
    {
        /// <summary>
        /// Must be assigned before a qualifying double click arrives, since it is invoked without a
        /// null check.
        /// </summary>
        public Action onDesktopDoubleClick;

        [DllImport("user32.dll")]
        protected static extern nint SetWindowsHookEx(HookType code, Melsatix.LocalWindowsHook.HookProc func, nint hInstance, int threadID);

        [DllImport("user32.dll")]
        static extern int CallNextHookEx(nint hhk, int nCode, nint wParam, nint lParam);

        [DllImport("USER32.dll")]
        static extern int GetForegroundWindow();

        [DllImport("USER32.dll")]
        static extern int GetClassName(int hWnd, StringBuilder lpClassName, int nMaxCount);

        public Boolean DesktopActive()
        {
            const int nChars = 256;
            StringBuilder classNameBuffer = new StringBuilder(nChars);
            // GetClassName returns the number of characters copied, so 0 means the lookup failed
            // and the method answers false.
            if (GetClassName(GetForegroundWindow(), classNameBuffer, nChars) > 0)
            {
                var className = classNameBuffer.ToString();
                // Progman and WorkerW are the window classes that host the desktop.
                if ((className == "Progman" || className == "WorkerW"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Kept in a field so the delegate handed to native code is not garbage collected while the
        /// hook is installed.
        /// </summary>
        Melsatix.LocalWindowsHook.HookProc mouseEventDelegate;
        public DesktopHelper()
        {
            MyLogger.Log("Initializn Deletgate");
            mouseEventDelegate = new Melsatix.LocalWindowsHook.HookProc(OnMouseEvent);
            MyLogger.Log("SettingHook");
            // Thread id 0 with a low-level hook watches mouse input from every application, not
            // only this one.
            SetWindowsHookEx(HookType.WH_MOUSE_LL, mouseEventDelegate ,IntPtr.Zero, 0);
        }


        /// <summary>
        /// Unix milliseconds of the first press of a pending pair, or 0 when no press is waiting.
        /// </summary>
        long timestamp;

        int OnMouseEvent(int code, IntPtr wParam, nint lParam)
        {           
            // Negative codes must be passed on untouched, as the hook contract requires.
            if (code < 0)
            {
                // do not process message 
                return CallNextHookEx(IntPtr.Zero, code, wParam, lParam);
            }
            if (wParam.ToInt32() == 0x0201 && DesktopActive() && GlobalSettings.Instance.DoubleClickDesktopHideAllPortals)
            {//// left button down
                if (timestamp == 0)
                {
                    MyLogger.Log("Setting Timestamp");
                    timestamp = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
                }
                else
                {
                    var time = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
                    // With a 500 ms system double-click time, presses 300 ms apart fire the
                    // callback and reset the pair. Presses 700 ms apart make the second press the
                    // new first one.
                    if ((time - timestamp) < System.Windows.Forms.SystemInformation.DoubleClickTime)
                    {
                        MyLogger.Log("Double Click on Desktop, setting timestamp to 0");
                        onDesktopDoubleClick();
                        timestamp = 0;
                    }
                    else
                    {
                        MyLogger.Log("Updating Timestamp");
                        timestamp = time;
                    }
                }
                
            }
            // Every message is passed on, so other hooks and applications still receive the click.
            return CallNextHookEx(IntPtr.Zero, code, wParam, lParam);
        }
        
    }    
}
