/*
 * Wraps a saved layout file path and derives a display name from it, so "Work.json" gives "Work".
 */
namespace PortalsMVVM.Model
{   
    public class SavedLayout
    {
        public string LayoutPath { get; set; }

        public string Name { get { return System.IO.Path.GetFileNameWithoutExtension(LayoutPath); } }

        public SavedLayout(string path)
        {
            LayoutPath = path;
        }
    }
}
