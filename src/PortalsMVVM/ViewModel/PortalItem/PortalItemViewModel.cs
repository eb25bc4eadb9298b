/*
 * Wraps one file or folder shown in a portal window, exposing the model's path, name, dates, size
 * and icon for binding, plus rename and drag-over state. Display settings come from GlobalSettings
 * and from the owning PortalWindowViewModel. Each property notification this class raises also
 * saves all data through Serializer, unless the main window is initializing. While IsBeingRenamed
 * is true, the text box's Enter key or loss of focus renames the file on disk and ends the rename.
 * Drag-enter sets highlight flags that drag-leave clears.
 */
using MaterialDesignThemes.Wpf;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MainWindow;
using PortalsMVVM.ViewModel.PortalWindow;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinCopies.Util;

namespace PortalsMVVM.ViewModel.PortalItem
{
    public class PortalItemViewModel : BindableBase
    {
        public PortalItemViewModel(Model.PortalItem portalItem, PortalWindowViewModel portalWindowViewModel)
        {
            ThisPortalItem = portalItem;
            _associatedPortal = portalWindowViewModel;
            InitializeCommands();
        }

        /// <summary>
        /// The model item this view model reads its file data from; it is only set in the
        /// constructor.
        /// </summary>
        public Model.PortalItem ThisPortalItem { get; }

        /// <summary>
        /// Lets outside code raise a notification for any property name, which also triggers the
        /// save in OnPropertyChanged. UpdateProperty below does the same.
        /// </summary>
        public void UpdatePropertyManually(string propertyName)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every notification, including those from SetProperty, calls Serializer.SaveAll, so
        /// selecting an item or toggling a drag flag also saves. The IsInitializing check skips
        /// saving while the main window is being set up.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (!MainWindowViewModel.IsInitializing) { Serializer.SaveAll(); }
        }

        void DoRename(string newName)
        {
            try
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.ShowFileExtensions)
                {
                    // Trim lets an extension with surrounding spaces match, but the comparison is
                    // case-sensitive, so '.LNK' takes the plain branch.
                    if (FileExtension.Trim().Equals(".lnk") || FileExtension.Trim().Equals(".url"))
                    {
                        if (GlobalSettings.Instance.DefaultPortalSettings.HideLinkUrl)
                        {
                            Microsoft.VisualBasic.FileSystem.Rename(FullPath, Path.GetDirectoryName(FullPath) + "\\" + newName + FileExtension);
                        }
                        else
                        {
                            Microsoft.VisualBasic.FileSystem.Rename(FullPath, Path.GetDirectoryName(FullPath) + "\\" + newName);
                        }
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileSystem.Rename(FullPath, Path.GetDirectoryName(FullPath) + "\\" + newName);
                    }
                }
                else
                {
                    Microsoft.VisualBasic.FileSystem.Rename(FullPath, Path.GetDirectoryName(FullPath) + "\\" + newName + FileExtension);
                }
            }
            catch (Exception e)
            {
                DialogHandler.ShowMaterialErrorBox("Failed to rename!\n\n" + e.Message, "File Rename Error");
            }
        }

        public void UpdateProperty(string propertyName)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private double _opacity = 1;
        /// <summary>
        /// The portal that holds this item; it supplies the icon size, text colour, sort modes and
        /// the item list used for drag rearranging.
        /// </summary>
        private PortalWindowViewModel _associatedPortal;

        //Command
        public ICommand TextBoxLostFocusCommand { get; private set; }

        public ICommand TextBoxVisibleChangedCommand { get; private set; }

        public ICommand TextBoxEnterKeyPressedCommand { get; private set; }

        public ICommand DragEnterCommand { get; private set; }

        public ICommand DragLeaveCommand { get; private set; }

        private void InitializeCommands()
        {
            TextBoxLostFocusCommand = new DelegateCommand<TextBox>(OnTextBoxLostFocus);
            TextBoxVisibleChangedCommand = new DelegateCommand<TextBox>(OnTextBoxVisibilityChanged);
            TextBoxEnterKeyPressedCommand = new DelegateCommand<TextBox>(OnTextBoxEnterKeyPressed);
            DragEnterCommand = new DelegateCommand<DragEventArgs>(OnDragEnter);
            DragLeaveCommand = new DelegateCommand<DragEventArgs>(OnDragLeave);
        }

        private void OnDragLeave(DragEventArgs e)
        {
            IsDraggedOver = false;
            IsDraggedOverForRearrangeLeft = false;
            IsDraggedOverForRearrangeRight = false;
        }

        /// <summary>
        /// In custom-sort edit mode, if the first dragged path matches an item of this portal and
        /// the element under the pointer is tagged with a different item, this sets the right or
        /// left rearrange flag on this view model. Separately, a folder item outside edit mode is
        /// highlighted as a drop target, unless it is itself being dragged.
        /// </summary>
        private void OnDragEnter(DragEventArgs e)
        {
            DataObject data = (DataObject)e.Data;
            System.Collections.Specialized.StringCollection fileList = data.GetFileDropList();
            if ((_associatedPortal.CustomSortOrderEnabled) && (_associatedPortal.EditCustomSortOrderEnabled) && (fileList.Count > 0))
            { //Drag and drop rearrange 
                // Only the first dragged path is matched, against every item in the portal.
                List<PortalItemViewModel> draggedItems = _associatedPortal.Items.Where(portalItemViewModel => portalItemViewModel.FullPath.Equals(fileList[0])).ToList();
                if (draggedItems.Count > 0)
                {
                    PortalItemViewModel draggedItem = draggedItems[0];
                    if ((e.OriginalSource is FrameworkElement) && ((e.OriginalSource as FrameworkElement).Tag is PortalItemViewModel))
                    {
                        PortalItemViewModel targetItem = (PortalItemViewModel)((e.OriginalSource as FrameworkElement).Tag);
                        if (draggedItem != targetItem)
                        {
                            int draggedItemIndex = _associatedPortal.Items.IndexOf(draggedItem);
                            int targetItemIndex = _associatedPortal.Items.IndexOf(targetItem);
                            // Dragging index 2 onto index 5 sets the right flag, and onto index 0
                            // the left flag.
                            if (targetItemIndex > draggedItemIndex)
                            {
                                IsDraggedOverForRearrangeRight = true;
                            }
                            else
                            {
                                IsDraggedOverForRearrangeLeft = true;
                            }
                            MyLogger.Log("Moving from: " + draggedItemIndex + " -> " + targetItemIndex);
                        }
                    }
                }
            }
            // An item never highlights as a drop target for itself.
            foreach (string draggedPath in fileList)
            {
                if (draggedPath.Equals(ThisPortalItem.FullPath))
                {
                    return;
                }
            }

            // Only folders are highlighted as drop targets, and not while the custom order is
            // being edited.
            if ((ThisPortalItem.IsDirectory) && (!_associatedPortal.EditCustomSortOrderEnabled))
            {
                IsDraggedOver = true;
            }
        }

        /// <summary>
        /// Enter and focus loss both finish a rename with the box's current text. After Enter has
        /// cleared IsBeingRenamed, the later focus loss does nothing.
        /// </summary>
        private void OnTextBoxEnterKeyPressed(TextBox textBox)
        {
            if (IsBeingRenamed)
            {
                DoRename(textBox.Text);
                IsBeingRenamed = false;
            }
        }

        /// <summary>
        /// When the rename box appears, focus moves into it and the caret goes to the end of the
        /// existing text.
        /// </summary>
        private void OnTextBoxVisibilityChanged(TextBox textBox)
        {
            if (IsBeingRenamed)
            {
                textBox.Focus();
                textBox.CaretIndex = textBox.Text.Length;
            }
        }

        private void OnTextBoxLostFocus(TextBox textBox)
        {
            if (IsBeingRenamed)
            {
                DoRename(textBox.Text);
                IsBeingRenamed = false;
            }
        }



        /// <summary>
        /// Stored on the owning portal, so items of one portal share it. Setting it here raises no
        /// notification from this view model.
        /// </summary>
        public int IconSize
        {
            get { return _associatedPortal.IconSize; }
            set
            {
                _associatedPortal.IconSize = value;
            }
        }

        public bool ShowFullFileNameOnSelection
        {
            get { return GlobalSettings.Instance.ShowFullFileNameOnSelection; }
            set
            {
                GlobalSettings.Instance.ShowFullFileNameOnSelection = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ShowFullFileNameOnSelection"));
            }
        }

        public string FullPath { get { return ThisPortalItem.FullPath; } }

        public bool IsDirectory { get { return ThisPortalItem.IsDirectory; } }

        public string Name { get { return ThisPortalItem.Name; } }

        public string FileExtension { get { return ThisPortalItem.FileExtension; } }

        public DateTime LastModifiedDate { get { return ThisPortalItem.LastModifiedDate; } }

        public DateTime CreationDate { get { return ThisPortalItem.CreationDate; } }

        public double FileSize { get { return ThisPortalItem.FileSize; } }

        public ImageSource Icon { get { return ThisPortalItem.Icon; } }

        private bool _isDraggedOver;
        public bool IsDraggedOver
        {
            get { return _isDraggedOver; }
            set { SetProperty(ref _isDraggedOver, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // TextHeight depends on IsSelected, so its notification is raised too, and that
                // triggers another save.
                SetProperty(ref _isSelected, value);
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TextHeight"));
            }
        }

        public double TextHeight
        {
            get
            {
                if (IsSelected && ShowFullFileNameOnSelection)
                {
                    // NaN means automatic size in WPF, so a selected item's text grows to fit;
                    // otherwise it is held at 35.
                    return double.NaN;
                }
                return 35;
            }
        }

        public string TextColor
        {
            get
            {
                // Falls back to white, as the string '#FFFFFFFF', when the portal has no
                // foreground colour.
                var result = _associatedPortal.ContentAreaForegroundColor;
                if (result == null)
                {
                    result = Colors.White.ToString();
                }
                return result;
            }
        }

        private bool _isBeingRenamed = false;
        public bool IsBeingRenamed
        {
            get { return _isBeingRenamed; }
            set
            {
                // The owning portal cannot be minimized while a rename is in progress.
                // IsMinimizable is set on every assignment, even an unchanged one.
                if (value == true)
                {
                    _associatedPortal.IsMinimizable = false;
                }
                else
                {
                    _associatedPortal.IsMinimizable = true;
                }
                this.SetProperty(ref _isBeingRenamed, value);
            }
        }

        private bool _isDraggedOverForRearrangeLeft;
        public bool IsDraggedOverForRearrangeLeft
        {
            get { return _isDraggedOverForRearrangeLeft; }
            set { this.SetProperty(ref _isDraggedOverForRearrangeLeft, value); }
        }

        private bool _isDraggedOverForRearrangeRight;
        public bool IsDraggedOverForRearrangeRight
        {
            get { return _isDraggedOverForRearrangeRight; }
            set { this.SetProperty(ref _isDraggedOverForRearrangeRight, value); }
        }

        public double Opacity
        {
            get
            {
                // Reads the file attributes on each call, so a hidden item is drawn at half
                // opacity only while ShowHiddenFilesTransparent is on.
                if (GlobalSettings.Instance.ShowHiddenFilesTransparent)
                {
                    if (File.GetAttributes(FullPath).HasFlag(FileAttributes.Hidden))
                    {
                        return 0.5;
                    }
                    return 1;
                }
                return 1;
            }
        }
    }
}
