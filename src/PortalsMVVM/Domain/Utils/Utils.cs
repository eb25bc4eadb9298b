using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PortalsMVVM.Domain.Utils
{
    internal static class Utils
    {
        /// <summary>
        /// A path is valid when it is not blank, has no invalid characters and resolves to a full
        /// path; a relative path only when allowRelativePaths.
        /// </summary>
        public static bool IsValidPath(string path, bool allowRelativePaths)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                Path.GetFullPath(path);
            }
            catch (Exception)
            {
                return false;
            }
            return allowRelativePaths || Path.IsPathFullyQualified(path);
        }

        public static bool IsValidFolderName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// #RRGGBB or #AARRGGBB.
        /// </summary>
        public static bool IsHexCodeValid(string hexCode)
        {
            return Regex.IsMatch(hexCode, "^#([0-9a-fA-F]{6}|[0-9a-fA-F]{8})$");
        }

        public static List<Screen> GetScreens()
        {
            return Screen.AllScreens.ToList();
        }
    }
}
