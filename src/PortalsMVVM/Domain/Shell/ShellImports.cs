/*
 * Declares the P/Invoke signatures for shell32 and user32 that run a file through the shell,
 * perform file operations, fetch file icons and the system image list, and read or change a
 * window's style and placement. The structures passed by ref come from ShellStructures, whose
 * layouts must match these calls.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.COMNative.Shell;

namespace PortalsMVVM.Domain.Shell
{
    /// <summary>
    /// The shell32 and user32 functions that FileHandler, WindowOptions and PortalWindow call.
    /// </summary>
    internal class ShellImports
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern bool ShellExecuteEx(ref ShellStructures.SHELLEXECUTEINFO lpExecInfo);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHFileOperation(ref ShellStructures.SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// cbFileInfo must be the byte size of psfi (Marshal.SizeOf of SHFILEINFO), and what the
        /// returned IntPtr means depends on uFlags.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref ShellStructures.SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// Exported by ordinal only.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#727")]
        public static extern int SHGetImageList(int iImageList, ref Guid riid, ref IImageList ppv);

        /// <summary>
        /// SetLastError lets a caller read the failure code with Marshal.GetLastWin32Error right
        /// after a false return.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Returns the previous value at nIndex, or zero on failure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}
