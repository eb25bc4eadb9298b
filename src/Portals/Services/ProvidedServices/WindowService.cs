using Portals.ViewModels;
using Portals.Win32.PInvoke;
using Portals.Win32.Structs;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using SWF = System.Windows.Forms;
using static Portals.Win32.Values;

namespace Portals.Services.ProvidedServices;

public class WindowService
{
    private bool _keepOnBottom;
    private ServiceProvider _serviceProvider;

    public WindowService(ServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    // https://stackoverflow.com/questions/2970006/how-to-prevent-a-wpf-window-from-being-always-active?rq=1
    public void Initialize(Window w)
    {
        // Call once the handle exists; before that no HwndSource is found and no hook is added.
        HwndSource.FromHwnd(new WindowInteropHelper(w).Handle)?.AddHook(WndProc);
    }

    public void MoveToBottom(Window w)
    {
        var before = _keepOnBottom;
        // The hook adds SWP_NOZORDER while _keepOnBottom is set, which would cancel this move to
        // the bottom, so the flag is cleared for the call and the earlier value restored after.
        _keepOnBottom = false;
        User32.SetWindowPos(new WindowInteropHelper(w).Handle, Bottom,
            0, 0, 0, 0, 
            SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
        _keepOnBottom = before;
    }

    public void SetKeepOnBottom(bool value)
    {
        _keepOnBottom = value;
    }

    public void SetAsToolWindow(Window w)
    {
        var windowHelper = new WindowInteropHelper(w);
        var windowLong = User32.GetWindowLongPtr(windowHelper.Handle, GWL_EXSTYLE).ToInt32();
        windowLong |= (int)WS_EX_TOOLWINDOW;

        // remove from AppWindow
        windowLong &= ~(int)WS_EX_APPWINDOW;
        Win32.PInvoke.User32.SetWindowLongPtr(new(w, windowHelper.Handle), GWL_EXSTYLE, new(windowLong));
    }

    /// <summary>
    /// Show desktop (Win+D) leaves the windows that the desktop window (Progman) owns on screen,
    /// so the portal is handed to it as its owner. Call once the window has its handle.
    /// </summary>
    public void DisableShowDesktop(Window w)
    {
        User32.SetWindowLongPtr(new(w, new WindowInteropHelper(w).Handle), GWL_HWNDPARENT, User32.FindWindow("Progman", null));
    }

    private IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        PresentationSource source = HwndSource.FromHwnd(hWnd);

        // After the window is created, the RootVisual property can be used to retrieve a reference to the topmost parent Visual
        if (source?.RootVisual is Window wnd)
        {
            // Cast the DataContext to PortalWindowViewModel so we can read the IsLocked property
            var vm = (PortalWindowViewModel)wnd.DataContext;

            if (msg == WM_WINDOWPOSCHANGING)
            {
                // Read current position of the window
                var wp = Marshal.PtrToStructure<WINDOWPOS>(lParam);

                // Keeps every hooked window's z-order fixed, because one flag serves all windows
                // of this service.
                if (_keepOnBottom)
                    wp.flags |= SWP_NOZORDER;

                if (vm.IsLocked)
                    wp.flags |= SWP_NOMOVE | SWP_NOSIZE;

                // And converting it back to a pointer that can be passed back to Windows
                Marshal.StructureToPtr(wp, lParam, false);
            }
        }

        // handled stays false, so WPF still processes the message with the edited flags.
        return IntPtr.Zero;
    }

    // https://www.codeproject.com/Articles/20501/Determining-if-the-Desktop-is-Active
    public bool IsDesktopActive()
    {
        var stringBuilder = new StringBuilder(256);
        var foregroundWindow = User32.GetForegroundWindow();

        if (User32.GetClassName(foregroundWindow, stringBuilder, 256) > 0)
        {
            var className = stringBuilder.ToString();

            // Progman: desktop, WorkerW: when you right click the desktop
            if (className == "Progman" || className == "WorkerW")
                return true;
        }
        return false;
    }

    public bool IsPortalWindowActive()
    {
        var stringBuilder = new StringBuilder(256);
        var foregroundWindow = User32.GetForegroundWindow();
        // This matches the foreground window's title text, not its class name.
        if (User32.GetWindowText(foregroundWindow, stringBuilder, 256) > 0)
        {
            var windowText = stringBuilder.ToString();
            if (windowText == "PortalWindow")
                return true;
        }
        return false;
    }

    public string GetActiveWindowName()
    {
        var stringBuilder = new StringBuilder(256);
        var foregroundWindow = User32.GetForegroundWindow();
        if (User32.GetWindowText(foregroundWindow, stringBuilder, 256) > 0)
        {
            return stringBuilder.ToString();
        }
        // Null when the foreground window has no title.
        return null;
    }
}
