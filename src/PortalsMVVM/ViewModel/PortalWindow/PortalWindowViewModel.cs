/*
 * Backs one desktop portal window, a panel that mirrors the top-level contents of one folder, by
 * wrapping a Portal model (ThisPortal) and forwarding most properties either to it or to the
 * shared GlobalSettings singleton while raising change notifications. Each notification also
 * writes all settings through Serializer.SaveAll unless the main window is still initializing.
 * Appearance values come from the portal's CustomSettings when present and from the global
 * defaults otherwise, and writes land in CustomSettings only while SettingsOverridden is on. The
 * constructor registers the instance globally, wires the commands and, when the folder exists,
 * fills Items and starts a FileSystemWatcher that repopulates on changes. WindowLoaded then
 * converts pixel geometry into per-screen fractions and sets IsLoaded, after which the fraction
 * and display setters actively reposition the window.
 */
using Melsatix;
using Portals;
using Portals.Utilities;
using PortalsMVVM.Domain;
using PortalsMVVM.Globals;
using PortalsMVVM.Domain.Controls;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.Model;
using PortalsMVVM.View;
using PortalsMVVM.ViewModel.MyColorPicker;
using PortalsMVVM.ViewModel.MyIconSizePicker;
using PortalsMVVM.ViewModel.MyTransparencyPicker;
using PortalsMVVM.ViewModel.PortalItem;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using Screen = System.Windows.Forms.Screen;
using PortalsMVVM;
using PortalsMVVM.ViewModel.MainWindow;

namespace PortalsMVVM.ViewModel.PortalWindow {
    /// <summary>
    /// Derives from Prism's BindableBase; OnPropertyChanged is overridden further down, so any
    /// notification routed through it here also triggers a save of all settings once initialization
    /// is over.
    /// </summary>
    public class PortalWindowViewModel : BindableBase {

        //Properties for user to interact with themselves    
        public Action CloseAction { get; set; }
        public Action HideAction { get; set; }
        public Action ShowAction { get; set; }

        /// <summary>
        /// Read-only here; in this class it changes only through AutoExpandMinimizeOnHover, which
        /// writes both flags together. ListBoxLostFocus reads it to decide whether losing focus
        /// collapses the portal.
        /// </summary>
        public bool AutoMinimizeWhenFocusIsLost { get => GlobalSettings.Instance.AutoMinimizeWhenFocusIsLost; }
        /// <summary>
        /// Read by both delete paths to decide whether a yes/no confirmation is shown before
        /// anything is removed.
        /// </summary>
        public bool WarnBeforeDeletion { get => GlobalSettings.Instance.WarnBeforeDeletion; }
        /// <summary>
        /// From here down to ShiftDeleteToSkipRecycleBin the properties read and write the
        /// GlobalSettings singleton, not this portal, so a value set through one portal applies to
        /// every portal; only this instance raises the notification for it.
        /// </summary>
        public bool ShowLockUnlockOnTitleBar {
            get => GlobalSettings.Instance.ShowLockUnlockOnTitleBar;
            set {
                GlobalSettings.Instance.ShowLockUnlockOnTitleBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowLockUnlockOnTitleBar)));
            }
        }
        public bool ShowCustomizationMenuOnTitleBar {
            get => GlobalSettings.Instance.ShowCustomizationMenuOnTitleBar; set {
                GlobalSettings.Instance.ShowCustomizationMenuOnTitleBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowCustomizationMenuOnTitleBar)));
            }
        }
        public double TitleBarTextSize {
            get => GlobalSettings.Instance.TitleBarTextSize;
            set {
                GlobalSettings.Instance.TitleBarTextSize = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarTextSize)));
            }
        }

        /// <summary>
        /// The family is stored as its string form: the getter builds a new FontFamily from that
        /// string on every read and the setter stores value.ToString(), so assigning null throws.
        /// </summary>
        public FontFamily TitleBarFont {
            get => new FontFamily(GlobalSettings.Instance.TitleBarFont);
            set {
                GlobalSettings.Instance.TitleBarFont = value.ToString();
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarFont)));
            }
        }
        /// <summary>
        /// The typeface is converted to and from its stored form by the MyFontTypeFace helpers on
        /// every get and set, so each read returns a newly converted object.
        /// </summary>
        public FamilyTypeface TitleBarFontFace {
            get => MyFontTypeFace.toFamilyTypeface(GlobalSettings.Instance.TitleBarFontFace);
            set {
                GlobalSettings.Instance.TitleBarFontFace = MyFontTypeFace.fromFamilyTypeface(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarFontFace)));
            }
        }
        public double ContentAreaTextSize {
            get => GlobalSettings.Instance.ContentAreaTextSize;
            set {
                GlobalSettings.Instance.ContentAreaTextSize = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaTextSize)));
            }
        }
        public FontFamily ContentAreaFont {
            get => new FontFamily(GlobalSettings.Instance.ContentAreaFont);
            set {
                GlobalSettings.Instance.ContentAreaFont = value.ToString();
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaFont)));
            }
        }
        public FamilyTypeface ContentAreaFontFace {
            get => MyFontTypeFace.toFamilyTypeface(GlobalSettings.Instance.ContentAreaFontFace);
            set {
                GlobalSettings.Instance.ContentAreaFontFace = MyFontTypeFace.fromFamilyTypeface(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaFontFace)));
            }
        }

        public bool TitleBarDropShadowEffect {
            get => GlobalSettings.Instance.TitleBarDropShadowEffect;
            set {
                GlobalSettings.Instance.TitleBarDropShadowEffect = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarDropShadowEffect)));
            }
        }
        public bool ContentAreaDropShadowEffect {
            get => GlobalSettings.Instance.ContentAreaDropShadowEffect;
            set {
                GlobalSettings.Instance.ContentAreaDropShadowEffect = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaDropShadowEffect)));
            }
        }
        /// <summary>
        /// Also raises TitleBarHeightPlusBorderThickness because that value is computed from this
        /// height and the border thickness.
        /// </summary>
        public double TitleBarHeight {
            get => GlobalSettings.Instance.TitleBarHeight;
            set {
                GlobalSettings.Instance.TitleBarHeight = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHeight)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHeightPlusBorderThickness)));
            }
        }
        /// <summary>
        /// PopulatePortal reads this flag when it runs; changing it does not repopulate by itself,
        /// so hidden items appear or disappear only on the next refresh.
        /// </summary>
        public bool ShowHiddenFilesAndFolders {
            get => GlobalSettings.Instance.ShowHiddenFilesAndFolders;
            set {
                GlobalSettings.Instance.ShowHiddenFilesAndFolders = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowHiddenFilesAndFolders)));
            }
        }
        /// <summary>
        /// Read by OnTitlebarMouseUp: when false, releasing the mouse on the title bar only clears
        /// the drag state and never toggles minimize.
        /// </summary>
        public bool ClickTitleBarToExpandMinimize {
            get => GlobalSettings.Instance.ClickTitleBarToExpandMinimize;
            set {
                GlobalSettings.Instance.ClickTitleBarToExpandMinimize = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClickTitleBarToExpandMinimize)));
            }
        }
        public bool ShowExpandMinimizeButtonOnTitleBar {
            get => GlobalSettings.Instance.ShowExpandMinimizeButtonOnTitleBar;
            set {
                GlobalSettings.Instance.ShowExpandMinimizeButtonOnTitleBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowExpandMinimizeButtonOnTitleBar)));
            }
        }
        public bool HideScrollBarOnPortals {
            get => GlobalSettings.Instance.HideScrollBarOnPortals;
            set {
                GlobalSettings.Instance.HideScrollBarOnPortals = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HideScrollBarOnPortals)));
            }
        }
        /// <summary>
        /// Writes two settings at once, so turning hover expand/minimize on also turns
        /// minimize-on-focus-loss on, and turning it off turns both off; both names are raised.
        /// </summary>
        public bool AutoExpandMinimizeOnHover {
            get => GlobalSettings.Instance.AutoExpandMinimizeOnHover;
            set {
                GlobalSettings.Instance.AutoExpandMinimizeOnHover = value;
                GlobalSettings.Instance.AutoMinimizeWhenFocusIsLost = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AutoExpandMinimizeOnHover)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AutoMinimizeWhenFocusIsLost)));
            }
        }
        public bool HidePortalNameOnTitleBar {
            get => GlobalSettings.Instance.HidePortalNameOnTitleBar;
            set {
                GlobalSettings.Instance.HidePortalNameOnTitleBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HidePortalNameOnTitleBar)));
            }
        }
        public bool ShowMenuIconOnTitleBar {
            get => GlobalSettings.Instance.ShowMenuIconOnTitleBar;
            set {
                GlobalSettings.Instance.ShowMenuIconOnTitleBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowMenuIconOnTitleBar)));
            }
        }
        /// <summary>
        /// IsMinimized runs ExpandMinimizeAnimation only while this is true; with it off the state
        /// flips with no animation call.
        /// </summary>
        public bool EnableAnimations {
            get => GlobalSettings.Instance.EnableAnimations;
            set {
                GlobalSettings.Instance.EnableAnimations = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EnableAnimations)));
            }
        }
        public double ExpandMinimizeAnimationDuration {
            get => GlobalSettings.Instance.ExpandMinimizeAnimationDuration;
            set {
                GlobalSettings.Instance.ExpandMinimizeAnimationDuration = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpandMinimizeAnimationDuration)));
            }
        }
        public string ExpandMinimizeAnimationEase {
            get => GlobalSettings.Instance.ExpandMinimizeAnimationEase;
            set {
                GlobalSettings.Instance.ExpandMinimizeAnimationEase = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpandMinimizeAnimationEase)));
            }
        }
        /// <summary>
        /// Public field the view may assign; IsMinimized invokes it before the stored state
        /// changes, so the callback still reads the previous IsMinimized value, and skips it when
        /// null.
        /// </summary>
        public Action ExpandMinimizeAnimation;
        /// <summary>
        /// Read by OnTitleClicked: when true and the portal is locked, a title click always toggles
        /// minimize instead of possibly opening rename.
        /// </summary>
        public bool LockButtonLocksTitle {
            get => GlobalSettings.Instance.LockButtonLocksTitle;
            set {
                GlobalSettings.Instance.LockButtonLocksTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LockButtonLocksTitle)));
            }
        }
        public bool ShowFullFileNameOnSelection {
            get => GlobalSettings.Instance.ShowFullFileNameOnSelection;
            set {
                GlobalSettings.Instance.ShowFullFileNameOnSelection = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFullFileNameOnSelection)));
            }
        }
        /// <summary>
        /// Gates Shift+Delete in OnKeyDown; when off, Shift+Delete only shows an explanation dialog
        /// and deletes nothing.
        /// </summary>
        public bool ShiftDeleteToSkipRecycleBin {
            get => GlobalSettings.Instance.ShiftDeleteToSkipRecycleBin;
            set {
                GlobalSettings.Instance.ShiftDeleteToSkipRecycleBin = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShiftDeleteToSkipRecycleBin)));
            }
        }
        public bool DebugMode { get => GlobalSettings.DebugMode; }



        /// <summary>
        /// Per-portal overrides; null means the portal shows
        /// GlobalSettings.Instance.DefaultPortalSettings. SettingsOverridden resets it to null once
        /// the window is loaded, and the appearance setters below recreate it lazily.
        /// </summary>
        public DefaultPortalSettings CustomSettings {
            get => ThisPortal.CustomSettings;
            set {
                ThisPortal.CustomSettings = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CustomSettings)));
            }
        }
        /// <summary>
        /// Pattern shared by the appearance properties that follow: the getter reads CustomSettings
        /// when present, else the global default; the setter stores only while SettingsOverridden
        /// is on. When not overridden the value is dropped but the notification still fires, so
        /// bindings reread and show the unchanged default.
        /// </summary>
        public int IconSize {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.IconSize;
                }
                return ThisPortal.CustomSettings.IconSize;
            }
            set {
                if (SettingsOverridden) {
                    // The first override write copies the global defaults into a new
                    // DefaultPortalSettings so every other value keeps its current look. Example:
                    // with the override on and no custom settings, setting IconSize to 48 builds
                    // the copy and then changes only its IconSize to 48.
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.IconSize = value;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IconSize)));
                // Each item's IconSize notification is raised by hand so the item views pick up
                // the new size, which this property's own notification does not reach.
                foreach (var item in ThisPortal.Items) {
                    item.UpdatePropertyManually(nameof(item.IconSize));
                }
            }
        }
        /// <summary>
        /// Colors are kept as strings; the picker handlers parse them with ColorConverter and store
        /// Color.ToString() results, which take the #AARRGGBB form.
        /// </summary>
        public string TitleBarColor {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.TitleBarColor;
                }
                return ThisPortal.CustomSettings.TitleBarColor;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.TitleBarColor = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarColor)));
            }
        }
        public string TitleBarForegroundColor {
            get {
                // CustomSettings simply returns ThisPortal.CustomSettings, so this is the same
                // null check the other getters make directly on the model.
                if (CustomSettings != null) {
                    return ThisPortal.CustomSettings.TitleBarForegroundColor;
                }
                return GlobalSettings.Instance.DefaultPortalSettings.TitleBarForegroundColor;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.TitleBarForegroundColor = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarForegroundColor)));
            }
        }
        /// <summary>
        /// Set through OnChangeTitlebarTransparencyClicked, whose picker is built with 0, 1 and
        /// 0.01.
        /// </summary>
        public double TitleBarTransparency {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.TitleBarTransparency;
                }
                return ThisPortal.CustomSettings.TitleBarTransparency;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.TitleBarTransparency = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarTransparency)));
            }
        }
        public string ContentAreaColor {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.ContentAreaColor;
                }
                return ThisPortal.CustomSettings.ContentAreaColor;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.ContentAreaColor = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaColor)));
            }
        }

        public string ContentAreaForegroundColor {
            get {
                if (CustomSettings != null) {
                    return ThisPortal.CustomSettings.ContentAreaForegroundColor;
                }
                return GlobalSettings.Instance.DefaultPortalSettings.ContentAreaForegroundColor;
            }
            set {
                // Same override rule as IconSize; after storing, every item's TextColor
                // notification is raised so item text repaints, whether or not the value was kept.
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.ContentAreaForegroundColor = value;
                }
                //refresh text colors
                foreach (var item in Items) {
                    item.UpdateProperty(nameof(item.TextColor));
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaForegroundColor)));
            }
        }

        public double ContentAreaTransparency {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.ContentAreaTransparency;
                }
                return ThisPortal.CustomSettings.ContentAreaTransparency;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.ContentAreaTransparency = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaTransparency)));
            }
        }
        public bool ShowFileExtensions {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.ShowFileExtensions;
                }
                return ThisPortal.CustomSettings.ShowFileExtensions;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.ShowFileExtensions = value;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFileExtensions)));
            }
        }
        /// <summary>
        /// Set through OnChangeCornerRadiusClicked, whose picker is built with 0, 50 and 1.
        /// </summary>
        public double CornerRadius {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.CornerRadius;
                }
                return ThisPortal.CustomSettings.CornerRadius;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.CornerRadius = value;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CornerRadius)));

            }
        }
        /// <summary>
        /// Also raises TitleBarHeightPlusBorderThickness, which counts this thickness twice.
        /// </summary>
        public double BorderThickness {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.BorderThickness;
                }
                return ThisPortal.CustomSettings.BorderThickness;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.BorderThickness = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderThickness)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHeightPlusBorderThickness)));
            }
        }
        public string BorderColor {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.BorderColor;
                }
                return ThisPortal.CustomSettings.BorderColor;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.BorderColor = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderColor)));
            }
        }
        public bool HideLinkUrl {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.HideLinkUrl;
                }
                return ThisPortal.CustomSettings.HideLinkUrl;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.HideLinkUrl = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HideLinkUrl)));
            }
        }
        public bool CenterTitle {
            get {
                if (ThisPortal.CustomSettings == null) {
                    return GlobalSettings.Instance.DefaultPortalSettings.CenterTitle;
                }
                return ThisPortal.CustomSettings.CenterTitle;
            }
            set {
                if (SettingsOverridden) {
                    if (ThisPortal.CustomSettings == null) {
                        ThisPortal.CustomSettings = new DefaultPortalSettings(GlobalSettings.Instance.DefaultPortalSettings);
                    }
                    ThisPortal.CustomSettings.CenterTitle = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CenterTitle)));
            }
        }

        /// <summary>
        /// Only the stored path changes here; renaming the folder on disk is done by RenamePortal
        /// before it assigns this.
        /// </summary>
        public string PortalPath {
            get {
                return ThisPortal.PortalPath;
            }
            set {
                ThisPortal.PortalPath = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalPath)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalName)));
            }
        }
        /// <summary>
        /// Read-only, taken from the model; it is raised by the PortalPath setter because it
        /// changes with the path.
        /// </summary>
        public string PortalName {
            get => ThisPortal.PortalName;
        }
        /// <summary>
        /// Each position and size setter raises its matching percentage and the four Screen
        /// properties along with itself; the percentage value itself is not recomputed here, only
        /// re-notified, and stays as last stored.
        /// </summary>
        public double PositionTop {
            get {
                return ThisPortal.PositionTop;
            }
            set {
                ThisPortal.PositionTop = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PositionTop)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TopPercentage)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenLeft)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenTop)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenWidth)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenHeight)));
            }
        }
        public double PositionLeft {
            get {
                return ThisPortal.PositionLeft;
            }
            set {
                ThisPortal.PositionLeft = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PositionLeft)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LeftPercentage)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenLeft)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenTop)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenWidth)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenHeight)));
            }
        }
        public double Width {
            get {
                return ThisPortal.Width;
            }
            set {
                ThisPortal.Width = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Width)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WidthPercentage)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenLeft)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenTop)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenWidth)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenHeight)));
            }
        }
        public double Height {
            get {
                return ThisPortal.Height;
            }
            set {
                ThisPortal.Height = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Height)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeightPercentage)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenLeft)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenTop)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenWidth)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ScreenHeight)));
            }

        }
        /// <summary>
        /// Gate checked by IsMinimized; it is false while a context menu is open or the custom
        /// order is being edited, so hover, focus-loss and title-click handlers cannot collapse the
        /// portal during those interactions.
        /// </summary>
        public bool IsMinimizable { get; set; } = true;
        public bool IsLocked {
            get {
                return ThisPortal.IsLocked;
            }
            set {
                MyLogger.Log("IsLocked Changed!");
                ThisPortal.IsLocked = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsLocked)));
            }
        }
        /// <summary>
        /// Without a license the change is refused with an error dialog and no notification, except
        /// while MainWindowViewModel.IsInitializing is true, which lets stored values be assigned
        /// at startup.
        /// </summary>
        public bool SettingsOverridden {
            get {
                return ThisPortal.SettingsOverridden;
            }
            set {
                if (!GlobalSettings.Instance.IsLicensed && !MainWindowViewModel.IsInitializing) {
                    DialogHandler.ShowMaterialErrorBox("You need a license to use this feature.", "Need a License");
                    return;
                }
                ThisPortal.SettingsOverridden = value;
                MyLogger.Log("SettingsOverwritten changed to: " + value.ToString());

                // Once loaded, toggling in either direction discards the portal's custom settings,
                // so turning the override on starts again from the global defaults, copied by the
                // first appearance write. Before load the existing CustomSettings are kept.
                if (IsLoaded) {
                    CustomSettings = null;
                }

                // The appearance values may now come from a different source, so these names are
                // re-raised to make bindings reread them.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarColor)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaColor)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarTransparency)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CornerRadius)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderThickness)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BorderColor)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaForegroundColor)));
                //refresh text colors
                foreach (var item in Items) {
                    item.UpdateProperty(nameof(item.TextColor));
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarForegroundColor)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentAreaTransparency)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHeight)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHeightPlusBorderThickness)));


                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SettingsOverridden)));
            }
        }
        /// <summary>
        /// Same license gate as SettingsOverridden; a refused change leaves the model untouched and
        /// raises nothing.
        /// </summary>
        public bool TitleBarOnBottom {
            get {
                return ThisPortal.TitleBarOnBottom;
            }
            set {
                if (!GlobalSettings.Instance.IsLicensed && !MainWindowViewModel.IsInitializing) {
                    DialogHandler.ShowMaterialErrorBox("You need a license to use this feature.", "Need a License");
                    return;
                }
                ThisPortal.TitleBarOnBottom = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarOnBottom)));
            }
        }
        public bool TitleBarHidden {
            get {
                return ThisPortal.TitleBarHidden;
            }
            set {
                if (!GlobalSettings.Instance.IsLicensed && !MainWindowViewModel.IsInitializing) {
                    DialogHandler.ShowMaterialErrorBox("You need a license to use this feature.", "Need a License");
                    return;
                }
                ThisPortal.TitleBarHidden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitleBarHidden)));
            }
        }
        /// <summary>
        /// Ignored while IsMinimizable is false and when the value is unchanged; only a real change
        /// runs the animation callback, stores the value and notifies.
        /// </summary>
        public bool IsMinimized {
            get {
                return ThisPortal.IsMinimized;
            }
            set {
                if (IsMinimizable) {
                    if (ThisPortal.IsMinimized != value) {
                        if (ExpandMinimizeAnimation != null && EnableAnimations) {
                            ExpandMinimizeAnimation();
                        }
                        ThisPortal.IsMinimized = value;
                        OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsMinimized)));
                    }
                }
            }
        }
        /// <summary>
        /// The collection lives in the model and backs the default CollectionView used for sorting;
        /// assigning a new collection gives a different default view that starts without sort
        /// descriptions.
        /// </summary>
        public ObservableCollection<PortalItemViewModel> Items {
            get {
                return ThisPortal.Items;
            }
            set {
                ThisPortal.Items = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Items)));
            }
        }
        /// <summary>
        /// Rebuilds the default view's sort descriptions from this value and the current SortOrder,
        /// so SortOrder has to be set first, as the sort handlers do. If the folder is gone only
        /// the stored value changes and HasPathError is set.
        /// </summary>
        public PortalSortType SortType {
            get {
                return ThisPortal.SortType;
            }
            set {
                ThisPortal.SortType = value;
                if (CheckPortalPathStillExists()) {
                    var viewSource = CollectionViewSource.GetDefaultView(Items);
                    // disable refresh till done modifying sort descriptions
                    using (viewSource.DeferRefresh()) {
                        // remove existing - clear everything
                        viewSource.SortDescriptions.Clear();
                        switch (value) {
                            case PortalSortType.Name:
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.Name), SortOrder));
                                break;
                            // Sorts by extension and breaks ties by name; e.g. a.txt, b.doc, c.txt
                            // ascending shows b.doc, a.txt, c.txt.
                            case PortalSortType.Type:
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.FileExtension), SortOrder));
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.Name), SortOrder));
                                break;
                            case PortalSortType.FileSize:
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.FileSize), SortOrder));
                                break;
                            case PortalSortType.LastModifiedDate:
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.LastModifiedDate), SortOrder));
                                break;
                            case PortalSortType.CreationDate:
                                viewSource.SortDescriptions.Add(new SortDescription(nameof(PortalItemViewModel.CreationDate), SortOrder));
                                break;
                        }
                    }
                }
                // notify UI that selection have been changed
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SortType)));
            }
        }
        /// <summary>
        /// Changing only the direction does not re-sort; the view is rebuilt only when SortType is
        /// assigned afterwards.
        /// </summary>
        public ListSortDirection SortOrder {
            get {
                return ThisPortal.SortOrder;
            }
            set {
                ThisPortal.SortOrder = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SortOrder)));
            }
        }
        public bool IsVisible {
            get {
                return ThisPortal.IsVisible;
            }
            set {
                ThisPortal.IsVisible = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsVisible)));
                // Each time any portal's visibility changes, the main window's AllPortalsHidden is
                // recomputed over every registered portal; the step is skipped when there is no
                // main window or its DataContext is not a MainWindowViewModel.
                if (Application.Current.MainWindow != null && Application.Current.MainWindow.DataContext is MainWindowViewModel) {
                    MainWindowViewModel mw = (MainWindowViewModel)Application.Current.MainWindow.DataContext;
                    // The flag ends true only when no registered portal is visible.
                    bool allHidden = true;
                    foreach (var item in GlobalSettings.Instance.Portals) {
                        if (item.IsVisible) {
                            allHidden = false;
                        }
                    }
                    mw.AllPortalsHidden = allHidden;
                }
            }
        }
        public bool CustomSortOrderEnabled {
            get {
                return ThisPortal.CustomSortOrderEnabled;
            }
            set {
                if (!GlobalSettings.Instance.IsLicensed && !MainWindowViewModel.IsInitializing) {
                    DialogHandler.ShowMaterialErrorBox("You need a license to use this feature.", "Need a License");
                    return;
                }
                ThisPortal.CustomSortOrderEnabled = value;
                // Turning custom order off also ends edit mode but does not reapply SortType; the
                // sort handlers assign SortType right after disabling it.
                // CustomSortOrderButtonText is raised because it is derived from this flag.
                if (!value) {
                    EditCustomSortOrderEnabled = false;
                }
                else {
                    //used to implment a working custom sort. Clear the current CollectionViewSource sorting.
                    CollectionViewSource.GetDefaultView(Items).SortDescriptions.Clear();
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CustomSortOrderEnabled)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CustomSortOrderButtonText)));
            }
        }
        /// <summary>
        /// Same license gate as the other layout options; OnTitlebarPositionChanged feeds it from
        /// an integer parameter.
        /// </summary>
        public Dock TitlebarPosition {
            get {
                return ThisPortal.TitlebarPosition;
            }
            set {
                if (!GlobalSettings.Instance.IsLicensed && !MainWindowViewModel.IsInitializing) {
                    DialogHandler.ShowMaterialErrorBox("You need a license to use this feature.", "Need a License");
                    return;
                }
                ThisPortal.TitlebarPosition = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TitlebarPosition)));
            }
        }

        //ManualChange to help prevent infinite recursion
        public bool ManualChange {
            // True only while DisplayNumber or a percentage setter pushes computed size and
            // position into the window; OnSizeChanged skips recomputing the width and height
            // fractions while it is set, so the stored fractions are not rewritten from sizes this
            // class just produced.
            get;
            set;
        }

        /// <summary>
        /// Indexes outside the screen list are ignored but still notified. Once loaded, switching
        /// displays places the window on the new screen from the stored fractions: offsets start at
        /// the screen's Bounds and are scaled by its WorkingArea, the same convention WindowLoaded
        /// uses to compute the fractions.
        /// </summary>
        public int DisplayNumber {
            get {
                return ThisPortal.DisplayNumber;
            }
            set {
                if (value < Utils.GetScreens().Count && value >= 0) {
                    ThisPortal.DisplayNumber = value;
                    if (IsLoaded) {
                        ManualChange = true;
                        Screen screen = Utils.GetScreens()[value];
                        // Example: a screen with Bounds at 1920,0 and a 1920x1040 working area,
                        // with fractions Left 0.1, Top 0.2, Width 0.25, Height 0.5, gives
                        // PositionLeft 1920+192=2112, PositionTop 0+208=208, Width 480 and Height
                        // 520.
                        double x = screen.WorkingArea.Width * LeftPercentage;
                        double y = screen.WorkingArea.Height * TopPercentage;
                        double width = screen.WorkingArea.Width * WidthPercentage;
                        double height = screen.WorkingArea.Height * HeightPercentage;
                        double screenLeft = screen.Bounds.Left;
                        double screenTop = screen.Bounds.Top;
                        Width = width;
                        Height = height;
                        PositionLeft = screenLeft + x;
                        PositionTop = screenTop + y;
                        ManualChange = false;
                    }
                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DisplayNumber)));
            }
        }
        /// <summary>
        /// Rounded to three decimals before storing, so 0.123456 becomes 0.123. Once loaded it
        /// moves the window horizontally on the current display; before load only the fraction is
        /// stored.
        /// </summary>
        public double LeftPercentage {
            get {
                return ThisPortal.LeftPercentage;
            }
            set {
                var newValue = Math.Round(value, 3);
                ThisPortal.LeftPercentage = newValue;
                if (IsLoaded) {
                    ManualChange = true;
                    Screen screen = Utils.GetScreens()[DisplayNumber];
                    double x = screen.WorkingArea.Width * newValue;
                    PositionLeft = screen.Bounds.Left + x;
                    ManualChange = false;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LeftPercentage)));
            }
        }
        /// <summary>
        /// Same rounding as LeftPercentage; once loaded it moves the window vertically, offset from
        /// the display's top bound and scaled by its working-area height.
        /// </summary>
        public double TopPercentage {
            get {
                return ThisPortal.TopPercentage;
            }
            set {
                var newValue = Math.Round(value, 3);
                ThisPortal.TopPercentage = newValue;
                if (IsLoaded) {
                    ManualChange = true;
                    Screen screen = Utils.GetScreens()[DisplayNumber];
                    double y = screen.WorkingArea.Height * newValue;
                    PositionTop = screen.Bounds.Top + y;
                    ManualChange = false;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TopPercentage)));
            }
        }
        /// <summary>
        /// Same rounding; once loaded it resizes the window to this share of the working-area
        /// width, e.g. 0.25 of 1920 gives 480.
        /// </summary>
        public double WidthPercentage {
            get {
                return ThisPortal.WidthPercentage;
            }
            set {
                var newValue = Math.Round(value, 3);
                ThisPortal.WidthPercentage = newValue;
                if (IsLoaded) {
                    ManualChange = true;
                    Screen screen = Utils.GetScreens()[DisplayNumber];
                    double width = screen.WorkingArea.Width * newValue;
                    Width = width;
                    ManualChange = false;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WidthPercentage)));
            }
        }
        /// <summary>
        /// Same rounding; once loaded it resizes the window to this share of the working-area
        /// height, e.g. 0.5 of 1040 gives 520.
        /// </summary>
        public double HeightPercentage {
            get {
                return ThisPortal.HeightPercentage;
            }
            set {
                var newValue = Math.Round(value, 3);
                ThisPortal.HeightPercentage = newValue;
                if (IsLoaded) {
                    ManualChange = true;
                    Screen screen = Utils.GetScreens()[DisplayNumber];
                    double height = screen.WorkingArea.Height * newValue;
                    Height = height;
                    ManualChange = false;

                }
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeightPercentage)));
            }
        }
        /// <summary>
        /// Falls back to the first screen when DisplayNumber is past the end of the list, e.g. a
        /// stored index 2 with only two screens connected; the other three Screen properties use
        /// the same fallback.
        /// </summary>
        public double ScreenLeft {
            get {
                if (Utils.GetScreens().Count >= DisplayNumber + 1) {
                    return Utils.GetScreens()[DisplayNumber].Bounds.Left;
                }
                else {
                    return Utils.GetScreens()[0].Bounds.Left;
                }
            }
        }
        public double ScreenTop {
            get {
                if (Utils.GetScreens().Count >= DisplayNumber + 1) {
                    return Utils.GetScreens()[DisplayNumber].Bounds.Top;
                }
                else {
                    return Utils.GetScreens()[0].Bounds.Top;
                }
            }
        }
        public double ScreenWidth {
            get {
                if (Utils.GetScreens().Count >= DisplayNumber + 1) {
                    return Utils.GetScreens()[DisplayNumber].WorkingArea.Width;
                }
                else {
                    return Utils.GetScreens()[0].WorkingArea.Width;
                }
            }
        }
        public double ScreenHeight {
            get {
                if (Utils.GetScreens().Count >= DisplayNumber + 1) {
                    return Utils.GetScreens()[DisplayNumber].WorkingArea.Height;
                }
                else {
                    return Utils.GetScreens()[0].WorkingArea.Height;
                }
            }
        }
        /// <summary>
        /// Built again on every read by filtering Items on IsSelected, so callers get a snapshot
        /// list; deleting or moving files while iterating it does not change the list being walked.
        /// </summary>
        public List<PortalItemViewModel> SelectedItems {
            get {
                return ThisPortal.Items.Where(item => item.IsSelected).ToList();
            }
        }
        /// <summary>
        /// Set true as the last step of WindowLoaded; before that, the DisplayNumber and fraction
        /// setters only store values and SettingsOverridden keeps the existing CustomSettings.
        /// </summary>
        public bool IsLoaded { get; set; }
        /// <summary>
        /// Guards PopulatePortal against running twice at once; it is set and cleared inside the
        /// dispatched block.
        /// </summary>
        public bool IsRefreshing { get; set; }
        /// <summary>
        /// Set true by CheckPortalPathStillExists whenever the portal folder is found missing.
        /// </summary>
        bool _hasPathError = false;
        public bool HasPathError {
            get {
                return _hasPathError;
            }
            set {
                SetProperty(ref _hasPathError, value);
            }
        }
        /// <summary>
        /// OnTitleClicked sets this true to show the rename box and OnSubmitRename clears it;
        /// OnTitlebarMouseUp will not toggle minimize while it is true.
        /// </summary>
        bool _renamePortalActive = false;
        public bool RenamePortalActive {
            get {
                return _renamePortalActive;
            }
            set {
                SetProperty(ref _renamePortalActive, value);
            }
        }
        bool _disableMaximizeMinimizeFullScreenButtons = false;
        public bool DisableMaximizeMinimizeFullScreenButtons {
            get {
                return _disableMaximizeMinimizeFullScreenButtons;
            }
            set {
                SetProperty(ref _disableMaximizeMinimizeFullScreenButtons, value);
            }
        }
        /// <summary>
        /// WindowLoaded sets this and DisableMaximizeMinimizeFullScreenButtons to true before
        /// anything else runs there.
        /// </summary>
        bool _alwaysOnBottom = false;
        public bool AlwaysOnBottom {
            get {
                return _alwaysOnBottom;
            }
            set {
                SetProperty(ref _alwaysOnBottom, value);
            }
        }
        /// <summary>
        /// The setter also asks for IsMinimized = false on every assignment, so the portal expands
        /// whenever editing starts or ends, provided IsMinimizable is true at that moment.
        /// </summary>
        bool _editCustomSortOrderEnabled = false;
        public bool EditCustomSortOrderEnabled {
            get {
                return _editCustomSortOrderEnabled;
            }
            set {
                SetProperty(ref _editCustomSortOrderEnabled, value);
                IsMinimized = false;
            }
        }
        /// <summary>
        /// Derived from CustomSortOrderEnabled, whose setter raises this name.
        /// </summary>
        public string CustomSortOrderButtonText {
            get {
                if (CustomSortOrderEnabled) {
                    return "Turn Off";
                }
                else {
                    return "Turn On";
                }
            }
        }
        /// <summary>
        /// The border is counted on both sides: a 30 title bar with a 2 border gives 34.
        /// </summary>
        public double TitleBarHeightPlusBorderThickness {
            get {
                return TitleBarHeight + 2 * BorderThickness;
            }
        }
        bool _portalWindowContextMenuOpen = false;
        /// <summary>
        /// Consumed by the first close of the window context menu after load; afterwards the setter
        /// behaves normally.
        /// </summary>
        private bool _firstOpen = true;
        public bool PortalWindowContextMenuOpen {
            get {
                return _portalWindowContextMenuOpen;
            }
            set {
                // While the menu is open IsMinimizable is false, so IsMinimized ignores hover,
                // focus-loss and title clicks until the menu closes.
                if (value) {
                    IsMinimizable = false;
                }
                else {
                    IsMinimizable = true;
                }

                //for some reason the context menu doesnt open the first time without this hack, so if its the first time open, open it twice.
                if (_firstOpen && value == false && IsLoaded) {
                    MyLogger.Log($"Setting PortalWindowContextMenuOpen to {true}, hackily...");
                    _portalWindowContextMenuOpen = true;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalWindowContextMenuOpen)));
                    _firstOpen = false;
                    return;
                }

                MyLogger.Log($"Setting PortalWindowContextMenuOpen to {value}");
                _portalWindowContextMenuOpen = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalWindowContextMenuOpen)));
            }
        }
        bool _portalItemContextMenuOpen = false;
        /// <summary>
        /// Same minimize gating as the window menu; OnMouseLeave also checks this flag before
        /// scheduling a collapse.
        /// </summary>
        public bool PortalItemContextMenuOpen {
            get {
                return _portalItemContextMenuOpen;
            }
            set {
                if (value) {
                    IsMinimizable = false;
                }
                else {
                    IsMinimizable = true;
                }
                _portalItemContextMenuOpen = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PortalItemContextMenuOpen)));
            }
        }
        /// <summary>
        /// Set on title-bar mouse down and cleared on mouse up; OnLocationChanged recomputes the
        /// stored fractions only while it is true.
        /// </summary>
        public bool IsTitleBarMouseDown { get; set; }

        /// <summary>
        /// Created only when the folder exists at construction, so it stays null for a portal whose
        /// folder was missing; WindowClosed checks for that before disposing it.
        /// </summary>
        private FileSystemWatcher _fileSystemWatcher;

        /// <summary>
        /// Assigned once in the constructor; every forwarding property reads through it.
        /// </summary>
        public Portal ThisPortal { get; }

        /// <summary>
        /// Registration in GlobalSettings.Instance.Portals happens first, so the portal is counted
        /// by IsVisible's scan even when its folder is missing.
        /// </summary>
        public PortalWindowViewModel(Portal portal, bool createFolderIfNotExist) {
            ThisPortal = portal;
            bool pathMissing = false;
            GlobalSettings.Instance.Portals.Add(this);
            InitializeCommands();
            if (!Directory.Exists(ThisPortal.PortalPath)) {
                // createFolderIfNotExist chooses between creating the missing folder and leaving
                // the portal empty; in the empty case HasPathError is set later, when WindowLoaded
                // checks the path.
                if (createFolderIfNotExist) {
                    MyLogger.Log("Directory: " + PortalPath + " doesnt exist, creating it...");
                    Directory.CreateDirectory(ThisPortal.PortalPath);
                }
                else {
                    MyLogger.Log("Directory: " + PortalPath + " doesnt exist, throwing error...");
                    pathMissing = true;
                }
            }
            // With the folder missing, Items stays as the model supplied it and no watcher is
            // created.
            if (!pathMissing) {
                PopulatePortal();
                InitializeFileSystemWatcher();
            }
        }

        /// <summary>
        /// Lets other classes raise notifications for this view model; like every notification
        /// here, each one also saves unless initialization is in progress.
        /// </summary>
        public void UpdatePropertyManually(string propertyName) {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void UpdatePropertyManually(string[] propertyNames) {
            foreach (string propertyName in propertyNames) {
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Every notification, including pure refreshes with no value change, writes all settings
        /// once the main window has finished initializing. A setter that raises several names saves
        /// once per name; PositionTop, for instance, raises six.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args) {
            base.OnPropertyChanged(args);
            if (!MainWindowViewModel.IsInitializing) {
                Serializer.SaveAll();
            }
        }



        //Basic Portal UI Operations
        private bool CheckPortalPathStillExists() {
            // Side effect: sets HasPathError when the folder is gone. Most commands call this
            // first and do nothing when it returns false.
            if (!Directory.Exists(PortalPath)) {
                HasPathError = true;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Brings Items in line with the folder without rebuilding it: new paths are inserted,
        /// vanished or newly hidden ones removed, and existing item view models are kept, so their
        /// selection and rename state survive a refresh.
        /// </summary>
        public void PopulatePortal() {
            // The re-entry check runs on the calling thread; a call made while a refresh is in
            // progress returns at once instead of queuing behind it.
            if (IsRefreshing) {
                MyLogger.Log("Aborted portal repopulation due to already refreshing!");
                return;
            }
            // Runs on the UI dispatcher because watcher events arrive on a worker thread and Items
            // is bound to the view. Invoke is synchronous, so callers on either thread continue
            // only after the refresh has finished.
            Application.Current.Dispatcher.Invoke(() => {
                if (!CheckPortalPathStillExists()) {
                    return;
                }
                MyLogger.Log("Repopulating Portal: " + PortalPath);
                IsRefreshing = true;
                // Files come first, then directories; this combined list is the reference for both
                // the add pass and the remove pass below.
                List<string> allPaths = Directory.GetFiles(PortalPath).ToList();
                allPaths.AddRange(Directory.GetDirectories(PortalPath));
                // Snapshot of what is shown before any additions, used to skip paths that already
                // have an item.
                List<string> currentPaths = Items.Select(item => item.FullPath).ToList();

                // The saved custom order, written by EditCustomSortOrderDoneClicked, decides where
                // new items are inserted.
                List<string> customOrder = ThisPortal.CustomSortOrder.Select(portalItem => portalItem.FullPath).ToList();
                var orderedPaths = new List<KeyValuePair<string, int>>();
                foreach (var path in allPaths) {
                    if (customOrder.Contains(path)) {
                        orderedPaths.Add(new KeyValuePair<string, int>(path, customOrder.IndexOf(path)));
                    }
                    else {
                        orderedPaths.Add(new KeyValuePair<string, int>(path, -1));
                    }
                }
                // Paths in the saved order sort by their saved index and all others (-1) go after
                // them; List.Sort is not stable, so unsaved paths have no guaranteed order among
                // themselves. Example: saved [B, A] with A, B and C on disk gives B(0), A(1),
                // C(-1), so B, A, C.
                orderedPaths.Sort((pair1, pair2) => {
                    if (pair1.Value == -1 && pair2.Value == -1) {
                        return 0;
                    }
                    if (pair1.Value == -1) {
                        return 1;
                    }
                    if (pair2.Value == -1) {
                        return -1;
                    }

                    return pair1.Value.CompareTo(pair2.Value);
                });



                //we cant add/(delete? not sure) when sorted, so we have to clear the CollectionViewSource temporarily.
                if (CustomSortOrderEnabled) {
                    CollectionViewSource.GetDefaultView(Items).SortDescriptions.Clear();
                }

                // Only paths without an item are added, so a refresh never duplicates an item view
                // model.
                foreach (string path in orderedPaths.Select(item => item.Key)) {
                    if (!currentPaths.Contains(path)) {
                        try {
                            bool isHidden = File.GetAttributes(path).HasFlag(FileAttributes.Hidden);
                            bool isDirectory = File.GetAttributes(path).HasFlag(FileAttributes.Directory);
                            // A view model is built for every new path, including hidden ones that
                            // the checks below then leave out.
                            var newItemVM = new PortalItemViewModel(new Model.PortalItem(path, isDirectory), this);
                            if (customOrder.Contains(path)) {
                                try {
                                    if (GlobalSettings.Instance.ShowHiddenFilesAndFolders) {
                                        // The saved index is used directly as the insert position.
                                        // If it exceeds the current count, Insert throws
                                        // ArgumentOutOfRangeException and the catch appends
                                        // instead. Example: saved [X, Y, Z] with X deleted and
                                        // Items empty: Y at 1 fails and is appended, then Z at 2
                                        // fails and is appended, giving [Y, Z].
                                        Items.Insert(customOrder.IndexOf(path), newItemVM);
                                    }
                                    else {

                                        if (!isHidden) {
                                            Items.Insert(customOrder.IndexOf(path), newItemVM);
                                        }
                                    }
                                }
                                catch (Exception e) {
                                    //Add the item to the bottom if won't go at the insert?
                                    try {
                                        Items.Add(newItemVM);
                                    }
                                    catch {
                                    }
                                }
                            }
                            else {
                                // Paths not in the saved order are appended; their displayed order
                                // then comes from the view's sort descriptions.
                                try {
                                    if (GlobalSettings.Instance.ShowHiddenFilesAndFolders) {
                                        Items.Add(newItemVM);
                                    }
                                    else {
                                        if (!isHidden) {
                                            Items.Add(newItemVM);
                                        }
                                    }

                                }
                                catch {

                                }

                            }

                        }
                        catch (Exception e) {
                            // A path whose attributes cannot be read, e.g. one removed between
                            // listing and reading, is logged and skipped; the next refresh tries
                            // again.
                            MyLogger.Log("ERROR: " + e.Message + "\n" + e.StackTrace);
                        }
                    }
                }
                // Iterates a copy because items are removed from Items inside the loop.
                foreach (var item in Items.ToList()) {
                    try {
                        //the file doesnt exist anymore, so remove it.
                        if (!allPaths.Contains(item.FullPath)) {
                            Items.Remove(item);
                        }
                        else {
                            // Existing items that have become hidden are removed while hidden
                            // items are not shown; turning the setting back on re-adds them on the
                            // next refresh, since they are then new paths.
                            if (!GlobalSettings.Instance.ShowHiddenFilesAndFolders) {
                                if (File.GetAttributes(item.FullPath).HasFlag(FileAttributes.Hidden)) {
                                    Items.Remove(item);
                                }
                            }
                        }
                    }
                    catch (Exception e) {
                        MyLogger.Log("Error: " + e.Message + "\n\n" + e.StackTrace);
                    }

                }



                // Reached only on the path-exists branch; the early return at the top of the block
                // never set the flag.
                IsRefreshing = false;
            });

        }
        /// <summary>
        /// Watches only the top level of PortalPath, since IncludeSubdirectories stays at its
        /// default of false, and sends every kind of change, including attribute, size, write,
        /// access and security changes, to a full PopulatePortal.
        /// </summary>
        private void InitializeFileSystemWatcher() {
            MyLogger.Log("Initializing FileSystemWatcher for portal: " + PortalPath);
            _fileSystemWatcher = new FileSystemWatcher();
            _fileSystemWatcher.Path = PortalPath;
            _fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            _fileSystemWatcher.Created += OnPortalFolderContentsChanged;
            _fileSystemWatcher.Changed += OnPortalFolderContentsChanged;
            _fileSystemWatcher.Deleted += OnPortalFolderContentsChanged;
            _fileSystemWatcher.Renamed += OnPortalFolderContentsChanged;
            _fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Ignores which path changed; one copy can raise several events, and each one triggers a
        /// refresh unless a refresh is already running.
        /// </summary>
        private void OnPortalFolderContentsChanged(object sender, FileSystemEventArgs e) {
            MyLogger.Log("Folder contents changed: " + PortalPath);
            PopulatePortal();
        }

        /// <summary>
        /// Checks run in order: empty or whitespace, invalid file-name characters, unchanged name,
        /// missing folder, and an existing sibling folder with the new name. Each failure shows a
        /// dialog except the unchanged-name and missing-folder cases. Returns true only after the
        /// folder is renamed on disk.
        /// </summary>
        private bool RenamePortal(string newName) {
            if (string.IsNullOrWhiteSpace(newName)) {
                DialogHandler.ShowMaterialErrorBox("New name can't be empty!", "Rename Error");
                return false;
            }
            if (newName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1) {
                DialogHandler.ShowMaterialErrorBox("New name contains invalid characters!", "Rename Error");
                return false;
            }
            // The trimmed comparison also catches names padded with spaces: a PortalName of " Docs
            // " and a new name of "Docs" return false silently.
            if (newName.Equals(PortalName) || newName.Equals(PortalName.Trim())) {
                return false;
            }
            if (!CheckPortalPathStillExists()) {
                return false;
            }

            // The sibling path is built with a backslash separator; e.g. for a portal at
            // C:\Portals\Docs renamed to Work, C:\Portals\Work is checked.
            if (Directory.Exists(Path.GetDirectoryName(PortalPath) + "\\" + newName)) {
                DialogHandler.ShowMaterialErrorBox($"A folder with the name: \"{newName}\" already exists in:\n{Path.GetDirectoryName(PortalPath)}", "Rename Error");
                return false;
            }

            try {
                string parentPath = Path.GetDirectoryName(PortalPath);
                try {
                    Microsoft.VisualBasic.FileSystem.Rename(PortalPath, parentPath + "\\" + newName);
                    // PortalPath is updated only after the rename succeeds, which also raises
                    // PortalName. The items are then read again from the renamed folder.
                    PortalPath = parentPath + "\\" + newName;
                    PopulatePortal();
                    return true;
                }
                catch (Exception e) {
                    DialogHandler.ShowMaterialErrorBox("Failed to rename.\n\n This may be due to you having nested portals.", "Rename error");
                    return false;
                }
            }
            catch (IOException e) {
                DialogHandler.ShowMaterialErrorBox("An error occurred while trying to rename!", "Rename Error");
                return false;
            }

        }


        //Commands

        //Utility Commands
        public ICommand WindowLoadedCommand { get; private set; }
        public ICommand WindowClosedCommand { get; private set; }
        public ICommand LockUnlockPortalCommand { get; private set; }
        public ICommand ClosePortalCommand { get; private set; }
        public ICommand OpenPortalFolderCommand { get; private set; }
        public ICommand OpenSelectedFileCommand { get; private set; }
        public ICommand OpenSelectedFileLocationCommand { get; private set; }
        public ICommand CopySelectedFileCommand { get; private set; }
        public ICommand RenameSelectedFileCommand { get; private set; }
        public ICommand DeleteSelectedFileCommand { get; private set; }
        public ICommand OpenSelectedFilePropertiesCommand { get; private set; }
        public ICommand UnselectAllCommand { get; private set; }
        public ICommand ListBoxLostFocusCommand { get; private set; }
        public ICommand CreateNewFolderCommand { get; private set; }
        public ICommand PasteCommand { get; private set; }
        public ICommand ItemDroppedCommand { get; private set; }
        public ICommand ListBoxPreviewMouseDownCommand { get; private set; }
        public ICommand ListBoxMouseMoveCommand { get; private set; }
        //Context Menu Commands
        public ICommand SortByNameAscendingCommand { get; private set; }
        public ICommand SortByNameDescendingCommand { get; private set; }
        public ICommand SortByFileTypeAscendingCommand { get; private set; }
        public ICommand SortByFileTypeDescendingCommand { get; private set; }
        public ICommand SortByLastModifiedDateAscendingCommand { get; private set; }
        public ICommand SortByLastModifiedDateDescendingCommand { get; private set; }
        //Title Bar Commands
        public ICommand TitleClickedCommand { get; private set; }
        public ICommand TitleTextBoxGotFocusCommand { get; private set; }
        public ICommand SubmitRenameCommand { get; private set; }
        public ICommand ChangeTitleBarColorCommand { get; private set; }
        public ICommand ChangeTitleBarForegroundColorCommand { get; private set; }
        public ICommand ChangeTitlebarTransparencyCommand { get; private set; }
        public ICommand ChangeContentAreaColorCommand { get; private set; }
        public ICommand ChangeContentAreaForegroundColorCommand { get; private set; }
        public ICommand ChangeTransparencyCommand { get; private set; }
        public ICommand ChangeCornerRadiusCommand { get; private set; }
        public ICommand ChangeBorderThicknessCommand { get; private set; }
        public ICommand ChangeBorderColorCommand { get; private set; }
        public ICommand ChangeIconSizeCommand { get; private set; }
        public ICommand RefreshPortalCommand { get; private set; }
        public ICommand TitlebarMouseDown { get; private set; }
        public ICommand TitlebarMouseUp { get; private set; }
        public ICommand SortByCreationDateAscendingCommand { get; private set; }
        public ICommand SortByCreationDateDescendingCommand { get; private set; }
        public ICommand SortByFileSizeAscendingCommand { get; private set; }
        public ICommand SortByFileSizeDescendingCommand { get; private set; }

        public ICommand MinimizePortalCommand { get; private set; }

        public ICommand KeyDownCommand { get; private set; }

        public ICommand HidePortalCommand { get; private set; }

        public ICommand CustomOrderOrderToggledCommand { get; private set; }

        public ICommand EditCustomSortOrderCommand { get; private set; }
        public ICommand EditCustomSortOrderDoneCommand { get; private set; }

        public ICommand ShowTitleBarCommand { get; private set; }

        public ICommand TitleBarMouseMoveCommand { get; private set; }

        public ICommand TitlebarPositionCommand { get; private set; }

        public ICommand LocationChangedCommand { get; private set; }

        public ICommand MouseEnterCommand { get; private set; }

        public ICommand MouseLeaveCommand { get; private set; }
        public ICommand DragEnterCommand { get; private set; }
        public ICommand DragLeaveCommand { get; private set; }

        public ICommand SizeChangedCommand { get; private set; }

        public ICommand WindowsMenuCommand { get; private set; }

        /// <summary>
        /// Called from the constructor, so every command property exists before the view binds to
        /// it. The generic DelegateCommand variants receive the view's CommandParameter, such as
        /// the window or the event args.
        /// </summary>
        private void InitializeCommands() {

            WindowLoadedCommand = new DelegateCommand<Window>(this.WindowLoaded);
            WindowClosedCommand = new DelegateCommand(this.WindowClosed);
            LockUnlockPortalCommand = new DelegateCommand<Window>(this.LockUnlockPortalClicked);
            ClosePortalCommand = new DelegateCommand(this.ClosePortalClicked);
            OpenPortalFolderCommand = new DelegateCommand(this.OpenPortalFolderClicked);
            OpenSelectedFilePropertiesCommand = new DelegateCommand(this.OpenSelectedFileProperties);
            DeleteSelectedFileCommand = new DelegateCommand(this.DeleteSelectedFile);
            RenameSelectedFileCommand = new DelegateCommand(this.RenameSelectedFile);
            CopySelectedFileCommand = new DelegateCommand(this.CopySelectedFile);
            OpenSelectedFileLocationCommand = new DelegateCommand(this.OpenSelectedFileLocation);
            OpenSelectedFileCommand = new DelegateCommand(this.OpenSelectedFile);
            UnselectAllCommand = new DelegateCommand<MouseButtonEventArgs>(this.UnselectAll);
            ListBoxLostFocusCommand = new DelegateCommand<KeyboardFocusChangedEventArgs>(this.ListBoxLostFocus);
            CreateNewFolderCommand = new DelegateCommand(this.CreateNewFolder);
            PasteCommand = new DelegateCommand(this.OnPaste);
            ItemDroppedCommand = new DelegateCommand<DragEventArgs>(this.ItemDropped);
            ListBoxPreviewMouseDownCommand = new DelegateCommand<MouseButtonEventArgs>(this.OnListBoxPreviewMouseDown);
            ListBoxMouseMoveCommand = new DelegateCommand<MouseEventArgs>(this.OnListBoxMouseMove);
            SortByNameAscendingCommand = new DelegateCommand(this.OnSortByNameAscending);
            SortByNameDescendingCommand = new DelegateCommand(this.OnSortByNameDescending);
            SortByFileTypeAscendingCommand = new DelegateCommand(this.OnSortByFileTypeAscending);
            SortByFileTypeDescendingCommand = new DelegateCommand(this.OnSortByFileTypeDescending);
            SortByLastModifiedDateAscendingCommand = new DelegateCommand(this.OnSortByLastModifiedDateAscending);
            SortByLastModifiedDateDescendingCommand = new DelegateCommand(this.OnSortByLastModifiedDateDescending);
            TitleClickedCommand = new DelegateCommand(this.OnTitleClicked);
            TitleTextBoxGotFocusCommand = new DelegateCommand<TextBox>(this.OnTitleTextBoxFocused);
            SubmitRenameCommand = new DelegateCommand<string>(this.OnSubmitRename);
            ChangeTitleBarColorCommand = new DelegateCommand(this.OnChangeTitleBarColorClicked);
            ChangeTitlebarTransparencyCommand = new DelegateCommand(this.OnChangeTitlebarTransparencyClicked);
            ChangeContentAreaColorCommand = new DelegateCommand(this.OnChangeContentAreaColorClicked);
            ChangeTransparencyCommand = new DelegateCommand(this.OnChangeTransparencyClicked);
            ChangeCornerRadiusCommand = new DelegateCommand(this.OnChangeCornerRadiusClicked);
            RefreshPortalCommand = new DelegateCommand(this.OnRefreshPortalClicked);
            TitlebarMouseDown = new DelegateCommand<Window>(OnTitlebarMouseDown);
            TitlebarMouseUp = new DelegateCommand<MouseEventArgs>(OnTitlebarMouseUp);
            SortByCreationDateAscendingCommand = new DelegateCommand(this.OnSortByCreationDateAscending);
            SortByCreationDateDescendingCommand = new DelegateCommand(this.OnSortByCreationDateDescending);
            SortByFileSizeAscendingCommand = new DelegateCommand(this.OnSortByFileSizeAscending);
            SortByFileSizeDescendingCommand = new DelegateCommand(this.OnSortByFileSizeDescending);
            ChangeTitleBarForegroundColorCommand = new DelegateCommand(this.OnChangeTitleBarForegroundColorClicked);
            ChangeContentAreaForegroundColorCommand = new DelegateCommand(this.OnChangeContentAreaForegroundColorClicked);
            MinimizePortalCommand = new DelegateCommand(this.OnMinimizePortalClicked);
            KeyDownCommand = new DelegateCommand<KeyEventArgs>(this.OnKeyDown);
            HidePortalCommand = new DelegateCommand(this.HidePortalClicked);
            EditCustomSortOrderCommand = new DelegateCommand(this.EditCustomSortOrderClicked);
            // The toggle goes through the CustomSortOrderEnabled setter, so it is license-gated
            // like the property itself.
            CustomOrderOrderToggledCommand = new DelegateCommand(() => CustomSortOrderEnabled = !CustomSortOrderEnabled);
            EditCustomSortOrderDoneCommand = new DelegateCommand(this.EditCustomSortOrderDoneClicked);
            ShowTitleBarCommand = new DelegateCommand(this.OnShowTitleBarClicked);
            ChangeBorderThicknessCommand = new DelegateCommand(this.OnChangeBorderThicknessClicked);
            ChangeBorderColorCommand = new DelegateCommand(this.OnChangeBorderColorClicked);
            ChangeIconSizeCommand = new DelegateCommand(this.OnChangeIconSizeClicked);
            TitleBarMouseMoveCommand = new DelegateCommand<MouseEventArgs>(this.OnTitleBarMouseMove);
            // Declared with int? so a missing parameter arrives as null and the handler ignores
            // it.
            TitlebarPositionCommand = new DelegateCommand<int?>(this.OnTitlebarPositionChanged);
            LocationChangedCommand = new DelegateCommand<Window>(this.OnLocationChanged);
            MouseEnterCommand = new DelegateCommand(this.OnMouseEnter);
            MouseLeaveCommand = new DelegateCommand(this.OnMouseLeave);
            DragEnterCommand = new DelegateCommand(this.OnDragEnter);
            DragLeaveCommand = new DelegateCommand(this.OnDragLeave);
            SizeChangedCommand = new DelegateCommand<Window>(this.OnSizeChanged);
            WindowsMenuCommand = new DelegateCommand(this.OnWindowsMenuClicked);

        }

        /// <summary>
        /// The picker starts at the current size and applies each value through UpdateAction as it
        /// reports one; no dialog result is checked afterwards.
        /// </summary>
        private void OnChangeIconSizeClicked() {
            PortalsMVVM.View.MyIconSizePicker myIconSizePicker = new PortalsMVVM.View.MyIconSizePicker(IconSize);
            MyIconSizePickerViewModel myIconSizePickerViewModel = (MyIconSizePickerViewModel)myIconSizePicker.DataContext;
            myIconSizePickerViewModel.UpdateAction += (int newValue) => {
                IconSize = newValue;
            };
            myIconSizePicker.ShowDialog();
        }

        /// <summary>
        /// Shows the shell context menu for the first selected item only, at the current mouse
        /// position; with nothing selected nothing happens.
        /// </summary>
        private void OnWindowsMenuClicked() {
            if (CheckPortalPathStillExists()) {
                if (SelectedItems.Count > 0) {
                    ShellContextMenu scm = new ShellContextMenu();
                    FileInfo[] arrFI = new FileInfo[1];
                    arrFI[0] = new FileInfo(SelectedItems[0].FullPath);
                    scm.ShowContextMenu(arrFI, System.Windows.Forms.Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// Latest drag and hover state. The 100 ms delayed callbacks below re-check it, so a quick
        /// leave-then-enter cancels the earlier action: leave at 0 ms and enter at 50 ms, the leave
        /// callback at 100 ms sees the mouse over and does nothing, and the enter callback at 150
        /// ms expands.
        /// </summary>
        bool _isDraggedOver = false;
        bool _isMouseOver = false;
        private void OnDragLeave() {
            _isDraggedOver = false;
            MyLogger.Log("DRAGLEAVE");
            if (AutoExpandMinimizeOnHover) {
                // The continuation runs off the UI thread, so the check and the IsMinimized change
                // are marshalled back through the dispatcher.
                Task.Delay(100).ContinueWith(t => {
                    Application.Current.Dispatcher.Invoke(() => {
                        if (!_isDraggedOver) {
                            IsMinimized = true;
                        }

                    });
                });
            }
        }

        private void OnDragEnter() {
            _isDraggedOver = true;
            MyLogger.Log("DRAGENTER");
            if (AutoExpandMinimizeOnHover) {
                Task.Delay(100).ContinueWith(t => {
                    Application.Current.Dispatcher.Invoke(() => {
                        if (_isDraggedOver) {
                            IsMinimized = false;
                        }

                    });
                });
            }
        }

        /// <summary>
        /// Does nothing while the custom order is being edited or while either context menu is
        /// open, so the portal stays expanded in those states.
        /// </summary>
        private void OnMouseLeave() {
            _isMouseOver = false;
            if (AutoExpandMinimizeOnHover && !EditCustomSortOrderEnabled) {
                MyLogger.Log("LEAVE");
                if (!PortalItemContextMenuOpen && !PortalWindowContextMenuOpen) {
                    Task.Delay(100).ContinueWith(t => {
                        Application.Current.Dispatcher.Invoke(() => {
                            if (!_isMouseOver) {
                                IsMinimized = true;
                            }

                        });
                    });
                }

            }
        }

        /// <summary>
        /// Unlike leave, enter is not blocked by edit mode or open menus; IsMinimizable still
        /// filters the result.
        /// </summary>
        private void OnMouseEnter() {
            _isMouseOver = true;
            if (AutoExpandMinimizeOnHover) {
                MyLogger.Log("ENTER");
                Task.Delay(100).ContinueWith(t => {
                    Application.Current.Dispatcher.Invoke(() => {
                        if (_isMouseOver) {
                            IsMinimized = false;
                        }


                    });
                });
            }
        }

        public void OnLocationChanged(Window window) {
            //this ensures the migration of portals when display settings are changed (monitor moved, etc)
            Screen screen = Screen.FromHandle(new WindowInteropHelper(window).Handle);
            if (Utils.GetScreens().Contains(screen)) {
                // Fractions are recomputed only during a title-bar drag, from the model's stored
                // position; other moves keep the stored fractions. Writing the model fields
                // directly bypasses the setters, which once loaded would move the window again and
                // save. Example: left 2112 on a screen whose bounds start at 1920 with working
                // width 1920 gives (2112-1920)/1920 = 0.1.
                if (IsTitleBarMouseDown) {

                    ThisPortal.DisplayNumber = Utils.GetScreens().IndexOf(screen);
                    double x = ThisPortal.PositionLeft - screen.Bounds.Left;
                    ThisPortal.LeftPercentage = Math.Round(x / screen.WorkingArea.Width, 3);
                    double y = ThisPortal.PositionTop - screen.Bounds.Top;
                    ThisPortal.TopPercentage = Math.Round(y / screen.WorkingArea.Height, 3);
                }
                // Raised whether or not a drag is in progress, which also triggers a save.
                UpdatePropertyManually(nameof(DisplayNumber));
            }
        }

        private void OnSizeChanged(Window window) {
            //this ensures the migration of portals when display settings are changed (monitor moved, etc)
            Screen screen = Screen.FromHandle(new WindowInteropHelper(window).Handle);
            // Skipped while the main window reports display settings changing and while
            // ManualChange is set, so only resizes not caused by this class update the fractions.
            // It reads the model's Width and Height, so those must already hold the new size; e.g.
            // width 480 on a 1920-wide working area gives 0.25.
            if (Utils.GetScreens().Contains(screen) && !PortalsMVVM.MainWindow.displaySettingsChanging && !ManualChange) {
                ThisPortal.WidthPercentage = Math.Round(ThisPortal.Width / screen.WorkingArea.Width, 3);
                ThisPortal.HeightPercentage = Math.Round(ThisPortal.Height / screen.WorkingArea.Height, 3);
            }
        }

        private void OnTitlebarPositionChanged(int? dock) {
            if (dock == null) {
                return;
            }
            // The integer maps onto WPF's Dock values: 0 Left, 1 Top, 2 Right, 3 Bottom; the
            // assignment passes through the license-gated setter.
            TitlebarPosition = (Dock)(int)dock;
        }
        /// <summary>
        /// Captures the current order of Items, as rearranged by ItemDropped, as the saved custom
        /// order that PopulatePortal uses for placement, then saves explicitly. The edit flag is
        /// cleared while IsMinimizable is still false, so its expand request has no effect.
        /// </summary>
        private void EditCustomSortOrderDoneClicked() {
            MyLogger.Log("Editing custom sort order done!");
            EditCustomSortOrderEnabled = false;
            ThisPortal.CustomSortOrder.Clear();
            foreach (var item in Items) {
                ThisPortal.CustomSortOrder.Add(item.ThisPortalItem);
            }
            Serializer.SaveAll();
            IsMinimizable = true;
        }
        /// <summary>
        /// Order matters: the flag is set while IsMinimizable can still be true, so its setter can
        /// expand the portal, and only then is minimizing blocked for the edit session.
        /// </summary>
        private void EditCustomSortOrderClicked() {
            EditCustomSortOrderEnabled = true;
            IsMinimizable = false;
        }
        /// <summary>
        /// Each sort handler turns custom order off only when licensed, since the setter would
        /// refuse otherwise, then sets SortOrder before SortType because the SortType setter
        /// rebuilds the view from the current SortOrder.
        /// </summary>
        private void OnSortByNameAscending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Ascending;
            SortType = PortalSortType.Name;
        }
        private void OnSortByNameDescending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Descending;
            SortType = PortalSortType.Name;
        }
        private void OnSortByFileTypeAscending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Ascending;
            SortType = PortalSortType.Type;
        }
        private void OnSortByFileTypeDescending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Descending;
            SortType = PortalSortType.Type;
        }
        private void OnSortByLastModifiedDateAscending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Ascending;
            SortType = PortalSortType.LastModifiedDate;
        }
        private void OnSortByLastModifiedDateDescending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Descending;
            SortType = PortalSortType.LastModifiedDate;
        }
        private void OnSortByCreationDateAscending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Ascending;
            SortType = PortalSortType.CreationDate;
        }
        private void OnSortByCreationDateDescending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Descending;
            SortType = PortalSortType.CreationDate;
        }
        private void OnSortByFileSizeAscending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Ascending;
            SortType = PortalSortType.FileSize;
        }
        private void OnSortByFileSizeDescending() {
            if (GlobalSettings.Instance.IsLicensed) {
                CustomSortOrderEnabled = false;
            }
            SortOrder = ListSortDirection.Descending;
            SortType = PortalSortType.FileSize;
        }

        /// <summary>
        /// Mouse-down position relative to the window's root, set on preview mouse down and used by
        /// OnListBoxMouseMove as the drag origin.
        /// </summary>
        private System.Windows.Point start;

        private void OnListBoxPreviewMouseDown(MouseButtonEventArgs e) {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            start = e.GetPosition(null);
        }
        private void OnListBoxMouseMove(MouseEventArgs e) {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            System.Windows.Point mousePosition = e.GetPosition(null);
            System.Windows.Vector diff = start - mousePosition;
            // A drag starts only after movement beyond the system threshold on either axis.
            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)) {

                // Dragging with nothing selected does nothing; otherwise every selected path goes
                // out as one FileDrop list, so the drag carries the whole selection.
                if (this.SelectedItems.Count == 0) {
                    return;
                }
                List<string> filesDragged = new List<string>();
                foreach (var item in this.SelectedItems) {
                    filesDragged.Add(item.FullPath);
                }
                var filesDraggedArray = filesDragged.ToArray();


                System.Windows.DataObject dragData = new System.Windows.DataObject();

                dragData.SetData(System.Windows.DataFormats.FileDrop, filesDraggedArray);
                // DoDragDrop blocks until the drop completes; the portal is then repopulated so
                // files moved out of the folder disappear.
                DragDrop.DoDragDrop((System.Windows.DependencyObject)e.OriginalSource, dragData, System.Windows.DragDropEffects.All);

                PopulatePortal();
            }
        }

        /// <summary>
        /// Works in two modes: while custom order is both enabled and being edited, a drop
        /// rearranges Items; otherwise each dropped path is moved into the portal folder, or into
        /// the directory item under the cursor.
        /// </summary>
        private void ItemDropped(DragEventArgs e) {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop)) {
                string[] filesDropped = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);


                if (CustomSortOrderEnabled && EditCustomSortOrderEnabled) {
                    if (filesDropped.Length == 0) {
                        return;
                    }
                    // Only the first dropped path is used for rearranging, matched against this
                    // portal's items; a drop coming from elsewhere finds no match and nothing
                    // moves.
                    List<PortalItemViewModel> portalItemViewModels = Items.Where((portalItemViewModel) => {
                        return portalItemViewModel.FullPath.Equals(filesDropped[0]);
                    }).ToList();

                    if (portalItemViewModels.Count > 0) {
                        PortalItemViewModel draggedItem = portalItemViewModels[0];
                        if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).Tag is PortalItemViewModel) {
                            var targetItem = ((PortalItemViewModel)(((FrameworkElement)e.OriginalSource).Tag));
                            CollectionViewSource.GetDefaultView(Items).SortDescriptions.Clear();
                            // Move takes the dragged item from its index to the target's index,
                            // e.g. Items [A, B, C, D] with A dropped on C becomes [B, C, A, D];
                            // the sort descriptions are cleared first so the view shows collection
                            // order.
                            Items.Move(Items.IndexOf(draggedItem), Items.IndexOf(targetItem));
                            targetItem.IsDraggedOver = false;
                            targetItem.IsDraggedOverForRearrangeLeft = false;
                            targetItem.IsDraggedOverForRearrangeRight = false;
                        }
                    }
                }
                else {
                    foreach (var file in filesDropped) {
                        bool intoPortalItemFolder = false;
                        string portalItemFolderPath = null;
                        PortalItemViewModel vm = null;
                        // The target is the item whose element received the drop, found through
                        // its Tag; only a directory item redirects the destination.
                        if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).Tag is PortalItemViewModel) {
                            vm = ((PortalItemViewModel)(((FrameworkElement)e.OriginalSource).Tag));
                            if (vm.IsDirectory) {
                                intoPortalItemFolder = true;
                                portalItemFolderPath = vm.FullPath;
                            }
                        }
                        if (File.GetAttributes(file).HasFlag(FileAttributes.Directory)) {
                            try {
                                string dest;
                                if (intoPortalItemFolder) {
                                    dest = portalItemFolderPath + "\\" + FileHandler.GetFolderName(file);
                                }
                                else {
                                    dest = PortalPath + "\\" + FileHandler.GetFolderName(file);
                                }

                                // With AllDialogs the shell shows progress and conflict dialogs; a
                                // failure or cancel raises an exception that the catch traces
                                // before moving on to the next path.
                                Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(file, dest, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
                                if (vm != null) {
                                    vm.IsDraggedOver = false;
                                }
                                PopulatePortal();
                            }
                            catch (Exception e1) {
                                Trace.Write($"Directory Move Failed!");
                                continue;

                            }

                        }
                        else {
                            try {
                                string dest;
                                if (intoPortalItemFolder) {
                                    dest = portalItemFolderPath + "\\" + Path.GetFileName(file);
                                }
                                else {
                                    dest = PortalPath + "\\" + Path.GetFileName(file);
                                }
                                // A file dropped back onto its own folder has the same source and
                                // destination and is skipped.
                                if (file.Equals(dest)) {
                                    continue;
                                }

                                Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(file, dest, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
                                if (vm != null) {
                                    vm.IsDraggedOver = false;
                                }
                                PopulatePortal();
                            }
                            catch (Exception e1) {
                                Trace.Write("File Move Failed!");
                                continue;

                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Copies, never moves, the clipboard's file-drop entries into the portal folder, then
        /// refreshes once at the end.
        /// </summary>
        private void OnPaste() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            if (System.Windows.Clipboard.ContainsFileDropList()) {

                foreach (var item in System.Windows.Clipboard.GetFileDropList()) {
                    try {
                        if (File.GetAttributes(item).HasFlag(FileAttributes.Directory)) {
                            string destFileName = PortalPath + "\\" + FileHandler.GetFolderName(item);
                            // A folder copied from this same portal would land on itself, so it
                            // gets the name FileHandler.GenerateFolderName picks within PortalPath
                            // instead.
                            if (item.Equals(PortalPath + "\\" + FileHandler.GetFolderName(item))) {
                                destFileName = PortalPath + "\\" + FileHandler.GenerateFolderName(FileHandler.GetFolderName(item), PortalPath);
                            }
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(item, destFileName, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
                        }
                        else {
                            string destFileName = Path.GetFileName(item);
                            // Files always take the name FileHandler.GenerateFileName picks within
                            // PortalPath, and this CopyFile overload shows no dialogs.
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(item, PortalPath + "\\" + FileHandler.GenerateFileName(destFileName, PortalPath));
                        }
                    }
                    catch (Exception err) {
                        // A failing entry gets its own error dialog and the loop carries on with
                        // the rest.
                        DialogHandler.ShowMaterialErrorBox("Failed to paste:\n" + item + "\n\n" + err.Message, "Paste Error");
                        continue;
                    }

                }
                PopulatePortal();
            }
        }
        private void CreateNewFolder() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            string path = PortalPath + "\\" + FileHandler.GenerateFolderName("My New Folder", PortalPath);
            Directory.CreateDirectory(path);
            // Runs synchronously on the UI thread unless a refresh is already running, so the new
            // folder's item is normally present in Items when the loop below marks it for
            // renaming.
            PopulatePortal();
            foreach (var item in Items) {
                if (item.FullPath.Equals(path)) {
                    item.IsBeingRenamed = true;
                }
            }
        }
        private void OpenSelectedFile() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            foreach (PortalItemViewModel selected in SelectedItems) {
                FileHandler.OpenFileOrFolder(selected.FullPath, selected.IsDirectory);
            }
        }
        private void OpenSelectedFileLocation() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            foreach (var item in SelectedItems) {
                try {
                    string path = item.FullPath;
                    // For a .lnk shortcut the target path is read through Shell32, so the target's
                    // folder opens rather than the folder holding the shortcut. The comparison is
                    // case-sensitive, so ".LNK" is handled as a plain file.
                    if (Path.GetExtension(path).Equals(".lnk")) {
                        string dirPath = Path.GetDirectoryName(path);
                        string fileName = Path.GetFileName(path);
                        Shell32.Shell shell = new Shell32.Shell();
                        Shell32.Folder folder = shell.NameSpace(dirPath);
                        Shell32.FolderItem folderItem = folder.ParseName(fileName);
                        if (folderItem != null) {
                            Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                            path = link.Path;
                        }
                    }
                    FileHandler.OpenFileOrFolder(Path.GetDirectoryName(path), true);
                }
                catch (UnauthorizedAccessException a) {
                    DialogHandler.ShowMaterialErrorBox(a.Message,"Error");
                }
                catch (ArgumentException a) {
                    DialogHandler.ShowMaterialErrorBox("Can't open location of this file.", "Error");
                }
                catch (Exception ex) {
                    DialogHandler.ShowMaterialErrorBox(ex.Message, "Unexpected Error");
                }
            }
        }
        /// <summary>
        /// Puts every selected path on the clipboard as a file-drop list; with nothing selected the
        /// clipboard is left as it was.
        /// </summary>
        private void CopySelectedFile() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
            foreach (var item in SelectedItems) {
                files.Add(item.FullPath);
            }
            if (files.Count > 0) {
                System.Windows.Clipboard.SetFileDropList(files);
            }
        }
        /// <summary>
        /// Only the first selected item enters rename mode.
        /// </summary>
        private void RenameSelectedFile() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            var list = new List<PortalItemViewModel>(SelectedItems);
            if (list.Count > 0) {
                list[0].IsBeingRenamed = true;
            }
        }
        private void DeleteSelectedFileNoRecycleBin() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            // The selection is copied before any dialog. The result flag starts false and only the
            // Yes command sets it true, and the check after the call reads whatever the commands
            // have set by then.
            var list = new List<PortalItemViewModel>(SelectedItems);
            if (WarnBeforeDeletion) {
                bool result = false;
                DialogHandler.ShowMaterialYesNoDialog("Are you sure you want to delete?", "Are you sure?", new DelegateCommand(() => {
                    result = true;
                }), new DelegateCommand(() => {
                    result = false;
                }));
                if (!result) {
                    return;
                }
            }

            // Each item is deleted permanently through the VisualBasic file system with its
            // dialogs; Items is not refreshed here, so removal from the list comes from the
            // watcher's Deleted events.
            foreach (var item in list) {
                if (item.IsDirectory) {
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(item.FullPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                }
                else {
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(item.FullPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                }
            }
        }
        private void DeleteSelectedFile() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            var list = new List<PortalItemViewModel>(SelectedItems);
            if (WarnBeforeDeletion) {
                bool result = false;
                DialogHandler.ShowMaterialYesNoDialog("Are you sure you want to delete?", "Are you sure?", new DelegateCommand(() => {
                    result = true;
                }), new DelegateCommand(() => {
                    result = false;
                }));
                if (!result) {
                    return;
                }
            }

            // All selected paths go to FileHandler in one call; FOF_WANTNUKEWARNING is the shell
            // flag that warns when an item would be destroyed rather than recycled.
            FileHandler.SendToRecycleBin(list.Select(item => item.FullPath).ToList(), Domain.Shell.ShellFlags.FileOperationFlags.FOF_WANTNUKEWARNING);

        }
        private void OpenSelectedFileProperties() {
            if (!CheckPortalPathStillExists()) {
                return;
            }
            // Shows the properties of the first selected item only.
            if (SelectedItems.Count > 0) {
                FileHandler.ShowFileProperties(SelectedItems[0].FullPath);
            }
        }
        /// <summary>
        /// Reached only through Ctrl+A in OnKeyDown.
        /// </summary>
        private void SelectAll() {
            if (!CheckPortalPathStillExists()) {
                return;
            }

            foreach (var item in Items) {
                item.IsSelected = true;
            }
        }
        private void OnKeyDown(KeyEventArgs e) {
            // Modifier tests use a mask, so Ctrl+Shift+C still copies. Shift+Delete is tested
            // before plain Delete, so it never falls through to the recycle-bin path even when the
            // setting is off.
            if (e.Key == Key.C && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                CopySelectedFile();
            }
            else if (e.Key == Key.V && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                OnPaste();
            }
            else if (e.Key == Key.A && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                SelectAll();
            }
            else if (e.Key == Key.Enter) {
                OpenSelectedFile();
            }
            else if (e.Key == Key.F2) {
                RenameSelectedFile();
            }
            else if (e.Key == Key.Delete && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
                if (ShiftDeleteToSkipRecycleBin) {
                    DeleteSelectedFileNoRecycleBin();
                }
                else {
                    DialogHandler.ShowMaterialMessageBox("Shift+Del needs to be enabled in the settings.\n\nOnce enabled you can Shift+Del to delete items permanently (skip recycle bin.)", "Function Not Enabled");
                }
            }
            else if (e.Key == Key.Delete) {
                DeleteSelectedFile();
            }
        }

        /// <summary>
        /// The drag state is cleared on every path, so a later mouse move does not call DragMove.
        /// </summary>
        private void OnTitlebarMouseUp(MouseEventArgs e) {
            MyLogger.Log("MouseUp --> " + e.OriginalSource?.ToString());
            IsTitleBarMouseDown = false;
            if (!ClickTitleBarToExpandMinimize) {
                _thisWindow = null;
                windowX = null;
                windowY = null;
                return;
            }

            // A click counts only when it lands on title-bar panel background and the stored
            // position equals the one recorded at mouse down, i.e. no drag moved the window; it
            // then toggles minimize unless the title is being renamed. With no recorded mouse down
            // the nullable comparison fails and nothing toggles.
            if (e.OriginalSource is Grid || e.OriginalSource is StackPanel || e.OriginalSource is DockPanel) {
                if (windowX == ThisPortal.PositionLeft && windowY == ThisPortal.PositionTop && !RenamePortalActive) {
                    MinimizePortalCommand.Execute(null);
                }
            }
            _thisWindow = null;
            windowX = null;
            windowY = null;

        }

        /// <summary>
        /// Set on mouse down and cleared on mouse up; a non-null window lets OnTitleBarMouseMove
        /// start DragMove.
        /// </summary>
        System.Windows.Window _thisWindow = null;
        double? windowX = null;
        double? windowY = null;

        private void OnTitlebarMouseDown(Window window) {
            MyLogger.Log("Mouse Down!");
            IsTitleBarMouseDown = true;
            _thisWindow = window;
            windowX = ThisPortal.PositionLeft;
            windowY = ThisPortal.PositionTop;
        }

        private void OnTitleBarMouseMove(MouseEventArgs e) {
            // DragMove runs only while the left button is down and a title-bar mouse down was
            // recorded; it returns once the button is released.
            if (e.LeftButton == MouseButtonState.Pressed) {
                if (_thisWindow != null) {
                    _thisWindow.DragMove();
                }
            }
        }

        /// <summary>
        /// Order matters: the saved sort is applied to the fresh view, visibility is toggled to
        /// redraw, the portals are saved, then DisplayNumber and the four fractions are computed
        /// from pixel geometry while IsLoaded is still false, so those setters store values without
        /// moving the window. IsLoaded is set last.
        /// </summary>
        private void WindowLoaded(Window window) {
            AlwaysOnBottom = true;
            DisableMaximizeMinimizeFullScreenButtons = true;
            CheckPortalPathStillExists();
            if (!CustomSortOrderEnabled) {
                // Self-assignment reruns the SortType setter to build the view's sort
                // descriptions; it is skipped under custom order, which needs an unsorted view.
                SortType = SortType;
            }

            //toggle is visible to hack draw on screen
            bool isVisible = IsVisible;
            IsVisible = true;
            IsVisible = isVisible;

            MyLogger.Log("Portal: " + PortalPath + " fully loaded. Saving it.");
            Serializer.SavePortals();
            Screen screen = Screen.FromHandle(new WindowInteropHelper(window).Handle);
            if (Utils.GetScreens().Contains(screen)) {
                DisplayNumber = Utils.GetScreens().IndexOf(screen);
            }
            // Each fraction is rounded to three decimals by its setter, e.g. a height of 520 on a
            // 1040-high working area stores 0.5.
            LeftPercentage = ((PositionLeft - screen.Bounds.Left) / screen.WorkingArea.Width);
            TopPercentage = ((PositionTop - screen.Bounds.Top) / screen.WorkingArea.Height);
            WidthPercentage = ((Width) / screen.WorkingArea.Width);
            HeightPercentage = ((Height) / screen.WorkingArea.Height);
            IsLoaded = true;
        }

        /// <summary>
        /// Unregisters this portal and stops its watcher so no more refreshes run for a closed
        /// window; the watcher is null when the folder was missing at construction.
        /// </summary>
        private void WindowClosed() {
            GlobalSettings.Instance.Portals.Remove(this);
            if (_fileSystemWatcher != null) {
                _fileSystemWatcher.EnableRaisingEvents = false;
                _fileSystemWatcher.Dispose();
            }
        }

        private void ListBoxLostFocus(KeyboardFocusChangedEventArgs e) {
            if (e == null) {
                return;
            }
            // Focus moving to another list item or to a context menu keeps the selection.
            // Otherwise the selection is cleared, and the rename box, a button reached from a menu
            // item, and elements tagged "TitleBar" are then exempt from the focus-loss minimize.
            if ((e.NewFocus is ListBoxItemMultiDrag || e.NewFocus is System.Windows.Controls.ContextMenu)) {
                return;
            }
            UnselectAll(null);
            if (e.NewFocus is TextBox && ((TextBox)e.NewFocus).Name.Equals("RenameItemTextBox")) {
                return;
            }
            if (e.NewFocus is FrameworkElement) {
                //This if statment is for opening rename on an item, the selection would be lost because the focus is sent to
                //the context menu or its buttons, after clicking the rename button the focus is sent to the texbtox and the previous check
                //needs to be exempted for it to work.
                if ((e.NewFocus) is Button && e.OldFocus is MenuItem) {
                    return;
                }
                if (((FrameworkElement)e.NewFocus).Tag != null && ((FrameworkElement)e.NewFocus).Tag.ToString().Equals("TitleBar")) {
                    return;
                }

            }
            // Collapses only when this setting is on, and IsMinimized still honours IsMinimizable.
            if (AutoMinimizeWhenFocusIsLost) {

                IsMinimized = true;
            }
        }
        private void UnselectAll(MouseButtonEventArgs e) {

            Window window = null;
            if (e != null) {
                // Clicks whose source is a TextBlock, Image or Border return immediately, leaving
                // both selection and window position untouched.
                if (e.OriginalSource is TextBlock || e.OriginalSource is System.Windows.Controls.Image || e.OriginalSource is Border) {
                    return;
                }
                if (e.OriginalSource != null && (e.OriginalSource is DependencyObject)) {
                    window = Window.GetWindow((DependencyObject)e.OriginalSource);
                }
            }
            
            if (window != null) {
                // A click on empty space may drag the window when the global setting allows it;
                // DragMove returns after the button is released, and then the selection is
                // cleared. ListBoxLostFocus passes null, which skips the drag and only clears.
                if (GlobalSettings.Instance.AllowDragMovePortalFromContentArea) {
                    window.DragMove();
                }
            }
            // Returning early with nothing selected avoids the log entry and a pass over every
            // item.
            if (SelectedItems.Count == 0)
                return;

            MyLogger.Log("Unselecting All! " + e?.OriginalSource);

            foreach (var item in Items) {
                item.IsSelected = false;
            }
        }
        private void OnMinimizePortalClicked() {
            IsMinimized = !IsMinimized;
        }
        private void OnRefreshPortalClicked() {
            PopulatePortal();
        }
        private void OpenPortalFolderClicked() {
            if (CheckPortalPathStillExists()) {
                FileHandler.OpenFileOrFolder(PortalPath, true);
            }

        }
        private void ClosePortalClicked() {
            // Refreshes first so the emptiness check below sees the current folder contents.
            PopulatePortal();
            if (GlobalSettings.Instance.PromptBeforeClosingPortal) {
                // The confirmation appears only when the folder still exists; a portal whose
                // folder is missing closes without asking.
                if (Directory.Exists(PortalPath)) {
                    bool continueWithClosure = false;
                    DialogHandler.ShowMaterialYesNoDialog("Are you sure you want to close this portal? This will permanently remove it and you will lose all custom settings associated with it.\nNo files will be deleted.", "Are you sure?", new DelegateCommand(() => {
                        continueWithClosure = true;
                    }), new DelegateCommand(() => {
                        continueWithClosure = false;
                    }));
                    if (!continueWithClosure) {
                        return;
                    }
                }
            }

            // The folder is offered for deletion only when it holds nothing, hidden files included,
            // and Delete with recursive false fails on a non-empty folder.
            if (ThisPortal.Items.Count == 0 && Directory.Exists(PortalPath) && Directory.GetFileSystemEntries(PortalPath).Length == 0) {
                bool result = false;
                DialogHandler.ShowMaterialYesNoDialog("The folder associated with the Portal is empty. Do you want to delete the folder?", "Delete Associated Folder?", new DelegateCommand(() => {
                    result = true;
                }), new DelegateCommand(() => {
                    result = false;
                }));
                if (result) {
                    if (Directory.Exists(PortalPath)) {
                        Directory.Delete(PortalPath, false);
                    }
                }
            }

            // CloseAction must already be assigned by the view; the portal list is saved after it
            // runs, so whatever closing did to the registered portals is included.
            CloseAction();
            Serializer.SavePortals();
        }
        private void LockUnlockPortalClicked(Window window) {
            // The window parameter is not used; the lock state is simply inverted.
            IsLocked = !IsLocked;
        }
        private void OnSubmitRename(string newName) {
            MyLogger.Log("Raneming with: " + newName);
            // Rename mode ends before validation, so a rejected name also closes the editor and
            // the title keeps showing the unchanged PortalName.
            RenamePortalActive = false;
            RenamePortal(newName);
        }
        private void OnTitleTextBoxFocused(TextBox textBox) {
            if (textBox == null) {
                return;
            }
            // Pre-fills the box with the current name and puts the caret after its last character.
            textBox.Text = PortalName;
            textBox.CaretIndex = textBox.Text.Length;
        }
        private void OnTitleClicked() {
            // When LockButtonLocksTitle is on and the portal is locked, a title click always
            // toggles minimize. Otherwise a title bar docked Top or Right toggles minimize, while
            // Left or Bottom opens rename.
            if (LockButtonLocksTitle) {
                if (IsLocked) {
                    MinimizePortalCommand.Execute(null);
                }
                else {
                    if (TitlebarPosition == Dock.Top || TitlebarPosition == Dock.Right) {
                        MinimizePortalCommand.Execute(null);
                    }
                    else {
                        RenamePortalActive = true;
                    }
                }
            }
            else {
                if (TitlebarPosition == Dock.Top || TitlebarPosition == Dock.Right) {
                    MinimizePortalCommand.Execute(null);
                }
                else {
                    RenamePortalActive = true;
                }
            }


        }
        private void OnChangeTitleBarColorClicked() {
            PortalsMVVM.View.MyColorPicker cp = new PortalsMVVM.View.MyColorPicker();
            var viewmodel = ((MyColorPickerViewModel)cp.DataContext);
            // The picker starts from the current color parsed by ColorConverter. UpdateAction
            // applies colors live while the dialog is open, and after confirmation the final
            // SelectedColor is assigned again; on cancel nothing more is assigned, so the last
            // live color stays.
            viewmodel.SelectedColor = (Color)ColorConverter.ConvertFromString(TitleBarColor);
            viewmodel.UpdateAction = new Action<System.Windows.Media.Color>((System.Windows.Media.Color newColor) => {
                TitleBarColor = newColor.ToString();
            });
            cp.ShowDialog();
            if (!((MyColorPickerViewModel)cp.DataContext).Result) {
                return;
            }
            TitleBarColor = ((MyColorPickerViewModel)cp.DataContext).SelectedColor.ToString();
        }
        private void OnChangeContentAreaColorClicked() {
            PortalsMVVM.View.MyColorPicker cp = new PortalsMVVM.View.MyColorPicker();
            var viewmodel = ((MyColorPickerViewModel)cp.DataContext);
            // Same flow as the title bar color picker, applied to ContentAreaColor.
            viewmodel.SelectedColor = (Color)ColorConverter.ConvertFromString(ContentAreaColor);
            viewmodel.UpdateAction = new Action<System.Windows.Media.Color>((System.Windows.Media.Color newColor) => {
                ContentAreaColor = newColor.ToString();
            });
            cp.ShowDialog();
            if (!((MyColorPickerViewModel)cp.DataContext).Result) {
                return;
            }
            ContentAreaColor = ((MyColorPickerViewModel)cp.DataContext).SelectedColor.ToString();
        }
        private void OnChangeContentAreaForegroundColorClicked() {
            PortalsMVVM.View.MyColorPicker cp = new PortalsMVVM.View.MyColorPicker();
            var viewmodel = ((MyColorPickerViewModel)cp.DataContext);
            // Same flow as the title bar color picker; each live update also refreshes every
            // item's TextColor through the ContentAreaForegroundColor setter.
            viewmodel.SelectedColor = (Color)ColorConverter.ConvertFromString(ContentAreaForegroundColor);
            viewmodel.UpdateAction = new Action<System.Windows.Media.Color>((System.Windows.Media.Color newColor) => {
                ContentAreaForegroundColor = newColor.ToString();
            });
            cp.ShowDialog();
            if (!((MyColorPickerViewModel)cp.DataContext).Result) {
                return;
            }
            ContentAreaForegroundColor = ((MyColorPickerViewModel)cp.DataContext).SelectedColor.ToString();
        }
        private void OnChangeTitleBarForegroundColorClicked() {
            PortalsMVVM.View.MyColorPicker cp = new PortalsMVVM.View.MyColorPicker();
            var viewmodel = ((MyColorPickerViewModel)cp.DataContext);
            // Same flow as the title bar color picker, applied to TitleBarForegroundColor.
            viewmodel.SelectedColor = (Color)ColorConverter.ConvertFromString(TitleBarForegroundColor);
            viewmodel.UpdateAction = new Action<System.Windows.Media.Color>((System.Windows.Media.Color newColor) => {
                TitleBarForegroundColor = newColor.ToString();
            });
            cp.ShowDialog();
            if (!((MyColorPickerViewModel)cp.DataContext).Result) {
                return;
            }
            TitleBarForegroundColor = ((MyColorPickerViewModel)cp.DataContext).SelectedColor.ToString();
        }
        private void OnChangeTitlebarTransparencyClicked() {
            // The picker is built with 0, 1 and 0.01 and works like the color pickers: live
            // updates first, then one more assignment on confirmation.
            PortalsMVVM.View.MyTransparencyPicker tp = new PortalsMVVM.View.MyTransparencyPicker(0f, 1f, 0.01);
            var viewmodel = ((MyTransparencyPickerViewModel)tp.DataContext);
            viewmodel.SelectedTransparency = TitleBarTransparency;
            viewmodel.UpdateAction = new Action<double>((double newValue) => {
                TitleBarTransparency = newValue;
            });
            tp.ShowDialog();
            if (!((MyTransparencyPickerViewModel)tp.DataContext).Result) {
                return;
            }
            TitleBarTransparency = ((MyTransparencyPickerViewModel)tp.DataContext).SelectedTransparency;
        }
        private void OnChangeTransparencyClicked() {
            // Same picker setup and flow as the title bar transparency, applied to the content
            // area.
            PortalsMVVM.View.MyTransparencyPicker tp = new PortalsMVVM.View.MyTransparencyPicker(0f, 1f, 0.01);
            var viewmodel = ((MyTransparencyPickerViewModel)tp.DataContext);
            viewmodel.SelectedTransparency = ContentAreaTransparency;
            viewmodel.UpdateAction = new Action<double>((double newValue) => {
                ContentAreaTransparency = newValue;
            });
            tp.ShowDialog();
            if (!((MyTransparencyPickerViewModel)tp.DataContext).Result) {
                return;
            }
            ContentAreaTransparency = ((MyTransparencyPickerViewModel)tp.DataContext).SelectedTransparency;
        }
        private void OnChangeBorderThicknessClicked() {
            // The transparency picker serves here as a general number picker, built with 0, 10 and
            // 1; each value also re-raises TitleBarHeightPlusBorderThickness through the
            // BorderThickness setter.
            PortalsMVVM.View.MyTransparencyPicker tp = new PortalsMVVM.View.MyTransparencyPicker(0, 10, 1);
            var viewmodel = ((MyTransparencyPickerViewModel)tp.DataContext);
            viewmodel.SelectedTransparency = BorderThickness;
            viewmodel.UpdateAction = new Action<double>((double newValue) => {
                BorderThickness = newValue;
            });
            tp.ShowDialog();
            if (!((MyTransparencyPickerViewModel)tp.DataContext).Result) {
                return;
            }
            BorderThickness = ((MyTransparencyPickerViewModel)tp.DataContext).SelectedTransparency;
        }
        private void OnChangeCornerRadiusClicked() {
            // Same number picker, built with 0, 50 and 1 for the corner radius.
            PortalsMVVM.View.MyTransparencyPicker tp = new PortalsMVVM.View.MyTransparencyPicker(0, 50, 1);
            var viewmodel = ((MyTransparencyPickerViewModel)tp.DataContext);
            viewmodel.SelectedTransparency = CornerRadius;
            viewmodel.UpdateAction = new Action<double>((double newValue) => {
                CornerRadius = newValue;
            });
            tp.ShowDialog();
            if (!((MyTransparencyPickerViewModel)tp.DataContext).Result) {
                return;
            }
            CornerRadius = ((MyTransparencyPickerViewModel)tp.DataContext).SelectedTransparency;
        }
        private void OnChangeBorderColorClicked() {
            PortalsMVVM.View.MyColorPicker cp = new PortalsMVVM.View.MyColorPicker();
            var viewmodel = ((MyColorPickerViewModel)cp.DataContext);
            viewmodel.SelectedColor = (Color)ColorConverter.ConvertFromString(BorderColor);
            viewmodel.UpdateAction = new Action<System.Windows.Media.Color>((System.Windows.Media.Color newColor) => {
                BorderColor = newColor.ToString();
            });
            cp.ShowDialog();
            if (!((MyColorPickerViewModel)cp.DataContext).Result) {
                return;
            }
            BorderColor = ((MyColorPickerViewModel)cp.DataContext).SelectedColor.ToString();
        }



        private void OnShowTitleBarClicked() {
            // Passes through the license-gated TitleBarHidden setter, so without a license the
            // title bar stays hidden and an error dialog appears.
            TitleBarHidden = false;
        }
        private void HidePortalClicked() {
            // Going through the IsVisible setter also recomputes the main window's
            // AllPortalsHidden.
            IsVisible = false;
        }



    }
}
