/*
 * Runs the app's startup sequence and then handles its global hotkeys. InitializeApp works through
 * the shared ServiceProvider in a fixed order: it reads displays, settings, saved portals, layouts
 * and display setups, waits until every portal reports loaded, installs a keyboard hook, and
 * starts a background license check and an update check. It then collapses hover portals, sets
 * AppLoaded and calls OnComplete. The hook feeds OnKeyboardPressed, which tracks held keys and
 * toggles hide-all or peek on two three-key combinations. AppClosing removes the display-change
 * subscription made during startup.
 */
using Microsoft.Win32;
using Portals.Model;
using Portals.Static;
using Portals.ViewModels;
using Portals.Views;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Keys = System.Windows.Forms.Keys;

namespace Portals.Services.ProvidedServices
{
    public class AppManagerService
    {
        private ServiceProvider _serviceProvider;
        /// <summary>
        /// Becomes true only near the end of InitializeApp, just before OnComplete runs.
        /// </summary>
        public bool AppLoaded{ get; set; }

        /// <summary>
        /// Virtual key codes that are currently held. It is a set, so auto-repeated key-down events
        /// for a held key do not add duplicates.
        /// </summary>
        private HashSet<int> keysDown = new HashSet<int>();
        // Held for the app's lifetime: a collected hook would take its delegate with it.
        private GlobalKeyboardHook _keyboardHook;

        public AppManagerService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Runs entirely on the calling thread. OnComplete, when given, runs only after every step,
        /// including the wait for portals, has finished.
        /// </summary>
        public void InitializeApp(Action OnComplete = null)
        {
            MainWindow mainWindow = ContainerLocator.Container.Resolve<MainWindow>();

            Log.Info("Reading Current Display Settings...");
            // Captures the current displays before the change handler is subscribed, so
            // DisplaySettingsChanged has a baseline to compare against.
            _serviceProvider.DisplayService.RefreshDisplays();

            Log.Info("Registering for Display Changes...");
            SystemEvents.DisplaySettingsChanged += _serviceProvider.DisplayService.DisplaySettingsChanged;
            Application.Current.Exit += AppClosing;

            //get app settings
            Log.Info("Reading in Saved App Settings...");
            AppSettings settings = _serviceProvider.SerializerService.RetrieveAppSettings();
            // A null result leaves whatever AppSettings the SettingsService already holds.
            if(settings != null)
            {
                _serviceProvider.SettingsService.AppSettings = settings;
            }

            //get portals from previous session
            Log.Info("Reading in Saved Portals...");
            List<Portal> savedPortals = _serviceProvider.SerializerService.RetrievePortals();
            if(savedPortals != null)
            {
                Log.Info($"{savedPortals.Count} portals retrieved!");
                foreach (Portal portal in savedPortals)
                {
                    _serviceProvider.PortalService.CreatePortalWindow(portal, false);
                }
            }

            //get layouts from previous session
            Log.Info("Reading in Saved Layouts...");
             _serviceProvider.LayoutService.Layouts.AddRange(_serviceProvider.SerializerService.RetrieveLayouts());

            //get display setups from previous session
            Log.Info("Reading in Saved Disokay Setups...");
            _serviceProvider.DisplayService.DisplaySetups.AddRange(_serviceProvider.SerializerService.RetrieveDisplaySetups());

            // Polls AllPortalsLoaded with no delay between calls; nothing after this loop runs
            // until it returns true.
            Log.Info("Waiting for portals to finish loading...");
            bool allLoaded = _serviceProvider.PortalService.AllPortalsLoaded();
            while (!allLoaded)
            {
                allLoaded = _serviceProvider.PortalService.AllPortalsLoaded();
            }

            Log.Info("Setting up global keyboard hooks...");
            _keyboardHook = new GlobalKeyboardHook();
            _keyboardHook.KeyboardPressed += OnKeyboardPressed;

            // The main window opens on its own only when no portal was restored.
            if (_serviceProvider.PortalService.Portals.Count <= 0)
                mainWindow.Show();

            Log.Info("Starting License Check...");
            License license = _serviceProvider.SerializerService.RetrieveLicense();
            if (license != null)
            {
                _serviceProvider.SettingsService.License = license;
                // The retrieved license is written straight back through the serializer before it
                // is checked.
                _serviceProvider.SerializerService.SaveLicense(license);

                // The continuation runs off the UI thread, so UI-bound changes go through
                // Dispatcher.Invoke. Only LICENSE_INVALID clears the key; TIMEOUT, network errors
                // and the other results leave the stored license unchanged.
                _serviceProvider.LicenseService.CheckLicense(_serviceProvider.SettingsService.License.LicenseKey).ContinueWith(task => 
                {
                    Log.Info($"License Check Result: {task.Result}");
                    if(task.Result == LicenseCheckResponse.LICENSE_INVALID)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _serviceProvider.SettingsService.License.LicenseKey = string.Empty;
                            _serviceProvider.SettingsService.License.IsLicensed = false;
                            _serviceProvider.MessageBoxService.ShowError("Invalid License Key", "Your license key is invalid.\n\nFunctionality will be reduced until a valid license is used.");
                        });
                    }
                });
            }
            // The main window was built before the settings and licence were read: it shows them now.
            if (mainWindow.DataContext is MainWindowViewModel vm)
                vm.NotifyAll();

            Log.Info("Starting update check...");
            // RemindAt holds a tick count, so the update check runs only once the current time has
            // reached that value.
            if (DateTime.Now.Ticks >= _serviceProvider.SettingsService.AppSettings.RemindAt.Value)
            {
                _serviceProvider.UpdateService.CheckForUpdate(false, _serviceProvider.SettingsService.AppSettings.AutoUpdate.Value, null);
            }

            // With the global hover setting on, a portal is collapsed unless it overrides the
            // setting and has it turned off. For example, a portal that is overridden with
            // AutoExpandMinimizeOnHover true is collapsed, while one overridden with false keeps
            // its state.
            foreach(var portal in _serviceProvider.PortalService.Portals)
            {
                if (_serviceProvider.SettingsService.AppSettings.PortalSettings.AutoExpandMinimizeOnHover.Value)
                {
                    if (!portal.AutoExpandMinimizeOnHoverOverridden)
                    {
                        portal.IsExpanded = false;
                    }
                    else
                    {
                        if (portal.AutoExpandMinimizeOnHover)
                        {
                            portal.IsExpanded = false;
                        }
                    }
                }
            }

            Log.Info("Portals startup complete!");
            AppLoaded = true;

            if (OnComplete != null)
            {
                OnComplete();
            }
        }

        /// <summary>
        /// Updates the held-key set on every hook event and then re-tests both hotkeys, so a hotkey
        /// fires on any event that leaves exactly its three keys held.
        /// </summary>
        private void OnKeyboardPressed(object sender, GlobalKeyboardHookEventArgs e)
        {
            if (e.KeyboardState == GlobalKeyboardHook.KeyboardState.KeyDown || e.KeyboardState == GlobalKeyboardHook.KeyboardState.SysKeyDown)
            {
                keysDown.Add(e.KeyboardData.VirtualCode);
            }

            else if (e.KeyboardState == GlobalKeyboardHook.KeyboardState.KeyUp || e.KeyboardState == GlobalKeyboardHook.KeyboardState.SysKeyUp)
            {
                keysDown.Remove(e.KeyboardData.VirtualCode);
            }

            // The key set must hold exactly three keys, and these are the left-side codes. Right
            // Ctrl or an extra fourth key therefore does not match.
            if(_serviceProvider.SettingsService.AppSettings.ShowHideAllHotkeyEnabled.Value
                && keysDown.Count == 3
                && keysDown.Contains((int)Keys.LControlKey)
                && keysDown.Contains((int)Keys.LShiftKey)
                && keysDown.Contains((int)Keys.A))
            {
                // Hide and show toggle only while the desktop or a portal window is active, or
                // when the active window has no name.
                if (_serviceProvider.WindowService.IsDesktopActive() || _serviceProvider.WindowService.IsPortalWindowActive() || _serviceProvider.WindowService.GetActiveWindowName() == null)
                {
                    if (_serviceProvider.PortalService.HotKeyHideActive)
                    {
                        _serviceProvider.PortalService.ShowAllPortals();
                    }
                    else
                    {
                        _serviceProvider.PortalService.HideAllPortals();
                    }
                }
            }

            if (_serviceProvider.SettingsService.AppSettings.PeekEnabled.Value
                && keysDown.Count == 3
                && keysDown.Contains((int)Keys.LControlKey)
                && keysDown.Contains((int)Keys.LShiftKey)
                && keysDown.Contains((int)Keys.Space))
            {
                // Ending peek puts the portals back on the bottom layer and drops Topmost.
                // Starting peek raises them above other windows.
                if (_serviceProvider.PortalService.PeekActive) 
                {
                    _serviceProvider.WindowService.SetKeepOnBottom(true);
                    foreach(PortalWindowViewModel portalWindow in _serviceProvider.PortalService.Portals)
                    {
                        portalWindow.ThisWindow.Topmost = false;
                        _serviceProvider.WindowService.MoveToBottom(portalWindow.ThisWindow);
                    }
                    _serviceProvider.PortalService.PeekActive = false; 
                }
                else 
                {
                    _serviceProvider.WindowService.SetKeepOnBottom(false);
                    foreach (PortalWindowViewModel portalWindow in _serviceProvider.PortalService.Portals)
                    {
                        portalWindow.ThisWindow.Topmost = true;
                    }
                    _serviceProvider.PortalService.PeekActive = true; 
                }
            }
        }

        /// <summary>
        /// SystemEvents is static and holds its handlers, so the subscription made in InitializeApp
        /// is removed on exit.
        /// </summary>
        private void AppClosing(object sender, ExitEventArgs e)
        {
            SystemEvents.DisplaySettingsChanged -= _serviceProvider.DisplayService.DisplaySettingsChanged;
        }
    }
}
