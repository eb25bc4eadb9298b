/*
 * Drives one desktop portal window, a view model that mirrors a folder's files and folders as
 * PortalItemViewModel entries, sends user commands on to shell file operations and exposes the
 * portal's appearance and behaviour settings. Data enters through Initialize, which starts a
 * FileSystemWatcher on the portal folder and calls PopulatePortal. Watcher events are marshalled
 * back to the UI thread and repopulate the list, while a background task fetches icons. The list
 * is shown through a CollectionViewSource whose filter and sort descriptions come from Filter and
 * RefreshSort. Most setting properties resolve the portal's own value against an app-wide default
 * and write back through UpdateSetting, and once the window-loaded command sets Loaded, each
 * OnPropertyChanged call saves all portals.
 */
using GongSolutions.Wpf.DragDrop;
using Microsoft.VisualBasic.FileIO;
using Portals.Model;
using Portals.Model.Enum;
using Portals.Services;
using Portals.Static;
using Portals.Utils;
using Portals.Views;
using Melsatix;
using Portals.Win32;
using Prism.Commands;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.AppCenter.Analytics;
using Portals.Win32.Enums;
using DragDrop = GongSolutions.Wpf.DragDrop.DragDrop;
using FileSystem = Microsoft.VisualBasic.FileIO.FileSystem;

namespace Portals.ViewModels
{
    /// <summary>
    /// Acts as the drop target for the item list and as the drag-info builder, so drags that start
    /// on items can carry file paths. Both roles read SelectedItems and CustomSortEditModeEnabled,
    /// the same state the commands below use.
    /// </summary>
    public class PortalWindowViewModel : Bindable, IDropTarget, IDragInfoBuilder
    {
        /// <summary>
        /// Assigned by the view. The header and content mouse-move commands call it while the left
        /// button is held so the window follows the pointer; the null-conditional calls mean
        /// nothing moves before the view assigns it.
        /// </summary>
        public Action DragMoveWindow;
        /// <summary>
        /// Invoked by ClosePortal after the portal has been removed from the portal list, to close
        /// the window itself. ClosePortal calls it directly, so the view must assign it before a
        /// close can run.
        /// </summary>
        public Action Close;

        /// <summary>
        /// True from the moment a header or content press turns into a window drag until the next
        /// header mouse-up. PortalHeaderMouseUpCommand reads it so that the release which ends a
        /// move does not also toggle expand/minimize.
        /// </summary>
        private bool _dragging = false;

        #pragma warning disable CA1416
        /// <summary>
        /// Read from the license held by the settings service on every access; the property raises
        /// no change notification of its own.
        /// </summary>
        public bool IsLicensed => _serviceProvider.SettingsService.License.IsLicensed;
        #pragma warning restore CA1416
        
        #region Commands
        private DelegateCommand<Window> _windowLoadedCommand;
        /// <summary>
        /// Every command in this class is created on first access and then cached in its backing
        /// field, so bindings always receive the same instance.
        /// </summary>
        public DelegateCommand<Window> WindowLoadedCommand => _windowLoadedCommand ?? (_windowLoadedCommand = new DelegateCommand<Window>(ExecuteWindowLoadedCommand));

        /// <summary>
        /// Hands the window to the window service, Initialize first and then the three adjustment
        /// calls. Loaded is set last, so OnPropertyChanged only starts persisting portals once the
        /// window is set up.
        /// </summary>
        void ExecuteWindowLoadedCommand(Window window)
        {
            _serviceProvider.WindowService.Initialize(window);
            _serviceProvider.WindowService.MoveToBottom(window);
            _serviceProvider.WindowService.SetAsToolWindow(window);
            _serviceProvider.WindowService.DisableShowDesktop(window);
            Loaded = true;
        }

        private DelegateCommand _windowGotKeyboardFocusCommand;
        public DelegateCommand WindowGotKeyboardFocusCommand => _windowGotKeyboardFocusCommand ?? (_windowGotKeyboardFocusCommand = new DelegateCommand(ExecuteWindowGotKeyboardFocusCommand));

        /// <summary>
        /// Both focus commands re-check the folder. A folder that reappears while the portal shows
        /// its error clears IsError as soon as the window gets focus, and one that has vanished
        /// sets it.
        /// </summary>
        void ExecuteWindowGotKeyboardFocusCommand()
        {
            CheckForPortalError();
        }

        private DelegateCommand _windowGotLogicalFocusCommand;
        public DelegateCommand WindowGotLogicalFocusCommand => _windowGotLogicalFocusCommand ?? (_windowGotLogicalFocusCommand = new DelegateCommand(ExecuteWindowGotLogicalFocusCommand));

        /// <summary>
        /// Same check as the keyboard-focus command, run when the window gets logical focus.
        /// </summary>
        void ExecuteWindowGotLogicalFocusCommand()
        {
            CheckForPortalError();
        }
        
        private DelegateCommand _sortByNameCommand;
        public DelegateCommand SortByNameCommand => _sortByNameCommand ?? (_sortByNameCommand = new DelegateCommand(ExecuteSortByNameCommand));

        /// <summary>
        /// Each sort command only sets SortType; the SortType setter stores the choice, calls
        /// RefreshSort and raises the notification that saves the portal.
        /// </summary>
        void ExecuteSortByNameCommand()
        {
            SortType = PortalSortType.Name;
        }

        private DelegateCommand _sortByLastModifiedDateCommand;
        public DelegateCommand SortByLastModifiedDateCommand => _sortByLastModifiedDateCommand ?? (_sortByLastModifiedDateCommand = new DelegateCommand(ExecuteSortByLastModifiedDateCommand));

        void ExecuteSortByLastModifiedDateCommand()
        {
            SortType = PortalSortType.LastModifiedDate;
        }

        private DelegateCommand _sortByFileSizeCommand;
        public DelegateCommand SortByFileSizeCommand => _sortByFileSizeCommand ?? (_sortByFileSizeCommand = new DelegateCommand(ExecuteSortByFileSizeCommand));

        void ExecuteSortByFileSizeCommand()
        {
            SortType = PortalSortType.FileSize;
        }

        private DelegateCommand _sortByCreationDateCommand;
        public DelegateCommand SortByCreationDateCommand => _sortByCreationDateCommand ?? (_sortByCreationDateCommand = new DelegateCommand(ExecuteSortByCreationDateCommand));

        void ExecuteSortByCreationDateCommand()
        {
            SortType = PortalSortType.CreationDate;
        }

        private DelegateCommand _sortByTypeCommand;
        public DelegateCommand SortByTypeCommand => _sortByTypeCommand ?? (_sortByTypeCommand = new DelegateCommand(ExecuteSortByTypeCommand));

        /// <summary>
        /// Type sorting orders by FileExtension and then by Name within each extension; see
        /// RefreshSort.
        /// </summary>
        void ExecuteSortByTypeCommand()
        {
            SortType = PortalSortType.Type;
        }

        private DelegateCommand _reconnectPortalCommand;
        public DelegateCommand ReconnectPortalCommand => _reconnectPortalCommand ?? (_reconnectPortalCommand = new DelegateCommand(ExecuteReconnectPortalCommand));

        /// <summary>
        /// The portal is re-pointed only when the chosen folder exists. The set-up then runs again,
        /// so the folder watcher follows the new folder (it starts only on a folder that exists),
        /// the list is rebuilt and the title refreshed before the error flag is cleared.
        /// </summary>
        void ExecuteReconnectPortalCommand()
        {
            // The dialog result is not checked. On cancel SelectedPath stays empty,
            // Directory.Exists returns false for an empty path, and nothing below runs.
            System.Windows.Forms.FolderBrowserDialog folderPathSelector = new System.Windows.Forms.FolderBrowserDialog();
            folderPathSelector.ShowDialog();
            var selectedFolderPath = folderPathSelector.SelectedPath;

            if (Directory.Exists(selectedFolderPath))
            {
                // The model path is written first because Initialize and PopulatePortal both read
                // ThisPortal.PortalPath.
                ThisPortal.PortalPath.Value = selectedFolderPath;

                // _thisWindow is passed back in, so the window reference from the first Initialize
                // call is kept.
                Initialize(_thisWindow);
                
                NotifyPropertyChanged(nameof(Title));
                IsError = false;
            }
        }

        private DelegateCommand _customizePortalCommand;
        public DelegateCommand CustomizePortalCommand => _customizePortalCommand ?? (_customizePortalCommand = new DelegateCommand(ExecuteCustomizePortalCommand));

        void ExecuteCustomizePortalCommand()
        {
            #pragma warning disable CA1416
            // Opens the customization dialog modally and passes this view model, so the dialog
            // reads and sets the properties of this portal.
            CustomizePortalWindow customizeWindow = new CustomizePortalWindow(this);
            customizeWindow.ShowDialog();
            #pragma warning restore CA1416
        }

        private DelegateCommand _closePortalCommand;
        public DelegateCommand ClosePortalCommand => _closePortalCommand ?? (_closePortalCommand = new DelegateCommand(ExecuteClosePortalCommand));

        void ExecuteClosePortalCommand()
        {
            // Whether to ask first comes from the app-wide PromptBeforeClosingPortal setting, not
            // from a per-portal one.
            ClosePortal(_serviceProvider.SettingsService.AppSettings.PromptBeforeClosingPortal.Value);
        }

        private DelegateCommand _hidePortalCommand;
        public DelegateCommand HidePortalCommand => _hidePortalCommand ?? (_hidePortalCommand = new DelegateCommand(ExecuteHidePortalCommand));

        void ExecuteHidePortalCommand()
        {
            // Only the stored IsHidden setting changes here; nothing in this class closes the
            // window or stops the watcher.
            IsHidden = true;
        }

        private DelegateCommand _toggleLockedCommand;
        public DelegateCommand ToggleLockedCommand => _toggleLockedCommand ?? (_toggleLockedCommand = new DelegateCommand(ExecuteToggleLockedCommand));

        void ExecuteToggleLockedCommand()
        {
            // Flips the stored lock setting, which UpdateSetting writes to the portal model.
            IsLocked = !IsLocked;
        }

        private DelegateCommand _expandMinimizeCommand;
        public DelegateCommand ExpandMinimizeCommand => _expandMinimizeCommand ?? (_expandMinimizeCommand = new DelegateCommand(ExecuteExpandMinimizeCommand));

        void ExecuteExpandMinimizeCommand()
        {
            // IsExpanded lives only in this view model, not in the portal model, so
            // expand/minimize state is not among the values UpdateSetting stores.
            IsExpanded = !IsExpanded;
        }

        private DelegateCommand _portalContentsChangedCommand;
        public DelegateCommand PortalContentsChangedCommand => _portalContentsChangedCommand ?? (_portalContentsChangedCommand = new DelegateCommand(ExecutePortalContentsChangedCommand));

        /// <summary>
        /// FileSystemWatcher raises its events on thread-pool threads while Items is bound to the
        /// UI, so the repopulation is marshalled onto the UI dispatcher. Invoke blocks the watcher
        /// thread until PopulatePortal finishes, and each event triggers its own repopulation, so a
        /// burst of events runs it several times.
        /// </summary>
        void ExecutePortalContentsChangedCommand()
        {
            Application.Current.Dispatcher.Invoke(() => { PopulatePortal(); });
        }

        private DelegateCommand<MouseEventArgs> _headerMouseMoveCommand;
        public DelegateCommand<MouseEventArgs> HeaderMouseMoveCommand => _headerMouseMoveCommand ?? (_headerMouseMoveCommand = new DelegateCommand<MouseEventArgs>(ExecuteHeaderMouseMoveCommand));

        /// <summary>
        /// Any move with the left button held over the header counts as a drag. _dragging is set
        /// before DragMoveWindow so the mouse-up that follows does not toggle expand/minimize.
        /// </summary>
        void ExecuteHeaderMouseMoveCommand(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _dragging = true;
                DragMoveWindow?.Invoke();
            }
        }

        private DelegateCommand<MouseEventArgs> _portalContentBackgroundMouseMove;
        public DelegateCommand<MouseEventArgs> PortalContentBackgroundMouseMove => _portalContentBackgroundMouseMove ?? (_portalContentBackgroundMouseMove = new DelegateCommand<MouseEventArgs>(ExecutePortalContentBackgroundMouseMove));

        /// <summary>
        /// A press on empty content moves the window only when no item is selected and the setting
        /// allows it; with any item selected the move is left to the list.
        /// </summary>
        void ExecutePortalContentBackgroundMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && SelectedItems.Count == 0 && AllowDragMovePortalFromContentArea)
            {
                _dragging = true;
                DragMoveWindow?.Invoke();
            }
        }

        private DelegateCommand<KeyboardFocusChangedEventArgs> _portalContentLostKeyboardFocusCommand;
        public DelegateCommand<KeyboardFocusChangedEventArgs> PortalContentLostKeyboardFocusCommand => _portalContentLostKeyboardFocusCommand ?? (_portalContentLostKeyboardFocusCommand = new DelegateCommand<KeyboardFocusChangedEventArgs>(ExecutePortalContentLostKeyboardFocusCommand));

        /// <summary>
        /// Selection is cleared when keyboard focus leaves the list for anything other than an
        /// item, the list itself or a context menu. Keeping it for a ContextMenu lets menu commands
        /// still act on the selected items.
        /// </summary>
        void ExecutePortalContentLostKeyboardFocusCommand(KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus is not ListBoxItem && e.NewFocus is not ListBox && e.NewFocus is not ContextMenu)
            {
                UnselectAll();
            }
        }

        private DelegateCommand<MouseButtonEventArgs> _portalContentMouseLeftButtonDownCommand;
        public DelegateCommand<MouseButtonEventArgs> PortalContentMouseLeftButtonDownCommand => _portalContentMouseLeftButtonDownCommand ?? (_portalContentMouseLeftButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(ExecutePortalContentMouseLeftButtonDownCommand));

        /// <summary>
        /// When the click's original source is the ScrollViewer itself rather than an element
        /// inside an item, the press landed on blank space, so everything is deselected.
        /// </summary>
        void ExecutePortalContentMouseLeftButtonDownCommand(MouseButtonEventArgs e)
        {
            if (e.OriginalSource is ScrollViewer)
            {
                UnselectAll();
            }
        }
        
        /// <summary>
        /// Hold the drag-drop value and its override flag from before custom-sort edit mode, so
        /// leaving the mode restores both, including whether the portal followed the app-wide
        /// value.
        /// </summary>
        private bool _savedDragDropEnabledValue;
        private bool _savedDragDropEnabledOverriddenValue;
        
        private DelegateCommand _enableCustomSortEditModeCommand;
        public DelegateCommand EnableCustomSortEditModeCommand => _enableCustomSortEditModeCommand ?? (_enableCustomSortEditModeCommand = new DelegateCommand(ExecuteEnableCustomSortEditModeCommand));

        /// <summary>
        /// Entering edit mode also switches the portal to its custom order, because the
        /// CustomSortOrderEnabled setter sets SortType. The current drag-drop values are saved
        /// before the two assignments below force drag-and-drop on for this portal.
        /// </summary>
        void ExecuteEnableCustomSortEditModeCommand()
        {
            CustomSortOrderEnabled = true;
            CustomSortEditModeEnabled = true;
            
            _savedDragDropEnabledValue = DragDropEnabled;
            _savedDragDropEnabledOverriddenValue = DragDropEnabledOverridden;
            DragDropEnabled = true;
            DragDropEnabledOverridden = true;
        }

        private DelegateCommand _exitCustomSortEditModeCommand;
        public DelegateCommand ExitCustomSortEditModeCommand => _exitCustomSortEditModeCommand ?? (_exitCustomSortEditModeCommand = new DelegateCommand(ExecuteExitCustomSortEditModeCommand));

        /// <summary>
        /// CustomSortOrderEnabled stays on, so the reordered list keeps its custom order after
        /// editing ends; only the two drag-drop values are put back.
        /// </summary>
        void ExecuteExitCustomSortEditModeCommand()
        {
            CustomSortEditModeEnabled = false;
            DragDropEnabled = _savedDragDropEnabledValue;
            DragDropEnabledOverridden = _savedDragDropEnabledOverriddenValue;
        }

        private DelegateCommand _openSelectedFilesCommand;
        public DelegateCommand OpenSelectedFilesCommand => _openSelectedFilesCommand ?? (_openSelectedFilesCommand = new DelegateCommand(ExecuteOpenSelectedFilesCommand));

        /// <summary>
        /// SelectedItems is rebuilt from Items on each access, so the paths match the current
        /// selection. With nothing selected an empty array goes to the file service.
        /// </summary>
        void ExecuteOpenSelectedFilesCommand()
        {
            OpenItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
        }

        private DelegateCommand<MenuItem> _showWindowsContextMenuCommand;
        public DelegateCommand<MenuItem> ShowWindowsContextMenuCommand => _showWindowsContextMenuCommand ?? (_showWindowsContextMenuCommand = new DelegateCommand<MenuItem>(ExecuteShowWindowsContextMenuCommand));

        /// <summary>
        /// The pointer position is taken relative to the menu item, converted to screen coordinates
        /// and truncated to whole pixels for the shell menu. Example: a screen point of (812.6,
        /// 340.2) becomes (812, 340). A null menu item shows nothing.
        /// </summary>
        void ExecuteShowWindowsContextMenuCommand(MenuItem menuItem)
        {
            if(menuItem != null)
            {
                var menuItemScreenPoint = menuItem.PointToScreen(Mouse.GetPosition(menuItem));
                ShowWindowsContextMenu(SelectedItems, new System.Drawing.Point((int)menuItemScreenPoint.X, (int)menuItemScreenPoint.Y));
                
            }
        }

        private DelegateCommand _showItemPropertiesCommand;
        public DelegateCommand ShowItemPropertiesCommand => _showItemPropertiesCommand ?? (_showItemPropertiesCommand = new DelegateCommand(ExecuteShowItemPropertiesCommand));

        void ExecuteShowItemPropertiesCommand()
        {
            // Shows the shell property sheet for the selected paths, with the portal folder as
            // their parent.
            ShowItemProperties(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
        }

        private DelegateCommand _deleteSelectedItemsCommand;
        public DelegateCommand DeleteSelectedItemsCommand => _deleteSelectedItemsCommand ?? (_deleteSelectedItemsCommand = new DelegateCommand(ExecuteDeleteSelectedItemsCommand));

        void ExecuteDeleteSelectedItemsCommand()
        {
            // Goes through FileIOService.DeleteFiles; Shift+Del in the key handler uses
            // DeleteFilesPermanently instead when the setting allows it.
            DeleteItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
        }

        private DelegateCommand _copySelectedFilesCommand;
        public DelegateCommand CopySelectedFilesCommand => _copySelectedFilesCommand ?? (_copySelectedFilesCommand = new DelegateCommand(ExecuteCopySelectedFilesCommand));

        void ExecuteCopySelectedFilesCommand()
        {
            // Copy and cut both pass the selected paths together with the portal folder as their
            // parent.
            CopyItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
        }

        private DelegateCommand _cutSelectedFilesCommand;
        public DelegateCommand CutSelectedFilesCommand => _cutSelectedFilesCommand ?? (_cutSelectedFilesCommand = new DelegateCommand(ExecuteCutSelectedFilesCommand));

        void ExecuteCutSelectedFilesCommand()
        {
            CutItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
        }

        private DelegateCommand _pasteCommand;
        public DelegateCommand PasteCommand => _pasteCommand ?? (_pasteCommand = new DelegateCommand(ExecutePasteCommand));

        void ExecutePasteCommand()
        {
            // Pastes into the portal folder itself, not into a selected subfolder.
            Paste();
        }

        private DelegateCommand _refreshPortalCommand;
        public DelegateCommand RefreshPortalCommand => _refreshPortalCommand ?? (_refreshPortalCommand = new DelegateCommand(ExecuteRefreshPortalCommand));

        void ExecuteRefreshPortalCommand()
        {
            // PopulatePortal only adds and removes entries and loads icons for the new ones. The
            // two NotifyAll steps then make this view model and every item re-read their
            // properties, so changes to files already listed also show.
            PopulatePortal();
            NotifyAll();
            foreach (var pivm in Items)
            {
                pivm.NotifyAll();
            }
        }

        private DelegateCommand _openPortalFolderCommand;
        public DelegateCommand OpenPortalFolderCommand => _openPortalFolderCommand ?? (_openPortalFolderCommand = new DelegateCommand(ExecuteOpenPortalFolderCommand));

        void ExecuteOpenPortalFolderCommand()
        {
            try
            {
                // Opens the portal folder itself, passing its parent as the folder it lives in.
                // For a drive root Directory.GetParent returns null, so reading FullName throws
                // and the message box reports it.
                OpenItems(new[] { ThisPortal.PortalPath.Value }, Directory.GetParent(ThisPortal.PortalPath.Value).FullName );
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occurred.\n" + e.Message, "Error", MessageBoxButton.OK ,MessageBoxImage.Error);
            }
        }

        private DelegateCommand _newFolderCommand;
        public DelegateCommand NewFolderCommand => _newFolderCommand ?? (_newFolderCommand = new DelegateCommand(ExecuteNewFolderCommand));

        void ExecuteNewFolderCommand()
        {
            NewFolder();
        }

        private DelegateCommand _renameSelectedFileCommand;
        public DelegateCommand RenameSelectedFileCommand => _renameSelectedFileCommand ?? (_renameSelectedFileCommand = new DelegateCommand(ExecuteRenameSelectedFileCommand));

        void ExecuteRenameSelectedFileCommand()
        {
            // Only the first selected item enters rename mode, first in Items order rather than in
            // displayed order. RenameText is seeded with the current name before RenameActive
            // turns on, so the editor opens showing that name.
            if (SelectedItems.Count > 0)
            {
                SelectedItems[0].RenameText = SelectedItems[0].Name;
                SelectedItems[0].RenameActive = true;
            }
        }

        private DelegateCommand _portalHeaderMouseUpCommand;
        public DelegateCommand PortalHeaderMouseUpCommand => _portalHeaderMouseUpCommand ?? (_portalHeaderMouseUpCommand = new DelegateCommand(ExecutePortalHeaderMouseUpCommand));

        void ExecutePortalHeaderMouseUpCommand()
        {
            // A plain click toggles expand/minimize when the setting allows it, while a release
            // that ends a window drag does not. _dragging is reset on every release so the next
            // click starts clean.
            if (ClickHeaderToExpandMinimize && !_dragging)
            {
                ExpandMinimizeCommand.Execute();
            }

            _dragging = false;
        }

        private DelegateCommand _renamePortalCommand;
        public DelegateCommand RenamePortalCommand => _renamePortalCommand ?? (_renamePortalCommand = new DelegateCommand(ExecuteRenamePortalCommand));

        void ExecuteRenamePortalCommand()
        {
            RenamePortal();
        }

        private DelegateCommand<KeyEventArgs> _portalContentKeyDownCommand;
        public DelegateCommand<KeyEventArgs> PortalContentKeyDownCommand => _portalContentKeyDownCommand ?? (_portalContentKeyDownCommand = new DelegateCommand<KeyEventArgs>(ExecutePortalContentKeyDownCommand));

        /// <summary>
        /// Keys are tested in order and each handled branch returns. Modifier tests use a bit mask,
        /// so Ctrl+Shift+C still copies, and Shift+Delete is matched before plain Delete, which
        /// therefore only sees Delete without Shift.
        /// </summary>
        void ExecutePortalContentKeyDownCommand(KeyEventArgs e)
        {
            bool isCtrlKeyDown = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            bool isShiftKeyDown = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            
            if (e.Key == Key.C && isCtrlKeyDown)
            {
                CopyItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
                return;
            }
            else if (e.Key == Key.X && isCtrlKeyDown)
            {
                CutItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
                return;
            }
            else if (e.Key == Key.V && isCtrlKeyDown)
            {
                Paste();
                return;
            }
            else if (e.Key == Key.Delete && isShiftKeyDown)
            {
                // Permanent deletion depends on an app-wide setting; without it the user gets a
                // notice and nothing is deleted.
                if (_serviceProvider.SettingsService.AppSettings.ShiftDeleteToSkipRecycleBin.Value)
                {
                    DeleteFilesPermanently(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray());  
                }
                else
                {
                    _serviceProvider.MessageBoxService.ShowMessage("Not Enabled", "To use Shift+Del to permanently delete items. Enable it in the settings.");
                }
                return;
            }
            else if (e.Key == Key.Delete)
            {
                DeleteItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
                return;
            }
            else if (e.Key == Key.F2)
            {
                ExecuteRenameSelectedFileCommand();
                return;
            }
            else if(e.Key == Key.Return)
            {
                // Enter first ends every active rename. continueFileOpen becomes true when any
                // item was renaming, and in that case the method returns without opening anything;
                // only when no rename was active does Enter open the selection.
                bool continueFileOpen = false;
                
                foreach (var pivm in Items)
                {
                    if (pivm.RenameActive)
                    {
                        continueFileOpen = true;
                    }
                    
                    pivm.RenameActive = false;
                }

                if (continueFileOpen)
                {
                    return;
                }
                
                OpenItems(SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value);
                return;
            }
            else if (e.Key == Key.F && isCtrlKeyDown)
            {
                // Ctrl+F opens the same search input as SearchPortalCommand.
                SearchPortal();
            }
        }

        private DelegateCommand _resetAllSettingsCommand;
        public DelegateCommand ResetAllSettingsCommand => _resetAllSettingsCommand ?? (_resetAllSettingsCommand = new DelegateCommand(ExecuteResetAllSettingsCommand));

        void ExecuteResetAllSettingsCommand()
        {
            // Only the Yes callback runs the reset; the No callback is null. The whole Settings
            // object is replaced, so every per-portal value and override flag takes the defaults
            // of a new Settings, and NotifyAll makes all bound properties re-read.
            _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", "Are you sure you want to reset all styling? This cannot be undone.", 
                () =>
                {
                    ThisPortal.Settings = new Settings();
                    NotifyAll();
                }, null);
        }

        private DelegateCommand<MouseEventArgs> _windowMouseEnterCommand;
        public DelegateCommand<MouseEventArgs> WindowMouseEnterCommand => _windowMouseEnterCommand ?? (_windowMouseEnterCommand = new DelegateCommand<MouseEventArgs>(ExecuteWindowMouseEnterCommand));

        /// <summary>
        /// Shared by the hover commands: set on enter, cleared on leave, and read after the 250 ms
        /// wait and when a context menu closes.
        /// </summary>
        private bool _mouseOver = false;
        
        /// <summary>
        /// Waits 250 ms and expands only if the pointer is still inside. A quick pass over the
        /// window does not expand it. The wait is awaited, so the leave event runs meanwhile.
        /// </summary>
        async void ExecuteWindowMouseEnterCommand(MouseEventArgs e)
        {
            _mouseOver = true;
            
            if (AutoExpandMinimizeOnHover)
            {
                await Task.Delay(250);
                if (_mouseOver)
                {
                    IsExpanded = true;
                }
            }
        }

        private DelegateCommand<MouseEventArgs> _windowMouseLeaveCommand;
        public DelegateCommand<MouseEventArgs> WindowMouseLeaveCommand => _windowMouseLeaveCommand ?? (_windowMouseLeaveCommand = new DelegateCommand<MouseEventArgs>(ExecuteWindowMouseLeaveCommand));

        void ExecuteWindowMouseLeaveCommand(MouseEventArgs e)
        {
            // Cleared first, so an enter that is still inside its 250 ms wait finds it false and
            // does not expand.
            _mouseOver = false;
            
            if (AutoExpandMinimizeOnHover)
            {
                // A leave reported at window position (0, 0) exactly is ignored and the portal
                // stays expanded. If the pointer really has gone, a later leave or
                // ContextMenuClosedCommand collapses it.
                if (e.GetPosition(null).X == 0 && e.GetPosition(null).Y == 0)
                {
                    return;
                }
                
                IsExpanded = false;
            }
        }
        
        private DelegateCommand _contextMenuClosedCommand;
        public DelegateCommand ContextMenuClosedCommand => _contextMenuClosedCommand ?? (_contextMenuClosedCommand = new DelegateCommand(ExecuteContextMenuClosedCommand));

        void ExecuteContextMenuClosedCommand()
        {
            // After a context menu closes, the portal collapses only if hover mode is on and the
            // last mouse event was a leave.
            if (AutoExpandMinimizeOnHover && !_mouseOver)
            {
                IsExpanded = false;
            }
        }
        
        private DelegateCommand _selectHeaderBackgroundImageCommand;
        public DelegateCommand SelectHeaderBackgroundImageCommand => _selectHeaderBackgroundImageCommand ?? (_selectHeaderBackgroundImageCommand = new DelegateCommand(ExecuteSelectHeaderBackgroundImageCommand));

        void ExecuteSelectHeaderBackgroundImageCommand()
        {
            // Only .png files are offered. The path is stored only when the dialog returns OK, so
            // cancelling keeps the previous image.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Images|*.png";            
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                HeaderBackgroundImagePath = openFileDialog.FileName;
        }

        private DelegateCommand _selectContentBackgroundImageCommand;
        public DelegateCommand SelectContentBackgroundImageCommand => _selectContentBackgroundImageCommand ?? (_selectContentBackgroundImageCommand = new DelegateCommand(ExecuteSelectContentBackgroundImageCommand));

        void ExecuteSelectContentBackgroundImageCommand()
        {
            // Same flow as the header image picker, for the content background.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Images|*.png";            
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                ContentBackgroundImagePath = openFileDialog.FileName;
        }

        private DelegateCommand _searchPortalCommand;
        public DelegateCommand SearchPortalCommand => _searchPortalCommand ?? (_searchPortalCommand = new DelegateCommand(ExecuteSearchPortalCommand));

        void ExecuteSearchPortalCommand()
        {
            SearchPortal();
        }

        #endregion
        
        private string _renameTextBoxText = "";
        public string RenameTextBoxText
        {
            get => _renameTextBoxText;
            set => SetProperty(ref _renameTextBoxText, value);
        }

        /// <summary>
        /// Set by CheckForPortalError on every check, true while the portal folder does not exist.
        /// ExecuteReconnectPortalCommand clears it after re-pointing the portal.
        /// </summary>
        private bool _isError = false;
        public bool IsError
        {
            get => _isError;
            set => SetProperty(ref _isError, value);
        }

        /// <summary>
        /// Drag counterpart of _mouseOver: set on drag enter, cleared on drag leave, and read after
        /// the enter delay.
        /// </summary>
        private bool _dragOver = false;
        
        #region Commands

        private DelegateCommand _portalWindowDragEnterCommand;

        public DelegateCommand PortalWindowDragEnterCommand =>
            _portalWindowDragEnterCommand ?? (_portalWindowDragEnterCommand = new DelegateCommand(ExecutePortalWindowDragEnterCommand));

        /// <summary>
        /// Like the mouse-enter command, expansion waits 250 ms and happens only if the drag is
        /// still over the window. An already expanded portal skips the wait entirely.
        /// </summary>
        async void ExecutePortalWindowDragEnterCommand()
        {
            _dragOver = true;
            if (AutoExpandMinimizeOnHover && !IsExpanded)
            {
                await Task.Delay(250);
                if (_dragOver)
                {
                    IsExpanded = true;
                }
            }
        }

        private DelegateCommand _portalWindowDragLeaveCommand;

        public DelegateCommand PortalWindowDragLeaveCommand => _portalWindowDragLeaveCommand ?? (_portalWindowDragLeaveCommand = new DelegateCommand(ExecutePortalWindowDragLeaveCommand));

        /// <summary>
        /// Collapses at once, with no delay, when hover mode is on; a pending enter task then finds
        /// _dragOver false and does not re-expand.
        /// </summary>
        void ExecutePortalWindowDragLeaveCommand()
        {
            _dragOver = false;
    
            if (AutoExpandMinimizeOnHover && IsExpanded)
            {
                IsExpanded = false;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The portal's own Settings object, not resolved values; the typed properties below
        /// resolve each value against the app-wide defaults.
        /// </summary>
        public Settings PortalSettings => ThisPortal.Settings;

        /// <summary>
        /// Width and Height are stored on the portal model. Both also raise ContentHeight because
        /// it is computed from them.
        /// </summary>
        public double Width
        {
            get => ThisPortal.Width.Value;
            set => this.UpdateSetting(ThisPortal.Width, value, nameof(Width), nameof(ContentHeight));
        }
        
        public double Height
        {
            get => ThisPortal.Height.Value;
            set => this.UpdateSetting(ThisPortal.Height, value, nameof(Height), nameof(ContentHeight));
        }

        /// <summary>
        /// Window position, stored on the portal model that SavePortals writes.
        /// </summary>
        public double PositionTop
        {
            get => ThisPortal.PositionTop.Value;
            set => this.UpdateSetting(ThisPortal.PositionTop, value, nameof(PositionTop));
        }

        public double PositionLeft
        {
            get => ThisPortal.PositionLeft.Value;
            set => this.UpdateSetting(ThisPortal.PositionLeft, value, nameof(PositionLeft));
        }

        /// <summary>
        /// Last segment of the portal path. Example: C:\Portals\Work gives Work, while a drive root
        /// such as C:\ gives C:\ itself.
        /// </summary>
        public string FolderName => new DirectoryInfo(ThisPortal.PortalPath.Value).Name;

        /// <summary>
        /// Falls back to the folder name while no display name is stored, so an empty or null value
        /// never shows as blank. Setting it also raises Title, since Title returns DisplayName when
        /// UseDisplayName is on.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if(!string.IsNullOrEmpty(ThisPortal.DisplayName.Value))
                {
                    return ThisPortal.DisplayName.Value;
                }

                return FolderName;
            }

            set => this.UpdateSetting(ThisPortal.DisplayName, value, nameof(DisplayName), nameof(Title));
        }
        
        public bool IsLocked
        {
            get => ThisPortal.IsLocked.Value;
            set => this.UpdateSetting(ThisPortal.IsLocked, value, nameof(IsLocked));
        }

        public bool IsHidden
        {
            get => ThisPortal.IsHidden.Value;
            set => this.UpdateSetting(ThisPortal.IsHidden, value, nameof(IsHidden));
        }

        /// <summary>
        /// Turning custom order on switches SortType to CustomSortOrder, and turning it off falls
        /// back to Name; the SortType setter then re-sorts the view.
        /// </summary>
        public bool CustomSortOrderEnabled
        {
            get => ThisPortal.CustomSortOrderEnabled.Value;
            set
            {
                this.UpdateSetting(ThisPortal.CustomSortOrderEnabled, value, nameof(CustomSortOrderEnabled));
                SortType = value ? PortalSortType.CustomSortOrder : PortalSortType.Name;
            }
        }
        
        /// <summary>
        /// The appearance properties from here on share one pattern: the getter passes the portal's
        /// own setting and the app-wide default to GetSettingValue, the setter stores through
        /// UpdateSetting with the names to raise, and the matching Overridden property flips
        /// IsOverridden on the portal setting and raises both names so bound controls re-read the
        /// resolved value.
        /// </summary>
        public double CornerRadius
        {
            get => this.GetSettingValue(ThisPortal.Settings.CornerRadius, _serviceProvider.SettingsService.AppSettings.PortalSettings.CornerRadius);
            set => this.UpdateSetting(ThisPortal.Settings.CornerRadius, value, nameof(CornerRadius));
        }

        public bool CornerRadiusOverridden
        {
            get => ThisPortal.Settings.CornerRadius.IsOverridden;
            set
            {
                ThisPortal.Settings.CornerRadius.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CornerRadiusOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CornerRadius)));
            }
        }

        /// <summary>
        /// Also raises HeaderHeightPlusBorderThickness, because that sum counts the border twice.
        /// </summary>
        public double BorderThickness
        {
            get => this.GetSettingValue(ThisPortal.Settings.BorderThickness, _serviceProvider.SettingsService.AppSettings.PortalSettings.BorderThickness);
            set => this.UpdateSetting(ThisPortal.Settings.BorderThickness, value, nameof(BorderThickness), nameof(HeaderHeightPlusBorderThickness));
        }

        public bool BorderThicknessOverridden
        {
            get => ThisPortal.Settings.BorderThickness.IsOverridden;
            set
            {
                ThisPortal.Settings.BorderThickness.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderThicknessOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderThickness)));
            }
        }

        public string BorderColor
        {
            get => this.GetSettingValue(ThisPortal.Settings.BorderColor, _serviceProvider.SettingsService.AppSettings.PortalSettings.BorderColor);
            set => this.UpdateSetting(ThisPortal.Settings.BorderColor, value, nameof(BorderColor));
        }

        public bool BorderColorOverridden
        {
            get => ThisPortal.Settings.BorderColor.IsOverridden;
            set
            {
                ThisPortal.Settings.BorderColor.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderColorOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderColor)));
            }
        }

        public Dock HeaderDock
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderDock, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderDock);
            // The header position decides which window dimension ContentHeight subtracts from, so
            // both derived sizes are raised with it.
            set => this.UpdateSetting(ThisPortal.Settings.HeaderDock, value, nameof(HeaderDock), nameof(ContentHeight), nameof(HeaderHeightPlusBorderThickness));
        }

        public bool HeaderDockOverridden
        {
            get => ThisPortal.Settings.HeaderDock.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderDock.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderDockOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderDock)));
            }
        }

        /// <summary>
        /// Stored as the font family's string form and rebuilt into a FontFamily on each read, so
        /// every get returns a new instance.
        /// </summary>
        public FontFamily HeaderFont
        {
            get => new FontFamily(this.GetSettingValue(ThisPortal.Settings.HeaderFont, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFont));
            set => this.UpdateSetting(ThisPortal.Settings.HeaderFont, value.ToString(), nameof(HeaderFont));
        }

        public double HeaderFontSize
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderFontSize, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontSize);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderFontSize, value, nameof(HeaderFontSize));
        }

        /// <summary>
        /// Stored through FontSettings.fromFamilyTypeface and read back with toFamilyTypeface, so
        /// the setting itself never holds a FamilyTypeface.
        /// </summary>
        public FamilyTypeface HeaderFontStyle
        {
            get => FontSettings.toFamilyTypeface(this.GetSettingValue(ThisPortal.Settings.HeaderFontStyle, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontStyle));
            set => this.UpdateSetting(ThisPortal.Settings.HeaderFontStyle, FontSettings.fromFamilyTypeface(value), nameof(HeaderFontStyle));
        }

        /// <summary>
        /// One override flag covers the whole header font: family, style and size are switched
        /// together and all three values are raised again.
        /// </summary>
        public bool HeaderFontOverridden
        {
            get => ThisPortal.Settings.HeaderFont.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderFont.IsOverridden = value;
                ThisPortal.Settings.HeaderFontStyle.IsOverridden = value;
                ThisPortal.Settings.HeaderFontSize.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderFontOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderFont)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderFontSize)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderFontStyle)));
            }
        }

        public bool HeaderTextDropShadowEffect
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderTextDropShadowEffect, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderTextDropShadowEffect);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderTextDropShadowEffect, value, nameof(HeaderTextDropShadowEffect));
        }

        public bool HeaderTextDropShadowEffectOverridden
        {
            get => ThisPortal.Settings.HeaderTextDropShadowEffect.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderTextDropShadowEffect.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderTextDropShadowEffectOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderTextDropShadowEffect)));
            }
        }

        public bool CenterTitle
        {
            get => this.GetSettingValue(ThisPortal.Settings.CenterTitle, _serviceProvider.SettingsService.AppSettings.PortalSettings.CenterTitle);
            set => this.UpdateSetting(ThisPortal.Settings.CenterTitle, value, nameof(CenterTitle));
        }

        public bool CenterTitleOverridden
        {
            get => ThisPortal.Settings.CenterTitle.IsOverridden;
            set
            {
                ThisPortal.Settings.CenterTitle.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CenterTitleOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CenterTitle)));
            }
        }

        public double HeaderHeight
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderHeight, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHeight);
            // Header height feeds both derived heights, so both are raised along with it.
            set => this.UpdateSetting(ThisPortal.Settings.HeaderHeight, value, nameof(HeaderHeight), nameof(HeaderHeightPlusBorderThickness), nameof(ContentHeight));
        }

        public bool HeaderHeightOverridden
        {
            get => ThisPortal.Settings.HeaderHeight.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderHeight.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderHeightOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderHeight)));
            }
        }

        public string HeaderBackgroundColor
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundColor, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundColor);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundColor, value, nameof(HeaderBackgroundColor));
        }

        public bool HeaderBackgroundColorOverridden
        {
            get => ThisPortal.Settings.HeaderBackgroundColor.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderBackgroundColor.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundColorOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundColor)));
            }
        }

        public bool UseImageAsHeaderBackground
        {
            get => this.GetSettingValue(ThisPortal.Settings.UseImageAsHeaderBackground, _serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsHeaderBackground);
            set => this.UpdateSetting(ThisPortal.Settings.UseImageAsHeaderBackground, value, nameof(UseImageAsHeaderBackground));
        }

        /// <summary>
        /// Besides its own name, the setter raises HeaderBackgroundImageStretch.
        /// </summary>
        public TileMode HeaderBackgroundImageTileMode
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundImageTileMode, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileMode);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundImageTileMode, value, nameof(HeaderBackgroundImageTileMode));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImageStretch)));
            }
        }

        public double HeaderBackgroundImageTileSizeX
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundImageTileSizeX, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeX);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundImageTileSizeX, value, nameof(HeaderBackgroundImageTileSizeX));
        }

        public double HeaderBackgroundImageTileSizeY
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundImageTileSizeY, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeY);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundImageTileSizeY, value, nameof(HeaderBackgroundImageTileSizeY));
        }

        public Stretch HeaderBackgroundImageStretch
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundImageStretch, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageStretch);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundImageStretch, value, nameof(HeaderBackgroundImageStretch));
        }

        public string HeaderBackgroundImagePath
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderBackgroundImagePath, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImagePath);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderBackgroundImagePath, value, nameof(HeaderBackgroundImagePath));
        }

        /// <summary>
        /// Overriding the header image is all or nothing: the use flag, path, tile mode, both tile
        /// sizes and stretch switch together, and all six values are raised after the flags are
        /// set.
        /// </summary>
        public bool UseImageAsHeaderBackgroundOverridden
        {
            get => ThisPortal.Settings.UseImageAsHeaderBackground.IsOverridden;
            set
            {
                ThisPortal.Settings.UseImageAsHeaderBackground.IsOverridden = value;
                ThisPortal.Settings.HeaderBackgroundImageTileMode.IsOverridden = value;
                ThisPortal.Settings.HeaderBackgroundImageTileSizeX.IsOverridden = value;
                ThisPortal.Settings.HeaderBackgroundImageTileSizeY.IsOverridden = value;
                ThisPortal.Settings.HeaderBackgroundImagePath.IsOverridden = value;
                ThisPortal.Settings.HeaderBackgroundImageStretch.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseImageAsHeaderBackgroundOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseImageAsHeaderBackground)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImageTileMode)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImageTileSizeX)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImageTileSizeY)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImageStretch)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderBackgroundImagePath)));
            }
        }

        public bool UseImageAsContentBackground
        {
            get => this.GetSettingValue(ThisPortal.Settings.UseImageAsContentBackground, _serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsContentBackground);
            set => this.UpdateSetting(ThisPortal.Settings.UseImageAsContentBackground, value, nameof(UseImageAsContentBackground));
        }

        public Stretch ContentBackgroundImageStretch
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundImageStretch, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageStretch);
            set => this.UpdateSetting(ThisPortal.Settings.ContentBackgroundImageStretch, value, nameof(ContentBackgroundImageStretch));
        }

        public TileMode ContentBackgroundImageTileMode
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundImageTileMode, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileMode);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentBackgroundImageTileMode, value, nameof(ContentBackgroundImageTileMode));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImageTileMode)));
            }
        }

        public double ContentBackgroundImageTileSizeX
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundImageTileSizeX, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeX);
            set => this.UpdateSetting(ThisPortal.Settings.ContentBackgroundImageTileSizeX, value, nameof(ContentBackgroundImageTileSizeX));
        }

        public double ContentBackgroundImageTileSizeY
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundImageTileSizeY, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeY);
            set => this.UpdateSetting(ThisPortal.Settings.ContentBackgroundImageTileSizeY, value, nameof(ContentBackgroundImageTileSizeY));
        }

        public string ContentBackgroundImagePath
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundImagePath, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImagePath);
            set => this.UpdateSetting(ThisPortal.Settings.ContentBackgroundImagePath, value, nameof(ContentBackgroundImagePath));
        }

        /// <summary>
        /// Same grouping as the header image override, applied to the six content background
        /// settings.
        /// </summary>
        public bool UseImageAsContentBackgroundOverridden
        {
            get => ThisPortal.Settings.UseImageAsContentBackground.IsOverridden;
            set
            {
                ThisPortal.Settings.UseImageAsContentBackground.IsOverridden = value;
                ThisPortal.Settings.ContentBackgroundImageTileMode.IsOverridden = value;
                ThisPortal.Settings.ContentBackgroundImageTileSizeX.IsOverridden = value;
                ThisPortal.Settings.ContentBackgroundImageTileSizeY.IsOverridden = value;
                ThisPortal.Settings.ContentBackgroundImagePath.IsOverridden = value;
                ThisPortal.Settings.ContentBackgroundImageStretch.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseImageAsContentBackgroundOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseImageAsContentBackground)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImageTileMode)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImageTileSizeX)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImageTileSizeY)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImageStretch)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundImagePath)));
            }
        }

        public string HeaderForegroundColor
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderForegroundColor, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderForegroundColor);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderForegroundColor, value, nameof(HeaderForegroundColor));
        }

        public bool HeaderForegroundColorOverridden
        {
            get => ThisPortal.Settings.HeaderForegroundColor.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderForegroundColor.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderForegroundColorOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderForegroundColor)));
            }
        }

        public string ContentBackgroundColor
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentBackgroundColor, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundColor);
            set => this.UpdateSetting(ThisPortal.Settings.ContentBackgroundColor, value, nameof(ContentBackgroundColor));
        }

        public bool ContentBackgroundColorOverridden
        {
            get => ThisPortal.Settings.ContentBackgroundColor.IsOverridden;
            set
            {
                ThisPortal.Settings.ContentBackgroundColor.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundColorOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentBackgroundColor)));
            }
        }

        public bool HideScrollBarOnPortals
        {
            get => this.GetSettingValue(ThisPortal.Settings.HideScrollBarOnPortals, _serviceProvider.SettingsService.AppSettings.PortalSettings.HideScrollBarOnPortals);
            set => this.UpdateSetting(ThisPortal.Settings.HideScrollBarOnPortals, value, nameof(HideScrollBarOnPortals));
        }

        public bool HideScrollBarOnPortalsOverridden
        {
            get => ThisPortal.Settings.HideScrollBarOnPortals.IsOverridden;
            set
            {
                ThisPortal.Settings.HideScrollBarOnPortals.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HideScrollBarOnPortalsOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HideScrollBarOnPortals)));
            }
        }

        public bool HeaderHidden
        {
            get => this.GetSettingValue(ThisPortal.Settings.HeaderHidden, _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHidden);
            set => this.UpdateSetting(ThisPortal.Settings.HeaderHidden, value, nameof(HeaderHidden));
        }

        public bool HeaderHiddenOverridden
        {
            get => ThisPortal.Settings.HeaderHidden.IsOverridden;
            set
            {
                ThisPortal.Settings.HeaderHidden.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderHiddenOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderHidden)));
            }
        }

        public bool ShowLockUnlockOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowLockUnlockOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowLockUnlockOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.ShowLockUnlockOnHeader, value, nameof(ShowLockUnlockOnHeader));
        }

        public bool ShowLockUnlockOnHeaderOverridden
        {
            get => ThisPortal.Settings.ShowLockUnlockOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowLockUnlockOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowLockUnlockOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowLockUnlockOnHeader)));
            }
        }

        public bool ShowSearchButtonOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowSearchButtonOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSearchButtonOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.ShowSearchButtonOnHeader, value, nameof(ShowSearchButtonOnHeader));
        }

        public bool ShowSearchButtonOnHeaderOverridden
        {
            get => ThisPortal.Settings.ShowSearchButtonOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowSearchButtonOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowSearchButtonOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowSearchButtonOnHeader)));
            }
        }

        public bool ShowCustomizationMenuOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowCustomizationMenuOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowCustomizationMenuOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.ShowCustomizationMenuOnHeader, value, nameof(ShowCustomizationMenuOnHeader));
        }

        public bool ShowCustomizationMenuOnHeaderOverridden
        {
            get => ThisPortal.Settings.ShowCustomizationMenuOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowCustomizationMenuOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowCustomizationMenuOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowCustomizationMenuOnHeader)));
            }
        }

        public bool ShowExpandMinimizeButtonOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowExpandMinimizeButtonOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowExpandMinimizeButtonOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.ShowExpandMinimizeButtonOnHeader, value, nameof(ShowExpandMinimizeButtonOnHeader));
        }

        public bool ShowExpandMinimizeButtonOnHeaderOverridden
        {
            get => ThisPortal.Settings.ShowExpandMinimizeButtonOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowExpandMinimizeButtonOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowExpandMinimizeButtonOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowExpandMinimizeButtonOnHeader)));
            }
        }

        public bool ShowMenuIconOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowMenuIconOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowMenuIconOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.ShowMenuIconOnHeader, value, nameof(ShowMenuIconOnHeader));
        }

        public bool ShowMenuIconOnHeaderOverridden
        {
            get => ThisPortal.Settings.ShowMenuIconOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowMenuIconOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowMenuIconOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowMenuIconOnHeader)));
            }
        }

        public bool HidePortalNameOnHeader
        {
            get => this.GetSettingValue(ThisPortal.Settings.HidePortalNameOnHeader, _serviceProvider.SettingsService.AppSettings.PortalSettings.HidePortalNameOnHeader);
            set => this.UpdateSetting(ThisPortal.Settings.HidePortalNameOnHeader, value, nameof(HidePortalNameOnHeader));
        }

        public bool HidePortalNameOnHeaderOverridden
        {
            get => ThisPortal.Settings.HidePortalNameOnHeader.IsOverridden;
            set
            {
                ThisPortal.Settings.HidePortalNameOnHeader.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HidePortalNameOnHeaderOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HidePortalNameOnHeader)));
            }
        }

        /// <summary>
        /// Not a per-portal override: the value lives directly on the portal model. The model is
        /// written before RefreshSort so the view and the stored value agree, and the notification
        /// comes last, which also saves the portals once Loaded is true.
        /// </summary>
        public PortalSortType SortType
        {
            get => ThisPortal.SortType.Value;
            set
            {
                ThisPortal.SortType.Value = value;
                RefreshSort(value, IsDescending);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SortType)));
            }
        }

        /// <summary>
        /// Same order as SortType: store, re-sort with the current SortType, then notify.
        /// </summary>
        public bool IsDescending
        {
            get => ThisPortal.IsDescending.Value;
            set
            {
                ThisPortal.IsDescending.Value = value;
                RefreshSort(SortType, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsDescending)));
            }
        }

        /// <summary>
        /// Showing or hiding system files changes which entries belong in Items, so the setter
        /// repopulates; PopulatePortal adds newly allowed entries and removes newly excluded ones.
        /// </summary>
        public bool ShowSystemFiles
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowSystemFiles, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSystemFiles);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ShowSystemFiles, value, nameof(ShowSystemFiles));
                PopulatePortal();
            }
        }

        public bool ShowSystemFilesOverridden
        {
            get => ThisPortal.Settings.ShowSystemFiles.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowSystemFiles.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowSystemFilesOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowSystemFiles)));
                PopulatePortal();
            }
        }

        /// <summary>
        /// Same repopulation as for system files, for the hidden-entry rule.
        /// </summary>
        public bool ShowHiddenFilesAndFolders
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowHiddenFilesAndFolders, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesAndFolders);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ShowHiddenFilesAndFolders, value, nameof(ShowHiddenFilesAndFolders));
                PopulatePortal();
            }
        }

        public bool ShowHiddenFilesAndFoldersOverridden
        {
            get => ThisPortal.Settings.ShowHiddenFilesAndFolders.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowHiddenFilesAndFolders.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowHiddenFilesAndFoldersOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowHiddenFilesAndFolders)));
                PopulatePortal();
            }
        }

        /// <summary>
        /// Transparency of hidden entries is handled per item, so each PortalItemViewModel is told
        /// to re-read HiddenFilesFoldersTransparent; Items itself does not change.
        /// </summary>
        public bool ShowHiddenFilesTransparent
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowHiddenFilesTransparent, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesTransparent);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ShowHiddenFilesTransparent, value, nameof(ShowHiddenFilesTransparent));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.HiddenFilesFoldersTransparent));
                }
            }
        }

        public bool ShowHiddenFilesTransparentOverridden
        {
            get => ThisPortal.Settings.ShowHiddenFilesTransparent.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowHiddenFilesTransparent.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowHiddenFilesTransparentOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowHiddenFilesTransparent)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.HiddenFilesFoldersTransparent));
                }
            }
        }

        /// <summary>
        /// Item text is bound on each PortalItemViewModel, so content-font changes notify every
        /// item as well as this view model. The content properties that follow do the same with
        /// their item-level counterparts.
        /// </summary>
        public FontFamily ContentFont
        {
            get => new FontFamily(this.GetSettingValue(ThisPortal.Settings.ContentFont, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFont));
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentFont, value.ToString(), nameof(ContentFont));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFont));
                }
            }
        }

        public double ContentFontSize
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentFontSize, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontSize);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentFontSize, value, nameof(ContentFontSize));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFontSize));
                }
            }
        }

        public FamilyTypeface ContentFontStyle
        {
            get => FontSettings.toFamilyTypeface(this.GetSettingValue(ThisPortal.Settings.ContentFontStyle, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontStyle));
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentFontStyle, FontSettings.fromFamilyTypeface(value), nameof(ContentFontStyle));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFontStyle));
                }
            }
        }

        /// <summary>
        /// Overrides the content font as a group, like the header font, and notifies all three item
        /// font properties.
        /// </summary>
        public bool ContentFontOverridden
        {
            get => ThisPortal.Settings.ContentFont.IsOverridden;
            set
            {
                ThisPortal.Settings.ContentFont.IsOverridden = value;
                ThisPortal.Settings.ContentFontStyle.IsOverridden = value;
                ThisPortal.Settings.ContentFontSize.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentFontOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentFont)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentFontStyle)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentFontSize)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFont));
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFontSize));
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemFontStyle));
                }
            }
        }

        public string ContentForegroundColor
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentForegroundColor, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentForegroundColor);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentForegroundColor, value, nameof(ContentForegroundColor));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.TextColor));
                }
            }
        }

        public bool ContentForegroundColorOverridden
        {
            get => ThisPortal.Settings.ContentForegroundColor.IsOverridden;
            set
            {
                ThisPortal.Settings.ContentForegroundColor.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentForegroundColorOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentForegroundColor)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.TextColor));
                }
            }
        }

        public bool ContentTextDropShadowEffect
        {
            get => this.GetSettingValue(ThisPortal.Settings.ContentTextDropShadowEffect, _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentTextDropShadowEffect);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ContentTextDropShadowEffect, value, nameof(ContentTextDropShadowEffect));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.TextDropShadowEffect));
                }
            }
        }

        public bool ContentTextDropShadowEffectOverridden
        {
            get => ThisPortal.Settings.ContentTextDropShadowEffect.IsOverridden;
            set
            {
                ThisPortal.Settings.ContentTextDropShadowEffect.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentTextDropShadowEffectOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentTextDropShadowEffect)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.TextDropShadowEffect));
                }
            }
        }

        /// <summary>
        /// Besides notifying each item, a size change repopulates with updateAllIcons true, so
        /// every thumbnail is fetched again at the new size instead of only those of new items.
        /// </summary>
        public int IconSize
        {
            get => this.GetSettingValue(ThisPortal.Settings.IconSize, _serviceProvider.SettingsService.AppSettings.PortalSettings.IconSize);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.IconSize, value, nameof(IconSize));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.IconSize));
                }
                PopulatePortal(true);
            }
        }

        public bool IconSizeOverridden
        {
            get => ThisPortal.Settings.IconSize.IsOverridden;
            set
            {
                ThisPortal.Settings.IconSize.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IconSizeOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IconSize)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.IconSize));
                }
                PopulatePortal(true);
            }
        }

        public bool ShowFileExtensions
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowFileExtensions, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFileExtensions);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ShowFileExtensions, value, nameof(ShowFileExtensions));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ShowFileExtensions));
                    pivm.NotifyPropertyChanged(nameof(pivm.Name));
                }
            }
        }

        /// <summary>
        /// One flag covers both ShowFileExtensions and HideLinkUrl; both resolved values are raised
        /// here and on every item.
        /// </summary>
        public bool ShowFileExtensionsOverridden
        {
            get => ThisPortal.Settings.ShowFileExtensions.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowFileExtensions.IsOverridden = value;
                ThisPortal.Settings.HideLinkUrl.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFileExtensions)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HideLinkUrl)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ShowFileExtensions));
                    pivm.NotifyPropertyChanged(nameof(pivm.HideLinkUrl));
                }
            }
        }

        /// <summary>
        /// Each item gets HideLinkUrl and Name raised, so names shown in the list are read again.
        /// </summary>
        public bool HideLinkUrl
        {
            get => this.GetSettingValue(ThisPortal.Settings.HideLinkUrl, _serviceProvider.SettingsService.AppSettings.PortalSettings.HideLinkUrl);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.HideLinkUrl, value, nameof(HideLinkUrl));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.HideLinkUrl));
                    pivm.NotifyPropertyChanged(nameof(pivm.Name));
                }
            }
        }

        public double ItemMargin
        {
            get => this.GetSettingValue(ThisPortal.Settings.ItemMargin, _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemMargin);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ItemMargin, value, nameof(ItemMargin));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemMargin));
                }
            }
        }

        public bool ItemMarginOverridden
        {
            get => ThisPortal.Settings.ItemMargin.IsOverridden;
            set
            {
                ThisPortal.Settings.ItemMargin.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ItemMarginOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ItemMargin)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemMargin));
                }
            }
        }

        public double IconTextSpacing
        {
            get => this.GetSettingValue(ThisPortal.Settings.IconTextSpacing, _serviceProvider.SettingsService.AppSettings.PortalSettings.IconTextSpacing);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.IconTextSpacing, value, nameof(IconTextSpacing));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.IconTextSpacing));
                }
            }
        }

        public bool IconTextSpacingOverridden
        {
            get => ThisPortal.Settings.IconTextSpacing.IsOverridden;
            set
            {
                ThisPortal.Settings.IconTextSpacing.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IconTextSpacingOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IconTextSpacing)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.IconTextSpacing));
                }
            }
        }

        public double ItemTextHeight
        {
            get => this.GetSettingValue(ThisPortal.Settings.ItemTextHeight, _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemTextHeight);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ItemTextHeight, value, nameof(ItemTextHeight));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemTextHeight));
                }
            }
        }

        public bool ItemTextHeightOverridden
        {
            get => ThisPortal.Settings.ItemTextHeight.IsOverridden;
            set
            {
                ThisPortal.Settings.ItemTextHeight.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ItemTextHeightOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ItemTextHeight)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemTextHeight));
                }
            }
        }

        public double ItemWidthMultiplier
        {
            get => this.GetSettingValue(ThisPortal.Settings.ItemWidthMultiplier, _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemWidthMultiplier);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ItemWidthMultiplier, value, nameof(ItemWidthMultiplier));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemWidthMultiplier));
                }
            }
        }

        public bool ItemWidthMultiplierOverridden
        {
            get => ThisPortal.Settings.ItemWidthMultiplier.IsOverridden;
            set
            {
                ThisPortal.Settings.ItemWidthMultiplier.IsOverridden = value;
                NotifyPropertyChanged(nameof(ItemWidthMultiplierOverridden));
                NotifyPropertyChanged(nameof(ItemWidthMultiplier));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ItemWidthMultiplier));
                }
            }
        }

        public bool ClickHeaderToExpandMinimize
        {
            get => this.GetSettingValue(ThisPortal.Settings.ClickHeaderToExpandMinimize, _serviceProvider.SettingsService.AppSettings.PortalSettings.ClickHeaderToExpandMinimize);
            set => this.UpdateSetting(ThisPortal.Settings.ClickHeaderToExpandMinimize, value, nameof(ClickHeaderToExpandMinimize));
        }

        public bool ClickHeaderToExpandMinimizeOverridden
        {
            get => ThisPortal.Settings.ClickHeaderToExpandMinimize.IsOverridden;
            set
            {
                ThisPortal.Settings.ClickHeaderToExpandMinimize.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClickHeaderToExpandMinimizeOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClickHeaderToExpandMinimize)));
            }
        }

        public bool AllowDragMovePortalFromContentArea
        {
            get => this.GetSettingValue(ThisPortal.Settings.AllowDragMovePortalFromContentArea, _serviceProvider.SettingsService.AppSettings.PortalSettings.AllowDragMovePortalFromContentArea);
            set => this.UpdateSetting(ThisPortal.Settings.AllowDragMovePortalFromContentArea, value, nameof(AllowDragMovePortalFromContentArea));
        }

        public bool AllowDragMovePortalFromContentAreaOverridden
        {
            get => ThisPortal.Settings.AllowDragMovePortalFromContentArea.IsOverridden;
            set
            {
                ThisPortal.Settings.AllowDragMovePortalFromContentArea.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AllowDragMovePortalFromContentAreaOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AllowDragMovePortalFromContentArea)));
            }
        }

        /// <summary>
        /// Turning hover mode on collapses the portal at once, so the hover commands start from the
        /// minimized state.
        /// </summary>
        public bool AutoExpandMinimizeOnHover
        {
            get => this.GetSettingValue(ThisPortal.Settings.AutoExpandMinimizeOnHover, _serviceProvider.SettingsService.AppSettings.PortalSettings.AutoExpandMinimizeOnHover);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.AutoExpandMinimizeOnHover, value, nameof(AutoExpandMinimizeOnHover));
                if(value)
                {
                    IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// The portal collapses only when the override is switched on and the resolved value is
        /// then true.
        /// </summary>
        public bool AutoExpandMinimizeOnHoverOverridden
        {
            get => ThisPortal.Settings.AutoExpandMinimizeOnHover.IsOverridden;
            set
            {
                ThisPortal.Settings.AutoExpandMinimizeOnHover.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AutoExpandMinimizeOnHoverOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AutoExpandMinimizeOnHover)));
                
                if(value && AutoExpandMinimizeOnHover)
                {
                    IsExpanded = false;
                }
            }
        }

        public bool ShowFullFileNameOnSelection
        {
            get => this.GetSettingValue(ThisPortal.Settings.ShowFullFileNameOnSelection, _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFullFileNameOnSelection);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.ShowFullFileNameOnSelection, value, nameof(ShowFullFileNameOnSelection));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.ShowFullFileNameOnSelection));
                }
            }
        }

        public bool ShowFullFileNameOnSelectionOverridden
        {
            get => ThisPortal.Settings.ShowFullFileNameOnSelection.IsOverridden;
            set
            {
                ThisPortal.Settings.ShowFullFileNameOnSelection.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFullFileNameOnSelectionOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFullFileNameOnSelection)));
            }
        }

        public bool EnableAnimations
        {
            get => this.GetSettingValue(ThisPortal.Settings.EnableAnimations, _serviceProvider.SettingsService.AppSettings.PortalSettings.EnableAnimations);
            set => this.UpdateSetting(ThisPortal.Settings.EnableAnimations, value, nameof(EnableAnimations));
        }

        /// <summary>
        /// The animation override switches EnableAnimations, ExpandMinimizeAnimationDuration and
        /// ExpandMinimizeAnimationEase together and raises all three values.
        /// </summary>
        public bool EnableAnimationsOverridden
        {
            get => ThisPortal.Settings.EnableAnimations.IsOverridden;
            set
            {
                ThisPortal.Settings.EnableAnimations.IsOverridden = value;
                ThisPortal.Settings.ExpandMinimizeAnimationDuration.IsOverridden = value;
                ThisPortal.Settings.ExpandMinimizeAnimationEase.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EnableAnimationsOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EnableAnimations)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpandMinimizeAnimationDuration)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpandMinimizeAnimationEase)));
            }
        }

        public double ExpandMinimizeAnimationDuration
        {
            get => this.GetSettingValue(ThisPortal.Settings.ExpandMinimizeAnimationDuration, _serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationDuration);
            set => this.UpdateSetting(ThisPortal.Settings.ExpandMinimizeAnimationDuration, value, nameof(ExpandMinimizeAnimationDuration));
        }

        public string ExpandMinimizeAnimationEase
        {
            get => this.GetSettingValue(ThisPortal.Settings.ExpandMinimizeAnimationEase, _serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationEase);
            set => this.UpdateSetting(ThisPortal.Settings.ExpandMinimizeAnimationEase, value, nameof(ExpandMinimizeAnimationEase));
        }

        public bool UseDisplayName
        {
            get => this.GetSettingValue(ThisPortal.Settings.UseDisplayName, _serviceProvider.SettingsService.AppSettings.PortalSettings.UseDisplayName);
            // Raises Title because Title chooses between FolderName and DisplayName using this
            // value.
            set => this.UpdateSetting(ThisPortal.Settings.UseDisplayName, value, nameof(UseDisplayName), nameof(Title));
        }

        /// <summary>
        /// Besides Title, Name is raised again on every item.
        /// </summary>
        public bool UseDisplayNameOverridden
        {
            get => ThisPortal.Settings.UseDisplayName.IsOverridden;
            set
            {
                ThisPortal.Settings.UseDisplayName.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseDisplayNameOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UseDisplayName)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));

                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.Name));
                }
            }
        }

        /// <summary>
        /// Custom-sort edit mode saves and forces this value and its override flag; see
        /// ExecuteEnableCustomSortEditModeCommand.
        /// </summary>
        public bool DragDropEnabled
        {
            get => this.GetSettingValue(ThisPortal.Settings.DragDropEnabled, _serviceProvider.SettingsService.AppSettings.PortalSettings.DragDropEnabled);
            set => this.UpdateSetting(ThisPortal.Settings.DragDropEnabled, value, nameof(DragDropEnabled));
        }

        public bool DragDropEnabledOverridden
        {
            get => ThisPortal.Settings.DragDropEnabled.IsOverridden;
            set
            {
                ThisPortal.Settings.DragDropEnabled.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DragDropEnabledOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DragDropEnabled)));
            }
        }

        public bool AlwaysShowFullFileNames
        {
            get => this.GetSettingValue(ThisPortal.Settings.AlwaysShowFullFileNames, _serviceProvider.SettingsService.AppSettings.PortalSettings.AlwaysShowFullFileNames);
            set
            {
                this.UpdateSetting(ThisPortal.Settings.AlwaysShowFullFileNames, value, nameof(AlwaysShowFullFileNames));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.AlwaysShowFullFileNames));
                }
            }
        }

        public bool AlwaysShowFullFileNamesOverridden
        {
            get => ThisPortal.Settings.AlwaysShowFullFileNames.IsOverridden;
            set
            {
                ThisPortal.Settings.AlwaysShowFullFileNames.IsOverridden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AlwaysShowFullFileNamesOverridden)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AlwaysShowFullFileNames)));
                foreach (var pivm in Items)
                {
                    pivm.NotifyPropertyChanged(nameof(pivm.AlwaysShowFullFileNames));
                }
            }
        }

        /// <summary>
        /// Option tables from the shared Resources class, exposed for binding.
        /// </summary>
        public List<double> FontSizes => Resources.FontSizes;

        public Dictionary<string, int> IconSizes => Resources.IconSizes;

        public Dictionary<string, Dock> HeaderPositions => Resources.HeaderPositions;

        public Dictionary<string, Stretch> ImageStretch => Resources.ImageStretch;

        public Dictionary<string, TileMode> TileModes => Resources.TileModes;

        /// <summary>
        /// Stays false until the window-loaded command finishes. OnPropertyChanged saves portals
        /// only when it is true, so notifications raised during set-up do not write the save.
        /// </summary>
        public bool Loaded { get; set; }

        /// <summary>
        /// The unsorted, unfiltered list. PopulatePortal adds and removes entries and drag
        /// reordering changes its order, while the named sort modes and the search filter act only
        /// on ItemsCollectionView.
        /// </summary>
        public ObservableCollection<PortalItemViewModel> Items { get; set; } = new ObservableCollection<PortalItemViewModel>();

        /// <summary>
        /// Wraps Items so sorting and filtering happen in a view; the constructor attaches Items as
        /// its source and FilterPortal as its filter.
        /// </summary>
        private CollectionViewSource _itemsViewSource = new CollectionViewSource();

        public ICollectionView ItemsCollectionView => _itemsViewSource.View;

        /// <summary>
        /// With UseDisplayName off the folder name shows even when a display name is stored; with
        /// it on, DisplayName still falls back to the folder name when empty.
        /// </summary>
        public string Title
        {
            get
            {
                if (!UseDisplayName)
                {
                    return FolderName;
                }

                return DisplayName;
            }
        }

        public bool ShowOverrideButtons { get; } = true;

        /// <summary>
        /// Starts expanded and is not persisted; hover mode collapses it when that setting is
        /// switched on.
        /// </summary>
        private bool _isExpanded = true;
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public bool IsRefreshing { get; set; }

        #endregion

        /// <summary>
        /// Only wires the model, services and collection view. The folder watcher and the first
        /// population wait for Initialize.
        /// </summary>
        public PortalWindowViewModel(Model.Portal portal, ServiceProvider serviceProvider)
        {
            ThisPortal = portal;
            _serviceProvider = serviceProvider;

            _itemsViewSource.Source = Items;
            _itemsViewSource.Filter += FilterPortal;
        }

        /// <summary>
        /// Created with the view model but given no path here. Initialize points it at the portal
        /// folder, RenamePortal moves it and ClosePortal disposes it.
        /// </summary>
        private FileSystemWatcher _fileSystemWatcher = new FileSystemWatcher();

        /// <summary>
        /// Stores the window, watches the folder if it exists, then populates. For a missing folder
        /// no watcher starts, and PopulatePortal sets IsError and returns without listing anything.
        /// </summary>
        public void Initialize(Window w)
        {
            _thisWindow = w;
            
            if (Directory.Exists(ThisPortal.PortalPath.Value))
            {
                _fileSystemWatcher.Path = ThisPortal.PortalPath.Value;

                // Watches name changes of files and directories, attribute changes and writes.
                // Every event kind leads to a full PopulatePortal on the UI thread.
                _fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.LastWrite;

                _fileSystemWatcher.Changed += (obj, args) =>
                {
                    PortalContentsChangedCommand.Execute();
                };

                _fileSystemWatcher.Created += (obj, args) =>
                {
                    PortalContentsChangedCommand.Execute();
                };

                _fileSystemWatcher.Deleted += (obj, args) =>
                {
                    PortalContentsChangedCommand.Execute();
                };

                _fileSystemWatcher.Renamed += (obj, args) =>
                {
                    PortalContentsChangedCommand.Execute();
                };

                // Events start only after all four handlers are attached.
                _fileSystemWatcher.EnableRaisingEvents = true;
            }

            PopulatePortal();
        }

        /// <summary>
        /// Reconciles Items with the folder rather than rebuilding it: existing view models are
        /// kept with their selection and icons, new paths get new ones, and vanished or newly
        /// excluded ones are removed. Icons then load in the background and the sort is reapplied.
        /// </summary>
        void PopulatePortal(bool updateAllIcons = false, string filter = null)
        {
            Log.Verbose("Refreshing Portal...");

            // A missing folder leaves Items exactly as it was and only sets IsError.
            if(CheckForPortalError())
            {             
                return; 
            }

            var newItems = new List<PortalItemViewModel>();

            var fullPathsInPortal = new List<string>();
            // Files come first, then directories, each in the order Directory returns them; this
            // order only matters for custom sort, because the other modes sort in the view.
            fullPathsInPortal.AddRange(Directory.GetFiles(ThisPortal.PortalPath.Value));
            fullPathsInPortal.AddRange(Directory.GetDirectories(ThisPortal.PortalPath.Value));
            if (CustomSortOrderEnabled)
            {
                // Items of the saved custom order come first, in that order; new ones follow.
                var customOrder = ThisPortal.CustomSortOrder.Value.Select(item => item.FullPath).ToList();
                // OrderBy is stable, so unsaved paths keep their listing order at the end.
                // Example: saved order [B, A], listing [A, B, C] with C unsaved gives keys A=1,
                // B=0, C=int.MaxValue and the result [B, A, C].
                fullPathsInPortal = fullPathsInPortal.OrderBy(path => customOrder.Contains(path) ? customOrder.IndexOf(path) : int.MaxValue).ToList();
            }
            
            // Paths already shown, so only paths missing here produce a new view model and
            // existing ones are reused.
            var visibleItems = Items.Select(pivm => pivm.ThisItem.FullPath).ToList();

            foreach (var fullPath in fullPathsInPortal)
            {
                if (!visibleItems.Contains(fullPath))
                {
                    // Items are created through the container factory. A path gone since the
                    // listing (a short-lived temp file) reads as a file; the watcher's next event
                    // removes it.
                    var pivm = ContainerLocator.Container.Resolve<Func<PortalItem, PortalWindowViewModel, PortalItemViewModel>>()(new PortalItem(fullPath, Directory.Exists(fullPath)), this);
                    // A new entry is added only when each of its flags is allowed: a system entry
                    // needs ShowSystemFiles and a hidden entry needs ShowHiddenFilesAndFolders.
                    if (!pivm.IsSystem || ShowSystemFiles)
                    {
                        if (!pivm.IsHidden || ShowHiddenFilesAndFolders)
                        {
                            Items.Add(pivm);
                            // newItems records what this pass added; only these get icons unless
                            // updateAllIcons is set.
                            newItems.Add(pivm);
                        }
                    }
                }
            }

            // Iterates a copy because removing from Items while enumerating it would throw. An
            // entry can meet more than one removal rule, and removing an entry already gone just
            // returns false.
            var itemsToRemove = new List<PortalItemViewModel>(Items);
            foreach (var pivm in itemsToRemove)
            {
                if (!fullPathsInPortal.Contains(pivm.ThisItem.FullPath))
                {
                    Items.Remove(pivm);
                }

                // These two checks also drop entries that were shown before a show setting was
                // turned off.
                if (pivm.IsSystem && !ShowSystemFiles)
                {
                    Items.Remove(pivm);
                }

                if (pivm.IsHidden && !ShowHiddenFilesAndFolders)
                {
                    Items.Remove(pivm);
                }
            }

            var icons = new Dictionary<PortalItemViewModel, ImageSource>();
            // updateAllIcons picks every current item, as IconSize changes need; otherwise only
            // the entries added in this call.
            var iconsToUpdate = updateAllIcons ? new List<PortalItemViewModel>(Items) : newItems;
            
            // Thumbnails are produced on a worker thread and not awaited: PopulatePortal returns
            // and sorts while icons are still loading, and new items show without an icon until
            // the dispatcher call below assigns them.
            Task.Run(() =>
            {
                foreach (var pivm in iconsToUpdate)
                {
                    // Resolves the icon size by hand: the portal's own size when its override is
                    // on, otherwise the app-wide size. It is read again for every item inside the
                    // task.
                    var size = ThisPortal.Settings.IconSize.IsOverridden ? ThisPortal.Settings.IconSize.Value : _serviceProvider.SettingsService.AppSettings.PortalSettings.IconSize.Value;
                    var icon = _serviceProvider.IconService.GetThumbnail(pivm.ThisItem.FullPath, size, size, ThumbnailOptions.None);
                    // Freezing makes the ImageSource usable on the UI thread even though it was
                    // created on the worker thread.
                    icon.Freeze();
                    icons[pivm] = icon;
                }

                // All icons are assigned in one dispatcher call after the loop, so the bound Icon
                // properties only change on the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (var pivm in icons.Keys)
                    {
                        pivm.Icon = icons[pivm];
                    }
                });
            });
            
            
            // Reapplied after each reconciliation so the view places the new entries; for custom
            // order see RefreshSort.
            RefreshSort(SortType, IsDescending);
        }

        /// <summary>
        /// With no prompt the portal always closes. With a prompt, only Yes closes it: closing the
        /// question without an answer keeps the portal.
        /// </summary>
        public void ClosePortal(bool prompt = true)
        {
            // confirmed starts true when no prompt is wanted, so the prompt branch is skipped and
            // closing goes ahead.
            bool confirmed = !prompt;
            if (prompt)
            {
                _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", "Are you sure you want to close this portal?\nNo files will be deleted.", () =>
                {
                    confirmed = true;
                },
                () =>
                {
                    confirmed = false;
                });
            }
            
            if(confirmed)
            {                
                // An empty folder leads to a second question. The folder is removed only on Yes
                // and only if still empty then, because DeleteDirectory is told to throw for a
                // non-empty directory and that exception is swallowed.
                if (Directory.Exists(ThisPortal.PortalPath.Value) && !Directory.EnumerateFileSystemEntries(ThisPortal.PortalPath.Value).Any())
                {
                    _serviceProvider.MessageBoxService.ShowYesNo("Delete Folder?", "The folder associated with this folder is empty, do you want to delete it?", 
                        () =>
                        {
                            try
                            {
                                FileSystem.DeleteDirectory(ThisPortal.PortalPath.Value, DeleteDirectoryOption.ThrowIfDirectoryNonEmpty);
                            }
                            catch { }
                        }, null);
                }

                // The watcher is stopped and disposed first, so no folder event repopulates a
                // portal that is closing. The portal leaves the list before the save, so the saved
                // list no longer contains it.
                _fileSystemWatcher.EnableRaisingEvents = false;
                _fileSystemWatcher.Dispose();
                _serviceProvider.PortalService.Portals.Remove(this);
                Close.Invoke();
                _serviceProvider.SerializerService.SavePortals(_serviceProvider.PortalService.Portals.Select(pwvm => pwvm.ThisPortal).ToList());
            }
        }

        public void UnselectAll()
        {
            // Clears IsSelected on every item, so SelectedItems is empty on its next read.
            foreach (var item in Items)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Shows the shell context menu for the given items at a screen point, with the portal
        /// folder as their parent.
        /// </summary>
        public void ShowWindowsContextMenu(List<PortalItemViewModel> items, System.Drawing.Point point)
        {
            ShellContextMenu menu = new ShellContextMenu();
            menu.ShowContextMenu(items.Select(pivm => pivm.ThisItem.FullPath).ToArray(), ThisPortal.PortalPath.Value, point);
        }

        /// <summary>
        /// These file operations hand the paths and parent folder to FileIOService unchanged; the
        /// view model adds no checks of its own.
        /// </summary>
        public void OpenItems(string[] paths, string parentFolderPath)
        {
            _serviceProvider.FileIOService.OpenFiles(paths, parentFolderPath);
        }

        public void ShowItemProperties(string[] paths, string parentFolderPath)
        {
            _serviceProvider.FileIOService.ShowFileProperties(paths, parentFolderPath);
        }

        public void DeleteItems(string[] paths, string parentFolderPath)
        {
            _serviceProvider.FileIOService.DeleteFiles(paths, parentFolderPath);
        }

        public void CutItems(string[] paths, string parentFolderPath)
        {
            _serviceProvider.FileIOService.CutFiles(paths, parentFolderPath);
        }

        public void CopyItems(string[] paths, string parentFolderPath)
        {
            _serviceProvider.FileIOService.CopyFiles(paths, parentFolderPath);
        }

        public void DeleteFilesPermanently(string[] paths)
        {
            _serviceProvider.FileIOService.DeleteFilesPermanently(paths);
        }

        public void Paste()
        {
           _serviceProvider.FileIOService.Paste(ThisPortal.PortalPath.Value);
        }

        public void NewFolder()
        {
            //Get a name that does not resolve to an existing directory.
            int folderNumber = 0;
            string folderName;

            do
            {
                // Numbering starts at 1 and rises until a free name is found. Example: with New
                // Folder (1) and New Folder (2) present, the loop stops at 3 and New Folder (3) is
                // created; the watcher then reports it and PopulatePortal adds it.
                folderNumber++;
                folderName = $"New Folder ({folderNumber})";
            } 
            while(Directory.Exists(ThisPortal.PortalPath.Value + "\\" + folderName));

            Directory.CreateDirectory(ThisPortal.PortalPath.Value + "\\" + folderName);
        }

        /// <summary>
        /// Returns true when the portal folder is missing and writes the result into IsError either
        /// way, so every caller also refreshes the error state.
        /// </summary>
        public bool CheckForPortalError()
        {
            if(Directory.Exists(ThisPortal.PortalPath.Value))
            {
                IsError = false;
                return false;
            }
            else
            {
                IsError = true;
                return true;
            }
        }

        /// <summary>
        /// Rebuilds the view's sort descriptions. DeferRefresh holds the view refresh until the
        /// using block ends, so clearing and adding cause one re-sort. CustomSortOrder has no case:
        /// the descriptions stay empty and the view shows Items in its own order, which
        /// PopulatePortal and Drop arrange.
        /// </summary>
        public void RefreshSort(PortalSortType sortType, bool isDescending)
        {            
            Log.Info($"Refreshing Sort: {sortType}, isDescending: {isDescending}");

            using (ItemsCollectionView.DeferRefresh())
            {
                ItemsCollectionView.SortDescriptions.Clear();

                switch (sortType)
                {
                    case PortalSortType.Name:
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.Name), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        break;
                    case PortalSortType.Type:
                        // Type sorts by FileExtension, then by Name within the same extension,
                        // both in the chosen direction.
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.FileExtension), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.Name), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        break;
                    case PortalSortType.FileSize:
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.FileSize), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        break;
                    case PortalSortType.LastModifiedDate:
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.LastModifiedDate), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        break;
                    case PortalSortType.CreationDate:
                        ItemsCollectionView.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.CreationDate), isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                        break;
                }
            }
        }

        /// <summary>
        /// The callback in fourth place copies the typed term into Filter, which refreshes the
        /// view; the last callback resets Filter to empty, so every item shows again.
        /// </summary>
        public void SearchPortal()
        {
            _serviceProvider.MessageBoxService.ShowInputWindow("Search", "Start typing...", false, (searchTerm) =>
                {
                    Filter = searchTerm;
                }, null, (_) =>
                {
                  Filter = string.Empty;
                });
        }

        private string _filter = string.Empty;

        /// <summary>
        /// Every assignment refreshes the view, even when the value is unchanged; no change
        /// notification is raised for bindings.
        /// </summary>
        public string Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                OnFilterChanged();
            }
        }

        /// <summary>
        /// Called by the view for each item on refresh. An empty or whitespace-only term accepts
        /// every item; otherwise the item's Name must contain the term, ignoring case. Example: the
        /// term rep keeps Report and drops Notes.
        /// </summary>
        private void FilterPortal(object sender, FilterEventArgs e)
        {
            var pivm = (PortalItemViewModel)e.Item;

            if (string.IsNullOrWhiteSpace(Filter) || Filter.Length == 0)
            {
                e.Accepted = true;
                return;
            }

            e.Accepted = pivm.Name.ToLower().Contains(Filter.ToLower());
        }

        private void OnFilterChanged()
        {
            _itemsViewSource.View.Refresh();
        }

        /// <summary>
        /// Renames either the display name or the folder on disk, depending on UseDisplayName, and
        /// the prompt says which. The current Title fills the input at first.
        /// </summary>
        public void RenamePortal()
        {
            var useDisplayNameStr = UseDisplayName ? "Folder will not be renamed, because you are using Display Name." : "Folder will be renamed.";

            _serviceProvider.MessageBoxService.ShowInputWindow("Rename Portal", $"{useDisplayNameStr}\n\nEnter the new {(UseDisplayName ? "display" : "folder")} name:", true, null, Title, (newName) =>
            {
                Log.Info("Rename - New Portal Name is: " + newName);

                // Confirming the name that is already shown does nothing.
                if(Title == newName)
                {
                    return;
                }

                if (UseDisplayName)
                {
                    DisplayName = newName;
                }
                else
                {
                    // The new folder is a sibling of the old one, in the same parent directory.
                    var newPath = Path.GetDirectoryName(ThisPortal.PortalPath.Value) + "\\" + newName;

                    // Only a successful rename changes the model and the watcher. Every item path
                    // then lies under the new folder, so PopulatePortal drops the old view models
                    // and creates new ones for the same entries.
                    if (_serviceProvider.FileIOService.RenameItem(ThisPortal.PortalPath.Value, newPath))
                    {
                        ThisPortal.PortalPath.Value = newPath;
                        _fileSystemWatcher.Path = newPath;
                        PopulatePortal();
                        NotifyPropertyChanged(nameof(Title));
                    }
                }
            });
        }

        /// <summary>
        /// Saves all portals, not only this one, on each change raised through this method once
        /// Loaded is true. The base call runs first, so listeners are notified before the save.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            
            if (Loaded)
            {
                _serviceProvider.SerializerService.SavePortals(_serviceProvider.PortalService.Portals.Select(pwvm => pwvm.ThisPortal).ToList());
            }
        }

        #region IDropTarget

        /// <summary>
        /// In custom-sort edit mode the drag info is returned untouched, so the library's default
        /// handling moves the item itself. Otherwise the drag carries a file-drop list of the
        /// selected paths plus the item under the pointer if it is unselected. Example: with A and
        /// B selected, dragging C gives [A, B, C] and dragging A gives [A, B]. A drag not starting
        /// on an item gets no data object.
        /// </summary>
        public DragInfo CreateDragInfo(object sender, object originalSource, MouseButton mouseButton, Func<IInputElement, Point> getPosition)
        {
            DragInfo dragInfo = new DragInfo(sender, originalSource, mouseButton, getPosition);

            if (CustomSortEditModeEnabled)
            {
                return dragInfo;
            }

            var itemsToDrag = SelectedItems.Select(pivm => pivm.ThisItem.FullPath).ToList();

            if (dragInfo.SourceItem is PortalItemViewModel pivm)
            {
                if (!itemsToDrag.Contains(pivm.ThisItem.FullPath))
                {
                    itemsToDrag.Add(pivm.ThisItem.FullPath);
                }

                dragInfo.DataObject = new DataObject(DataFormats.FileDrop, itemsToDrag.ToArray());
            }

            return dragInfo;
        }

        /// <summary>
        /// The insert marker appears only for a drag within the same list while edit mode is on.
        /// Every drag over the portal reports Move as its effect.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            UIElement sourceUi = dropInfo.DragInfo?.VisualSource;
            UIElement targetUi = dropInfo.VisualTarget;

            if (sourceUi == targetUi && CustomSortEditModeEnabled)
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            }

            dropInfo.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// File-drop data, from this portal's own drags or from outside, is moved into a folder;
        /// anything else is an item being reordered in edit mode and goes to the library's default
        /// handler.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Data is DataObject dataObject && dataObject.ContainsFileDropList())
            {
                PortalItemViewModel targetFolder = null;

                try
                {
                    var path = ThisPortal.PortalPath.Value;

                    // Uses a dragged-over directory as the destination if there is one; if several
                    // are flagged, the last one in Items wins.
                    foreach (var pivm in Items)
                    {
                        if (pivm.IsDraggedOver && pivm.ThisItem.IsDirectory)
                        {
                            path = pivm.ThisItem.FullPath;
                            targetFolder = pivm;
                        }
                    }

                    foreach (var item in dataObject.GetFileDropList())
                    {
                        // Directories and files need different move calls, and each keeps its own
                        // name in the destination. Example: dropping D:\Docs\a.txt onto portal
                        // folder P moves it to P\a.txt.
                        if (File.GetAttributes(item).HasFlag(FileAttributes.Directory))
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(item, path + '\\' + new DirectoryInfo(item).Name);
                        }
                        else
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(item, path + '\\' + Path.GetFileName(item));
                        }
                    }

                    // Any exception ends the drop and is shown. Items already moved stay moved.
                    return;
                }
                catch (Exception e)
                {
                   _serviceProvider.MessageBoxService.ShowError("Drop Error", e.Message);
                   return;
                }
                finally
                {
                    // Runs on success and on error alike, so the hover highlight of the target
                    // folder is always cleared.
                    if(targetFolder != null)
                    {
                        targetFolder.IsDraggedOver = false;
                    }
                }
            }

            // Reached only for data that is not a file-drop list, so the stored custom order is
            // updated only after a reorder.
            DragDrop.DefaultDropHandler.Drop(dropInfo);
            // The portal keeps the new order, so it is saved with it and restored on the next start.
            ThisPortal.CustomSortOrder.Value = Items.Select(pivm => pivm.ThisItem).ToList();
        }

        #endregion

        #region New Properties

        /// <summary>
        /// Reordering mode: while true, drags carry the item itself and DragOver shows the insert
        /// marker.
        /// </summary>
        private bool _customSortEditModeEnabled = false;
        public bool CustomSortEditModeEnabled
        {
            get => _customSortEditModeEnabled;
            set => SetProperty(ref _customSortEditModeEnabled, value);
        }

        /// <summary>
        /// The persisted portal model; path, size, position, sort values and all stored settings
        /// are read and written through it.
        /// </summary>
        public Model.Portal ThisPortal { get; set; }

        /// <summary>
        /// Set by Initialize and passed back to it when the portal is reconnected.
        /// </summary>
        private Window _thisWindow;
        public Window ThisWindow => _thisWindow;

        /// <summary>
        /// Header plus one border. Example: HeaderHeight 30 and BorderThickness 2 give 32.
        /// </summary>
        public double WindowChromeHeight => HeaderHeight + BorderThickness;

        /// <summary>
        /// Header plus a border on both sides; the same values give 34.
        /// </summary>
        public double HeaderHeightPlusBorderThickness => HeaderHeight + (2 * BorderThickness);

        /// <summary>
        /// With the header on top or bottom the band is subtracted from the window height; with it
        /// on the left or right it is subtracted from the width. Example: Height 400, header on
        /// top, HeaderHeight 30 and BorderThickness 2 give 400 - 34 = 366.
        /// </summary>
        public double ContentHeight => (HeaderDock == Dock.Top || HeaderDock == Dock.Bottom) ? Height - HeaderHeightPlusBorderThickness : Width - HeaderHeightPlusBorderThickness;

        /// <summary>
        /// Service hub for settings, dialogs, file operations, icons, the portal list and saving.
        /// </summary>
        private ServiceProvider _serviceProvider;

        /// <summary>
        /// A new list on every read, filtered from Items in collection order; changing the list
        /// does not change the selection.
        /// </summary>
        public List<PortalItemViewModel> SelectedItems => Items.Where((pivm, _) => pivm.IsSelected).ToList();
        #endregion
    }
}
