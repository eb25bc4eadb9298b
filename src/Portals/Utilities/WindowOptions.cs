/*
 * Changes a WPF window's chrome once, at construction. It can remove the maximize or minimize box
 * by clearing style bits, suppress the title-bar context menu through a message hook, and keep the
 * window off the taskbar. The handle is read only in the constructor, so the window needs its
 * native handle before this object is built.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using PortalsMVVM.Domain.Shell;

namespace Portals.Utilities
{
  internal class WindowOptions
  {
    private Window _window;
    private IntPtr _windowHandle;

    public WindowOptions( Window window, bool maximizeEnabled, bool minimizeEnabled, bool titleBarContextMenuEnabled, bool backgroundTask ) {
      this._window = window;
      this._windowHandle = new WindowInteropHelper( this._window ).Handle;
      if( !maximizeEnabled )
        this.DisableMaximize();
      if( !minimizeEnabled )
        this.DisableMinimize();
      if( !titleBarContextMenuEnabled )
        this.DisableTitleBarContextMenu();
      if( !backgroundTask )
        return;
      this.MakeBackgroundTask();
    }

    private IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled ) {
      // Marking these messages handled stops default processing from showing the system menu. That
      // covers the system-menu message with the matching parameter and message 165, and zero is
      // returned either way.
      if( msg == ShellValues.WM_SYSTEMMENU && wParam.ToInt32() == ShellValues.WP_SYSTEMMENU || msg == 165 )
        handled = true;
      return IntPtr.Zero;
    }

    protected void DisableTitleBarContextMenu() {
      HwndSource.FromHwnd( this._windowHandle ).AddHook( new HwndSourceHook( this.WndProc ) );
    }

    protected void DisableMaximize() {
      // The read-modify-write keeps every other style bit and clears only the maximize box.
      ShellImports.SetWindowLong( this._windowHandle, ShellValues.GWL_STYLE, ShellImports.GetWindowLong( this._windowHandle, ShellValues.GWL_STYLE) & ~ShellValues.WS_MAXIMIZEBOX );
    }

    protected void DisableMinimize() {
      ShellImports.SetWindowLong( this._windowHandle, ShellValues.GWL_STYLE, ShellImports.GetWindowLong( this._windowHandle, ShellValues.GWL_STYLE) & ~ShellValues.WS_MINIMIZEBOX );
    }

    protected void MakeBackgroundTask() {
      // Sets WS_EX_TOOLWINDOW and clears WS_EX_APPWINDOW, keeping the window off the taskbar.
      ShellImports.SetWindowLong( this._windowHandle, ShellValues.GWL_EX_STYLE, ( ShellImports.GetWindowLong( this._windowHandle, ShellValues.GWL_EX_STYLE) | ShellValues.WS_EX_TOOLWINDOW ) & ~ShellValues.WS_EX_APPWINDOW );
    }
  }
}
