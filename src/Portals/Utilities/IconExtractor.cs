/*
 * Turns a file path into a WPF ImageSource showing its shell icon. Directories, and every path
 * when the global alternate-retrieval setting is on, go through the Windows API Code Pack shell
 * object and return its medium thumbnail. Any other path takes the native route. SHGetFileInfo
 * finds the path's index in the system image list, and SHGetImageList fetches the 48x48 list.
 * IImageList.GetIcon then draws that index into a new icon handle, which is turned into a
 * BitmapSource and then destroyed. A failure while building the bitmap is logged and gives null.
 */
using Microsoft.WindowsAPICodePack.COMNative.Shell;
using PortalsMVVM;
using PortalsMVVM.Domain;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Portals.Utilities
{
    class IconExtractor
    {
        /// <summary>
        /// Managed layout of the shell's file info record. Both strings are marshalled inline as
        /// fixed character buffers sized by MAX_PATH and MAX_TYPE, so Marshal.SizeOf yields the
        /// native size passed as cbSizeFileInfo.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
            public string szTypeName;

            /// <summary>
            /// The bool argument is unused; every field is set to zero or an empty string.
            /// </summary>
            public SHFILEINFO(bool b)
            {
                hIcon = System.IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
        };

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(
                  string pszPath,
                  uint dwFileAttributes,
                  ref SHFILEINFO psfi,
                  uint cbSizeFileInfo,
                  uint uFlags);
        public const uint SHGFI_SYSICONINDEX = 0x4000;
        public const uint SHGFI_ICON = 0x000000100;     // get icon
        public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon

        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;     // use passed dwFileAttribute

        /// <summary>
        /// Bound by ordinal rather than by name. ppv receives the image list as the COM interface
        /// named by riid.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#727")]
        private extern static int SHGetImageList(
            int iImageList,
            ref Guid riid,
            ref IImageList ppv
            );

        public const int SHIL_SMALL = 0x1; // 16x16
        public const int SHIL_LARGE = 0x0; // 32x32
        public const int SHIL_EXTRALARGE = 0x2; // 48x48
        public const int SHIL_JUMBO = 0x4; // 256x256

        /// <summary>
        /// Frees an icon handle; ExtractIcon calls it for the handle GetIcon produces.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DestroyIcon", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);

        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 80;
        public const int ILD_TRANSPARENT = 1;
        public const int ILD_IMAGE = 0x20;

        /// <summary>
        /// This IID must match the IImageList interface declared in managed code, since
        /// SHGetImageList hands back that interface through ppv.
        /// </summary>
        private const string IID_IImageList = "46EB5926-582E-4017-9FDF-E8998DAA0950";
        private const string IID_IImageList2 = "192B9D83-50FC-457B-90A0-2B82A8B5DAE1";

        [DllImport("shell32.dll", EntryPoint = "SHCreateItemFromParsingName", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(
            [In] string path,
            [In] IntPtr pbc,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [Out] out IShellItemImageFactory factory);
        public static ImageSource ExtractIcon(string path, bool isDir)
        {
            // Folders always take the shell-object path, whatever the setting.
            if (GlobalSettings.Instance.UseAlternateIconRetrievalMethod || isDir)
            {
                return Microsoft.WindowsAPICodePack.Shell.ShellObject.FromParsingName(path).Thumbnail.MediumBitmapSource;
            }

            SHFILEINFO shinfo = new SHFILEINFO();
            // With SHGFI_USEFILEATTRIBUTES and attributes 0, the shell chooses the icon from the
            // path's name without opening the file. SHGFI_SYSICONINDEX fills only iIcon, the index
            // into the system image list.
            SHGetFileInfo(path, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI_SYSICONINDEX | SHGFI_USEFILEATTRIBUTES);

            IImageList iml = null;
            Guid imageListIid = new Guid(IID_IImageList);
            // The index from SHGetFileInfo is the same in every system list size, so asking for
            // SHIL_EXTRALARGE gives the 48x48 version of that icon.
            SHGetImageList(SHIL_EXTRALARGE, ref imageListIid, ref iml);
            IntPtr newhIcon = System.IntPtr.Zero;
            // 0x1000 preserves the alpha channel
            iml.GetIcon(shinfo.iIcon, (ImageListDrawFlags)(ILD_IMAGE | ILD_TRANSPARENT | 0x1000), out newhIcon);

            try
            {
                var output = Imaging.CreateBitmapSourceFromHIcon(newhIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DestroyIcon(newhIcon);
                return output;
            }
            catch (Exception e)
            {
                // The handle is destroyed on both the success and the failure path, so each
                // GetIcon result is freed once.
                DestroyIcon(newhIcon);
                MyLogger.Log("Error in IconExtractor! " + e.Message);
            }
            return null;
        }

    }
}
