/*
 * Manages the main window of an app whose portal windows each show one folder. The constructor
 * checks any stored license, loads the saved portals and settings, and connects the update check.
 * WindowLoaded then creates the portal windows. Most properties store their value in the shared
 * GlobalSettings.Instance and then either copy it to each PortalWindowViewModel in Portals or ask
 * each one to raise a change notification. The static IsInitializing flag ties these steps
 * together: it stays true through the constructor and ShowAllPortals, so the OnPropertyChanged
 * override does not save until WindowLoaded clears the flag and saves once. Update checks go
 * through CheckForUpdatesAction into AutoUpdater, and the result comes back through
 * OnCheckForUpdate.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PortalsMVVM.View;
using System.Windows.Media;
using Portals.Utilities;
using PortalsMVVM.ViewModel.PortalWindow;
using PortalsMVVM.ViewModel.PortalItem;
using PortalsMVVM.Domain.Utils;
using Microsoft.Win32;
using AutoUpdaterDotNET;
using PortalsMVVM.Model;
using System.Windows.Media.Animation;
using PortalsMVVM.Domain;
using PortalsMVVM.Globals;

namespace PortalsMVVM.ViewModel.MainWindow
{
    /// <summary>
    /// The main window and the dialogs it opens share this view model: OrderChangerWindow,
    /// LayoutsWindow and UpdateWindow each receive this instance in their constructor.
    /// </summary>
    public class MainWindowViewModel : BindableBase
    {
        /// <summary>
        /// Static, so every instance shares it. It is true from start-up until WindowLoaded has
        /// created the portals. While it is true, OnPropertyChanged does not save, and
        /// ShowAllPortals acts on the start-up command line.
        /// </summary>
        public static bool IsInitializing = true;
        /// <summary>
        /// ExitPortals sets this just before Shutdown. WindowClosing lets a close go ahead only
        /// when it is true; otherwise closing the window just hides it.
        /// </summary>
        public static bool CloseInitiated = false;
        /// <summary>
        /// The constructor assigns CheckForUpdates here after InitializeCommands. WindowLoaded
        /// calls it with false and CheckForUpdatesClicked calls it with true.
        /// </summary>
        public Action<bool> CheckForUpdatesAction;
        /// <summary>
        /// Feed address passed to AutoUpdater.Start on each check that is not skipped.
        /// </summary>
        private const string UpdateFeedUrl = "https://updates.portals.example/main/current-version.xml";
        /// <summary>
        /// Records whether the current check was started by the user, because its result arrives
        /// later through OnCheckForUpdate. The "latest version" message and error messages appear
        /// only when it is true.
        /// </summary>
        private bool _manualUpdateCheck;

        /// <summary>
        /// Created in WindowLoaded, with its onDesktopDoubleClick event wired to
        /// ShowHideAllPortals. Holding it in a field keeps it from being collected while the event
        /// is wired.
        /// </summary>
        private DesktopHelper _desktopHelper;

        private string _showHideAllPortalsButtonText;

        /// <summary>
        /// Read by ShowHideAllPortals: true means the next toggle shows every portal. Its setter
        /// also updates the button text.
        /// </summary>
        private bool _allPortalsHidden;
        
        private string _newPortalName;
        
        /// <summary>
        /// When true, the main window is hidden; ShowInTaskBar is derived as its inverse.
        /// </summary>
        private bool _windowHidden;
        
        private bool _disableMaximizeMinimizeFullScreenButtons;

        private string _feedbackTitle;
        private string _feedbackDescription;

        /// <summary>
        /// Starts true and is cleared by the constructor when saved DefaultPortalSettings are
        /// found. On a first launch, WindowLoaded keeps the main window visible even when portals
        /// exist.
        /// </summary>
        private bool _firstLaunch;
        

        /// <summary>
        /// Opens a window for each saved portal view model. Then, only during initialization and
        /// only when a start-up command line exists, it acts on that command line. The value "NEW"
        /// creates a fresh folder in NewPortalLocation; any other value is passed to PortalCreator
        /// as a folder path.
        /// </summary>
        public void ShowAllPortals()
        {
            MyLogger.Log("Creating " + GlobalSettings.Instance.Portals.Count + " portals...");

            foreach (PortalWindowViewModel vm in GlobalSettings.Instance.Portals)
            {
                PortalCreator.CreateNewPortal(vm);
            }

            //If this function is being called during initialization, create a portal here
            if (IsInitializing && SingleInstanceManager.StartUpCommandLine != null)
            {
                if (SingleInstanceManager.StartUpCommandLine.Equals("NEW"))
                {
                    // FileHandler.GenerateFolderName builds the folder name from the base "New
                    // Portal" and the target location.
                    string startupNewTitle = FileHandler.GenerateFolderName("New Portal", GlobalSettings.Instance.NewPortalLocation);

                    // The full path is the location, a backslash, then the generated name.
                    string newPortalPath = GlobalSettings.Instance.NewPortalLocation + "\\" + startupNewTitle;

                    MyLogger.Log("Creating additional Portal at: " + newPortalPath);

                    //Create the new folder in the default Portal location
                    PortalCreator.CreateNewPortal(newPortalPath, true);
                }
                else //Process remote command
                {
                    // Passes false, as NewPortalFromExistingFolderClicked does for a folder the
                    // user picked. NewPortalAndFolderClicked passes true for a folder not yet on
                    // disk.
                    PortalCreator.CreateNewPortal(SingleInstanceManager.StartUpCommandLine, false);
                }
            }
        }

        /// <summary>
        /// Only the constructor calls this, and only when no DefaultPortalSettings were saved. The
        /// welcome window is modal, so construction waits until it closes. Licensed users skip it.
        /// </summary>
        private void ShowWelcomeDialogIfNeeded()
        {
            MyLogger.Log("IsLicensed: " + GlobalSettings.Instance.IsLicensed);

            if (!GlobalSettings.Instance.IsLicensed)
            {
                MyLogger.Log("Showing Welcome Window...");
                View.WelcomeWindow welcomeWindow = new View.WelcomeWindow();
                welcomeWindow.ShowDialog();
            }
        }





        #region Public Interactions


        #region Button Commands

        
        public ICommand WindowClosingCommand { get; private set; }
        public ICommand WindowLoadedCommand { get; private set; }

        public ICommand NewPortalAndFolderCommand { get; private set; }
        
        public ICommand ChoosePortalLocationCommand { get; private set; }
        
        public ICommand NewPortalFromExistingFolder { get; private set; }
        
        public ICommand CloseAllPortalsCommand { get; private set; }
        
        public ICommand HideMainWindowCommand { get; private set; }
        
        public ICommand ShowHideAllPortalsCommand { get; private set; }
        
        public ICommand ShowMainWindowCommand { get; private set; }
        
        public ICommand ExitPortalsCommand { get; private set; }

        public ICommand CloseSelectedPortalCommand { get; private set; }
        public ICommand GetLicenseCommand { get; private set; }
        public ICommand DonateViaPayPalCommand { get; private set; }
        public ICommand CheckForUpdatesCommand { get; private set; }
        public ICommand ShowLayoutsWindowCommand { get; private set; }

        public ICommand ApplySelectedTitlebarBackgroundHex { get; private set; }
        public ICommand ApplySelectedTitlebarForegroundHex { get; private set; }
        public ICommand ApplySelectedContentAreaBackgroundHex { get; private set; }
        public ICommand ApplySelectedContentAreaForegroundHex { get; private set; }
        public ICommand ApplySelectedBorderHex { get; private set; }

        public ICommand RaiseAnIssueCommand { get; private set; }
        public ICommand LeaveFeedbackCommand { get; private set; }
        public ICommand SendFeedbackCommand { get; private set; }

        public ICommand ShowChangeOrderWindowCommand { get; private set; }
        
        public ICommand ExpandAllPortalsCommand { get; private set; }
        
        public ICommand MinimizeAllPortalsCommand { get; private set; }

        /// <summary>
        /// Must run before any command is used. The constructor calls it after portals and settings
        /// are loaded, and the AutoExpandMinimizeOnHover setter depends on
        /// MinimizeAllPortalsCommand existing. Commands that take a parameter use the generic
        /// DelegateCommand, for example the closing event args or the chosen portal.
        /// </summary>
        private void InitializeCommands()
        {
            MyLogger.Log("Initializing button commands...");
            
            // Receives the window's CancelEventArgs so that WindowClosing can cancel the close.
            WindowClosingCommand = new DelegateCommand<CancelEventArgs>(WindowClosing);
            WindowLoadedCommand = new DelegateCommand(WindowLoaded);

            NewPortalAndFolderCommand = new DelegateCommand(NewPortalAndFolderClicked);
            ChoosePortalLocationCommand = new DelegateCommand(ChoosePortalLocationClicked);
            NewPortalFromExistingFolder = new DelegateCommand(NewPortalFromExistingFolderClicked);
            CloseAllPortalsCommand = new DelegateCommand(CloseAllPortalsClicked);
            HideMainWindowCommand = new DelegateCommand(HideMainWindowClicked);
            ShowHideAllPortalsCommand = new DelegateCommand(ShowHideAllPortals);
            ShowMainWindowCommand = new DelegateCommand(ShowMainWindowClicked);
            ExitPortalsCommand = new DelegateCommand(ExitPortals);
            
            // The parameter is the portal to close; a null parameter makes the handler return at
            // once.
            CloseSelectedPortalCommand = new DelegateCommand<PortalWindowViewModel>(OnCloseSelectedPortalClicked);
            
            GetLicenseCommand = new DelegateCommand(OnGetLicenseClicked);
            DonateViaPayPalCommand = new DelegateCommand(DonateViaPayPal);
            CheckForUpdatesCommand = new DelegateCommand(CheckForUpdatesClicked);
            ShowLayoutsWindowCommand = new DelegateCommand(ShowLayoutsWindowClicked);

            // Each colour command receives the hex text the user typed, with or without a leading
            // #.
            ApplySelectedTitlebarBackgroundHex =
                new DelegateCommand<string>(OnApplySelectedTitlebarBackgroundHex);

            ApplySelectedTitlebarForegroundHex =
                new DelegateCommand<string>(OnApplySelectedTitlebarForegroundHex);

            ApplySelectedContentAreaBackgroundHex =
                new DelegateCommand<string>(OnApplySelectedContentAreaBackgroundHex);

            ApplySelectedContentAreaForegroundHex =
                new DelegateCommand<string>(OnApplySelectedContentAreaForegroundHex);


            ApplySelectedBorderHex =
                new DelegateCommand<string>(OnApplySelectedBorderHex);

            RaiseAnIssueCommand =
                new DelegateCommand(OnRaiseAnIssueClicked);

            LeaveFeedbackCommand =
                new DelegateCommand(OnLeaveFeedbackClicked);

            SendFeedbackCommand = new DelegateCommand(OnSendFeedbackClicked);

            ShowChangeOrderWindowCommand = new DelegateCommand(OnShowChangeOrderWindowClicked);
            ExpandAllPortalsCommand = new DelegateCommand(OnExpandAllPortals);
            MinimizeAllPortalsCommand = new DelegateCommand(OnMinimizeAllPortals);
        }

        /// <summary>
        /// Minimizes every portal by setting IsMinimized. The AutoExpandMinimizeOnHover setter also
        /// runs it through MinimizeAllPortalsCommand.
        /// </summary>
        private void OnMinimizeAllPortals()
        {
            foreach (PortalWindowViewModel vm in Portals)
            {
                vm.IsMinimized = true;
            }
        }
        
        /// <summary>
        /// Reverse of OnMinimizeAllPortals: clears IsMinimized on every portal.
        /// </summary>
        private void OnExpandAllPortals()
        {
            foreach (PortalWindowViewModel vm in Portals)
            {
                vm.IsMinimized = false;
            }
        }

        /// <summary>
        /// Licensed users get the order dialog, opened modally with this view model; everyone else
        /// gets the license error box.
        /// </summary>
        private void OnShowChangeOrderWindowClicked()
        {
            if (GlobalSettings.Instance.IsLicensed)
            {
                View.OrderChangerWindow occ = new View.OrderChangerWindow(this);
                occ.ShowDialog();
            }
            else
            {
                DialogHandler.ShowMaterialErrorBox("You need a license to use this feature!", "License Required");
            }
        }

        /// <summary>
        /// Opens the feedback page in the default browser. UseShellExecute is needed so that
        /// Process.Start opens a URL instead of looking for an executable.
        /// </summary>
        private void OnLeaveFeedbackClicked()
        {
            Process.Start(new ProcessStartInfo("https://app-site.example/feedback") { UseShellExecute = true });
        }
        
        /// <summary>
        /// Sends FeedbackTitle and FeedbackDescription under a fresh anonymous sign-in, and clears
        /// them once sent.
        /// </summary>
        private async void OnSendFeedbackClicked()
        {
            // If the auth key is null or SendFeedback returns false, control falls through to the
            // error box below. An exception is logged and then reaches the same error box. Only
            // success returns early, after clearing the fields.
            try
            {
                string authKey = await AuthHandler.GetAuthKey();
                if (authKey != null && await FeedbackHandler.SendFeedback(authKey, FeedbackTitle, FeedbackDescription))
                {
                    // Cleared through the properties, so the bound text boxes empty and change
                    // notifications fire.
                    FeedbackTitle = "";
                    FeedbackDescription = "";
                    DialogHandler.ShowMaterialMessageBox("Thank you for your feedback!", "Feedback Sent");
                    return;
                }
            }
            catch (Exception e)
            {
                MyLogger.Log("Failed to send feedback: " + e.Message);
            }
            DialogHandler.ShowMaterialErrorBox("Failed to send feedback. Please check your internet connection.", "Feedback Error");
        }

        /// <summary>
        /// Opens the issues page in the default browser, the same way as the feedback link.
        /// </summary>
        private void OnRaiseAnIssueClicked() 
        {
            Process.Start(new ProcessStartInfo("https://app-site.example/issues") { UseShellExecute = true });
        }

        /// <summary>
        /// All five hex handlers follow one pattern. They add a missing '#', so "1E1E1E" becomes
        /// "#1E1E1E", and check the result with Utils.IsHexCodeValid. A valid code is assigned to
        /// the matching default-settings property, whose setter copies it to portals without
        /// overridden settings. An invalid code changes nothing and shows an error.
        /// </summary>
        private void OnApplySelectedContentAreaForegroundHex(string hexCode)
        {
            if (!hexCode.StartsWith("#"))
                hexCode = "#" + hexCode;

            if (Utils.IsHexCodeValid(hexCode))
            {
                ContentAreaForegroundColor = hexCode;
            }
            else
            {
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
            }
        }
        
        /// <summary>
        /// A valid code goes to ContentAreaColor, whose setter ignores a value equal to the current
        /// one.
        /// </summary>
        private void OnApplySelectedContentAreaBackgroundHex(string hexCode)
        {
            if (!hexCode.StartsWith("#"))
                hexCode = "#" + hexCode;

            if (Utils.IsHexCodeValid(hexCode))
            {
                ContentAreaColor = hexCode;
            }
            else
            {
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
            }
        }

        /// <summary>
        /// Same pattern as above, applied to TitleBarForegroundColor.
        /// </summary>
        private void OnApplySelectedTitlebarForegroundHex(string hexCode)
        {
            if (!hexCode.StartsWith("#"))
                hexCode = "#" + hexCode;

            if (Utils.IsHexCodeValid(hexCode)) 
                TitleBarForegroundColor = hexCode;
            else
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
        }

        /// <summary>
        /// Same pattern as above, applied to TitleBarColor.
        /// </summary>
        private void OnApplySelectedTitlebarBackgroundHex(string hexCode)
        {
            if (!hexCode.StartsWith("#"))
                hexCode = "#" + hexCode;

            if (Utils.IsHexCodeValid(hexCode)) 
                TitleBarColor = hexCode;
            else
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
        }
        
        /// <summary>
        /// Same pattern as above, applied to BorderColor.
        /// </summary>
        private void OnApplySelectedBorderHex(string hexCode)
        {
            if (!hexCode.StartsWith("#"))
                hexCode = "#" + hexCode;

            if (Utils.IsHexCodeValid(hexCode)) 
                BorderColor = hexCode;
            else
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
        }
        

        /// <summary>
        /// Licensed users get the layouts dialog, opened modally with this view model; everyone
        /// else gets the license error box.
        /// </summary>
        private void ShowLayoutsWindowClicked()
        {
            if (GlobalSettings.Instance.IsLicensed)
            {
                View.LayoutsWindow lw = new View.LayoutsWindow(this);
                lw.ShowDialog();
            }
            else
            {
                DialogHandler.ShowMaterialErrorBox("You need a license to use this feature!", "License Required");
            }
        }

        /// <summary>
        /// CheckForUpdatesAction is assigned in the constructor (CheckForUpdates). Passing true marks
        /// the check as started by the user.
        /// </summary>
        private void CheckForUpdatesClicked()
        {
            MyLogger.Log("Starting update check...");

            //Manually check for updates if the action is there
            if (CheckForUpdatesAction != null)
            {
                MyLogger.Log("Manually checking for updates...");
                // Passing true skips the RemindAt wait in CheckForUpdates and makes
                // OnCheckForUpdate report both the "no update" case and errors.
                CheckForUpdatesAction(true);
            }
        }

        /// <summary>
        /// Opens the donation page in the default browser.
        /// </summary>
        private void DonateViaPayPal()
        {
            Process.Start(new ProcessStartInfo("https://www.paypal.com/donate/?hosted_button_id=YOUR_BUTTON_ID") { UseShellExecute = true });
        }
        
        /// <summary>
        /// Lets the user enter a license through the welcome window at any time. After it closes,
        /// the three notifications make bindings re-read IsLicensed, MainWindowTitle and LicenseKey
        /// from GlobalSettings, which the dialog may have changed. Because initialization is over
        /// by then, each notification also saves settings.
        /// </summary>
        private void OnGetLicenseClicked()
        {
            View.WelcomeWindow welcomeWindow = new View.WelcomeWindow();
            
            welcomeWindow.ShowDialog();

            //Update everything, since we probably got a license
            OnPropertyChanged(new PropertyChangedEventArgs("IsLicensed"));
            OnPropertyChanged(new PropertyChangedEventArgs("MainWindowTitle"));
            OnPropertyChanged(new PropertyChangedEventArgs("LicenseKey"));
        }

        /// <summary>
        /// Closes one portal after optional confirmation. If the portal's folder is empty, it
        /// offers to delete that folder; no other files are touched. Each yes/no flag is read right
        /// after its ShowMaterialYesNoDialog call, so the dialog must run the chosen command before
        /// returning.
        /// </summary>
        private void OnCloseSelectedPortalClicked(PortalWindowViewModel portal)
        {
            
            MyLogger.Log(portal);
            
            if (portal == null)
                return;

            // PopulatePortal runs before the empty-folder check below reads
            // ThisPortal.Items.Count.
            portal.PopulatePortal();

            // Asks only when PromptBeforeClosingPortal is on. Answering no returns before any
            // folder or portal is changed.
            if (GlobalSettings.Instance.PromptBeforeClosingPortal)
            {
                bool continueWithClosure = false;

                DialogHandler.ShowMaterialYesNoDialog(
                    "Are you sure you want to close this portal? This will permanently remove it " +
                    "and you will lose all custom settings associated with it.\nNo files will be deleted.",
                    "Are you sure?",
                    new DelegateCommand(() =>
                    {
                        continueWithClosure = true;
                    }),
                    new DelegateCommand(() =>
                    {
                        continueWithClosure = false;
                    }));

                //Stop closing if user said no
                if (!continueWithClosure)
                    return;
            }

            //Check if the folder is empty, and if so prompt the user to delete it with the Portal
            if (portal.ThisPortal.Items.Count == 0 && Directory.Exists(portal.PortalPath))
            {
                // Offered only when the portal has no items and its folder still exists.
                bool result = false;

                DialogHandler.ShowMaterialYesNoDialog(
                    "The folder associated with the Portal is empty. Do you want to delete the folder?",
                    "Delete Associated Folder?",
                    new DelegateCommand(() =>
                    {
                        result = true;
                    }),
                    new DelegateCommand(() =>
                    {
                        result = false;
                    }));

                // The folder is checked again because time passes while the dialog is open.
                if (result && Directory.Exists(portal.PortalPath))
                {
                    try
                    {
                        // Directory.Delete without the recursive flag removes only an empty
                        // directory. If the folder is no longer empty or cannot be removed, the
                        // exception message is shown and the portal is still closed below.
                        Directory.Delete(portal.PortalPath);
                    }
                    catch (Exception e)
                    {
                        DialogHandler.ShowMaterialErrorBox("Failed to delete folder:\n\n" + portal.PortalPath + "\n\n" + e.Message, "Delete Failed");
                    }
                }
            }

            // The portal closes even when deleting the folder was declined or failed. SavePortals
            // then writes the remaining list.
            portal.CloseAction();
            
            Serializer.SavePortals();
        }
        
        /// <summary>
        /// Shows or hides all portals at once; WindowLoaded also wires it to a desktop double-click
        /// through DesktopHelper. With no portals, a leftover true AllPortalsHidden is reset to
        /// false (for example after hiding every portal and then closing them all). Otherwise, with
        /// no portals, an error is shown.
        /// </summary>
        private void ShowHideAllPortals()
        {
            //Make sure there are Portals to hide/un-hide
            if (Portals.Count == 0)
            {
                if (AllPortalsHidden)
                    AllPortalsHidden = false;
                else
                    DialogHandler.ShowMaterialErrorBox("No Portals to Hide!", "Hide All Portals Error");

                return;
            }

            bool show;
            
            // A true flag means the portals are hidden now, so this pass shows every one; a false
            // flag means this pass hides every one.
            if (AllPortalsHidden)  //Want to show them all
            {
                show = true;
            }
            else    //Want to hide them all
            {
                show = false;
            }

            foreach (PortalWindowViewModel tempPortalVM in Portals)
            {
                if (show)
                    tempPortalVM.IsVisible = true;
                else
                    tempPortalVM.IsVisible = false;
            }
        }







        /// <summary>
        /// Runs once the main window has loaded, and the order matters. Portals are created while
        /// IsInitializing is still true, so the start-up command line is honoured and notifications
        /// during creation do not save. Then the flag is cleared and Serializer.SaveAll writes
        /// everything once.
        /// </summary>
        private void WindowLoaded()
        {
            // Set before the portals are created, through SetProperty, so the bound window buttons
            // follow it.
            DisableMaximizeMinimizeFullScreenButtons = true;

            ShowAllPortals();

            IsInitializing = false;

            //Always hide the Window except at first launch
            if (!_firstLaunch)
            {
                // On later launches with at least one portal, the main window starts hidden. With
                // no portals it stays visible so the user can create one.
                if (GlobalSettings.Instance.Portals.Count > 0)
                    WindowHidden = true;
            }
            Serializer.SaveAll();

            _desktopHelper = new DesktopHelper();
            // Every double-click on the desktop now runs ShowHideAllPortals.
            _desktopHelper.onDesktopDoubleClick += ShowHideAllPortals;

            // Automatic check: false lets CheckForUpdates skip it until RemindAt is reached.
            CheckForUpdatesAction(false);
        }

        /// <summary>
        /// An automatic check (manualCheck false) waits until RemindAt and stays silent when there
        /// is no update.
        /// </summary>
        private void CheckForUpdates(bool manualCheck)
        {
            // RemindAt is compared with DateTime.Now.Ticks, so it holds a tick count. A manual
            // check ignores it.
            if (!manualCheck && DateTime.Now.Ticks < GlobalSettings.Instance.RemindAt)
                return;
            // Stored before Start, because the result arrives later through OnCheckForUpdate.
            _manualUpdateCheck = manualCheck;
            AutoUpdater.Start(UpdateFeedUrl);
        }

        /// <summary>
        /// With AutoUpdate on, an update is downloaded and started at once; otherwise, or when that
        /// fails, the update window offers it.
        /// </summary>
        private void OnCheckForUpdate(UpdateInfoEventArgs args)
        {
            // Runs on the UI thread through the dispatcher, whichever thread raised the event,
            // because this handler shows dialogs and may shut the application down.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // No update, or a failed check: automatic checks stay silent. A manual check shows
                // "latest version" when Error is null, and the error text otherwise.
                if (args.Error != null || !args.IsUpdateAvailable)
                {
                    if (_manualUpdateCheck)
                        DialogHandler.ShowMaterialMessageBox(args.Error == null ? "You have the latest version." : "Failed to check for updates.\n\n" + args.Error.Message, "Check for Updates");
                    return;
                }
                bool updating = false;
                try
                {
                    // Because of &&, DownloadUpdate is called only when AutoUpdate is on. A true
                    // result shuts the app down. A false result or an exception leaves updating
                    // false, and the update window offers the update instead.
                    updating = GlobalSettings.Instance.AutoUpdate && AutoUpdater.DownloadUpdate(args);
                }
                catch (Exception e)
                {
                    MyLogger.Log("Automatic update failed: " + e.Message);
                }
                if (updating)
                    System.Windows.Application.Current.Shutdown();
                else
                    new View.UpdateWindow(args, this).ShowDialog();
            });
        }

        /// <summary>
        /// CloseInitiated must be set before Shutdown; otherwise WindowClosing would cancel the
        /// close and only hide the window.
        /// </summary>
        private void ExitPortals()
        {
            //This will call the MainWindow_OnClosing event
            CloseInitiated = true;
            System.Windows.Application.Current.Shutdown();
        }

        private void ShowMainWindowClicked()
        {
            WindowHidden = false;
        }




        private void HideMainWindowClicked()
        {
            WindowHidden = true;
        }
        
        /// <summary>
        /// Closing the window only hides it, unless an exit was started.
        /// </summary>
        private void WindowClosing(CancelEventArgs e)
        {
            if (CloseInitiated)
                return;
            // Cancelling keeps the application running; the window is only hidden and taken off
            // the taskbar through ShowInTaskBar.
            e.Cancel = true;
            WindowHidden = true;
        }
        

        /// <summary>
        /// Closes every portal after one confirmation; declining returns with nothing changed. The
        /// dialog must run the chosen command before returning, as in OnCloseSelectedPortalClicked.
        /// </summary>
        private void CloseAllPortalsClicked()
        {
            bool continueWithClosure = false;

            string message = "Are you sure you want to close all portals? " +
                             "This will permanently remove them and " +
                             "you will lose all custom settings associated with them " +
                             "(Unless you have a layout saved).\n" +
                             "No files will be deleted.";
            
            DialogHandler.ShowMaterialYesNoDialog(
                message,
                "Are you sure?",
                new DelegateCommand(() =>
                {
                    continueWithClosure = true;
                }),
                new DelegateCommand(() =>
                {
                    continueWithClosure = false;
                }));

            //Stop closing if user said no
            if (!continueWithClosure)
                return;

            // ToList loops over a snapshot, so the loop stays valid if CloseAction removes the
            // portal from GlobalSettings.Instance.Portals. The portal list is saved after each
            // close.
            foreach (PortalWindowViewModel vm in GlobalSettings.Instance.Portals.ToList())
            {
                vm.CloseAction();
                Serializer.SavePortals();
            }

        }

        /// <summary>
        /// Lets the user pick an existing folder, starting at NewPortalLocation, and opens a portal
        /// on it. A cancelled picker (Result false) or a null SelectedDirectory creates nothing.
        /// </summary>
        private void NewPortalFromExistingFolderClicked()
        {
            View.MyFilePicker mfp = new View.MyFilePicker();
            ((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).StartingLocation = NewPortalLocation;
            mfp.ShowDialog();

            if (!((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).Result)
                return;

            if (((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).SelectedDirectory == null)
                return;

            PortalCreator.CreateNewPortal(((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).SelectedDirectory, false);
        }

        /// <summary>
        /// Creates a folder named NewPortalName under NewPortalLocation, plus a portal for it. A
        /// blank or invalid name is refused before any path is built. If a folder with that name
        /// already exists, it is reported and not reused.
        /// </summary>
        private void NewPortalAndFolderClicked()
        {
            if (string.IsNullOrWhiteSpace(NewPortalName))
            {
                DialogHandler.ShowMaterialErrorBox("Enter a name first!", "New Portal and Folder Error");
                return;
            }

            if (!Utils.IsValidFolderName(NewPortalName))
            {
                DialogHandler.ShowMaterialErrorBox("The name you have entered is invalid!", "New Portal and Folder Error");
                return;
            }

            // For example, NewPortalLocation C:\Portals and the name Work give C:\Portals\Work.
            string newPath = NewPortalLocation + "\\" + NewPortalName;

            if (!Directory.Exists(newPath))
            {
                //Create a new portal for the new folder
                PortalCreator.CreateNewPortal(newPath, true);

                // Cleared only on success, so a rejected name stays in the box for editing.
                NewPortalName = "";
            }
            else
            {
                DialogHandler.ShowMaterialErrorBox("A folder called \"" + NewPortalName + "\" already exists at: " + NewPortalLocation,
                    "New Portal and Folder Error");
            }
        }

        /// <summary>
        /// Same picker flow as NewPortalFromExistingFolderClicked. The chosen folder goes through
        /// the NewPortalLocation setter, which announces it and so saves it.
        /// </summary>
        private void ChoosePortalLocationClicked()
        {
            View.MyFilePicker mfp = new View.MyFilePicker();
            ((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).StartingLocation = NewPortalLocation;
            mfp.ShowDialog();

            if (!((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).Result)
                return;

            if (((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).SelectedDirectory == null)
                return;
            
            NewPortalLocation = ((MyFilePicker.MyFilePickerViewModel) mfp.DataContext).SelectedDirectory;
        }













        
        /// <summary>
        /// Reads and writes GlobalSettings directly. MainWindowTitle is raised as well because it
        /// is derived from this value.
        /// </summary>
        public bool IsLicensed
        {
            get => GlobalSettings.Instance.IsLicensed;
            set
            {
                GlobalSettings.Instance.IsLicensed = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsLicensed"));
                OnPropertyChanged(new PropertyChangedEventArgs("MainWindowTitle"));
            }
        }


        #endregion




        #region Properties: General Settings

        /// <summary>
        /// Only a different value is stored and announced. The current value is compared with
        /// Equals; the constructor sets it to a valid path or the desktop before the window is
        /// used.
        /// </summary>
        public string NewPortalLocation
        {
            get => GlobalSettings.Instance.NewPortalLocation;
            set
            {
                if (!GlobalSettings.Instance.NewPortalLocation.Equals(value))
                {
                    GlobalSettings.Instance.NewPortalLocation = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("NewPortalLocation"));
                }
            }
        }

        /// <summary>
        /// Turning this on minimizes every portal at once. Turning it off also turns off
        /// AutoExpandMinimizeOnHover through that setter, which writes false to both settings and
        /// runs MinimizeAllPortalsCommand.
        /// </summary>
        public bool AutoMinimizeWhenFocusIsLost
        {
            get => GlobalSettings.Instance.AutoMinimizeWhenFocusIsLost;
            set
            {
                GlobalSettings.Instance.AutoMinimizeWhenFocusIsLost = value;

                if (value)
                {
                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        tempPVM.IsMinimized = true;
                    }
                }
                else
                {
                    AutoExpandMinimizeOnHover = false;
                    OnPropertyChanged(new PropertyChangedEventArgs("AutoExpandMinimizeOnHover"));
                }

                OnPropertyChanged(new PropertyChangedEventArgs("AutoMinimizeWhenFocusIsLost"));
            }
        }

        /// <summary>
        /// Changes only when the value differs. Each portal is then repopulated after the new value
        /// is stored.
        /// </summary>
        public bool WarnBeforeDeletion
        {
            get => GlobalSettings.Instance.WarnBeforeDeletion;
            set
            {
                if (GlobalSettings.Instance.WarnBeforeDeletion != value)
                {
                    GlobalSettings.Instance.WarnBeforeDeletion = value;

                    foreach (PortalWindowViewModel tempPVM in Portals)
                    {
                        tempPVM.PopulatePortal();
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("WarnBeforeDeletion"));
                }
            }
        }

        /// <summary>
        /// Passes straight through to GlobalSettings, with a change guard. The constructor checks
        /// this key at start-up.
        /// </summary>
        public string LicenseKey
        {
            get => GlobalSettings.Instance.LicenseKey;
            set
            {
                if (GlobalSettings.Instance.LicenseKey != value)
                {
                    GlobalSettings.Instance.LicenseKey = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("LicenseKey"));
                }
            }
        }

        /// <summary>
        /// Start-up launch is stored as a value in the current user's Run key, named after the
        /// assembly and holding the program's exe path. The registry is changed before the setting, so the
        /// flag is recorded only after the registry call returns without throwing.
        /// </summary>
        public bool LaunchOnStartup
        {
            get => GlobalSettings.Instance.LaunchOnStartup;
            set
            {
                if (GlobalSettings.Instance.LaunchOnStartup != value)
                {
                    using RegistryKey runKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    Assembly assembly = Assembly.GetExecutingAssembly();

                    if (value)
                    {
                        MyLogger.Log("Setting Registry key...");
                        runKey.SetValue(assembly.GetName().Name, Environment.ProcessPath);
                    }
                    else
                    {
                        MyLogger.Log("Deleting Registry key...");
                        runKey.DeleteValue(assembly.GetName().Name);
                    }

                    GlobalSettings.Instance.LaunchOnStartup = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("LaunchOnStartup"));
                }
            }
        }

        /// <summary>
        /// Stored globally and copied to each portal's own property. There is no change guard, so
        /// assigning the same value still loops and saves.
        /// </summary>
        public bool ShowLockUnlockOnTitleBar
        {
            get => GlobalSettings.Instance.ShowLockUnlockOnTitleBar;
            set
            {
                GlobalSettings.Instance.ShowLockUnlockOnTitleBar = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ShowLockUnlockOnTitleBar = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowLockUnlockOnTitleBar"));
            }
        }

        public bool ShowCustomizationMenuOnTitleBar
        {
            get => GlobalSettings.Instance.ShowCustomizationMenuOnTitleBar;
            set
            {
                GlobalSettings.Instance.ShowCustomizationMenuOnTitleBar = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ShowCustomizationMenuOnTitleBar = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowCustomizationMenuOnTitleBar"));
            }
        }

        /// <summary>
        /// Only stored here; OnCloseSelectedPortalClicked reads it from GlobalSettings when a
        /// portal is closed.
        /// </summary>
        public bool PromptBeforeClosingPortal
        {
            get => GlobalSettings.Instance.PromptBeforeClosingPortal;
            set
            {
                GlobalSettings.Instance.PromptBeforeClosingPortal = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PromptBeforeClosingPortal"));
            }
        }

        #endregion
        
        #region Properties - Titlebar lol

        /// <summary>
        /// The appearance settings in this region are copied to every portal, including those with
        /// SettingsOverridden. The Default Settings region below skips overridden portals instead.
        /// </summary>
        public double TitleBarTextSize
        {
            get => GlobalSettings.Instance.TitleBarTextSize;
            set
            {
                GlobalSettings.Instance.TitleBarTextSize = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.TitleBarTextSize = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("TitleBarTextSize"));
            }
        }

        /// <summary>
        /// Stored as the FontFamily's string form and rebuilt into a new FontFamily on every read.
        /// Each portal receives the FontFamily object itself.
        /// </summary>
        public System.Windows.Media.FontFamily TitleBarFont
        {
            get => new System.Windows.Media.FontFamily(GlobalSettings.Instance.TitleBarFont);
            set
            {
                GlobalSettings.Instance.TitleBarFont = value.ToString();

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.TitleBarFont = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("TitleBarFont"));
            }
        }

        /// <summary>
        /// Converted to and from the stored form with MyFontTypeFace; portals get the
        /// FamilyTypeface as passed in.
        /// </summary>
        public FamilyTypeface TitleBarFontFace
        {
            get => MyFontTypeFace.toFamilyTypeface(GlobalSettings.Instance.TitleBarFontFace);
            set
            {
                GlobalSettings.Instance.TitleBarFontFace = MyFontTypeFace.fromFamilyTypeface(value);

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.TitleBarFontFace = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("TitleBarFontFace"));
            }
        }

        public double ContentAreaTextSize
        {
            get => GlobalSettings.Instance.ContentAreaTextSize;
            set
            {
                GlobalSettings.Instance.ContentAreaTextSize = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ContentAreaTextSize = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaTextSize"));
            }
        }

        /// <summary>
        /// Same storage scheme as TitleBarFont: a string in GlobalSettings and a new FontFamily on
        /// each read.
        /// </summary>
        public System.Windows.Media.FontFamily ContentAreaFont
        {
            get => new System.Windows.Media.FontFamily(GlobalSettings.Instance.ContentAreaFont);
            set
            {
                GlobalSettings.Instance.ContentAreaFont = value.ToString();

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ContentAreaFont = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaFont"));
            }
        }

        /// <summary>
        /// Same conversion through MyFontTypeFace as TitleBarFontFace.
        /// </summary>
        public FamilyTypeface ContentAreaFontFace
        {
            get => MyFontTypeFace.toFamilyTypeface(GlobalSettings.Instance.ContentAreaFontFace);
            set
            {
                GlobalSettings.Instance.ContentAreaFontFace = MyFontTypeFace.fromFamilyTypeface(value);

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ContentAreaFontFace = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaFontFace"));
            }
        }

        public bool TitleBarDropShadowEffect
        {
            get => GlobalSettings.Instance.TitleBarDropShadowEffect;
            set
            {
                GlobalSettings.Instance.TitleBarDropShadowEffect = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.TitleBarDropShadowEffect = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("TitleBarDropShadowEffect"));
            }
        }

        public bool ContentAreaDropShadowEffect
        {
            get => GlobalSettings.Instance.ContentAreaDropShadowEffect;
            set
            {
                GlobalSettings.Instance.ContentAreaDropShadowEffect = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.ContentAreaDropShadowEffect = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaDropShadowEffect"));
            }
        }

        public double TitleBarHeight
        {
            get => GlobalSettings.Instance.TitleBarHeight;
            set
            {
                GlobalSettings.Instance.TitleBarHeight = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.TitleBarHeight = value;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("TitleBarHeight"));
            }
        }
        
        #endregion

        /// <summary>
        /// Each item re-raises Icon, then each portal is repopulated.
        /// </summary>
        public bool UseAlternateIconRetrievalMethod
        {
            get => GlobalSettings.Instance.UseAlternateIconRetrievalMethod;
            set
            {
                GlobalSettings.Instance.UseAlternateIconRetrievalMethod = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    foreach (PortalItemViewModel tempIVM in tempPVM.Items)
                    {
                        tempIVM.UpdatePropertyManually("Icon");
                    }

                    tempPVM.PopulatePortal();
                }

                OnPropertyChanged(new PropertyChangedEventArgs("UseAlternateIconRetrievalMethod"));
            }
        }

        /// <summary>
        /// Only repopulates every portal; items are not notified one by one.
        /// </summary>
        public bool ShowHiddenFilesAndFolders
        {
            get => GlobalSettings.Instance.ShowHiddenFilesAndFolders;
            set
            {
                GlobalSettings.Instance.ShowHiddenFilesAndFolders = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.PopulatePortal();
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowHiddenFilesAndFolders"));
            }
        }

        /// <summary>
        /// Items re-raise Opacity, then each portal is repopulated.
        /// </summary>
        public bool ShowHiddenFilesTransparent
        {
            get => GlobalSettings.Instance.ShowHiddenFilesTransparent;
            set
            {
                GlobalSettings.Instance.ShowHiddenFilesTransparent = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    foreach (PortalItemViewModel tempIVM in tempPVM.Items)
                    {
                        tempIVM.UpdatePropertyManually("Opacity");
                    }

                    tempPVM.PopulatePortal();
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowHiddenFilesTransparent"));
            }
        }

        /// <summary>
        /// Portals are not given the value. Each is only asked to raise a notification for the
        /// property with the same name; the next several settings work the same way.
        /// </summary>
        public bool ClickTitleBarToExpandMinimize
        {
            get => GlobalSettings.Instance.ClickTitleBarToExpandMinimize;
            set
            {
                GlobalSettings.Instance.ClickTitleBarToExpandMinimize = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.UpdatePropertyManually("ClickTitleBarToExpandMinimize");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ClickTitleBarToExpandMinimize"));
            }
        }

        public bool ShowExpandMinimizeButtonOnTitleBar
        {
            get => GlobalSettings.Instance.ShowExpandMinimizeButtonOnTitleBar;
            set
            {
                GlobalSettings.Instance.ShowExpandMinimizeButtonOnTitleBar = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.UpdatePropertyManually("ShowExpandMinimizeButtonOnTitleBar");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowExpandMinimizeButtonOnTitleBar"));
            }
        }

        /// <summary>
        /// Stored and announced only; no portal is notified here.
        /// </summary>
        public bool AllowDragMovePortalFromContentArea
        {
            get => GlobalSettings.Instance.AllowDragMovePortalFromContentArea;
            set
            {
                GlobalSettings.Instance.AllowDragMovePortalFromContentArea = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AllowDragMovePortalFromContentArea"));
            }
        }

        /// <summary>
        /// OnCheckForUpdate reads this from GlobalSettings when an update is found.
        /// </summary>
        public bool AutoUpdate
        {
            get => GlobalSettings.Instance.AutoUpdate;
            set
            {
                GlobalSettings.Instance.AutoUpdate = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AutoUpdate"));
            }
        }

        public bool HideScrollBarOnPortals
        {
            get => GlobalSettings.Instance.HideScrollBarOnPortals;
            set
            {
                GlobalSettings.Instance.HideScrollBarOnPortals = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    tempPVM.UpdatePropertyManually("HideScrollBarOnPortals");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("HideScrollBarOnPortals"));
            }
        }

        public bool UseRelativePositioning
        {
            get => GlobalSettings.Instance.UseRelativePositioning;
            set
            {
                GlobalSettings.Instance.UseRelativePositioning = value;
                OnPropertyChanged(new PropertyChangedEventArgs("UseRelativePositioning"));
            }
        }

        /// <summary>
        /// Sets hover mode and focus-loss minimizing together to the same value, and minimizes all
        /// portals either way. Setting true turns both on and minimizes every portal; setting false
        /// turns both off and still minimizes them.
        /// </summary>
        public bool AutoExpandMinimizeOnHover
        {
            get => GlobalSettings.Instance.AutoExpandMinimizeOnHover;
            set
            {
                GlobalSettings.Instance.AutoExpandMinimizeOnHover = value;
                GlobalSettings.Instance.AutoMinimizeWhenFocusIsLost = value;

                // Goes through the command, so InitializeCommands must already have run. The
                // constructor ensures this before any binding can set the property.
                if (MinimizeAllPortalsCommand.CanExecute(null))
                    MinimizeAllPortalsCommand.Execute(null);

                OnPropertyChanged(new PropertyChangedEventArgs("AutoExpandMinimizeOnHover"));
                OnPropertyChanged(new PropertyChangedEventArgs("AutoMinimizeWhenFocusIsLost"));
            }
        }

        public bool HidePortalNameOnTitleBar
        {
            get => GlobalSettings.Instance.HidePortalNameOnTitleBar;
            set
            {
                GlobalSettings.Instance.HidePortalNameOnTitleBar = value;

                // These loops use Portals, which returns the same GlobalSettings.Instance.Portals
                // collection as the loops above.
                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("HidePortalNameOnTitleBar");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("HidePortalNameOnTitleBar"));
            }
        }

        public bool ShowMenuIconOnTitleBar
        {
            get => GlobalSettings.Instance.ShowMenuIconOnTitleBar;
            set
            {
                GlobalSettings.Instance.ShowMenuIconOnTitleBar = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("ShowMenuIconOnTitleBar");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowMenuIconOnTitleBar"));
            }
        }

        public bool EnableAnimations
        {
            get => GlobalSettings.Instance.EnableAnimations;
            set
            {
                GlobalSettings.Instance.EnableAnimations = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("EnableAnimations");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("EnableAnimations"));
            }
        }

        public double ExpandMinimizeAnimationDuration
        {
            get => GlobalSettings.Instance.ExpandMinimizeAnimationDuration;
            set
            {
                GlobalSettings.Instance.ExpandMinimizeAnimationDuration = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("ExpandMinimizeAnimationDuration");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ExpandMinimizeAnimationDuration"));
            }
        }

        public string ExpandMinimizeAnimationEase
        {
            get => GlobalSettings.Instance.ExpandMinimizeAnimationEase;
            set
            {
                GlobalSettings.Instance.ExpandMinimizeAnimationEase = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("ExpandMinimizeAnimationEase");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ExpandMinimizeAnimationEase"));
            }
        }

        public bool LockButtonLocksTitle
        {
            get => GlobalSettings.Instance.LockButtonLocksTitle;
            set
            {
                GlobalSettings.Instance.LockButtonLocksTitle = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("LockButtonLocksTitle");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("LockButtonLocksTitle"));
            }
        }

        /// <summary>
        /// Each portal and each of its items re-raise the property.
        /// </summary>
        public bool ShowFullFileNameOnSelection
        {
            get => GlobalSettings.Instance.ShowFullFileNameOnSelection;
            set
            {
                GlobalSettings.Instance.ShowFullFileNameOnSelection = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("ShowFullFileNameOnSelection");

                    foreach (PortalItemViewModel tempIVM in tempPVM.Items)
                    {
                        tempIVM.UpdatePropertyManually("ShowFullFileNameOnSelection");
                    }
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShowFullFileNameOnSelection"));
            }
        }

        public bool ShiftDeleteToSkipRecycleBin
        {
            get => GlobalSettings.Instance.ShiftDeleteToSkipRecycleBin;
            set
            {
                GlobalSettings.Instance.ShiftDeleteToSkipRecycleBin = value;

                foreach (PortalWindowViewModel tempPVM in Portals)
                {
                    tempPVM.UpdatePropertyManually("ShiftDeleteToSkipRecycleBin");
                }

                OnPropertyChanged(new PropertyChangedEventArgs("ShiftDeleteToSkipRecycleBin"));
            }
        }

        /// <summary>
        /// Only stored; the double-click handler itself is wired in WindowLoaded.
        /// </summary>
        public bool DoubleClickDesktopHideAllPortals
        {
            get => GlobalSettings.Instance.DoubleClickDesktopHideAllPortals;
            set
            {
                GlobalSettings.Instance.DoubleClickDesktopHideAllPortals = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DoubleClickDesktopHideAllPortals"));
            }
        }

        /// <summary>
        /// Derived from IsLicensed. It is raised by hand wherever the license may change.
        /// </summary>
        public string MainWindowTitle => IsLicensed ? "Portals" : "Portals (Trial)";

        /// <summary>
        /// Four-part assembly version from Version.ToString.
        /// </summary>
        public string VersionNumber => Assembly.GetExecutingAssembly().GetName().Version.ToString();
        

        /// <summary>
        /// The setter compares by reference, so only a different collection instance is stored and
        /// announced.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals
        {
            get => GlobalSettings.Instance.Portals;
            set
            {
                if (GlobalSettings.Instance.Portals != value)
                {
                    GlobalSettings.Instance.Portals = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Portals"));
                }
            }
        }
        
        #endregion

        public string ShowHideAllPortalsButtonText
        {
            get => _showHideAllPortalsButtonText;
            set => SetProperty(ref _showHideAllPortalsButtonText, value);
        }

        /// <summary>
        /// The button text follows every assignment, even when SetProperty finds the value
        /// unchanged: true gives "Show All Portals" and false gives "Hide All Portals".
        /// </summary>
        public bool AllPortalsHidden
        {
            get => _allPortalsHidden;
            set
            {
                SetProperty(ref _allPortalsHidden, value);

                if (value)
                    ShowHideAllPortalsButtonText = "Show All Portals";
                else
                    ShowHideAllPortalsButtonText = "Hide All Portals";
            }
        }

        /// <summary>
        /// Raises the notification on every assignment, unlike the SetProperty-based properties,
        /// which skip unchanged values.
        /// </summary>
        public string NewPortalName
        {
            get => _newPortalName;
            set
            {
                _newPortalName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NewPortalName"));
            }
        }
        
        public bool WindowHidden
        {
            get => _windowHidden;
            set => SetProperty(ref _windowHidden, value);
        }

        /// <summary>
        /// The window leaves the taskbar while it is hidden.
        /// </summary>
        public bool ShowInTaskBar => !WindowHidden;

        public bool DisableMaximizeMinimizeFullScreenButtons
        {
            get => _disableMaximizeMinimizeFullScreenButtons;
            set => SetProperty(ref _disableMaximizeMinimizeFullScreenButtons, value);
        }

        public Dictionary<string, int> IconSizeList => MyDictionaries.IconSizes;

        public Dictionary<string, int> AvailableFonts => MyDictionaries.Fonts;
        public List<double> AvailableFontSizes => MyDictionaries.FontSizes;

        public Dictionary<string, IEasingFunction> AnimationEases => MyDictionaries.AnimationEases;

        /// <summary>
        /// Bound to the feedback form; OnSendFeedbackClicked sends both fields and then clears
        /// them.
        /// </summary>
        public string FeedbackTitle
        {
            get => _feedbackTitle;
            set => SetProperty(ref _feedbackTitle, value);
        }

        public string FeedbackDescription
        {
            get => _feedbackDescription;
            set => SetProperty(ref _feedbackDescription, value);
        }

        

        #region "Default Settings"

        /// <summary>
        /// Default icon size, with no change guard. For each portal without SettingsOverridden,
        /// every item gets the new size and the portal is repopulated; overridden portals keep
        /// their own size.
        /// </summary>
        public int IconSize
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.IconSize;
            set
            {
                GlobalSettings.Instance.DefaultPortalSettings.IconSize = value;

                foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                {
                    //Only apply changes to those without overridden settings
                    if (!tempPVM.SettingsOverridden)
                    {
                        foreach (PortalItemViewModel tempVM in tempPVM.Items)
                            tempVM.IconSize = value;

                        tempPVM.PopulatePortal();
                    }
                }

                OnPropertyChanged(new PropertyChangedEventArgs("IconSize"));
            }
        }

        /// <summary>
        /// Pattern used from here through BorderColor: skip an unchanged value, store the new one
        /// in DefaultPortalSettings, then copy it only to portals whose SettingsOverridden is
        /// false. For example, with three portals and one overridden, two receive the new colour.
        /// </summary>
        public string TitleBarColor
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.TitleBarColor;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.TitleBarColor != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.TitleBarColor = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.TitleBarColor = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("TitleBarColor"));
                }
            }
        }

        public string TitleBarForegroundColor
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.TitleBarForegroundColor;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.TitleBarForegroundColor != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.TitleBarForegroundColor = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.TitleBarForegroundColor = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("TitleBarForegroundColor"));
                }
            }
        }

        /// <summary>
        /// Same default-settings pattern, for a double value.
        /// </summary>
        public double TitleBarTransparency
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.TitleBarTransparency;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.TitleBarTransparency != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.TitleBarTransparency = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.TitleBarTransparency = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("TitleBarTransparency"));
                }
            }
        }

        public string ContentAreaColor
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.ContentAreaColor;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.ContentAreaColor != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.ContentAreaColor = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.ContentAreaColor = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaColor"));
                }
            }
        }

        public string ContentAreaForegroundColor
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.ContentAreaForegroundColor;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.ContentAreaForegroundColor != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.ContentAreaForegroundColor = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.ContentAreaForegroundColor = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaForegroundColor"));
                }
            }
        }
        
        public double ContentAreaTransparency
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.ContentAreaTransparency;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.ContentAreaTransparency != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.ContentAreaTransparency = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.ContentAreaTransparency = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("ContentAreaTransparency"));
                }
            }
        }
        
        public double CornerRadius
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.CornerRadius;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.CornerRadius != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.CornerRadius = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.CornerRadius = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("CornerRadius"));
                }
            }
        }
        
        public double BorderThickness
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.BorderThickness;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.BorderThickness != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.BorderThickness = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.BorderThickness = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("BorderThickness"));
                }
            }
        }
        
        public string BorderColor
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.BorderColor;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.BorderColor != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.BorderColor = value;

                    foreach (PortalWindowViewModel tempPVM in GlobalSettings.Instance.Portals)
                    {
                        //Only apply changes to those without overridden settings
                        if (!tempPVM.SettingsOverridden)
                        {
                            tempPVM.BorderColor = value;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("BorderColor"));
                }
            }
        }
        
        /// <summary>
        /// Items re-raise Name, then each portal is repopulated. This applies to every portal,
        /// whatever its SettingsOverridden value.
        /// </summary>
        public bool ShowFileExtensions
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.ShowFileExtensions;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.ShowFileExtensions != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.ShowFileExtensions = value;

                    foreach (PortalWindowViewModel tempPVM in Portals)
                    {
                        foreach (PortalItemViewModel tempIVM in tempPVM.Items)
                        {
                            tempIVM.UpdatePropertyManually("Name");
                        }
                            
                        tempPVM.PopulatePortal();
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("ShowFileExtensions"));
                }
            }
        }

        /// <summary>
        /// Same item-then-portal refresh as ShowFileExtensions.
        /// </summary>
        public bool HideLinkUrl
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.HideLinkUrl;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.HideLinkUrl != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.HideLinkUrl = value;

                    foreach (PortalWindowViewModel tempPVM in Portals)
                    {
                        foreach (PortalItemViewModel tempIVM in tempPVM.Items)
                        {
                            tempIVM.UpdatePropertyManually("Name");
                        }
                            
                        tempPVM.PopulatePortal();
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("HideLinkUrl"));
                }
            }
        }

        /// <summary>
        /// Portals only re-raise CenterTitle; the value is not copied to them.
        /// </summary>
        public bool CenterTitle
        {
            get => GlobalSettings.Instance.DefaultPortalSettings.CenterTitle;
            set
            {
                if (GlobalSettings.Instance.DefaultPortalSettings.CenterTitle != value)
                {
                    GlobalSettings.Instance.DefaultPortalSettings.CenterTitle = value;

                    foreach (PortalWindowViewModel tempPVM in Portals)
                    {
                        tempPVM.UpdatePropertyManually("CenterTitle");
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("CenterTitle"));
                }
            }
        }
        
        #endregion
        
        /// <summary>
        /// Sets field defaults, checks any stored license, loads the portals and settings, then
        /// wires the commands and the update check. IsInitializing is still true throughout, so no
        /// notification raised here saves.
        /// </summary>
        public MainWindowViewModel()
        {
            _showHideAllPortalsButtonText = "Hide All Portals";
            _newPortalName = "";

            _feedbackTitle = "";
            _feedbackDescription = "";

            _firstLaunch = true;

            // With a stored key, a modal LoadingWindow holds construction until the license
            // check's continuation closes it.
            if (!string.IsNullOrWhiteSpace(GlobalSettings.Instance.LicenseKey))
            {
                MyLogger.Log("Found a license key.");

                LoadingWindow loadingWindow = new LoadingWindow();

                try
                {
                    // The continuation is not tied to the UI thread, so the loading window is
                    // closed through the dispatcher. A valid key goes through IsLicensed so
                    // bindings are notified. An invalid key clears both IsLicensed and the key in
                    // GlobalSettings directly.
                    LicenseHandler.CheckLicense(GlobalSettings.Instance.LicenseKey, false).ContinueWith((resultSuccess) =>
                    {
                        try
                        {
                            if (resultSuccess.Result)
                            {
                                IsLicensed = true;
                            }
                            else
                            {
                                GlobalSettings.Instance.IsLicensed = false;
                                GlobalSettings.Instance.LicenseKey = null;
                            }

                            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                                loadingWindow.Close();
                            });
                        }
                        catch (Exception)
                        {
                            // An error while reading the result still closes the loading window
                            // and leaves the stored license state as it was.
                            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                                loadingWindow.Close();
                            });

                            MyLogger.Log("License key failure - likely no internet 2!");
                        }
                    });
                }
                catch
                {
                    // Catches an exception thrown straight away when the check is started, before
                    // any continuation exists.
                    System.Windows.Application.Current.Dispatcher.Invoke(() => {
                        loadingWindow.Close();
                    });

                    MyLogger.Log("License key failure - likely no internet!");
                }

                // Shown after the continuation is attached; it returns once one of the Close calls
                // runs.
                loadingWindow.ShowDialog();
            }
            else
            {
                MyLogger.Log("No license key found!");
            }
            
            //Always retrieve Portals
            GlobalSettings.Instance.Portals = Serializer.RetrieveSavedPortals();

            //Check if the default location is invalid, and if so use the desktop

            if (GlobalSettings.Instance.NewPortalLocation == null || !Utils.IsValidPath(GlobalSettings.Instance.NewPortalLocation, true))
            {
                MyLogger.Log("Default Portal location not set or invalid, setting it to Desktop...");
                // Falls back to the desktop when the location is null or fails Utils.IsValidPath.
                GlobalSettings.Instance.NewPortalLocation = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            //Check if the default settings have been saved before, or if this is our first launch
            if (GlobalSettings.Instance.DefaultPortalSettings == null)
            {
                MyLogger.Log("Didn't find any DefaultPortalSettings, checking if licensed and showing welcome diaglog if not...");
                // Missing DefaultPortalSettings mark a first launch; only then may the welcome
                // dialog appear.
                ShowWelcomeDialogIfNeeded();
            }
            
            // Checked a second time after the welcome dialog. Saved settings clear _firstLaunch;
            // otherwise fresh defaults are created and the flag stays true.
            if (GlobalSettings.Instance.DefaultPortalSettings == null)
            {
                MyLogger.Log("Creating a new instance of DefaultPortalSettings, since once was not found...");
                GlobalSettings.Instance.DefaultPortalSettings = new DefaultPortalSettings();
            }
            else
            {
                MyLogger.Log("NOT first launch...");
                _firstLaunch = false;
            }

            // Commands come first, then the update action and the event handler, so WindowLoaded
            // finds all of them set.
            InitializeCommands();
            CheckForUpdatesAction = CheckForUpdates;
            AutoUpdater.CheckForUpdateEvent += OnCheckForUpdate;

            //Log displays
            MyLogger.Log("Number of displays: " + Utils.GetScreens().Count);

            // screenIndex is the zero-based screen index written next to each working-area size,
            // for example "1920 x 1040 (0)".
            int screenIndex = 0;
            foreach (System.Windows.Forms.Screen screen in Utils.GetScreens())
            {
                MyLogger.Log("  " + screen.WorkingArea.Width + " x " + screen.WorkingArea.Height + " (" + screenIndex + ")" );
                // The corner of the screen's bounds, for example "1920, 0" for a screen placed to
                // the right of a 1920-pixel-wide primary screen.
                MyLogger.Log("      " + screen.Bounds.Left + ", " + screen.Bounds.Top);
                screenIndex++;
            }
            
        }

        /// <summary>
        /// Lets other code raise a notification for any property name. Through the override below,
        /// it also saves once initialization is over.
        /// </summary>
        public void UpdatePropertyManually(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every notification after initialization saves all settings, including those raised by
        /// SetProperty and UpdatePropertyManually, so each settings change is written at once.
        /// During initialization nothing is saved until the explicit SaveAll in WindowLoaded.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (!IsInitializing)
            {
                Serializer.SaveAll();
            }
        }
    }
}
