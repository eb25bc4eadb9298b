/*
 * Backs a folder picker window. The starting folder comes from the DefaultFolderPickerFolder
 * setting, and choosing a directory records its full path and then closes the window through
 * CloseAction.
 */
using Portals.Services;
using Portals.Utils;
using System;
using System.IO;
using System.Windows;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class FolderPickerWindowViewModel : Bindable
    {
        /// <summary>
        /// Must be set by the owner before DirectorySelectedCommand runs, because it is invoked
        /// without a null check.
        /// </summary>
        public Action CloseAction;

        private ServiceProvider _serviceProvider;

        public FolderPickerWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        private DelegateCommand<Window> _closeWindowCommand;
        public DelegateCommand<Window> CloseWindowCommand =>
            _closeWindowCommand ?? (_closeWindowCommand = new DelegateCommand<Window>(ExecuteCloseWindowCommand));

        void ExecuteCloseWindowCommand(Window window)
        {
            window.Close();
        }

        /// <summary>
        /// Plain auto-property with no change notification; the owner reads it after CloseAction
        /// has run.
        /// </summary>
        public string SelectedDirectory { get; set; }

        /// <summary>
        /// Read from settings on every access, so a changed setting shows up the next time it is
        /// read.
        /// </summary>
        public string CurrentDirectory => _serviceProvider.SettingsService.AppSettings.DefaultFolderPickerFolder.Value;

        private DelegateCommand<DirectoryInfo> _directorySelectedCommand;
        public DelegateCommand<DirectoryInfo> DirectorySelectedCommand =>
            _directorySelectedCommand ?? (_directorySelectedCommand = new DelegateCommand<DirectoryInfo>(ExecuteDirectorySelectedCommand));

        void ExecuteDirectorySelectedCommand(DirectoryInfo dirInfo)
        {
            SelectedDirectory = dirInfo.FullName;
            CloseAction.Invoke();
        }
    }
}
