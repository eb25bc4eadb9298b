/*
 * Gives the native structures that the ShellImports calls take or fill a matching managed layout.
 * Sequential layout keeps the field order, and CharSet.Auto marshals the string fields as Unicode
 * on current Windows, which matches the entry points the Auto imports bind to. Adding, removing or
 * reordering a field shifts every later offset and breaks the call.
 */
using System;
using System.Runtime.InteropServices;

namespace PortalsMVVM.Domain.Shell
{
    /// <summary>
    /// The shell32 structures passed to ShellImports, and the user32 WINDOWPOS that
    /// WM_WINDOWPOSCHANGING points to; their layout must match the platform's.
    /// </summary>
    internal class ShellStructures
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHELLEXECUTEINFO
        {
            /// <summary>
            /// Must be set to Marshal.SizeOf of this struct before ShellExecuteEx, which checks it.
            /// </summary>
            public int cbSize;
            /// <summary>
            /// Selects which optional fields below are read or filled by the call, such as
            /// hProcess.
            /// </summary>
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            [MarshalAs(UnmanagedType.U4)]
            public ShellFlags.FileOperationType wFunc;
            /// <summary>
            /// Each holds a list of paths separated by null characters and ended by an extra null,
            /// so callers append "\0" to get the second terminator after marshalling.
            /// </summary>
            public string pFrom;
            public string pTo;
            public ShellFlags.FileOperationFlags fFlags;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// ByValTStr embeds a fixed character array inline, so SizeConst must equal the native
            /// array length or the fields after it are misplaced.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ShellValues.MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ShellValues.MAX_TYPE)]
            public string szTypeName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            /// <summary>
            /// The lParam of WM_WINDOWPOSCHANGING points to this struct, and changing x, y, cx or
            /// cy there alters the move or resize before it happens.
            /// </summary>
            public IntPtr hwnd, hwndInsertAfter;
            public int x, y, cx, cy;
            public uint flags;
        }
    }
}
