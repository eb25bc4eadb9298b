using System;

namespace Portals.Win32
{
    /// <summary>
    /// Window handles, flags and message numbers passed to the native calls; each equals the
    /// platform's own definition.
    /// </summary>
    public static class Values
    {
        public static readonly IntPtr Bottom = new IntPtr(1); // HWND_BOTTOM

        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;

        public const int GWL_EXSTYLE = -20;
        public const int GWL_HWNDPARENT = -8;
        public const uint WS_EX_TOOLWINDOW = 0x00000080;
        public const uint WS_EX_APPWINDOW = 0x00040000;

        public const int WM_WINDOWPOSCHANGING = 0x0046;
    }
}
