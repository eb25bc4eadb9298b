/*
 * Exposes GetThumbnail, which takes a file name, a requested width and height, and Win32
 * ThumbnailOptions, and returns a WPF ImageSource.
 */
using System.Windows.Media;
using Portals.Win32;
using Portals.Win32.Enums;

namespace Portals.Services.ProvidedServices {
    public class IconService {
        public ImageSource GetThumbnail(string fileName, int width, int height,
            ThumbnailOptions options) {
            return null;
        }
    }
}
