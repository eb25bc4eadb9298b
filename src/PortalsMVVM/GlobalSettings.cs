/*
 * Holds the application-wide settings as one shared object that is created the first time Instance
 * is read. Creation goes through Serializer.RetrieveGlobalSettings, and a new GlobalSettings with
 * the defaults below is used when that returns null. Every setting is a public get/set property,
 * and its initializer is the default for a fresh object. Creation is guarded by a double-checked
 * lock, so concurrent first readers end up with the same object.
 */
using System;
using System.Collections.ObjectModel;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using Prism.Mvvm;
using System.Text.Json;
using System.Windows;
using PortalsMVVM.Globals;
using PortalsMVVM.Model;
using PortalsMVVM.ViewModel.PortalWindow;

namespace PortalsMVVM
{
    public class GlobalSettings
    {
        /// <summary>
        /// Marked volatile so that a thread reading instance outside the lock sees the reference
        /// only after another thread has fully assigned it inside the lock.
        /// </summary>
        private static volatile GlobalSettings instance;
        /// <summary>
        /// Used only by Instance, to make the first creation happen once.
        /// </summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Loaded from the saved settings when first asked for; new defaults when none are saved.
        /// </summary>
        public static GlobalSettings Instance
        {
            get
            {
                // This unlocked check keeps every read after the first one free of locking.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again inside the lock because a thread that waited here while
                        // another created the instance must not load the settings a second time
                        // and replace the object already handed out.
                        if (instance == null)
                            instance = Serializer.RetrieveGlobalSettings() ?? new GlobalSettings();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Set at start-up from the marker file; it does not load the settings.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// The open portals' view models (Serializer.SavePortals writes their portals). A field,
        /// so that saving the settings, which reads every property, loads no WPF type; it is
        /// created by Serializer.RetrieveSavedPortals.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals;

        /// <summary>
        /// Has no initializer, so on a freshly created GlobalSettings this stays null until
        /// something assigns it.
        /// </summary>
        public DefaultPortalSettings DefaultPortalSettings { get; set; }

        #region License Settings

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string LicenseKey { get; set; } = "";

        /// <summary>
        /// Stored separately from LicenseKey, and nothing in this class derives one from the other.
        /// </summary>
        public bool IsLicensed { get; set; }

        #endregion License Settings

        #region Misc

        public long RemindAt { get; set; } = -1;

        #endregion Misc

        /// <summary>
        /// The initializer runs each time a GlobalSettings is constructed, so the default is the
        /// current user's Desktop folder at that moment.
        /// </summary>
        public string NewPortalLocation { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        public bool AutoMinimizeWhenFocusIsLost { get; set; } = false;
        public bool WarnBeforeDeletion { get; set; } = false;
        public bool LaunchOnStartup { get; set; } = false;
        public bool TitleBarDropShadowEffect { get; set; } = false;
        public bool ContentAreaDropShadowEffect { get; set; } = false;
        public bool ShowLockUnlockOnTitleBar { get; set; } = true;
        public bool ShowCustomizationMenuOnTitleBar { get; set; } = true;
        public bool PromptBeforeClosingPortal { get; set; } = true;
        public bool ShowHiddenFilesAndFolders { get; set; } = false;
        public bool ClickTitleBarToExpandMinimize { get; set; } = false;
        public bool AllowDragMovePortalFromContentArea { get; set; } = false;
        public double TitleBarTextSize { get; set; } = 14;
        public double ContentAreaTextSize { get; set; } = 12;
        public string TitleBarFont { get; set; } = "Segoe UI";
        public string ContentAreaFont { get; set; } = "Segoe UI";
        /// <summary>
        /// Each font face gets its own MyFontTypeFace instance, so changing the title bar's face
        /// leaves the content area's face alone.
        /// </summary>
        public MyFontTypeFace TitleBarFontFace { get; set; } = new MyFontTypeFace(400, "Normal", 5);
        public MyFontTypeFace ContentAreaFontFace { get; set; } = new MyFontTypeFace(400, "Normal", 5);
        public bool AutoUpdate { get; set; } = false;
        public double TitleBarHeight { get; set; } = 25d;
        public bool UseAlternateIconRetrievalMethod { get; set; } = true;
        public bool ShowHiddenFilesTransparent { get; set; } = true;
        public bool ShowExpandMinimizeButtonOnTitleBar { get; set; } = true;
        public bool HideScrollBarOnPortals { get; set; } = false;
        public bool UseRelativePositioning { get; set; } = false;
        public bool AutoExpandMinimizeOnHover { get; set; } = false;
        public bool ShowMenuIconOnTitleBar { get; set; } = true;
        public bool HidePortalNameOnTitleBar { get; set; } = false;
        public bool EnableAnimations { get; set; } = false;
        public double ExpandMinimizeAnimationDuration { get; set; } = .25d;
        public bool LockButtonLocksTitle { get; set; } = false;
        public bool ShowFullFileNameOnSelection { get; set; } = false;
        public bool ShiftDeleteToSkipRecycleBin { get; set; } = false;
        public bool DoubleClickDesktopHideAllPortals { get; set; } = false;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string ExpandMinimizeAnimationEase { get; set; } = String.Empty;
    }
}
