/*
 * Produces WPF images of the shell's thumbnail or icon for a file. GetThumbnail asks the shell
 * item's image factory for a native HBITMAP of the requested size. It wraps that handle in a GDI+
 * Bitmap, copying raw pixels into an ARGB bitmap when the image has 32 or more bits per pixel, and
 * then converts the result to a BitmapSource. Every native bitmap handle created along the way is
 * deleted in a finally block once its pixels have been copied.
 */
using Portals.Win32;
using Portals.Win32.Enums;
using Portals.Win32.Interop;
using Portals.Win32.PInvoke;
using Portals.Win32.Structs;
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace Portals.Services.ProvidedServices
{
    public class IconService
    {
        /// <summary>
        /// IID passed to SHCreateItemFromParsingName; the returned item is then cast to
        /// IShellItemImageFactory.
        /// </summary>
        private const string IShellItem2Guid = "7E9FB0D3-919F-4307-AB2E-9B1860310C93";
        private ServiceProvider _serviceProvider;

        public IconService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public ImageSource GetThumbnail(string fileName, int width, int height, ThumbnailOptions options)
        {
            // GetHBitmap throws before the try block on any failure, so the finally block only
            // ever frees a valid handle.
            IntPtr nativeHBitmap = GetHBitmap(Path.GetFullPath(fileName), width, height, options);

            try
            {
                // Convert the HBitmap to a Bitmap
                using Bitmap bmp = GetBitmapFromHBitmap(nativeHBitmap);

                // Then a BitmapSource
                return ImageSourceFromBitmap(bmp);
            }
            finally
            {
                // Delete HBitmap to avoid memory leaks
                Gdi32.DeleteObject(nativeHBitmap);
            }
        }

        private ImageSource ImageSourceFromBitmap(Bitmap bmp)
        {
            // GetHbitmap creates a second native bitmap. CreateBitmapSourceFromHBitmap copies from
            // it, so that handle is deleted in this finally block.
            var handle = bmp.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                Gdi32.DeleteObject(handle);
            }
        }

        private IntPtr GetHBitmap(string fileName, int width, int height, ThumbnailOptions options)
        {
            IShellItem nativeShellItem;
            Guid shellItem2Guid = new Guid(IShellItem2Guid);
            // The path is made absolute by the caller first. Any non-zero HRESULT becomes a .NET
            // exception.
            int retCode = Shell32.SHCreateItemFromParsingName(fileName, IntPtr.Zero, ref shellItem2Guid, out nativeShellItem);

            if (retCode != 0)
                throw Marshal.GetExceptionForHR(retCode);

            NativeSize nativeSize = new NativeSize();
            nativeSize.Width = width;
            nativeSize.Height = height;

            IntPtr hBitmap;
            HRESULT hr = ((IShellItemImageFactory)nativeShellItem).GetImage(nativeSize, options, out hBitmap);

            // The COM item is released before the HRESULT is checked, so it is freed on both the
            // success and the failure path.
            Marshal.ReleaseComObject(nativeShellItem);

            if (hr == HRESULT.S_OK)
                return hBitmap;

            throw Marshal.GetExceptionForHR((int)hr);
        }

        private Bitmap GetBitmapFromHBitmap(IntPtr nativeHBitmap)
        {
            // FromHbitmap does not carry the alpha channel over. Bitmaps with 32 or more bits per
            // pixel are therefore copied byte for byte into a Format32bppArgb bitmap, and the
            // intermediate bitmap is disposed.
            Bitmap bmp = Bitmap.FromHbitmap(nativeHBitmap);

            if (Bitmap.GetPixelFormatSize(bmp.PixelFormat) < 32)
                return bmp;

            using (bmp)
                return CreateAlphaBitmap(bmp, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Copies 4 bytes per pixel from source to destination, so the source bytes are treated as
        /// ARGB. Both bitmaps stay locked until the finally block unlocks them, even if the copy
        /// fails.
        /// </summary>
        private unsafe Bitmap CreateAlphaBitmap(Bitmap srcBitmap, PixelFormat targetPixelFormat)
        {
            var result = new Bitmap(srcBitmap.Width, srcBitmap.Height, targetPixelFormat);

            var bmpBounds = new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height);

            var srcData = srcBitmap.LockBits(bmpBounds, ImageLockMode.ReadOnly, srcBitmap.PixelFormat);
            var destData = result.LockBits(bmpBounds, ImageLockMode.WriteOnly, targetPixelFormat);

            var srcDataPtr = (byte*)srcData.Scan0;
            var destDataPtr = (byte*)destData.Scan0;

            try
            {
                for (int y = 0; y <= srcData.Height - 1; y++)
                {
                    for (int x = 0; x <= srcData.Width - 1; x++)
                    {
                        //this is really important because there can be a difference between
                        //Scan0 value and actual addres of the line. That mean sometimes we
                        //get wrong colors(like the ico has wrong colors)
                        int srcIdx = (srcData.Stride * y) + 4 * x;
                        // Example: with a stride of 12, the pixel at x=2 and y=1 starts at byte 12
                        // + 8 = 20 in both buffers.
                        int destIdx = (destData.Stride * y) + 4 * x;
                        MSVCRT.memcpy(destDataPtr + destIdx, srcDataPtr + srcIdx, (UIntPtr)4);
                    }
                }
            }
            finally
            {
                srcBitmap.UnlockBits(srcData);
                result.UnlockBits(destData);
            }
            
            return result;
        }
    }
}
