/*
 * Backs a directory-picker dialog that starts browsing at StartingLocation and records the chosen
 * folder in SelectedDirectory; both default to the C drive root. The owner must set CloseAction
 * first, because both commands close through it.
 */
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MyMaterialMessageBox;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;


namespace PortalsMVVM.ViewModel.MyFilePicker
{
    class MyFilePickerViewModel : BindableBase
    {
        public Action CloseAction;

        public ICommand CloseCommand { get; private set; }

        public ICommand DirectorySelectedCommand { get; private set; }

        string _startingLocation = "C:\\";
        public string StartingLocation
        {
            get { return _startingLocation; }
            set { SetProperty(ref _startingLocation, value); }
        }

        public MyFilePickerViewModel()
        {
            CloseCommand = new DelegateCommand(OnCloseClicked);
            DirectorySelectedCommand = new DelegateCommand<MaterialDesignExtensions.Controls.DirectorySelectedEventArgs>(OnDirectorySelected);
        }

        /// <summary>
        /// Copies the directory from the picker control's event, marks the dialog accepted and
        /// closes it. CloseCommand leaves Result false and SelectedDirectory at its last value.
        /// </summary>
        private void OnDirectorySelected(MaterialDesignExtensions.Controls.DirectorySelectedEventArgs args)
        {
            SelectedDirectory = args.Directory;
            Result = true;
            CloseAction.Invoke();
        }

        private void OnCloseClicked()
        {
            CloseAction.Invoke();
        }

        public string SelectedDirectory { get; set; } = "C:\\";

        public bool Result { get; set; }
    }
}
