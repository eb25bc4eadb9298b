/*
 * Groups operations on files and folders. RenameItem returns a bool. Five methods take the
 * selected file names together with their parent folder path. Permanent deletion takes only the
 * files, and Paste takes only a destination.
 */
namespace Portals.Services.ProvidedServices {
    public class FileIOService {
        public bool RenameItem(string path, string newPath) {return false;}
        public void OpenFiles(string[] files, string parentFolderPath) {}
        public void ShowFileProperties(string[] files, string parentFolderPath) {}
        public void DeleteFiles(string[] files, string parentFolderPath) {}
        public void CopyFiles(string[] files, string parentFolderPath) {}
        public void CutFiles(string[] files, string parentFolderPath) {}
        public void DeleteFilesPermanently(string[] files) {}
        public void Paste(string destinationPath) {}
    }
}
