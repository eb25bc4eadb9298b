/*
 * Backs the main settings window. It exposes app-wide options, the default styling that portal
 * windows inherit, and commands for portals, dialogs, update checks and external pages. Most
 * setting properties read straight from SettingsService.AppSettings and write through
 * UpdateSetting. The per-portal ones then copy the new value into each open portal whose own
 * setting is not marked as overridden, so the stored default and the live portals change together.
 * Portals is the same collection the portal service holds, so drag-and-drop reordering acts on the
 * service's list. Every notification routed through the OnPropertyChanged override hands the whole
 * settings object to SaveAppSettings once the app reports it has loaded.
 */
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using Portals.Views;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Portals.ViewModels
{
    /// <summary>
    /// Implements the GongSolutions IDropTarget by its full name because System.Windows.Forms, also
    /// imported, declares its own IDropTarget. The Bindable base provides UpdateSetting,
    /// NotifyPropertyChanged, NotifyAll and the OnPropertyChanged that this class overrides at the
    /// end.
    /// </summary>
    public class MainWindowViewModel : Bindable, GongSolutions.Wpf.DragDrop.IDropTarget
    {
        #region Commands and methods
        /// <summary>
        /// Each command is built the first time its property is read and then kept in its backing
        /// field, so the view always binds to the same instance. The same lazy pattern repeats for
        /// every command in this region.
        /// </summary>
        private DelegateCommand _donateCommand;
        public DelegateCommand DonateCommand =>
            _donateCommand ?? (_donateCommand = new DelegateCommand(ExecuteDonateCommand));

        /// <summary>
        /// Opens the donation page in the default browser. UseShellExecute has to be true, because
        /// on modern .NET Process.Start defaults it to false and then cannot open a URL. The bug
        /// report, feedback and website commands use the same shell launch.
        /// </summary>
        void ExecuteDonateCommand()
        {
            Process.Start(new ProcessStartInfo("https://www.paypal.com/donate/?hosted_button_id=YOUR_BUTTON_ID") { UseShellExecute = true });
        }

        private DelegateCommand _checkForUpdateCommand;
        public DelegateCommand CheckForUpdateCommand =>
            _checkForUpdateCommand ?? (_checkForUpdateCommand = new DelegateCommand(ExecuteCheckForUpdateCommand));

        /// <summary>
        /// Manual update check. The first argument is true here and false in the ReleaseChannel
        /// setter. The second argument carries the stored AutoUpdate flag as it stands now. The
        /// callback only re-raises AutoUpdate, which lets the update service make the view re-read
        /// that checkbox from settings when it is done. Through the OnPropertyChanged override,
        /// that raise also triggers a settings save once the app has loaded.
        /// </summary>
        void ExecuteCheckForUpdateCommand()
        {
            DelegateCommand callback = new DelegateCommand(() => NotifyPropertyChanged(nameof(AutoUpdate)));
            _serviceProvider.UpdateService.CheckForUpdate(true, _serviceProvider.SettingsService.AppSettings.AutoUpdate.Value, callback);
        }

        private DelegateCommand _openWebsiteCommand;
        public DelegateCommand OpenWebsiteCommand =>
            _openWebsiteCommand ?? (_openWebsiteCommand = new DelegateCommand(ExecuteOpenWebsiteCommand));

        void ExecuteOpenWebsiteCommand()
        {
            Process.Start(new ProcessStartInfo("https://app-home.example") { UseShellExecute = true });
        }

        /// <summary>
        /// Read-through values with no change notification of their own.
        /// ExecuteConfigureLicenseCommand raises both by name after the license dialog closes, and
        /// that is how the view learns they may have changed.
        /// </summary>
        public bool IsLicensed => _serviceProvider.SettingsService.License.IsLicensed;
        public string LicenseKey => _serviceProvider.SettingsService.License.LicenseKey;

        private DelegateCommand<Window> _closeWindowCommand;
        public DelegateCommand<Window> CloseWindowCommand =>
            _closeWindowCommand ?? (_closeWindowCommand = new DelegateCommand<Window>(ExecuteCloseWindowCommand));

        /// <summary>
        /// Hides the window instead of closing it. A closed WPF Window cannot be shown again, while
        /// a hidden one can be brought back by ShowWindowCommand as the same instance. The window
        /// arrives as the command parameter, so a null parameter throws a NullReferenceException
        /// here.
        /// </summary>
        void ExecuteCloseWindowCommand(Window window)
        {
            window.Hide();
        }

        private DelegateCommand<Window> _showWindowCommand;
        public DelegateCommand<Window> ShowWindowCommand =>
            _showWindowCommand ?? (_showWindowCommand = new DelegateCommand<Window>(ExecuteShowWindowCommand));

        /// <summary>
        /// Counterpart of CloseWindowCommand. It works on the instance that was hidden, so the
        /// window comes back as the same object rather than a new one.
        /// </summary>
        void ExecuteShowWindowCommand(Window window)
        {
            window.Show();
        }

        private DelegateCommand _exitApplicationCommand;
        public DelegateCommand ExitApplicationCommand =>
            _exitApplicationCommand ?? (_exitApplicationCommand = new DelegateCommand(ExecuteExitApplicationCommand));

        void ExecuteExitApplicationCommand()
        {
            // Qualified with System.Windows because System.Windows.Forms, also imported, has its
            // own Application class. An explicit Shutdown ends the WPF application even while
            // windows are only hidden.
            System.Windows.Application.Current.Shutdown();
        }

        private DelegateCommand _newPortalWindowCommand;
        public DelegateCommand NewPortalWindowCommand =>
            _newPortalWindowCommand ?? (_newPortalWindowCommand = new DelegateCommand(ExecuteNewPortalWindowCommand));

        void ExecuteNewPortalWindowCommand()
        {
            // Delegates to OpenNewPortal, which holds the folder picker and all the checks a new
            // portal must pass.
            OpenNewPortal();
        }

        private DelegateCommand _showAllPortalsCommand;
        public DelegateCommand ShowAllPortalsCommand =>
            _showAllPortalsCommand ?? (_showAllPortalsCommand = new DelegateCommand(ExecuteShowAllPortalsCommand));

        void ExecuteShowAllPortalsCommand()
        {
            // These three commands pass straight to PortalService. This view model adds no
            // confirmation or filtering of its own.
            _serviceProvider.PortalService.ShowAllPortals();
        }

        private DelegateCommand _hideAllPortalsCommand;
        public DelegateCommand HideAllPortalsCommand =>
            _hideAllPortalsCommand ?? (_hideAllPortalsCommand = new DelegateCommand(ExecuteHideAllPortalsCommand));

        void ExecuteHideAllPortalsCommand()
        {
            _serviceProvider.PortalService.HideAllPortals();
        }

        private DelegateCommand _closeAllPortalsCommand;
        public DelegateCommand CloseAllPortalsCommand =>
            _closeAllPortalsCommand ?? (_closeAllPortalsCommand = new DelegateCommand(ExecuteCloseAllPortalsCommand));

        void ExecuteCloseAllPortalsCommand()
        {
            _serviceProvider.PortalService.CloseAllPortals();
        }

        private DelegateCommand _changeDefaultFolderPickerFolderCommand;
        public DelegateCommand ChangeDefaultFolderPickerFolderCommand =>
            _changeDefaultFolderPickerFolderCommand ?? (_changeDefaultFolderPickerFolderCommand = new DelegateCommand(ExecuteChangeDefaultFolderPickerFolderCommand));

        void ExecuteChangeDefaultFolderPickerFolderCommand()
        {
            // Delegates to ChangeDefaultFolderPickerFolder, which validates the chosen folder
            // before storing it.
            ChangeDefaultFolderPickerFolder();
        }

        private DelegateCommand _openDisplaySetupsCommand;
        public DelegateCommand OpenDisplaySetupsCommand =>
            _openDisplaySetupsCommand ?? (_openDisplaySetupsCommand = new DelegateCommand(ExecuteOpenDisplaySetupsCommand));

        void ExecuteOpenDisplaySetupsCommand()
        {
            // Resolved from the Prism container on each run, so the window gets its constructor
            // dependencies injected. ShowDialog makes the command block until the window closes.
            DisplaySetupsWindow displaySetupsWindow = ContainerLocator.Container.Resolve<DisplaySetupsWindow>();
            displaySetupsWindow.ShowDialog();
        }

        private DelegateCommand _openLayoutsCommand;
        public DelegateCommand OpenLayoutsCommand =>
            _openLayoutsCommand ?? (_openLayoutsCommand = new DelegateCommand(ExecuteOpenLayoutsCommand));

        void ExecuteOpenLayoutsCommand()
        {
            // Same modal pattern as the display setups window.
            LayoutsWindow layoutsWindow = ContainerLocator.Container.Resolve<LayoutsWindow>();
            layoutsWindow.ShowDialog();
        }

        private DelegateCommand _resetAllSettingsCommand;
        public DelegateCommand ResetAllSettingsCommand =>
            _resetAllSettingsCommand ?? (_resetAllSettingsCommand = new DelegateCommand(ExecuteResetAllSettingsCommand));

        void ExecuteResetAllSettingsCommand()
        {
            // Asks before doing anything. The lambda is the action for the Yes answer, and null is
            // passed as the action for the other answer. Only AppSettings.PortalSettings is
            // replaced, so app-wide options such as AutoUpdate, LaunchOnStartup, ReleaseChannel
            // and the default folder keep their values.
            _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", "Are you sure you want to reset all styling? This cannot be undone.", () =>
            {
                // Swapping in a new Settings object raises no notification by itself. Every
                // styling getter in this class reads through PortalSettings, so NotifyAll is what
                // makes this view re-read the fresh defaults.
                _serviceProvider.SettingsService.AppSettings.PortalSettings = new Settings();
                NotifyAll();
                // Each open portal view model is asked to re-raise its properties too, so bindings
                // in the portal windows refresh along with this window.
                foreach (PortalWindowViewModel portalWindowViewModel in _serviceProvider.PortalService.Portals)
                {
                    portalWindowViewModel.NotifyAll();
                }
            }, null);
        }

        private DelegateCommand _selectHeaderBackgroundImageCommand;
        public DelegateCommand SelectHeaderBackgroundImageCommand =>
            _selectHeaderBackgroundImageCommand ?? (_selectHeaderBackgroundImageCommand = new DelegateCommand(ExecuteSelectHeaderBackgroundImageCommand));

        void ExecuteSelectHeaderBackgroundImageCommand()
        {
            // Only .png files are offered. A cancelled dialog keeps the current path.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Images|*.png"
            };
            // ShowDialog returns a nullable bool, so comparing it to true treats both false and
            // null as a cancel. Assigning through the property rather than the setting runs the
            // setter's store-and-cascade, so non-overridden portals get the new path as well.
            if (openFileDialog.ShowDialog() == true)
                HeaderBackgroundImagePath = openFileDialog.FileName;
        }

        private DelegateCommand _selectContentBackgroundImageCommand;
        public DelegateCommand SelectContentBackgroundImageCommand =>
            _selectContentBackgroundImageCommand ?? (_selectContentBackgroundImageCommand = new DelegateCommand(ExecuteSelectContentBackgroundImageCommand));

        void ExecuteSelectContentBackgroundImageCommand()
        {
            // Same as the header picker.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Images|*.png"
            };
            if (openFileDialog.ShowDialog() == true)
                ContentBackgroundImagePath = openFileDialog.FileName;
        }

        private DelegateCommand _exportSettingsCommand;
        public DelegateCommand ExportSettingsCommand =>
            _exportSettingsCommand ?? (_exportSettingsCommand = new DelegateCommand(ExecuteExportSettingsCommand));

        void ExecuteExportSettingsCommand()
        {
            // Export and import are left entirely to SerializerService. This command passes no
            // data and reads no result.
            _serviceProvider.SerializerService.ExportSettings();
        }

        private DelegateCommand _importSettingsCommand;
        public DelegateCommand ImportSettingsCommand =>
            _importSettingsCommand ?? (_importSettingsCommand = new DelegateCommand(ExecuteImportSettingsCommand));

        void ExecuteImportSettingsCommand()
        {
            _serviceProvider.SerializerService?.ImportSettings();
        }

        /// <summary>
        /// Accepts every drag over the portal list, with no check of what is being dragged. It
        /// shows an insertion marker and a move cursor. DragDropEffects is qualified because
        /// System.Windows.Forms has a type of the same name.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            dropInfo.Effects = System.Windows.DragDropEffects.Move;
        }

        /// <summary>
        /// After a drop, the on-screen stacking of portal windows follows the reordered list.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            // Must run before the loop, because the loop reads the order this handler leaves
            // behind. The library's default handler moves the dragged item within the bound
            // collection, which is the portal service's own list. DragDrop is qualified because
            // System.Windows also has a DragDrop class.
            GongSolutions.Wpf.DragDrop.DragDrop.DefaultDropHandler.Drop(dropInfo);
            // A snapshot copy is iterated, so any change to Portals during the loop cannot break
            // the enumeration.
            List<PortalWindowViewModel> sortedPortalList = new List<PortalWindowViewModel>(Portals);
            // Windows are passed to MoveToBottom in list order, first to last. Example: with the
            // list A, B, C after the drop, the calls go A, then B, then C, so C is the last window
            // moved.
            foreach (PortalWindowViewModel portalWindowViewModel in sortedPortalList)
            {
                _serviceProvider.WindowService.MoveToBottom(portalWindowViewModel.ThisWindow);
            }
        }

        private DelegateCommand _bugReportCommand;
        public DelegateCommand BugReportCommand =>
            _bugReportCommand ?? (_bugReportCommand = new DelegateCommand(ExecuteBugReportCommand));

        void ExecuteBugReportCommand()
        {
            Process.Start(new ProcessStartInfo("https://app-home.example/issues") { UseShellExecute = true });
        }

        private DelegateCommand _feedbackCommand;
        public DelegateCommand FeedbackCommand =>
            _feedbackCommand ?? (_feedbackCommand = new DelegateCommand(ExecuteFeedbackCommand));

        void ExecuteFeedbackCommand()
        {
            Process.Start(new ProcessStartInfo("https://app-home.example/feedback") { UseShellExecute = true });
        }

        private DelegateCommand _configureLicenseCommand;
        public DelegateCommand ConfigureLicenseCommand =>
            _configureLicenseCommand ?? (_configureLicenseCommand = new DelegateCommand(ExecuteConfigureLicenseCommand));

        void ExecuteConfigureLicenseCommand()
        {
            WelcomeWindow welcomeWindow = ContainerLocator.Container.Resolve<WelcomeWindow>();
            // Modal, so the two notifications below fire only after the dialog has closed and the
            // license may have changed.
            welcomeWindow.ShowDialog();
            // The property names are given as literal strings rather than nameof. Renaming
            // IsLicensed or LicenseKey would therefore silently stop these refreshes. Both raises
            // also pass through the saving OnPropertyChanged override.
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsLicensed"));
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("LicenseKey"));
        }

        /// <summary>
        /// Runs three checks in order: dialog cancel, then an empty or missing folder, then the
        /// portal service's own veto. Only a folder that passes all three is wrapped in a new
        /// Portal and handed to CreatePortalWindow.
        /// </summary>
        void OpenNewPortal()
        {
            FolderBrowserDialog folderPicker = new FolderBrowserDialog { ShowNewFolderButton = true };
            // The picker starts at the stored default folder with a backslash appended. Example: a
            // stored D:\Work is offered as D:\Work\.
            folderPicker.SelectedPath = _serviceProvider.SettingsService.AppSettings.DefaultFolderPickerFolder.Value + '\\';
            // Only Cancel returns early here. Any other dialog result falls through to the path
            // checks below.
            if (folderPicker.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            string path = folderPicker.SelectedPath;

            // A blank path, or a folder that no longer exists, is dropped without any message to
            // the user.
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return;
            // The service returns an empty string when the folder is acceptable and a message
            // otherwise. Any non-empty text is shown unchanged as the error body.
            string reason = _serviceProvider.PortalService.CanPortalBeCreatedResponse(path);
            if (reason != "")
            {
                _serviceProvider.MessageBoxService.ShowError("New Portal Error", reason);
                return;
            }
            _serviceProvider.PortalService.CreatePortalWindow(new Portal(path), true);
        }

        /// <summary>
        /// Uses the same picker seeding and the same cancel, blank and existence checks as
        /// OpenNewPortal. A valid folder becomes the new default through the
        /// DefaultFolderPickerFolder setter, so it is stored and the next picker opens there.
        /// </summary>
        void ChangeDefaultFolderPickerFolder()
        {
            FolderBrowserDialog folderPicker = new FolderBrowserDialog { ShowNewFolderButton = true };
            folderPicker.SelectedPath = _serviceProvider.SettingsService.AppSettings.DefaultFolderPickerFolder.Value + '\\';
            if (folderPicker.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            string path = folderPicker.SelectedPath;

            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return;

            DefaultFolderPickerFolder = path;
        }
        #endregion
        #region Constructor & other stuff
        /// <summary>
        /// Gives access to every service this view model uses. It is set once in the constructor
        /// and read by almost every member.
        /// </summary>
        ServiceProvider _serviceProvider;

        /// <summary>
        /// Lookup table taken from Static.Resources and exposed as an instance property so the view
        /// can bind a selector to it. The other tables further down follow the same pattern.
        /// </summary>
        public Dictionary<string, string> ReleaseChannels => global::Portals.Static.Resources.ReleaseChannels;
        /// <summary>
        /// Keeps the stored setting and the per-user Run registry entry in step.
        /// </summary>
        public bool LaunchOnStartup
        {
            get => _serviceProvider.SettingsService.AppSettings.LaunchOnStartup.Value;
            set
            {
                // The setting is updated before the registry is opened, so if opening or writing
                // the key throws, the stored value has already changed.
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.LaunchOnStartup, value, nameof(LaunchOnStartup));
                // Opened writable because of the second argument. The using declaration disposes
                // the key when the setter ends.
                using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                var assembly = Assembly.GetExecutingAssembly();
                if (value)
                {
                    // The value is the path of the running program's .exe (the assembly itself is
                    // a .dll), so a launch from a different location rewrites it on the next toggle.
                    key.SetValue(assembly.GetName().Name, Environment.ProcessPath);
                }
                else
                {
                    // Removes the same value name that the branch above writes. Passing false
                    // means a missing value raises no exception, so switching off twice does no
                    // harm.
                    key.DeleteValue(assembly.GetName().Name, false);
                }
            }
        }
        /// <summary>
        /// The plain app-level flags from here to PeekEnabled each read their setting's Value and
        /// write through UpdateSetting with the property's own name. They have no portal cascade
        /// because they sit on AppSettings itself rather than on PortalSettings.
        /// </summary>
        public bool AutoUpdate
        {
            get => _serviceProvider.SettingsService.AppSettings.AutoUpdate.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.AutoUpdate, value, nameof(AutoUpdate));
        }
        public bool PromptBeforeClosingPortal
        {
            get => _serviceProvider.SettingsService.AppSettings.PromptBeforeClosingPortal.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.PromptBeforeClosingPortal, value, nameof(PromptBeforeClosingPortal));
        }
        public bool ShiftDeleteToSkipRecycleBin
        {
            get => _serviceProvider.SettingsService.AppSettings.ShiftDeleteToSkipRecycleBin.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.ShiftDeleteToSkipRecycleBin, value, nameof(ShiftDeleteToSkipRecycleBin));
        }
        /// <summary>
        /// The folder pickers append a backslash to this value when they seed SelectedPath.
        /// ChangeDefaultFolderPickerFolder assigns it only after confirming the folder exists, but
        /// a direct binding write is stored unchecked.
        /// </summary>
        public string DefaultFolderPickerFolder
        {
            get => _serviceProvider.SettingsService.AppSettings.DefaultFolderPickerFolder.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.DefaultFolderPickerFolder, value, nameof(DefaultFolderPickerFolder));
        }

        public bool ShowHideAllHotkeyEnabled
        {
            get => _serviceProvider.SettingsService.AppSettings.ShowHideAllHotkeyEnabled.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.ShowHideAllHotkeyEnabled, value, nameof(ShowHideAllHotkeyEnabled));
        }
        public bool PromptToChangeLayoutOnDisplayChange
        {
            get => _serviceProvider.SettingsService.AppSettings.PromptToChangeLayoutOnDisplayChange.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.PromptToChangeLayoutOnDisplayChange, value, nameof(PromptToChangeLayoutOnDisplayChange));
        }
        /// <summary>
        /// Stores the new channel first and then starts an update check with both flags false and
        /// no callback, so the check runs after the channel has been stored.
        /// </summary>
        public string ReleaseChannel
        {
            get => _serviceProvider.SettingsService.AppSettings.ReleaseChannel.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.ReleaseChannel, value, nameof(ReleaseChannel));
                _serviceProvider.UpdateService.CheckForUpdate(false, false, null);
            }
        }
        public bool AutoDetectDisplyChanges
        {
            get => _serviceProvider.SettingsService.AppSettings.AutoDetectDisplyChanges.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.AutoDetectDisplyChanges, value, nameof(AutoDetectDisplyChanges));
        }
        public bool PeekEnabled
        {
            get => _serviceProvider.SettingsService.AppSettings.PeekEnabled.Value;
            set => UpdateSetting(_serviceProvider.SettingsService.AppSettings.PeekEnabled, value, nameof(PeekEnabled));
        }
        /// <summary>
        /// Shared table of easing functions keyed by string, for binding in the view.
        /// </summary>
        public Dictionary<string, IEasingFunction> AnimationEases => global::Portals.Static.Resources.AnimationEases;
        /// <summary>
        /// Pattern for every per-portal default from here on. UpdateSetting stores the new global
        /// value, then each open portal whose matching setting is not IsOverridden receives it
        /// through its matching property. Example: with three portals where only the second
        /// overrides this option, setting false changes the stored default and the first and third
        /// portals, while the second keeps its own value.
        /// </summary>
        public bool ClickHeaderToExpandMinimize
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ClickHeaderToExpandMinimize.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ClickHeaderToExpandMinimize, value, nameof(ClickHeaderToExpandMinimize));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ClickHeaderToExpandMinimize.IsOverridden)
                        portal.ClickHeaderToExpandMinimize = value;
                }
            }
        }
        /// <summary>
        /// Same cascade. The behaviour options in this group loop over PortalService.Portals
        /// directly. The styling options further down loop over Portals, which the constructor sets
        /// to that same collection.
        /// </summary>
        public bool AllowDragMovePortalFromContentArea
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.AllowDragMovePortalFromContentArea.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.AllowDragMovePortalFromContentArea, value, nameof(AllowDragMovePortalFromContentArea));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.AllowDragMovePortalFromContentArea.IsOverridden)
                        portal.AllowDragMovePortalFromContentArea = value;
                }
            }
        }
        /// <summary>
        /// Besides the cascade, switching this on collapses each non-overridden portal by setting
        /// IsExpanded to false. Switching it off leaves IsExpanded as it is. Overridden portals are
        /// neither changed nor collapsed.
        /// </summary>
        public bool AutoExpandMinimizeOnHover
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.AutoExpandMinimizeOnHover.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.AutoExpandMinimizeOnHover, value, nameof(AutoExpandMinimizeOnHover));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.AutoExpandMinimizeOnHover.IsOverridden)
                    {
                        portal.AutoExpandMinimizeOnHover = value;
                        if (value)
                            portal.IsExpanded = false;
                    }
                }
            }
        }
        /// <summary>
        /// Same cascade. Only the portal's property is assigned; its own setting object is not
        /// written here.
        /// </summary>
        public bool ShowFullFileNameOnSelection
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFullFileNameOnSelection.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFullFileNameOnSelection, value, nameof(ShowFullFileNameOnSelection));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ShowFullFileNameOnSelection.IsOverridden)
                        portal.ShowFullFileNameOnSelection = value;
                }
            }
        }
        public bool EnableAnimations
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.EnableAnimations.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.EnableAnimations, value, nameof(EnableAnimations));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.EnableAnimations.IsOverridden)
                        portal.EnableAnimations = value;
                }
            }
        }
        /// <summary>
        /// This setter and the two below only set the live portal's property. Whether a portal
        /// reloads its listing is left to that portal's setter.
        /// </summary>
        public bool ShowSystemFiles
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSystemFiles.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSystemFiles, value, nameof(ShowSystemFiles));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ShowSystemFiles.IsOverridden)
                        portal.ShowSystemFiles = value;
                }
            }
        }
        public bool ShowHiddenFilesAndFolders
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesAndFolders.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesAndFolders, value, nameof(ShowHiddenFilesAndFolders));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ShowHiddenFilesAndFolders.IsOverridden)
                        portal.ShowHiddenFilesAndFolders = value;
                }
            }
        }
        public bool ShowHiddenFilesTransparent
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesTransparent.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowHiddenFilesTransparent, value, nameof(ShowHiddenFilesTransparent));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ShowHiddenFilesTransparent.IsOverridden)
                        portal.ShowHiddenFilesTransparent = value;
                }
            }
        }
        /// <summary>
        /// No range check is made here. Any double, including zero or a negative, is stored and
        /// pushed to portals unchanged.
        /// </summary>
        public double ExpandMinimizeAnimationDuration
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationDuration.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationDuration, value, nameof(ExpandMinimizeAnimationDuration));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ExpandMinimizeAnimationDuration.IsOverridden)
                        portal.ExpandMinimizeAnimationDuration = value;
                }
            }
        }
        /// <summary>
        /// Stored and cascaded as a plain string. Nothing here checks that it matches a key of
        /// AnimationEases.
        /// </summary>
        public string ExpandMinimizeAnimationEase
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationEase.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ExpandMinimizeAnimationEase, value, nameof(ExpandMinimizeAnimationEase));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.ExpandMinimizeAnimationEase.IsOverridden)
                        portal.ExpandMinimizeAnimationEase = value;
                }
            }
        }
        /// <summary>
        /// Same cascade as the behaviour options above.
        /// </summary>
        public bool UseDisplayName
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.UseDisplayName.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.UseDisplayName, value, nameof(UseDisplayName));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.UseDisplayName.IsOverridden)
                        portal.UseDisplayName = value;
                }
            }
        }
        public bool AlwaysShowFullFileNames
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.AlwaysShowFullFileNames.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.AlwaysShowFullFileNames, value, nameof(AlwaysShowFullFileNames));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.AlwaysShowFullFileNames.IsOverridden)
                        portal.AlwaysShowFullFileNames = value;
                }
            }
        }
        /// <summary>
        /// Same cascade. This changes only the portal's own flag; the drop handling in this class
        /// is not affected.
        /// </summary>
        public bool DragDropEnabled
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.DragDropEnabled.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.DragDropEnabled, value, nameof(DragDropEnabled));
                foreach (var portal in _serviceProvider.PortalService.Portals)
                {
                    if (!portal.PortalSettings.DragDropEnabled.IsOverridden)
                        portal.DragDropEnabled = value;
                }
            }
        }
        /// <summary>
        /// More shared tables for the styling selectors. Their value types match the properties
        /// they feed: double for font sizes, int for IconSize, Dock for HeaderDock, Stretch for the
        /// image stretches and TileMode for the tile modes.
        /// </summary>
        public List<double> FontSizes => global::Portals.Static.Resources.FontSizes;
        public Dictionary<string, int> IconSizes => global::Portals.Static.Resources.IconSizes;
        public Dictionary<string, Dock> HeaderPositions => global::Portals.Static.Resources.HeaderPositions;
        public Dictionary<string, Stretch> ImageStretch => global::Portals.Static.Resources.ImageStretch;
        public Dictionary<string, TileMode> TileModes => global::Portals.Static.Resources.TileModes;
        /// <summary>
        /// The styling defaults start here and loop over Portals. Otherwise the cascade works as
        /// described above.
        /// </summary>
        public double CornerRadius
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.CornerRadius.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.CornerRadius, value, nameof(CornerRadius));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.CornerRadius.IsOverridden)
                        portal.CornerRadius = value;
                }
            }
        }
        public double BorderThickness
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.BorderThickness.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.BorderThickness, value, nameof(BorderThickness));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.BorderThickness.IsOverridden)
                        portal.BorderThickness = value;
                }
            }
        }
        /// <summary>
        /// Colours are kept and cascaded as strings, and no parsing or validation happens here.
        /// HeaderBackgroundColor, HeaderForegroundColor, ContentBackgroundColor and
        /// ContentForegroundColor follow the same rule.
        /// </summary>
        public string BorderColor
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.BorderColor.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.BorderColor, value, nameof(BorderColor));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.BorderColor.IsOverridden)
                        portal.BorderColor = value;
                }
            }
        }
        /// <summary>
        /// Stored as the family's string form and rebuilt into a new FontFamily on every read, so
        /// each get returns a fresh instance. Portals receive the FontFamily object itself, not the
        /// string. A null value throws at value.ToString().
        /// </summary>
        public FontFamily HeaderFont
        {
            get => new FontFamily(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFont.Value);
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFont, value.ToString(), nameof(HeaderFont));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderFont.IsOverridden)
                        portal.HeaderFont = value;
                }
            }
        }
        public double HeaderFontSize
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontSize.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontSize, value, nameof(HeaderFontSize));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderFontSize.IsOverridden)
                        portal.HeaderFontSize = value;
                }
            }
        }
        /// <summary>
        /// FontSettings converts between FamilyTypeface and the stored form in both directions. The
        /// store gets the converted form, while portals get the FamilyTypeface as passed in.
        /// </summary>
        public FamilyTypeface HeaderFontStyle
        {
            get => FontSettings.toFamilyTypeface(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontStyle.Value);
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderFontStyle, FontSettings.fromFamilyTypeface(value), nameof(HeaderFontStyle));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderFontStyle.IsOverridden)
                        portal.HeaderFontStyle = value;
                }
            }
        }
        public string HeaderBackgroundColor
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundColor.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundColor, value, nameof(HeaderBackgroundColor));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundColor.IsOverridden)
                        portal.HeaderBackgroundColor = value;
                }
            }
        }
        /// <summary>
        /// This flag and HeaderBackgroundImagePath are separate settings. Picking an image path
        /// does not switch the flag on, and turning the flag on does not require a path.
        /// </summary>
        public bool UseImageAsHeaderBackground
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsHeaderBackground.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsHeaderBackground, value, nameof(UseImageAsHeaderBackground));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.UseImageAsHeaderBackground.IsOverridden)
                        portal.UseImageAsHeaderBackground = value;
                }
            }
        }
        /// <summary>
        /// Same cascade, with a Stretch value drawn from the ImageStretch table.
        /// </summary>
        public Stretch HeaderBackgroundImageStretch
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageStretch.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageStretch, value, nameof(HeaderBackgroundImageStretch));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundImageStretch.IsOverridden)
                        portal.HeaderBackgroundImageStretch = value;
                }
            }
        }
        /// <summary>
        /// Written by ExecuteSelectHeaderBackgroundImageCommand or by a direct binding. No check is
        /// made here that the file exists.
        /// </summary>
        public string HeaderBackgroundImagePath
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImagePath.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImagePath, value, nameof(HeaderBackgroundImagePath));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundImagePath.IsOverridden)
                        portal.HeaderBackgroundImagePath = value;
                }
            }
        }
        public bool UseImageAsContentBackground
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsContentBackground.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.UseImageAsContentBackground, value, nameof(UseImageAsContentBackground));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.UseImageAsContentBackground.IsOverridden)
                        portal.UseImageAsContentBackground = value;
                }
            }
        }
        public Stretch ContentBackgroundImageStretch
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageStretch.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageStretch, value, nameof(ContentBackgroundImageStretch));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundImageStretch.IsOverridden)
                        portal.ContentBackgroundImageStretch = value;
                }
            }
        }
        public string ContentBackgroundImagePath
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImagePath.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImagePath, value, nameof(ContentBackgroundImagePath));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundImagePath.IsOverridden)
                        portal.ContentBackgroundImagePath = value;
                }
            }
        }
        /// <summary>
        /// After the cascade, choosing TileMode.None resets both tile sizes to 1 through their own
        /// properties, so the reset is stored and cascaded as well. Example: switching to None with
        /// sizes 40 and 20 leaves 1 and 1 in the store and in each portal whose tile-size settings
        /// are not overridden. Other modes leave the sizes unchanged.
        /// </summary>
        public TileMode HeaderBackgroundImageTileMode
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileMode.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileMode, value, nameof(HeaderBackgroundImageTileMode));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundImageTileMode.IsOverridden)
                        portal.HeaderBackgroundImageTileMode = value;
                }
                if (value == TileMode.None)
                {
                    HeaderBackgroundImageTileSizeX = 1;
                    HeaderBackgroundImageTileSizeY = 1;
                }
            }
        }
        /// <summary>
        /// Same reset-to-1 rule for the content area.
        /// </summary>
        public TileMode ContentBackgroundImageTileMode
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileMode.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileMode, value, nameof(ContentBackgroundImageTileMode));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundImageTileMode.IsOverridden)
                        portal.ContentBackgroundImageTileMode = value;
                }
                if (value == TileMode.None)
                {
                    ContentBackgroundImageTileSizeX = 1;
                    ContentBackgroundImageTileSizeY = 1;
                }
            }
        }
        /// <summary>
        /// Tile sizes are plain doubles with no lower bound enforced here. The tile-mode setters
        /// assign 1 to both sizes when tiling is turned off.
        /// </summary>
        public double HeaderBackgroundImageTileSizeX
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeX.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeX, value, nameof(HeaderBackgroundImageTileSizeX));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundImageTileSizeX.IsOverridden)
                        portal.HeaderBackgroundImageTileSizeX = value;
                }
            }
        }
        public double ContentBackgroundImageTileSizeX
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeX.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeX, value, nameof(ContentBackgroundImageTileSizeX));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundImageTileSizeX.IsOverridden)
                        portal.ContentBackgroundImageTileSizeX = value;
                }
            }
        }
        public double HeaderBackgroundImageTileSizeY
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeY.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderBackgroundImageTileSizeY, value, nameof(HeaderBackgroundImageTileSizeY));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderBackgroundImageTileSizeY.IsOverridden)
                        portal.HeaderBackgroundImageTileSizeY = value;
                }
            }
        }
        public double ContentBackgroundImageTileSizeY
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeY.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundImageTileSizeY, value, nameof(ContentBackgroundImageTileSizeY));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundImageTileSizeY.IsOverridden)
                        portal.ContentBackgroundImageTileSizeY = value;
                }
            }
        }
        public string HeaderForegroundColor
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderForegroundColor.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderForegroundColor, value, nameof(HeaderForegroundColor));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderForegroundColor.IsOverridden)
                        portal.HeaderForegroundColor = value;
                }
            }
        }
        /// <summary>
        /// HeaderHeight is passed through unchecked, like the other numeric defaults.
        /// </summary>
        public double HeaderHeight
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHeight.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHeight, value, nameof(HeaderHeight));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderHeight.IsOverridden)
                        portal.HeaderHeight = value;
                }

            }
        }
        /// <summary>
        /// Dock value taken from the HeaderPositions table.
        /// </summary>
        public Dock HeaderDock
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderDock.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderDock, value, nameof(HeaderDock));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderDock.IsOverridden)
                        portal.HeaderDock = value;
                }
            }
        }
        public bool CenterTitle
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.CenterTitle.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.CenterTitle, value, nameof(CenterTitle));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.CenterTitle.IsOverridden)
                        portal.CenterTitle = value;
                }
            }
        }
        public bool HeaderTextDropShadowEffect
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderTextDropShadowEffect.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderTextDropShadowEffect, value, nameof(HeaderTextDropShadowEffect));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderTextDropShadowEffect.IsOverridden)
                        portal.HeaderTextDropShadowEffect = value;
                }
            }
        }
        public bool HeaderHidden
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHidden.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HeaderHidden, value, nameof(HeaderHidden));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HeaderHidden.IsOverridden)
                        portal.HeaderHidden = value;
                }
            }
        }
        /// <summary>
        /// The Show...OnHeader flags here and below each control one header element independently
        /// and use the same cascade. HeaderHidden above is a separate flag and does not change any
        /// of them.
        /// </summary>
        public bool ShowLockUnlockOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowLockUnlockOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowLockUnlockOnHeader, value, nameof(ShowLockUnlockOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowLockUnlockOnHeader.IsOverridden)
                        portal.ShowLockUnlockOnHeader = value;
                }
            }
        }
        public bool ShowSearchButtonOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSearchButtonOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowSearchButtonOnHeader, value, nameof(ShowSearchButtonOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowSearchButtonOnHeader.IsOverridden)
                        portal.ShowSearchButtonOnHeader = value;
                }
            }
        }
        public bool ShowCustomizationMenuOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowCustomizationMenuOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowCustomizationMenuOnHeader, value, nameof(ShowCustomizationMenuOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowCustomizationMenuOnHeader.IsOverridden)
                        portal.ShowCustomizationMenuOnHeader = value;
                }
            }
        }
        public bool ShowExpandMinimizeButtonOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowExpandMinimizeButtonOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowExpandMinimizeButtonOnHeader, value, nameof(ShowExpandMinimizeButtonOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowExpandMinimizeButtonOnHeader.IsOverridden)
                        portal.ShowExpandMinimizeButtonOnHeader = value;
                }
            }
        }
        public bool ShowMenuIconOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowMenuIconOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowMenuIconOnHeader, value, nameof(ShowMenuIconOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowMenuIconOnHeader.IsOverridden)
                        portal.ShowMenuIconOnHeader = value;
                }
            }
        }
        public bool HidePortalNameOnHeader
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HidePortalNameOnHeader.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HidePortalNameOnHeader, value, nameof(HidePortalNameOnHeader));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HidePortalNameOnHeader.IsOverridden)
                        portal.HidePortalNameOnHeader = value;
                }
            }
        }
        public string ContentBackgroundColor
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundColor.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentBackgroundColor, value, nameof(ContentBackgroundColor));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentBackgroundColor.IsOverridden)
                        portal.ContentBackgroundColor = value;
                }
            }
        }
        /// <summary>
        /// An int, matching the values of the IconSizes table.
        /// </summary>
        public int IconSize
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.IconSize.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.IconSize, value, nameof(IconSize));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.IconSize.IsOverridden)
                        portal.IconSize = value;
                }
            }
        }
        /// <summary>
        /// Second cascade form. After a non-overridden portal is set, every item in that portal
        /// re-raises the property it reads the font through, so items already shown refresh. Items
        /// in overridden portals are left alone. The string store and the FontFamily rebuild work
        /// as for HeaderFont.
        /// </summary>
        public FontFamily ContentFont
        {
            get => new FontFamily(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFont.Value);
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFont, value.ToString(), nameof(ContentFont));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentFont.IsOverridden)
                    {
                        portal.ContentFont = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemFont));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same per-item refresh, raising ItemFontSize on each item.
        /// </summary>
        public double ContentFontSize
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontSize.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontSize, value, nameof(ContentFontSize));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentFontSize.IsOverridden)
                    {
                        portal.ContentFontSize = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemFontSize));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same FamilyTypeface conversion as HeaderFontStyle, plus the per-item refresh of
        /// ItemFontStyle.
        /// </summary>
        public FamilyTypeface ContentFontStyle
        {
            get => FontSettings.toFamilyTypeface(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontStyle.Value);
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentFontStyle, FontSettings.fromFamilyTypeface(value), nameof(ContentFontStyle));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentFontStyle.IsOverridden)
                    {
                        portal.ContentFontStyle = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemFontStyle));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The item-side name differs here: the content foreground colour is raised on items as
        /// TextColor.
        /// </summary>
        public string ContentForegroundColor
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentForegroundColor.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentForegroundColor, value, nameof(ContentForegroundColor));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentForegroundColor.IsOverridden)
                    {
                        portal.ContentForegroundColor = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.TextColor));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Raised on items as TextDropShadowEffect.
        /// </summary>
        public bool ContentTextDropShadowEffect
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ContentTextDropShadowEffect.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ContentTextDropShadowEffect, value, nameof(ContentTextDropShadowEffect));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ContentTextDropShadowEffect.IsOverridden)
                    {
                        portal.ContentTextDropShadowEffect = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.TextDropShadowEffect));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Portal-level only. This setter refreshes no items.
        /// </summary>
        public bool HideScrollBarOnPortals
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HideScrollBarOnPortals.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HideScrollBarOnPortals, value, nameof(HideScrollBarOnPortals));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HideScrollBarOnPortals.IsOverridden)
                        portal.HideScrollBarOnPortals = value;
                }
            }
        }
        /// <summary>
        /// Items re-raise a property of the same name, ShowFileExtensions.
        /// </summary>
        public bool ShowFileExtensions
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFileExtensions.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFileExtensions, value, nameof(ShowFileExtensions));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ShowFileExtensions.IsOverridden)
                    {
                        portal.ShowFileExtensions = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ShowFileExtensions));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Items re-raise HideLinkUrl under the same name.
        /// </summary>
        public bool HideLinkUrl
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.HideLinkUrl.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.HideLinkUrl, value, nameof(HideLinkUrl));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.HideLinkUrl.IsOverridden)
                    {
                        portal.HideLinkUrl = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.HideLinkUrl));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The layout numbers from here to ItemWidthMultiplier are doubles passed through
        /// unchecked. Each also re-raises the same-named property on every item of a non-overridden
        /// portal.
        /// </summary>
        public double ItemMargin
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemMargin.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ItemMargin, value, nameof(ItemMargin));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ItemMargin.IsOverridden)
                    {
                        portal.ItemMargin = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemMargin));
                        }
                    }
                }
            }
        }
        public double IconTextSpacing
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.IconTextSpacing.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.IconTextSpacing, value, nameof(IconTextSpacing));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.IconTextSpacing.IsOverridden)
                    {
                        portal.IconTextSpacing = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.IconTextSpacing));
                        }
                    }
                }
            }
        }
        public double ItemTextHeight
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemTextHeight.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ItemTextHeight, value, nameof(ItemTextHeight));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ItemTextHeight.IsOverridden)
                    {
                        portal.ItemTextHeight = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemTextHeight));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stored as given. Zero or negative values are not rejected here.
        /// </summary>
        public double ItemWidthMultiplier
        {
            get => _serviceProvider.SettingsService.AppSettings.PortalSettings.ItemWidthMultiplier.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.PortalSettings.ItemWidthMultiplier, value, nameof(ItemWidthMultiplier));
                foreach (var portal in Portals)
                {
                    if (!portal.PortalSettings.ItemWidthMultiplier.IsOverridden)
                    {
                        portal.ItemWidthMultiplier = value;
                        foreach (var item in portal.Items)
                        {
                            item.NotifyPropertyChanged(nameof(item.ItemWidthMultiplier));
                        }
                    }
                }
            }
        }
        public bool ShowOverrideButtons { get; }
        /// <summary>
        /// Read from the executing assembly on each get. Version.ToString prints every component
        /// the version defines, for example 1.4.0.0. It is never notified, since it is fixed for
        /// the running process.
        /// </summary>
        public string VersionNumber
        {
            get => Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        /// <summary>
        /// Holds the portal service's own collection, not a copy. Reorders made by the drop handler
        /// and additions made by the service therefore show in both places.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals { get; set; }
        /// <summary>
        /// Only captures the service provider and aliases the portal list. Every setting is read on
        /// demand through the getters rather than copied here.
        /// </summary>
        public MainWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            Portals = _serviceProvider.PortalService.Portals;
        }
        /// <summary>
        /// The base notification is raised first, so listeners see the change before the save.
        /// Saving happens on every notification routed here, including the explicit IsLicensed and
        /// LicenseKey raises and the AutoUpdate callback. AppLoaded gates the save: notifications
        /// raised before the app reports it has loaded update bindings without writing settings.
        /// Each save hands over the whole AppSettings object, not just the changed value.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (_serviceProvider.AppManagerService.AppLoaded)
                _serviceProvider.SerializerService.SaveAppSettings(_serviceProvider.SettingsService.AppSettings);
        }
        #endregion
    }
}
