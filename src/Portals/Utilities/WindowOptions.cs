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

    public WindowOptions( Window window, bool maximizeEnabled, bool minimizeEnabled, bool titleBatContextMenuEnabled, bool backgroundTask ) {
      this._window = window;
      // Handle is IntPtr.Zero until the window's source exists, so construct after it is created.
      this._windowHandle = new WindowInteropHelper( this._window ).Handle;
      if( !maximizeEnabled )
        this.DisableMaximize();
      if( !minimizeEnabled )
        this.DisableMinimize();
      if( !titleBatContextMenuEnabled )
        this.DisableTitleBarContextMenu();
      if( !backgroundTask )
        return;
      this.MakeBackgroundTask();
    }

    private IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled ) {
      // 164/165 are WM_NCRBUTTONDOWN/UP, and wParam 2 is HTCAPTION. Handling them stops the
      // caption right-click menu.
      if( msg == 164L && wParam.ToInt32() == 2L || msg == 165L )
        handled = true;
      return IntPtr.Zero;
    }

    protected void DisableTitleBarContextMenu() {
      HwndSource.FromHwnd( this._windowHandle ).AddHook( new HwndSourceHook( this.WndProc ) );
    }

    protected void DisableMaximize() {
      // -16 is GWL_STYLE. Clears WS_MAXIMIZEBOX (0x10000).
      ShellImports.SetWindowLong( this._windowHandle, -16, ShellImports.GetWindowLong( this._windowHandle, -16) & -65537 );
    }

    protected void DisableMinimize() {
      // Clears WS_MINIMIZEBOX (0x20000).
      ShellImports.SetWindowLong( this._windowHandle, -16, ShellImports.GetWindowLong( this._windowHandle, -16) & -131073 );
    }

    protected void MakeBackgroundTask() {
      // -20 is GWL_EXSTYLE. Sets WS_EX_TOOLWINDOW and clears WS_EX_APPWINDOW, keeping the window
      // off the taskbar.
      ShellImports.SetWindowLong( this._windowHandle, -20, ( ShellImports.GetWindowLong( this._windowHandle, -20) | 128 ) & -262145 );
    }
  }
}
