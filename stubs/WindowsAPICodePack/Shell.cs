// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell / COMNative.Shell;
// not served by the registry here): a shell item's thumbnail through the Windows shell
// (SHCreateItemFromParsingName + IShellItemImageFactory.GetImage), and the COM declarations of
// the system image list (IImageList) that the icon code calls, with its draw flags passed as
// numbers.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.COMNative.Shell
{
    [Flags]
    public enum ImageListDrawFlags
    {
    }

    /// <summary>The system image list; methods in vtable order up to GetIcon, the one called.</summary>
    [ComImport, Guid("46EB5926-582E-4017-9FDF-E8998DAA0950"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageList
    {
        [PreserveSig] int Add(IntPtr hbmImage, IntPtr hbmMask, out int index);
        [PreserveSig] int ReplaceIcon(int i, IntPtr hicon, out int index);
        [PreserveSig] int SetOverlayImage(int image, int overlay);
        [PreserveSig] int Replace(int i, IntPtr hbmImage, IntPtr hbmMask);
        [PreserveSig] int AddMasked(IntPtr hbmImage, int crMask, out int index);
        [PreserveSig] int Draw(IntPtr drawParams);
        [PreserveSig] int Remove(int i);
        [PreserveSig] int GetIcon(int i, ImageListDrawFlags flags, out IntPtr picon);
    }

    [ComImport, Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellItemImageFactory
    {
        [PreserveSig] int GetImage(System.Drawing.Size size, int flags, out IntPtr phbm);
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    using Microsoft.WindowsAPICodePack.COMNative.Shell;

    public class ShellObject
    {
        private ShellObject(string parsingName) => ParsingName = parsingName;

        public string ParsingName { get; }

        public ShellThumbnail Thumbnail => new ShellThumbnail(ParsingName);

        public static ShellObject FromParsingName(string parsingName) => new ShellObject(parsingName);
    }

    public class ShellThumbnail
    {
        private readonly string _parsingName;

        internal ShellThumbnail(string parsingName) => _parsingName = parsingName;

        public BitmapSource MediumBitmapSource => GetBitmapSource(96);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private BitmapSource GetBitmapSource(int size)
        {
            Marshal.ThrowExceptionForHR(SHCreateItemFromParsingName(_parsingName, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out IShellItemImageFactory factory));
            try
            {
                Marshal.ThrowExceptionForHR(factory.GetImage(new System.Drawing.Size(size, size), 0, out IntPtr hbitmap));
                try
                {
                    BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // The shell's 32-bit bitmap carries premultiplied alpha, which the conversion
                    // above reads as unused: keep it when there is any.
                    if (bitmap.Format.BitsPerPixel != 32) return bitmap;
                    int stride = bitmap.PixelWidth * 4;
                    var pixels = new byte[stride * bitmap.PixelHeight];
                    bitmap.CopyPixels(pixels, stride, 0);
                    bool hasAlpha = false;
                    for (int i = 3; i < pixels.Length && !hasAlpha; i += 4) hasAlpha = pixels[i] != 0;
                    return hasAlpha ? BitmapSource.Create(bitmap.PixelWidth, bitmap.PixelHeight, 96, 96, PixelFormats.Pbgra32, null, pixels, stride) : bitmap;
                }
                finally { DeleteObject(hbitmap); }
            }
            finally { Marshal.ReleaseComObject(factory); }
        }
    }
}
