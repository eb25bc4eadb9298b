/*
 * Carries out file operations for the UI by passing them to the Windows shell, and reports
 * failures through MessageBoxService. Renaming and opening catch exceptions and show an error
 * dialog. Properties, delete, copy and cut are sent as verbs to a ShellContextMenu for the given
 * files. Permanent delete goes through SHFileOperation, and paste runs the shell's paste verb on a
 * destination folder.
 */
using Microsoft.VisualBasic;
using Melsatix;
using Portals.Win32;
using Portals.Win32.Enums;
using Portals.Win32.PInvoke;
using Portals.Win32.Structs;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Portals.Services.ProvidedServices
{
    public class FileIOService
    {
        private ServiceProvider _serviceProvider;

        public FileIOService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Returns true on success. Any exception is shown to the user and turned into a false
        /// return.
        /// </summary>
        public bool RenameItem(string path, string newPath)
        {
            try
            {
                FileSystem.Rename(path, newPath);
                return true;
            }
            catch (System.Exception e)
            {
                _serviceProvider.MessageBoxService.ShowError("Rename Error", $"Error while renaming:\n{path}\nto\n{newPath}\n\n{e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Paths that exist neither as a file nor as a folder are skipped without notice. A failure
        /// on one file is reported, and the loop continues with the rest.
        /// </summary>
        public void OpenFiles(string[] files, string parentFolderPath)
        {
            foreach (string file in files)
            {
                if (File.Exists(file) || Directory.Exists(file))
                {
                    try
                    {
                        using Process process = new Process
                        {
                            StartInfo = new ProcessStartInfo
                            {
                                FileName = file,
                                UseShellExecute = true
                            }
                        };
                        process.Start();
                    }
                    catch (System.Exception e)
                    {
                        _serviceProvider.MessageBoxService.ShowError("Open Error", $"Error while opening:\n{file}\n\n{e.Message}");
                    }
                }
            }
        }

        public void ShowFileProperties(string[] files, string parentFolderPath)
        {
            ShellContextMenu cmenu = new ShellContextMenu();
            cmenu.InvokeCommand(files, parentFolderPath, "properties");
        }

        public void DeleteFiles(string[] files, string parentFolderPath)
        {
            ShellContextMenu cmenu = new ShellContextMenu();
            cmenu.InvokeCommand(files, parentFolderPath, "delete");
        }

        public void CopyFiles(string[] files, string parentFolderPath)
        {
            ShellContextMenu cmenu = new ShellContextMenu();
            cmenu.InvokeCommand(files, parentFolderPath, "copy");
        }

        public void CutFiles(string[] files, string parentFolderPath)
        {
            ShellContextMenu cmenu = new ShellContextMenu();
            cmenu.InvokeCommand(files, parentFolderPath, "cut");
        }

        public void DeleteFilesPermanently(string[] files)
        {
            // With no flags set, SHFileOperation does not send the items to the Recycle Bin. pFrom
            // must be a list of null-separated paths ending in a double null. For example,
            // {"a","b"} becomes "a\0b\0\0".
            SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT
            {
                wFunc = FileOperationType.FO_DELETE,
                pFrom = string.Join('\0', files) + '\0' + '\0'
            };
            Shell32.SHFileOperation(ref fileop);
        }

        public void Paste(string destinationPath)
        {
            SHELLEXECUTEINFO info = default;
            // ShellExecuteEx requires cbSize to be the struct's size. SEE_MASK_INVOKEIDLIST lets
            // the "paste" verb be invoked on the destination folder.
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = "paste";
            info.lpFile = destinationPath;
            info.nShow = SW.SHOW;
            info.fMask = SEE.SEE_MASK_INVOKEIDLIST;
            Shell32.ShellExecuteEx(ref info);
        }
    }
}
