using System;
using System.IO;
using System.Text.Json.Serialization;
using System.Windows.Media;
using Portals.Utilities;

namespace PortalsMVVM.Model
{
    /// <summary>
    /// One file or folder of a portal. Only FullPath and IsDirectory are saved; the rest is read
    /// from the disk and the settings when asked for.
    /// </summary>
    public class PortalItem
    {
        public PortalItem() { }

        public PortalItem(string path, bool isDirectory)
        {
            FullPath = path;
            IsDirectory = isDirectory;
        }

        public string FullPath { get; set; }
        public bool IsDirectory { get; set; }

        /// <summary>
        /// Without the extension unless ShowFileExtensions; .lnk and .url lose it when HideLinkUrl.
        /// PortalItemViewModel.DoRename puts the hidden extension back by the same rule.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get
            {
                DefaultPortalSettings settings = GlobalSettings.Instance.DefaultPortalSettings;
                bool isLink = FileExtension.Equals(".lnk") || FileExtension.Equals(".url");
                if (settings.ShowFileExtensions && !(isLink && settings.HideLinkUrl))
                    return Path.GetFileName(FullPath);
                return Path.GetFileNameWithoutExtension(FullPath);
            }
        }

        [JsonIgnore]
        public string FileExtension => Path.GetExtension(FullPath);
        [JsonIgnore]
        public DateTime LastModifiedDate => File.GetLastWriteTime(FullPath);
        [JsonIgnore]
        public DateTime CreationDate => File.GetCreationTime(FullPath);
        [JsonIgnore]
        public double FileSize => IsDirectory ? 0 : new FileInfo(FullPath).Length;
        /// <summary>
        /// Extracted on each read, so raising Icon again picks up a changed retrieval method.
        /// </summary>
        [JsonIgnore]
        public ImageSource Icon => FileHandler.ExtractIcon(FullPath, IsDirectory);
    }
}
