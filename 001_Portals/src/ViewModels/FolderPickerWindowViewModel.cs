/*
 * Backs a folder picker window. A chosen DirectoryInfo becomes both SelectedDirectory and
 * CurrentDirectory, and then CloseAction closes the window. The close command also calls
 * CloseAction directly, so the owner has to assign CloseAction before either command runs.
 */
using System;
using System.IO;
using System.Windows;
using Portals.Ioc;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class FolderPickerWindowViewModel : Bindable
    {
        #region Properties

        public Action CloseAction;
        #endregion

        #region Commands
        public DelegateCommand<Window> CloseWindowCommand => new DelegateCommand<Window>((Window window) => CloseAction());

        /// <summary>
        /// GetPathRoot keeps only the root, so a working directory of C:\Apps\Portals starts both
        /// properties at C:\.
        /// </summary>
        public string SelectedDirectory { get; set; } = Path.GetPathRoot(Environment.CurrentDirectory);

        public string CurrentDirectory { get; private set; } = Path.GetPathRoot(Environment.CurrentDirectory);

        public DelegateCommand<DirectoryInfo> DirectorySelectedCommand => new DelegateCommand<DirectoryInfo>(directorySelectedCommandAction);

        private void directorySelectedCommandAction(DirectoryInfo directory)
        {
            SelectedDirectory = directory.FullName;
            CurrentDirectory = directory.FullName;
            CloseAction();
        }

        #endregion
        public FolderPickerWindowViewModel(ServiceProvider serviceProvider)
        {
        }
    }
}
