/*
 * Moves files or folders to the Recycle Bin through the shell's SHFileOperation. The single-path
 * overload wraps its path in an array and calls the list overload. That overload builds one delete
 * request for all paths, with FOF_ALLOWUNDO always set so items go to the bin, combined with the
 * caller's flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PortalsMVVM.Domain.Utils
{
    public class FileDeleter
    {
        public enum FileOperationType : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004,
        }

        [Flags]
        public enum FileOperationFlags : ushort
        {
            FOF_SILENT = 0x0004,
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040,
            FOF_SIMPLEPROGRESS = 0x0100,
            FOF_NOERRORUI = 0x0400,
            FOF_WANTNUKEWARNING = 0x4000,
        }

        /// <summary>
        /// Field order mirrors the native structure and must not change. CharSet.Auto marshals the
        /// strings as UTF-16 for the wide entry point.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            /// <summary>
            /// The native field is a 32-bit unsigned value, hence U4.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public FileOperationType wFunc;
            public string pFrom;
            public string pTo;
            public FileOperationFlags fFlags;
            /// <summary>
            /// The native field is a 4-byte BOOL, hence UnmanagedType.Bool.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

        public static bool SendToRecycleBin(string path, FileOperationFlags flags)
        {
            return SendToRecycleBin(new[] { path }, flags);
        }

        public static bool SendToRecycleBin(IList<string> paths, FileOperationFlags flags)
        {
            try
            {
                // pFrom is a list in which each path ends with a null and an extra null ends the
                // list, so paths a and b give "a\0b\0\0". hwnd stays zero, so no owner window is
                // set.
                var fs = new SHFILEOPSTRUCT
                {
                    wFunc = FileOperationType.FO_DELETE,
                    pFrom = string.Join("\0", paths) + "\0\0",
                    fFlags = FileOperationFlags.FOF_ALLOWUNDO | flags
                };
                // The returned code is not read, so true means only that the call finished without
                // a managed exception.
                SHFileOperation(ref fs);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
