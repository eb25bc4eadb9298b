using Portals.Model;
using Portals.Model.Enum;
using Portals.Properties;
using Portals.Utils;
using Portals.Views;
using Prism.Commands;
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Portals.Services;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using System.Media;
using DataFormats = System.Windows.Forms.DataFormats;
using Portals.Services.ProvidedServices;

namespace Portals.ViewModels
{
    public partial class PortalWindowViewModel : Bindable, IDropTarget, IDragInfoBuilder
    {
        /// <summary>
        /// No-op defaults so the actions can be invoked before the view assigns them.
        /// </summary>
        public Action DragMoveWindow = () => { };
        public Action Close = () => { };


        //--
        public bool IsLicensed => App.LicenseType == LicenseType.FullLicense;
        public DelegateCommand<Window> WindowLoadedCommand { get; }
        public DelegateCommand WindowGotKeyboardFocusCommand { get; }
        public DelegateCommand WindowGotLogicalFocusCommand { get; }
        public DelegateCommand SortByNameCommand { get; }
        public DelegateCommand SortByLastModifiedDateCommand { get; }
        public DelegateCommand SortByFileSizeCommand { get; }
        public DelegateCommand SortByCreationDateCommand { get; }
        public DelegateCommand SortByTypeCommand { get; }
        public DelegateCommand ReconnectPortalCommand { get; }
        public DelegateCommand CustomizePortalCommand { get; }
        public DelegateCommand ClosePortalCommand { get; }
        public DelegateCommand HidePortalCommand { get; }
        public DelegateCommand ToggleLockedCommand { get; }
        public DelegateCommand ExpandMinimizeCommand { get; }
        public DelegateCommand PortalContentsChangedCommand { get; }
        public DelegateCommand<MouseEventArgs> HeaderMouseMoveCommand { get; }
        public DelegateCommand<MouseEventArgs> PortalContentBackgroundMouseMove { get; }
        public DelegateCommand<KeyboardFocusChangedEventArgs> PortalContentLostKeyboardFocusCommand { get; }
        public DelegateCommand<MouseButtonEventArgs> PortalContentMouseLeftButtonDownCommand { get; }
        public DelegateCommand EnableCustomSortEditModeCommand { get; }
        public DelegateCommand ExitCustomSortEditModeCommand { get; }
        public DelegateCommand OpenSelectedFilesCommand { get; }
        public DelegateCommand<MenuItem> ShowWindowsContextMenuCommand { get; }
        public DelegateCommand ShowItemPropertiesCommand { get; }
        public DelegateCommand DeleteSelectedItemsCommand { get; }
        public DelegateCommand CopySelectedFilesCommand { get; }
        public DelegateCommand CutSelectedFilesCommand { get; }
        public DelegateCommand PasteCommand { get; }
        public DelegateCommand RefreshPortalCommand { get; }
        public DelegateCommand OpenPortalFolderCommand { get; }
        public DelegateCommand NewFolderCommand { get; }
        public DelegateCommand RenameSelectedFileCommand { get; }
        public DelegateCommand PortalHeaderMouseUpCommand { get; }
        public DelegateCommand RenamePortalCommand { get; }
        public DelegateCommand<KeyEventArgs> PortalContentKeyDownCommand { get; }
        public DelegateCommand ResetAllSettingsCommand { get; }
        public DelegateCommand<MouseEventArgs> WindowMouseEnterCommand { get; }
        public DelegateCommand<MouseEventArgs> WindowMouseLeaveCommand { get; }
        public DelegateCommand ContextMenuClosedCommand { get; }
        public DelegateCommand SelectHeaderBackgroundImageCommand { get; }
        public DelegateCommand SelectContentBackgroundImageCommand { get; }
        public DelegateCommand SearchPortalCommand { get; }
        public DelegateCommand PortalWindowDragEnterCommand { get; }
        public DelegateCommand PortalWindowDragLeaveCommand { get; }

        /// <summary>
        /// Holds the merged settings for this portal; the indexer picks the portal override or the
        /// global value per setting.
        /// </summary>
        private Settings _portalSettings = new();
        /// <summary>
        /// The settings this portal is using
        /// </summary>
        public Settings PortalSettings { get => _portalSettings; private set => SetProperty(ref _portalSettings, value); }

        /// <summary>
        /// The width of this portal
        /// </summary>
        public double Width
        {
            get => ThisPortal.Width;
            // These pass the model's field by reference so the change is written straight into the
            // portal model and raises a notification.
            set => SetProperty(ref ThisPortal.Width, value);
        }

        /// <summary>
        /// The height of this portal
        /// </summary>
        public double Height
        {
            get => ThisPortal.Height;
            set => SetProperty(ref ThisPortal.Height, value);
        }

        /// <summary>
        /// The vertical position of this portal
        /// </summary>
        public double PositionTop
        {
            get => ThisPortal.Top;
            set => SetProperty(ref ThisPortal.Top, value);
        }

        /// <summary>
        /// The horizontal position of this portal
        /// </summary>
        public double PositionLeft
        {
            get => ThisPortal.Left;
            set => SetProperty(ref ThisPortal.Left, value);
        }

        /// <summary>
        /// The folder name of this portal (for saving/loading)
        /// </summary>
        public string FolderName => ThisPortal.PortalFolderName;

        /// <summary>
        /// The display name of this portal (the portal's name as shown on its header)
        /// </summary>
        public string DisplayName 
        { 
            get => ThisPortal.DisplayName; 
            // Unlike the other model-backed properties, setting the display name raises no change
            // notification.
            set => ThisPortal.DisplayName = value; 
        }

        /// <summary>
        /// Determines whether this portal's size and position can be changed
        /// </summary>
        public bool IsLocked
        {
            get => ThisPortal.IsLocked;
            set => SetProperty(ref ThisPortal.IsLocked, value);
        }

        /// <summary>
        /// Is this portal hidden
        /// </summary>
        public bool IsHidden 
        { 
            get => ThisPortal.IsHidden; 
            set => SetProperty(ref ThisPortal.IsHidden, value); 
        }

        /// <summary>
        /// Is custom sorting order enabled for this portal
        /// </summary>
        public bool CustomSortOrderEnabled
        {
            get => ThisPortal.CustomSortOrderEnabled;
            set => SetProperty(ref ThisPortal.CustomSortOrderEnabled, value);
        }

        /// <summary>
        /// The border corner radius
        /// </summary>
        public double CornerRadius
        {
            get => PortalSettings[s => s.CornerRadius];
            // UpdateSetting marks the portal's setting as overridden the first time it is written,
            // when the override flag is still null.
            set => UpdateSetting(ThisPortal.ItemSettings.CornerRadius, value);
        }
        /// <summary>
        /// Is the border corner radius overridden
        /// </summary>
        public bool CornerRadiusOverridden
        {
            // A null override flag counts as not overridden.
            get => ThisPortal.ItemSettings.CornerRadius.OverrideDefault ?? false;
            // The change is also raised for PortalSettings so bindings read through the merged
            // settings pick up the switch between portal and global values.
            set => SetProperty(ref ThisPortal.ItemSettings.CornerRadius.OverrideDefault, value, nameof(CornerRadiusOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The border thickness
        /// </summary>
        public double BorderThickness
        {
            get => PortalSettings[s => s.BorderThickness];
            set => UpdateSetting(ThisPortal.ItemSettings.BorderThickness, value);
        }

        /// <summary>
        /// Is the border thickness overridden
        /// </summary>
        public bool BorderThicknessOverridden
        {
            get => ThisPortal.ItemSettings.BorderThickness.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.BorderThickness.OverrideDefault, value, nameof(BorderThicknessOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The border color
        /// </summary>
        public string BorderColor
        {
            get => PortalSettings[s => s.BorderColor];
            set => UpdateSetting(ThisPortal.ItemSettings.BorderColor, value);
        }

        /// <summary>
        /// Is the border color overridden
        /// </summary>
        public bool BorderColorOverridden
        {
            get => ThisPortal.ItemSettings.BorderColor.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.BorderColor.OverrideDefault, value, nameof(BorderColorOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Where to place the header (left, top, right, or bottom)
        /// </summary>
        public Dock HeaderDock
        {
            get => PortalSettings[s => s.HeaderDock];
            // Docking, header height and header visibility change how much of the window height
            // the header takes, so Height is notified as well.
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderDock, value, propsToNotify: new[] { nameof(Height) });
        }

        /// <summary>
        /// Is the header dock overridden
        /// </summary>
        public bool HeaderDockOverridden
        {
            get => ThisPortal.ItemSettings.HeaderDock.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderDock.OverrideDefault, value, nameof(HeaderDockOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The font family for the header text
        /// </summary>
        public FontFamily HeaderFont
        {
            get => new(PortalSettings[s => s.HeaderFont]);
            // Stored as the font family's string form and rebuilt into a FontFamily on each get.
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderFont, value.ToString());
        }

        /// <summary>
        /// The font size for the header text
        /// </summary>
        public double HeaderFontSize
        {
            get => PortalSettings[s => s.HeaderFontSize];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderFontSize, value);
        }

        /// <summary>
        /// The font style for the header text
        /// </summary>
        public FamilyTypeface HeaderFontStyle
        {
            get => new()
            {
                Style = PortalSettings[s => s.HeaderFontStyle] switch
                {
                    "Italic" => FontStyles.Italic,
                    "Oblique" => FontStyles.Oblique,
                    _ => FontStyles.Normal
                }
            };
            set
            {
                // The extra notify raises the change even when the stored string did not differ,
                // so the picker resyncs with the enum-to-string mapping.
                UpdateSetting(ThisPortal.ItemSettings.HeaderFontStyle, value.Style.ToString());
                NotifyPropertyChanged(nameof(HeaderFontStyle));
            }
        }

        /// <summary>
        /// Is the header font overridden
        /// </summary>
        public bool HeaderFontOverridden
        {
            // The three header font settings act as one group: overridden if any one is, and set
            // together.
            get => (ThisPortal.ItemSettings.HeaderFont.OverrideDefault ?? false) || (ThisPortal.ItemSettings.HeaderFontSize.OverrideDefault ?? false)
                || (ThisPortal.ItemSettings.HeaderFontStyle.OverrideDefault ?? false);
            set
            {
                ThisPortal.ItemSettings.HeaderFont.OverrideDefault = value;
                ThisPortal.ItemSettings.HeaderFontSize.OverrideDefault = value;
                ThisPortal.ItemSettings.HeaderFontStyle.OverrideDefault = value;
                NotifyPropertyChanged(nameof(HeaderFontOverridden), nameof(PortalSettings));
            }
        }

        /// <summary>
        /// Does the header text have a drop shadow effect
        /// </summary>
        public bool HeaderTextDropShadowEffect
        {
            get => PortalSettings[s => s.HeaderTextDropShadowEffect];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderTextDropShadowEffect, value);
        }

        /// <summary>
        /// Is the header text drop shadow setting overridden
        /// </summary>
        public bool HeaderTextDropShadowEffectOverridden
        {
            get => ThisPortal.ItemSettings.HeaderTextDropShadowEffect.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderTextDropShadowEffect.OverrideDefault, value, nameof(HeaderTextDropShadowEffectOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Should the portal title be centered
        /// </summary>
        public bool CenterTitle
        {
            get => PortalSettings[s => s.CenterTitle];
            set => UpdateSetting(ThisPortal.ItemSettings.CenterTitle, value);
        }

        /// <summary>
        /// Is the header centering setting overridden
        /// </summary>
        public bool CenterTitleOverridden
        {
            get => ThisPortal.ItemSettings.CenterTitle.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.CenterTitle.OverrideDefault, value, nameof(CenterTitleOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The height of the header
        /// </summary>
        public double HeaderHeight
        {
            get => PortalSettings[s => s.HeaderHeight];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderHeight, value, propsToNotify: new[] { nameof(Height) });
        }

        /// <summary>
        /// Is the header height setting overridden
        /// </summary>
        public bool HeaderHeightOverridden
        {
            get => ThisPortal.ItemSettings.HeaderHeight.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderHeight.OverrideDefault, value, nameof(HeaderHeightOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The background color of the header
        /// </summary>
        public string HeaderBackgroundColor
        {
            get => PortalSettings[s => s.HeaderBackgroundColor];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundColor, value);
        }

        /// <summary>
        /// Is the header background color overridden
        /// </summary>
        public bool HeaderBackgroundColorOverridden
        {
            get => ThisPortal.ItemSettings.HeaderBackgroundColor.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderBackgroundColor.OverrideDefault, value, nameof(HeaderBackgroundColorOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Determines whether or not to use an image as the header background (override solid color background)
        /// </summary>
        public bool UseImageAsHeaderBackground
        {
            get => PortalSettings[s => s.UseImageAsHeaderBackground];
            set
            {
                // Turning on the image background is ignored while no image path is stored, so the
                // flag never claims an image that is not there.
                UpdateSetting(ThisPortal.ItemSettings.UseImageAsHeaderBackground, value && HeaderBackgroundImagePath != "");
                NotifyPropertyChanged(nameof(UseImageAsHeaderBackground));
            }
        }

        /// <summary>
        /// If "Stretch" was set for the image stretch mode, whether to tile the image and how
        /// </summary>
        public TileMode HeaderBackgroundImageTileMode
        {
            get => PortalSettings[s => s.HeaderBackgroundImageTileMode];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImageTileMode, value);
        }

        /// <summary>
        /// If "Stretch" was set for the stretch type, the horizontal tile size in pixels
        /// </summary>
        public double HeaderBackgroundImageTileSizeX
        {
            get => PortalSettings[s => s.HeaderBackgroundImageTileSizeX];
            set
            {
                // Tile sizes are clamped to at least 1 pixel; for example 0 or -5 is stored as 1.
                UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImageTileSizeX, System.Math.Max(1, value));
            }
        }

        /// <summary>
        /// If "Stretch" was set for the stretch type, the vertical tile size in pixels
        /// </summary>
        public double HeaderBackgroundImageTileSizeY
        {
            get => PortalSettings[s => s.HeaderBackgroundImageTileSizeY];
            set
            {
                UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImageTileSizeY, System.Math.Max(1, value));
            }
        }

        /// <summary>
        /// Whether or not to stretch the background image to fit the header, and how
        /// </summary>
        public Stretch HeaderBackgroundImageStretch
        {
            get => PortalSettings[s => s.HeaderBackgroundImageStretch];
            set
            {
                UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImageStretch, value);
                NotifyPropertyChanged(nameof(HeaderBackgroundImageStretch));
            }
        }

        /// <summary>
        /// The path to a background image to use for the header
        /// </summary>
        public string HeaderBackgroundImagePath
        {
            get => PortalSettings[s => s.HeaderBackgroundImagePath];
            set
            {
                // A path that does not exist clears the stored path and switches the image
                // background off; a valid path switches it on.
                if (File.Exists(value))
                {
                    UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImagePath, value);
                    UseImageAsHeaderBackground = true;
                }
                else
                {
                    UpdateSetting(ThisPortal.ItemSettings.HeaderBackgroundImagePath, "");

                    // Written directly instead of through UseImageAsHeaderBackground, so the flag
                    // is cleared without going through that setter's path check.
                    UpdateSetting(ThisPortal.ItemSettings.UseImageAsHeaderBackground, false);
                    NotifyPropertyChanged(nameof(UseImageAsHeaderBackground));
                }
            }
        }

        /// <summary>
        /// Is the override header image background setting overridden
        /// </summary>
        public bool UseImageAsHeaderBackgroundOverridden
        {
            get => ThisPortal.ItemSettings.UseImageAsHeaderBackground.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.UseImageAsHeaderBackground.OverrideDefault, value, nameof(UseImageAsHeaderBackgroundOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Determines whether or not to use an image as the content background (override solid color background)
        /// </summary>
        public bool UseImageAsContentBackground
        {
            get => PortalSettings[s => s.UseImageAsContentBackground];
            set
            {
                // Same rule as the header: the content image flag only stays on when a path is
                // stored.
                UpdateSetting(ThisPortal.ItemSettings.UseImageAsContentBackground, value && ContentBackgroundImagePath != "");
                NotifyPropertyChanged(nameof(UseImageAsContentBackground));
            }
        }

        /// <summary>
        /// Whether or not to stretch the background image to fit the content area, and how
        /// </summary>
        public Stretch ContentBackgroundImageStretch
        {
            get => PortalSettings[s => s.ContentBackgroundImageStretch];
            set
            {
                UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImageStretch, value);
                NotifyPropertyChanged(nameof(ContentBackgroundImageStretch));
            }
        }

        /// <summary>
        /// If "Stretch" was set for the stretch type, whether to tile the image and how
        /// </summary>
        public TileMode ContentBackgroundImageTileMode
        {
            get => PortalSettings[s => s.ContentBackgroundImageTileMode];
            set => UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImageTileMode, value);
        }

        /// <summary>
        /// If "Stretch" was set for the stretch type, the horizontal tile size in pixels
        /// </summary>
        public double ContentBackgroundImageTileSizeX
        {
            get => PortalSettings[s => s.ContentBackgroundImageTileSizeX];
            set
            {
                // Clamped to a minimum of 1 pixel, as for the header tiles.
                UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImageTileSizeX, System.Math.Max(1, value));
            }
        }

        /// <summary>
        /// If "Stretch" was set for the stretch type, the vertical tile size in pixels
        /// </summary>
        public double ContentBackgroundImageTileSizeY
        {
            get => PortalSettings[s => s.ContentBackgroundImageTileSizeY];
            set
            {
                UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImageTileSizeY, System.Math.Max(1, value));
            }
        }

        /// <summary>
        /// The path to the image to use as the content background
        /// </summary>
        public string ContentBackgroundImagePath
        {
            get => PortalSettings[s => s.ContentBackgroundImagePath];
            set
            {
                // A missing file clears the content image path and turns the content image
                // background off.
                if (System.IO.File.Exists(value))
                {
                    UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImagePath, value);
                    UseImageAsContentBackground = true;
                }
                else
                {
                    UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundImagePath, "");

                    UpdateSetting(ThisPortal.ItemSettings.UseImageAsContentBackground, false);
                    NotifyPropertyChanged(nameof(UseImageAsContentBackground));
                }
            }
        }

        /// <summary>
        /// Is the override content image background setting overridden
        /// </summary>
        public bool UseImageAsContentBackgroundOverridden
        {
            get => ThisPortal.ItemSettings.UseImageAsContentBackground.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.UseImageAsContentBackground.OverrideDefault, value, nameof(UseImageAsContentBackgroundOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The foreground color of the header text
        /// </summary>
        public string HeaderForegroundColor
        {
            get => PortalSettings[s => s.HeaderForegroundColor];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderForegroundColor, value);
        }

        /// <summary>
        /// Is the header foreground color overridden
        /// </summary>
        public bool HeaderForegroundColorOverridden
        {
            get => ThisPortal.ItemSettings.HeaderForegroundColor.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderForegroundColor.OverrideDefault, value, nameof(HeaderForegroundColorOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The background color of the content area
        /// </summary>
        public string ContentBackgroundColor
        {
            get => PortalSettings[s => s.ContentBackgroundColor];
            set => UpdateSetting(ThisPortal.ItemSettings.ContentBackgroundColor, value);
        }

        /// <summary>
        /// Is the content background color overridden
        /// </summary>
        public bool ContentBackgroundColorOverridden
        {
            get => ThisPortal.ItemSettings.ContentBackgroundColor.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ContentBackgroundColor.OverrideDefault, value, nameof(ContentBackgroundColorOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Hide the content area horizontal and vertical scrollbars
        /// </summary>
        public bool HideScrollBarOnPortals
        {
            get => PortalSettings[s => s.HideScrollBarOnPortals];
            set => UpdateSetting(ThisPortal.ItemSettings.HideScrollBarOnPortals, value);
        }

        /// <summary>
        /// Is the overriing hide content area scrollbar setting overridden
        /// </summary>
        public bool HideScrollBarOnPortalsOverridden
        {
            get => ThisPortal.ItemSettings.HideScrollBarOnPortals.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HideScrollBarOnPortals.OverrideDefault, value, nameof(HideScrollBarOnPortalsOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Is the header hidden for this portal
        /// </summary>
        public bool HeaderHidden
        {
            get => PortalSettings[s => s.HeaderHidden];
            set => UpdateSetting(ThisPortal.ItemSettings.HeaderHidden, value, propsToNotify: new[] { nameof(Height) });
        }

        /// <summary>
        /// Is the header hidden setting overridden
        /// </summary>
        public bool HeaderHiddenOverridden
        {
            get => ThisPortal.ItemSettings.HeaderHidden.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HeaderHidden.OverrideDefault, value, nameof(HeaderHiddenOverridden), propsToNotify: new string[] { nameof(PortalSettings), nameof(Height) });
        }

        /// <summary>
        /// Should the portal header show the lock/unlock button
        /// </summary>
        public bool ShowLockUnlockOnHeader
        {
            get => PortalSettings[s => s.ShowLockUnlockOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowLockUnlockOnHeader, value);
        }

        /// <summary>
        /// Is the overriing show lock/unlock button on header setting overridden
        /// </summary>
        public bool ShowLockUnlockOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.ShowLockUnlockOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowLockUnlockOnHeader.OverrideDefault, value, nameof(ShowLockUnlockOnHeaderOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Should the portal header show the search button
        /// </summary>
        public bool ShowSearchButtonOnHeader
        {
            get => PortalSettings[s => s.ShowSearchButtonOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowSearchButtonOnHeader, value);
        }

        /// <summary>
        /// Is the overriing show search button on header setting overridden
        /// </summary>
        public bool ShowSearchButtonOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.ShowSearchButtonOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowSearchButtonOnHeader.OverrideDefault, value, nameof(ShowSearchButtonOnHeaderOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Should the portal header show the customization menu button
        /// </summary>
        public bool ShowCustomizationMenuOnHeader
        {
            get => PortalSettings[s => s.ShowCustomizationMenuOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowCustomizationMenuOnHeader, value);
        }

        /// <summary>
        /// Is the overriding show customization menu button on header setting overridden
        /// </summary>
        public bool ShowCustomizationMenuOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.ShowCustomizationMenuOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowCustomizationMenuOnHeader.OverrideDefault, value, nameof(ShowCustomizationMenuOnHeaderOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Should the portal header show the expand/minimiza button
        /// </summary>
        public bool ShowExpandMinimizeButtonOnHeader
        {
            get => PortalSettings[s => s.ShowExpandMinimizeButtonOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowExpandMinimizeButtonOnHeader, value);
        }

        /// <summary>
        /// Is the overriien show expand/minimize button on header setting overridden
        /// </summary>
        public bool ShowExpandMinimizeButtonOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.ShowExpandMinimizeButtonOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowExpandMinimizeButtonOnHeader.OverrideDefault, value, nameof(ShowExpandMinimizeButtonOnHeaderOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Should the portal header show the menu icon
        /// </summary>
        public bool ShowMenuIconOnHeader
        {
            get => PortalSettings[s => s.ShowMenuIconOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowMenuIconOnHeader, value);
        }

        /// <summary>
        /// Is the overriing show menu icon on header setting overridden
        /// </summary>
        public bool ShowMenuIconOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.ShowMenuIconOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowMenuIconOnHeader.OverrideDefault, value, nameof(ShowMenuIconOnHeaderOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Hide the portal name/title on the header
        /// </summary>
        public bool HidePortalNameOnHeader
        {
            get => PortalSettings[s => s.HidePortalNameOnHeader];
            set => UpdateSetting(ThisPortal.ItemSettings.HidePortalNameOnHeader, value);
        }

        /// <summary>
        /// Is the overriing hide portal name on header setting overridden
        /// </summary>
        public bool HidePortalNameOnHeaderOverridden
        {
            get => ThisPortal.ItemSettings.HidePortalNameOnHeader.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.HidePortalNameOnHeader.OverrideDefault, value, nameof(HidePortalNameOnHeaderOverridden), nameof(PortalSettings));
        }

        //--
        /// <summary>
        /// The portal item sorting type
        /// </summary>
        public PortalSortType SortType
        {
            get => ThisPortal.SortType;
            set => SetProperty(ref ThisPortal.SortType, value);
        }

        /// <summary>
        /// Reverse the sorting type (descending)
        /// </summary>
        public bool IsDescending
        {
            get => ThisPortal.IsDescending;
            set => SetProperty(ref ThisPortal.IsDescending, value);
        }

        /// <summary>
        /// Show system files among the portal items
        /// </summary>
        public bool ShowSystemFiles
        {
            get => PortalSettings[s => s.ShowSystemFiles];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowSystemFiles, value);
        }

        /// <summary>
        /// Is the overriden show system files global setting overridden
        /// </summary>
        public bool ShowSystemFilesOverridden
        {
            get => ThisPortal.ItemSettings.ShowSystemFiles.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowSystemFiles.OverrideDefault, value, nameof(ShowSystemFilesOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Show hidden files and folders among the portal items
        /// </summary>
        public bool ShowHiddenFilesAndFolders
        {
            get => PortalSettings[s => s.ShowHiddenFilesAndFolders];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowHiddenFilesAndFolders, value);
        }
        /// <summary>
        /// Is the show hidden files and folders overriden global setting overridden
        /// </summary>
        public bool ShowHiddenFilesAndFoldersOverridden
        {
            get => ThisPortal.ItemSettings.ShowHiddenFilesAndFolders.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowHiddenFilesAndFolders.OverrideDefault, value, nameof(ShowHiddenFilesAndFoldersOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// If showing hidden files and folders, whether or not to make their colors transparent (using <see cref="ContentForegroundColor"/>)
        /// </summary>
        public bool ShowHiddenFilesTransparent
        {
            get => PortalSettings[s => s.ShowHiddenFilesTransparent];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowHiddenFilesTransparent, value);
        }

        /// <summary>
        /// Is the overriden ShowHiddenFilesTransparent global setting overridden
        /// </summary>
        public bool ShowHiddenFilesTransparentOverridden
        {
            get => ThisPortal.ItemSettings.ShowHiddenFilesTransparent.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowHiddenFilesTransparent.OverrideDefault, value, nameof(ShowHiddenFilesTransparentOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The font family for portal items
        /// </summary>
        public FontFamily ContentFont
        {
            get => new(PortalSettings[s => s.ContentFont]);
            set => UpdateSetting(ThisPortal.ItemSettings.ContentFont, value.ToString());
        }

        /// <summary>
        /// The font size for portal items
        /// </summary>
        public double ContentFontSize
        {
            get => PortalSettings[s => s.ContentFontSize];
            set => UpdateSetting(ThisPortal.ItemSettings.ContentFontSize, value);
        }

        /// <summary>
        /// The font style for portal items
        /// </summary>
        public FamilyTypeface ContentFontStyle
        {
            get => new()
            {
                Style = PortalSettings[s => s.ContentFontStyle] switch
                {
                    "Italic" => FontStyles.Italic,
                    "Oblique" => FontStyles.Oblique,
                    _ => FontStyles.Normal
                }
            };
            set
            {
                UpdateSetting(ThisPortal.ItemSettings.ContentFontStyle, value.Style.ToString());
                NotifyPropertyChanged(nameof(ContentFontStyle));
            }
        }

        /// <summary>
        /// Is the content font overridden
        /// </summary>
        public bool ContentFontOverridden
        {
            // Content font, size and style share one override flag; reading is true if any of the
            // three is overridden.
            get => (ThisPortal.ItemSettings.ContentFont.OverrideDefault ?? false) || (ThisPortal.ItemSettings.ContentFontSize.OverrideDefault ?? false) ||
                 (ThisPortal.ItemSettings.ContentFontStyle.OverrideDefault ?? false);
            set
            {
                ThisPortal.ItemSettings.ContentFont.OverrideDefault = value;
                ThisPortal.ItemSettings.ContentFontSize.OverrideDefault = value;
                ThisPortal.ItemSettings.ContentFontStyle.OverrideDefault = value;
                NotifyPropertyChanged(nameof(ContentFontOverridden), nameof(PortalSettings));
            }
        }

        /// <summary>
        /// The content text foreground color
        /// </summary>
        public string ContentForegroundColor
        {
            get => PortalSettings[s => s.ContentForegroundColor];
            set => UpdateSetting(ThisPortal.ItemSettings.ContentForegroundColor, value);
        }

        /// <summary>
        /// Is the content html text color overridden
        /// </summary>
        public bool ContentForegroundColorOverridden
        {
            get => ThisPortal.ItemSettings.ContentForegroundColor.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ContentForegroundColor.OverrideDefault, value, nameof(ContentForegroundColorOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Is there a drop shadow on content text
        /// </summary>
        public bool ContentTextDropShadowEffect
        {
            get => PortalSettings[s => s.ContentTextDropShadowEffect];
            set => UpdateSetting(ThisPortal.ItemSettings.ContentTextDropShadowEffect, value);
        }

        /// <summary>
        /// Is the content text drop shadow setting overridden
        /// </summary>
        public bool ContentTextDropShadowEffectOverridden
        {
            get => ThisPortal.ItemSettings.ContentTextDropShadowEffect.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ContentTextDropShadowEffect.OverrideDefault, value, nameof(ContentTextDropShadowEffectOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The size of the portal icons in pixels
        /// </summary>
        public int IconSize
        {
            get => PortalSettings[s => s.IconSize];
            set => UpdateSetting(ThisPortal.ItemSettings.IconSize, value);
        }

        /// <summary>
        /// Is the icon size setting overridden
        /// </summary>
        public bool IconSizeOverridden
        {
            get => ThisPortal.ItemSettings.IconSize.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.IconSize.OverrideDefault, value, nameof(IconSizeOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Whether or not to show file extensions
        /// </summary>
        public bool ShowFileExtensions
        {
            get => PortalSettings[s => s.ShowFileExtensions];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowFileExtensions, value);
        }

        /// <summary>
        /// Is show file extensions overridden
        /// </summary>
        public bool ShowFileExtensionsOverridden
        {
            get => ThisPortal.ItemSettings.ShowFileExtensions.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowFileExtensions.OverrideDefault, value, nameof(ShowFileExtensionsOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Whether or not to show shortcut URLs
        /// </summary>
        public bool HideLinkUrl
        {
            get => PortalSettings[s => s.HideLinkUrl];
            set => UpdateSetting(ThisPortal.ItemSettings.HideLinkUrl, value);
        }

        /// <summary>
        /// The space between the content area border and the portal items
        /// </summary>
        public double ItemMargin
        {
            get => PortalSettings[s => s.ItemMargin];
            set => UpdateSetting(ThisPortal.ItemSettings.ItemMargin, value);
        }

        /// <summary>
        /// Is item margin overridden
        /// </summary>
        public bool ItemMarginOverridden
        {
            get => ThisPortal.ItemSettings.ItemMargin.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ItemMargin.OverrideDefault, value, nameof(ItemMarginOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The space between the portal icons and their text descriptions
        /// </summary>
        public double IconTextSpacing
        {
            get => PortalSettings[s => s.IconTextSpacing];
            set => UpdateSetting(ThisPortal.ItemSettings.IconTextSpacing, value);
        }

        /// <summary>
        /// Is icon text spacing overridden
        /// </summary>
        public bool IconTextSpacingOverridden
        {
            get => ThisPortal.ItemSettings.IconTextSpacing.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.IconTextSpacing.OverrideDefault, value, nameof(IconTextSpacingOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The height of the text below the portal icons
        /// </summary>
        public double ItemTextHeight
        {
            get => PortalSettings[s => s.ItemTextHeight];
            set => UpdateSetting(ThisPortal.ItemSettings.ItemTextHeight, value);
        }

        /// <summary>
        /// Is item text height overridden
        /// </summary>
        public bool ItemTextHeightOverridden
        {
            get => ThisPortal.ItemSettings.ItemTextHeight.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ItemTextHeight.OverrideDefault, value, nameof(ItemTextHeightOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The multiplier for the horizontal width of each item (default is 1)
        /// </summary>
        public double ItemWidthMultiplier
        {
            get => PortalSettings[s => s.ItemWidthMultiplier];
            set => UpdateSetting(ThisPortal.ItemSettings.ItemWidthMultiplier, value);
        }

        /// <summary>
        /// Is item width multiplier overridden
        /// </summary>
        public bool ItemWidthMultiplierOverridden
        {
            get => ThisPortal.ItemSettings.ItemWidthMultiplier.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ItemWidthMultiplier.OverrideDefault, value, nameof(ItemWidthMultiplierOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Clicking anywhere on the header toggles expand/minimize for the portal
        /// </summary>
        public bool ClickHeaderToExpandMinimize
        {
            get => PortalSettings[s => s.ClickHeaderToExpandMinimize];
            set => UpdateSetting(ThisPortal.ItemSettings.ClickHeaderToExpandMinimize, value);
        }

        /// <summary>
        /// Is clicking header to expand minimize overridden
        /// </summary>
        public bool ClickHeaderToExpandMinimizeOverridden
        {
            get => ThisPortal.ItemSettings.ClickHeaderToExpandMinimize.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ClickHeaderToExpandMinimize.OverrideDefault, value, nameof(ClickHeaderToExpandMinimizeOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Clicking and dragging anywhere on the portal content moves the entire portal
        /// </summary>
        public bool AllowDragMovePortalFromContentArea
        {
            get => PortalSettings[s => s.AllowDragMovePortalFromContentArea];
            set => UpdateSetting(ThisPortal.ItemSettings.AllowDragMovePortalFromContentArea, value);
        }

        /// <summary>
        /// Is allow dragging portal from content area overridden
        /// </summary>
        public bool AllowDragMovePortalFromContentAreaOverridden
        {
            get => ThisPortal.ItemSettings.AllowDragMovePortalFromContentArea.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.AllowDragMovePortalFromContentArea.OverrideDefault, value, nameof(AllowDragMovePortalFromContentAreaOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Allow expanding and minimizing portals by hovering the mouse over the header area
        /// </summary>
        public bool AutoExpandMinimizeOnHover
        {
            get => PortalSettings[s => s.AutoExpandMinimizeOnHover];
            set => UpdateSetting(ThisPortal.ItemSettings.AutoExpandMinimizeOnHover, value);
        }

        /// <summary>
        /// Is auto expand/minimize  overridden
        /// </summary>
        public bool AutoExpandMinimizeOnHoverOverridden
        {
            get => ThisPortal.ItemSettings.AutoExpandMinimizeOnHover.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.AutoExpandMinimizeOnHover.OverrideDefault, value, nameof(AutoExpandMinimizeOnHoverOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Whether or not to show the full file name on file/folder selection
        /// </summary>
        public bool ShowFullFileNameOnSelection
        {
            get => PortalSettings[s => s.ShowFullFileNameOnSelection];
            set => UpdateSetting(ThisPortal.ItemSettings.ShowFullFileNameOnSelection, value);
        }

        /// <summary>
        /// Is show file name on selection overridden
        /// </summary>
        public bool ShowFullFileNameOnSelectionOverridden
        {
            get => ThisPortal.ItemSettings.ShowFullFileNameOnSelection.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.ShowFullFileNameOnSelection.OverrideDefault, value, nameof(ShowFullFileNameOnSelectionOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Whether or not to animate window and content size changes (ex: expanding/minimizing)
        /// </summary>
        public bool EnableAnimations
        {
            get => PortalSettings[s => s.EnableAnimations];
            set => UpdateSetting(ThisPortal.ItemSettings.EnableAnimations, value);
        }

        /// <summary>
        /// Is enable animations overridden
        /// </summary>
        public bool EnableAnimationsOverridden
        {
            get => ThisPortal.ItemSettings.EnableAnimations.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.EnableAnimations.OverrideDefault, value, nameof(EnableAnimationsOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// The animation duration on portal expand/minimize
        /// </summary>
        public double ExpandMinimizeAnimationDuration
        {
            get => PortalSettings[s => s.ExpandMinimizeAnimationDuration];
            set => UpdateSetting(ThisPortal.ItemSettings.ExpandMinimizeAnimationDuration, value);
        }

        /// <summary>
        /// The animation ease on portal expand/minimize (in/out/both)
        /// </summary>
        public string ExpandMinimizeAnimationEase
        {
            get => PortalSettings[s => s.ExpandMinimizeAnimationEase];
            set => UpdateSetting(ThisPortal.ItemSettings.ExpandMinimizeAnimationEase, value);
        }

        /// <summary>
        /// Should read a customizable display name instead of the item's real name
        /// </summary>
        public bool UseDisplayName
        {
            get => PortalSettings[s => s.UseDisplayName];
            set => UpdateSetting(ThisPortal.ItemSettings.UseDisplayName, value);
        }

        /// <summary>
        /// Is the UseDisplayName setting overridden
        /// </summary>
        public bool UseDisplayNameOverridden
        {
            get => ThisPortal.ItemSettings.UseDisplayName.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.UseDisplayName.OverrideDefault, value, nameof(UseDisplayNameOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Is drag and drop allowed when in custom sorting mode
        /// </summary>
        public bool DragDropEnabled
        {
            get => PortalSettings[s => s.DragDropEnabled];
            set => UpdateSetting(ThisPortal.ItemSettings.DragDropEnabled, value);
        }

        /// <summary>
        /// Is the drag and drop setting overridden
        /// </summary>
        public bool DragDropEnabledOverridden
        {
            get => ThisPortal.ItemSettings.DragDropEnabled.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.DragDropEnabled.OverrideDefault, value, nameof(DragDropEnabledOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// Never show shortened file names
        /// </summary>
        public bool AlwaysShowFullFileNames
        {
            get => PortalSettings[s => s.AlwaysShowFullFileNames];
            set => UpdateSetting(ThisPortal.ItemSettings.AlwaysShowFullFileNames, value);
        }

        /// <summary>
        /// Is the AlwaysShowFullFileNames setting overridden
        /// </summary>
        public bool AlwaysShowFullFileNamesOverridden
        {
            get => ThisPortal.ItemSettings.AlwaysShowFullFileNames.OverrideDefault ?? false;
            set => SetProperty(ref ThisPortal.ItemSettings.AlwaysShowFullFileNames.OverrideDefault, value, nameof(AlwaysShowFullFileNamesOverridden), nameof(PortalSettings));
        }

        /// <summary>
        /// All possile portal content area font size options
        /// </summary>
        public List<double> FontSizes { get; } = new()
        {
            8,
            12,
            14,
            16,
            18,
            24,
            36,
            48,
            72
        };

        /// <summary>
        /// All possible icon size options
        /// </summary>
        public Dictionary<string, int> IconSizes { get; } = new()
        {
            { "s", 16 },
            { "s+", 24 },
            { "m", 32 },
            { "m+", 48 },
            { "l", 64 },
            { "l+", 96 },
            { "xl", 128 },
            { "xl+", 256 },
            { "Thumbnails", 512 },
        };

        /// <summary>
        /// All possible portal header dock positions and their localized labels
        /// </summary>
        public Dictionary<string, Dock> HeaderPositions { get; } = new()
        {
            { Resources.HeaderPositionLeftLabel, Dock.Left},
            { Resources.HeaderPositionTopLabel, Dock.Top},
            { Resources.HeaderPositionRightLabel, Dock.Right},
            { Resources.HeaderPositionBottomLabel, Dock.Bottom}
        };
        /// <summary>
        /// All possible background image stretch modes and their localized labels
        /// </summary>
        public Dictionary<string, Stretch> ImageStretch { get; } = new()
        {
            { Resources.ImageStretchNoneLabel, Stretch.None },
            { Resources.ImageStretchFillLabel, Stretch.Fill },
            { Resources.ImageStretchStretchLabel, Stretch.Uniform },
            { Resources.ImageStretchStretchFillLabel, Stretch.UniformToFill}
        };
        /// <summary>
        /// All possible background image tile modes and their localized labels
        /// </summary>
        public Dictionary<string, TileMode> TileModes { get; } = new()
        {
            { Resources.TileModeFlipXY, TileMode.FlipXY},
            { Resources.TileModeFlipX, TileMode.FlipX},
            { Resources.TileModeFlipY, TileMode.FlipY},
            { Resources.TileModeTile, TileMode.Tile}
        };


        /// <summary>
        /// Is this portal's window loaded yet
        /// </summary>
        public bool Loaded { get; set; }

        /// <summary>
        /// Determines whether the override buttons/controls should be shown
        /// </summary>
        public bool ShowOverrideButtons { get; } = false;

        /// <summary>
        /// The title of this portal (ex: "Portals - {this}")
        /// </summary>
        public string Title { get; private set; } = "";

        /// <summary>
        /// Portals start expanded; this state is kept only in the view model, not in the portal
        /// model.
        /// </summary>
        private bool _isExpanded = true;
        /// <summary>
        /// Is this portal expanded or minimized (has no content area visible)
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        /// <summary>
        /// Backed by a field so bindings are notified when a refresh starts or ends.
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// Is this portal in the process of refreshing
        /// </summary>
        public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }

        /// <summary>
        /// The height of the portal header plus its border thickness
        /// </summary>
        public double HeaderHeightPlusBorderThickness => HeaderHeight + BorderThickness;

        /// <summary>
        /// The total height added by the portal header and border thickness
        /// </summary>
        public double WindowChromeHeight => (HeaderHidden ? 0 : HeaderHeightPlusBorderThickness) + BorderThickness;

        /// <summary>
        /// Gets the content height if using custom sort order, otherwise the entire window height
        /// </summary>
        public double ContentHeight => CustomSortOrderEnabled ? Height - WindowChromeHeight : Height;

        /// <summary>
        /// The portal items which are currently selected
        /// </summary>
        public List<PortalItemViewModel> SelectedItems => Items.Where(i => i.IsSelected).ToList();

        /// <summary>
        /// Is custom sort edit mode enabled
        /// </summary>
        public bool CustomSortEditModeEnabled { get; set; } = false;

        /// <summary>
        /// The window of this portal
        /// </summary>
        public Window ThisWindow { get; private set; }

        /// <summary>
        /// The text to display in the portal item rename textbox
        /// </summary>
        public string RenameTextBoxText { get; set; }

        /// <summary>
        /// Is this portal in error mode
        /// </summary>
        public bool IsError { get; set; } = false;

        /// <summary>
        /// Portal item text filter
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// All the portal items listed in this portal
        /// </summary>
        public ObservableCollection<PortalItemViewModel> Items { get; set; } = new();

        /// <summary>
        /// A collection view of <see cref="Items"/> for filtering purposes
        /// </summary>
        public ICollectionView ItemsCollectionView
        {
            // Set only from within this class, after the items collection exists.
            get; private set;
        }

        /// <summary>
        /// The backing model
        /// </summary>
        public Portal ThisPortal { get; set; }

        /// <summary>
        /// Constructs a new view model from a given model
        /// </summary>
        /// <param name="portal">The model to use</param>
        /// <param name="serviceProvider">The service provider</param>
        public PortalWindowViewModel(Portal portal, ServiceProvider serviceProvider)
        {
            // Set the model
            ThisPortal = portal;

            // Setup commands

            // Window initial load
            WindowLoadedCommand = new(w => Initialize(w));

            // When the window gets keyboard focus
            WindowGotKeyboardFocusCommand = new(() => { });

            // When the window gets logical focus
            WindowGotLogicalFocusCommand = new(() => 
            {
                /* For some reason the dispatcher gets the name from the PortalsPortalItem view instead of PortalSecondaryWindow view on keyboard arrowing
                   so we use this to update it manually. Apparently there's no way to fix this without using custom behaviors and I don't really want to
                   involve this extra complexity.
                */
                foreach (PortalItemViewModel item in Items)
                    item.NotifyPropertyChanged(nameof(item.Name));
            });


            // Sorting commands
            // Regular sorting options (this is simple, just assign the correct value to the 'SortType' property)
            SortByNameCommand = new(() => SortType = PortalSortType.Name);
            // Each sort command only sets the sort type; reordering follows from that change.
            SortByLastModifiedDateCommand = new(() => SortType = PortalSortType.LastModifiedDate);
            SortByFileSizeCommand = new(() => SortType = PortalSortType.Size);
            SortByCreationDateCommand = new(() => SortType = PortalSortType.CreationDate);
            SortByTypeCommand = new(() => SortType = PortalSortType.Type);


            // Right-click menu commands

            // Refresh/reconnect
            ReconnectPortalCommand = new(() => 
            {
                // Clear the error status
                ThisPortal.IsError = false;

                // Load contents again
                ThisPortal.RefreshContents();
            });

            // Open the customization window
            CustomizePortalCommand = new(() => App.PortalModifierWindow(this));

            // Close portal
            // (tiny note: "prompt" is true by default)
            ClosePortalCommand = new(() => ClosePortal());

            // Hide portal
            HidePortalCommand = new(() => 
            {
                // Save the portal's hidden state
                ThisPortal.IsHidden = true;

                // Remove this portal from the open portals
                MainWindow._portals.Remove(ThisPortal.PortalFolderName);

                // Close portal
                Close();
            });

            // Lock/unlock portal
            ToggleLockedCommand = new(() => IsLocked = !IsLocked);
            
            // Expand/minimize portal
            ExpandMinimizeCommand = new(() => IsExpanded = !IsExpanded);


            // Header commands
            // Portal was dragged/moved
            PortalContentsChangedCommand = new(() => SaveToJson());

            // Move header (window)
            HeaderMouseMoveCommand = new(e => HeaderMouseMove(e));

            // Portal window mouse down
            PortalContentBackgroundMouseMove = new(e => PortalContentMouseMove(e));

            // If the content area lost keyboard focus
            PortalContentLostKeyboardFocusCommand = new(e =>
            {
                // If the focus left the application
                if (e.NewFocus == null)
                    // Clear selected items
                    UnselectAll();
            });

            // If the content area was clicked
            PortalContentMouseLeftButtonDownCommand = new(e =>
            {
                // If this is a single click
                if (e.ClickCount == 1)
                {
                    // If clicking on the background, unselect all items
                    if (e.OriginalSource is Grid or ScrollViewer)
                    {
                        // Only a single click on the empty background clears the selection, so
                        // clicks on items keep it.
                        UnselectAll();
                    }
                }
            });


            // Custom file sorting commands
            // Start custom sorting
            EnableCustomSortEditModeCommand = new(() => 
            {
                // If the portal was successfully converted to custom sort enabled
                if (ThisPortal.ToggleCustomSortOrderEnabled())
                {
                    // Refresh the portal
                    RefreshPortal(true, false);

                    // Enter custom sort edit mode
                    CustomSortEditModeEnabled = true;
                }
            });

            // Save order and stop editing
            ExitCustomSortEditModeCommand = new(() =>
            {
                // Save the JSON file
                SaveToJson();

                // Refresh the portal contents
                RefreshPortal(false, false);

                // Exit edit mode
                CustomSortEditModeEnabled = false;
            });


            // Windows menu options

            // Open selected items (files/folders/links)
            OpenSelectedFilesCommand = new(() => OpenItems(SelectedItems.Select(i => i.ThisItem.Path).ToArray(), ThisPortal.PortalFolderPath));

            // Show the windows right-click context menu
            ShowWindowsContextMenuCommand = new(o =>
            {
                // Get a screen-relative position
                Point relativePoint = o.PointToScreen(new Point(0, 0));

                // If there are items selected
                if (SelectedItems.Any())
                {
                    // Open the context menu
                    ShowWindowsContextMenu(SelectedItems, new((int)relativePoint.X, (int)relativePoint.Y));
                }
                // Are no items selected
                else
                {
                    // Open the context menu
                    ShowWindowsContextMenu(new List<PortalItemViewModel>(), new((int)relativePoint.X, (int)relativePoint.Y));
                }
            });

            // Show selected item properties
            ShowItemPropertiesCommand = new(() => ShowItemProperties(SelectedItems.Select(i => i.ThisItem.Path).ToArray(), ThisPortal.PortalFolderPath));

            // Delete selected item(s)
            DeleteSelectedItemsCommand = new(() => DeleteItems(SelectedItems.Select(i => i.ThisItem.Path).ToArray(), ThisPortal.PortalFolderPath));

            // Copy selected item(s)
            CopySelectedFilesCommand = new(() => CopyItems(SelectedItems.Select(i => i.ThisItem.Path).ToArray(), ThisPortal.PortalFolderPath));

            // Cut selected item(s)
            CutSelectedFilesCommand = new(() => CutItems(SelectedItems.Select(i => i.ThisItem.Path).ToArray(), ThisPortal.PortalFolderPath));

            // Paste the clipboard to this portal
            PasteCommand = new(() => Paste());

            // Refresh the portal contents
            RefreshPortalCommand = new(() => { if (!ThisPortal.IsError) RefreshPortal(CustomSortEditModeEnabled); });

            // Open this portal as a folder in File Explorer
            OpenPortalFolderCommand = new(() => Process.Start(new ProcessStartInfo(ThisPortal.PortalFolderPath) { UseShellExecute = true }));

            // Create a new "New Folder.ext" folder in this portal
            NewFolderCommand = new(() => NewFolder());

            // Rename the selected files
            RenameSelectedFileCommand = new(() => { if (SelectedItems.Count == 1) SelectedItems[0].RenameCommand.Execute(); });


            // Header commands
            // If the mouse went up on the portal header
            PortalHeaderMouseUpCommand = new(() => { if (ClickHeaderToExpandMinimize) IsExpanded = !IsExpanded; });
            
            // Rename this portal and its associated folders
            RenamePortalCommand = new(() => RenamePortal());


            // Other commands
            // Enter/'Return'/pressed the 'Enter' key
            PortalContentKeyDownCommand = new(e =>
            {
                // If the user presses enter
                if (e.Key == Key.Enter)
                {
                    // Open selected files
                    OpenSelectedFilesCommand.Execute();

                    // Handled
                    e.Handled = true;
                }
            });

            // Reset all portal settings to defaults
            ResetAllSettingsCommand = new(() => 
            {
                // Clear all settings
                ThisPortal.ItemSettings.Clear();

                // Notify changed
                UpdatePortal();

                // Call 'SortByName' to refresh the settings
                SortByNameCommand.Execute();

                // Refresh the portal to apply the settings
                if (!ThisPortal.IsError) ThisPortal.RefreshContents();

                // Save changes
                ThisPortal.SaveToJson();
                // Both the model and the view model save, so each writes its own part of the
                // portal state.
                SaveToJson();
            });


            // Mouse event handling

            // If the mouse entered the window
            WindowMouseEnterCommand = new(e =>
            {
                // If are dragging windows around
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Cancel window drag
                    MainWindow.DragWindow = null;
                }
            });


            // Background image selection
            // Pick an image for the header background
            SelectHeaderBackgroundImageCommand = new(() =>
            {
                // The chosen file goes through the path setter, which checks that it exists and
                // turns the image background on.
                Microsoft.Win32.OpenFileDialog dialog = new() { Filter = "Image files|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*" };
                if (dialog.ShowDialog() == true)
                    HeaderBackgroundImagePath = dialog.FileName;
            });

            // Pick an image for the content background
            SelectContentBackgroundImageCommand = new(() =>
            {
                // Same flow as the header image picker, for the content area.
                Microsoft.Win32.OpenFileDialog dialog = new() { Filter = "Image files|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*" };
                if (dialog.ShowDialog() == true)
                    ContentBackgroundImagePath = dialog.FileName;
            });

            // Search the portal items
            SearchPortalCommand = new(() => SearchPortal());
        }
    }
}
