/*
 * Records one entry's full path and whether it is a directory, as given at construction.
 */
namespace Portals.Model
{
    public class PortalItem
    {
        private PortalItem()
        {
        }

        public PortalItem(string path, bool isDir)
        {
            FullPath = path;
            IsDirectory = isDir;
        }

        public string FullPath { get; set; }
        public bool IsDirectory { get; set; }
    }
}
