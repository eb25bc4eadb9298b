using Portals.Win32.Enums;
using System;
using System.Runtime.InteropServices;

namespace Portals.Win32.Structs
{
    /// <summary>
    /// The layout must match the native SHFILEOPSTRUCT field for field. The shell reads it in
    /// place, so a reordered or resized field shifts every field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEOPSTRUCT
    {
        public IntPtr hwnd;
        /// <summary>
        /// The native wFunc is a 32-bit UINT, so FileOperationType must marshal as 4 bytes or pFrom
        /// is read from the wrong offset.
        /// </summary>
        public FileOperationType wFunc;
        /// <summary>
        /// The shell reads pFrom and pTo as lists of paths, each ending in a null character, with
        /// an extra null after the last one. A string with a single terminator lets it read past
        /// the end.
        /// </summary>
        public string pFrom;
        public string pTo;
        /// <summary>
        /// FILEOP_FLAGS is a 16-bit WORD natively, which is why this field is ushort.
        /// </summary>
        public ushort fFlags;
        [MarshalAs(UnmanagedType.Bool)] public bool fAnyOperationsAborted;
        public IntPtr hNameMappings;
        public string lpszProgressTitle;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHELLEXECUTEINFO
    {
        /// <summary>
        /// Set cbSize to Marshal.SizeOf of this struct before the call, or ShellExecuteEx rejects
        /// the struct.
        /// </summary>
        public int cbSize;
        public SEE fMask;
        public IntPtr hwnd;
        public string lpVerb;
        public string lpFile;
        public string lpParameters;
        public string lpDirectory;
        public SW nShow;
        public IntPtr hInstApp;
        public IntPtr lpIDList;
        public string lpClass;
        public IntPtr hkeyClass;
        public uint dwHotKey;
        public IntPtr hIcon;
        public IntPtr hProcess;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPOS
    {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public uint flags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NativeSize
    {
        public int Width;
        public int Height;
    }
}
