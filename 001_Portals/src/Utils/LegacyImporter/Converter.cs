using Portals.Model;
using Portals.Model.Enum;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using Drawing = System.Drawing;

namespace Portals.Utils.LegacyImporter
{
    /// <summary>
    /// Converts <c>PortalsMVVM</c>/portals-prev portal-related data to <c>Portals</c>/portals-new equivalents
    /// </summary>
    static class Converter
    {
        /// <summary>
        /// Converts portals-prev <see cref="PortalsMVVM.Model.PortalSortType"/> to a portals-new <see cref="PortalSortType"/>
        /// </summary>
        /// <param name="portalSortType">The portals-prev sort type to convert from</param>
        /// <returns>The converted <see cref="PortalSortType"/> value</returns>
        public static PortalSortType OldStylePortalSortTypeToNewStyle(PortalsMVVM.Model.PortalSortType portalSortType)
        {
            switch (portalSortType)
            {
                case PortalsMVVM.Model.PortalSortType.LastModifiedDate:
                    return PortalSortType.LastModifiedDate;
                case PortalsMVVM.Model.PortalSortType.Size:
                    return PortalSortType.Size;
                case PortalsMVVM.Model.PortalSortType.CreationDate:
                    return PortalSortType.CreationDate;
                case PortalsMVVM.Model.PortalSortType.Type:
                    return PortalSortType.Type;
                case PortalsMVVM.Model.PortalSortType.Random:
                    return PortalSortType.Random;
                default:
                    return PortalSortType.Name;
            }
        }


        /// <summary>
        /// Converts a portals-prev <see cref="PortalsMVVM.Model.PortalItem"/> to a portals-new <see cref="PortalItem"/>
        /// </summary>
        /// <param name="oldPortalItem">The portals-prev portal item to convert from</param>
        /// <returns>The converted <see cref="PortalItem"/></returns>
        public static PortalItem OldStylePortalItemToNewStyle(PortalsMVVM.Model.PortalItem oldPortalItem)
        {
            if (oldPortalItem == null)
                return new PortalItem();

            return new PortalItem()
            {
                Path = oldPortalItem.DesktopPath,
                DisplayName = oldPortalItem.DisplayName,
                FileExtension = oldPortalItem.FileExtension,
                FileSize = oldPortalItem.FileSize,
                LastModifiedDate = oldPortalItem.LastModifiedDate,
                CreationDate = oldPortalItem.CreationDate,
                IsFolder = oldPortalItem.IsFolder,
                IsURL = oldPortalItem.IsURL,
                IsHidden = oldPortalItem.IsHidden,
                IsSystem = oldPortalItem.IsSystem,
                SourceType = (SourceType?)(int?)oldPortalItem.SourceType,
                DragAndDropFolder = oldPortalItem.DragAndDropFolder,
                IconPath = oldPortalItem.IconPath,
                URLPath = oldPortalItem.URLPath,
                Thumbnail = oldPortalItem.Thumbnail
            };
        }

        /// <summary>
        /// Converts portals-prev portal settings to a portals-new <see cref="Settings"/> model
        /// </summary>
        /// <param name="oldSettings">The portals-prev settings to convert from</param>
        /// <param name="globalSettings">The portals-prev global settings to convert from</param>
        /// <returns>The converted <see cref="Settings"/></returns>
        public static Settings OldStylePortalSettingsToNewStyle(PortalsMVVM.Model.DefaultPortalSettings oldSettings,
            PortalsMVVM.GlobalSettings globalSettings)
        {
            PortalsMVVM.Model.DefaultPortalSettings oldStyleSettings = oldSettings ?? new PortalsMVVM.Model.DefaultPortalSettings();
            PortalsMVVM.GlobalSettings oldStyleGlobalSettings = globalSettings ?? new PortalsMVVM.GlobalSettings();
            ThemeSettings oldStyleColorSettings = oldStyleSettings.ColorSettings ?? new ThemeSettings();






            // Convert all possible settings
            return new Settings()
            {
                CornerRadius = oldStyleColorSettings.CornerRadius ??
                                oldStyleGlobalSettings.CornerRadius,


                BorderThickness = oldStyleColorSettings.BorderThickness ??
                                  oldStyleGlobalSettings.BorderThickness,

                BorderColor = oldStyleColorSettings.BorderColor ??
                                    Color.FromArgb(
                                                     oldStyleGlobalSettings.BorderColor.R,
                                                     oldStyleGlobalSettings.BorderColor.G,
                                                     oldStyleGlobalSettings.BorderColor.B).ToHTMLHex(),


                HeaderDock = oldStyleColorSettings.HeaderDock ?? (Enum.TryParse(oldStyleGlobalSettings.HeaderPosition, false,
                    out Dock position) ? position : Dock.Top),

                HeaderFont = oldStyleColorSettings.HeaderFont ?? oldStyleGlobalSettings.HeaderFontFamily,
                HeaderFontSize = oldStyleColorSettings.HeaderFontSize ?? oldStyleGlobalSettings.HeaderFontSize,
                HeaderFontStyle = oldStyleColorSettings.HeaderFontStyle ?? oldStyleGlobalSettings.HeaderFontStyle,

                HeaderTextDropShadowEffect = oldStyleColorSettings.HeaderTextDropShadowEffect ??
                (oldStyleGlobalSettings.HeaderTextDropShadowEffects ?? false),


                CenterTitle = oldStyleColorSettings.CenterTitle ??
                (oldStyleGlobalSettings.CenterTitle ?? false),

                HeaderHeight = oldStyleColorSettings.HeaderHeight ??
                                oldStyleGlobalSettings.HeaderHeight,

                HeaderBackgroundColor = oldStyleColorSettings.HeaderColor ??
                                Color.FromArgb(
                                                 oldStyleGlobalSettings.HeaderColor.R,
                                                 oldStyleGlobalSettings.HeaderColor.G,
                                                 oldStyleGlobalSettings.HeaderColor.B).ToHTMLHex(),

                UseImageAsHeaderBackground = oldStyleColorSettings.UseImageAsHeaderBackground ??
                                (oldStyleGlobalSettings.UseImageAsHeaderBackground ?? false),

                HeaderBackgroundImagePath = oldStyleColorSettings.HeaderBackgroundImagePath ??
                                            oldStyleGlobalSettings.ImageSourcePath,


                UseImageAsContentBackground = oldStyleColorSettings.UseImageAsContentBackground ??
                (oldStyleGlobalSettings.UseImageAsContentBackground ?? false),

                ContentBackgroundImageStretch = oldStyleColorSettings.ContentBackgroundImageStretch ??
                (System.Windows.Media.Stretch?)(int?)oldStyleGlobalSettings.ContentBackgroundImageStretch,

                ContentBackgroundImageTileMode = oldStyleColorSettings.ContentBackgroundImageTileMode ??
                (System.Windows.Media.TileMode?)(int?)oldStyleGlobalSettings.ContentBackgroundImageTileMode,

                ContentBackgroundImageTileSizeX = oldStyleColorSettings.ContentBackgroundImageTileSizeX ??
                                                   oldStyleGlobalSettings.ContentBackgroundImageTileSize.Width,

                ContentBackgroundImageTileSizeY = oldStyleColorSettings.ContentBackgroundImageTileSizeY ?? 
                                                   oldStyleGlobalSettings.ContentBackgroundImageTileSize.Height,

                ContentBackgroundImagePath = oldStyleColorSettings.ContentBackgroundImagePath ?? 
                                             oldStyleGlobalSettings.ContentBackgroundImagePath,

                HeaderForegroundColor = oldStyleColorSettings.HeaderForegroundColor ??
                                Color.FromArgb(
                                                 oldStyleGlobalSettings.HeaderForegroundColor.R,
                                                 oldStyleGlobalSettings.HeaderForegroundColor.G,
                                                 oldStyleGlobalSettings.HeaderForegroundColor.B).ToHTMLHex(),

                ContentBackgroundColor = oldStyleColorSettings.PortalBackgroundColor ??
                                Color.FromArgb(
                                                 oldStyleGlobalSettings.PortalBackgroundColor.R,
                                                 oldStyleGlobalSettings.PortalBackgroundColor.G,
                                                 oldStyleGlobalSettings.PortalBackgroundColor.B).ToHTMLHex(),

                HideScrollBarOnPortals = oldStyleColorSettings.HideContentAreaScrollBars ??
                (oldStyleGlobalSettings.HideScrollBarOnPortals ?? false),

                HeaderHidden = oldStyleColorSettings.HideHeader ?? 
                (oldStyleGlobalSettings.HideHeader ?? false),

                ShowLockUnlockOnHeader = oldStyleGlobalSettings.ShowLockUnlockButtonOnPortalHeader ?? false,

                ShowSearchButtonOnHeader = oldStyleGlobalSettings.ShowSearchButtonOnPortalHeader ?? false,

                ShowCustomizationMenuOnHeader = oldStyleGlobalSettings.ShowCustomizationMenuOnPortalHeader ?? false,

                ShowExpandMinimizeButtonOnHeader = oldStyleGlobalSettings.ShowExpandMinimizeButtonOnPortalHeader ?? false,

                ShowMenuIconOnHeader = oldStyleGlobalSettings.ShowMenu ?? false,

                HidePortalNameOnHeader = oldStyleGlobalSettings.HidePortalTitle ?? false,

                ShowSystemFiles = oldStyleColorSettings.ShowSystemFiles ??
                (oldStyleGlobalSettings.ShowSystemFiles ?? false),

                ShowHiddenFilesAndFolders = oldStyleColorSettings.ShowHiddenFilesAndFolders ??
                (oldStyleGlobalSettings.ShowHiddenFilesAndFolders ?? false),

                ShowHiddenFilesTransparent = oldStyleColorSettings.ShowHiddenFilesTransparent ??
                (oldStyleGlobalSettings.ShowHiddenFilesTransparent ?? false),

                ContentFont = oldStyleColorSettings.ContentFont ?? oldStyleGlobalSettings.ContentFontFamily,
                ContentFontSize = oldStyleColorSettings.ContentFontSize ?? oldStyleGlobalSettings.ContentFontSize,
                ContentFontStyle = oldStyleColorSettings.ContentFontStyle ?? oldStyleGlobalSettings.ContentFontStyle,

                ContentForegroundColor = oldStyleColorSettings.ContentForegroundColor ??
                                Color.FromArgb(
                                                 oldStyleGlobalSettings.ContentForegroundColor.R,
                                                 oldStyleGlobalSettings.ContentForegroundColor.G,
                                                 oldStyleGlobalSettings.ContentForegroundColor.B).ToHTMLHex(),


                ContentTextDropShadowEffect = oldStyleColorSettings.ContentTextDropShadowEffect ??
                (oldStyleGlobalSettings.TextDropShadowEffects ?? false),

                IconSize = oldStyleColorSettings.IconSize ??
                            oldStyleGlobalSettings.IconSize,

                ShowFileExtensions = oldStyleColorSettings.ShowFileExtensions ??
                (oldStyleGlobalSettings.ShowFileExtensions ?? false),

                HideLinkUrl = oldStyleColorSettings.HideLinkUrl ??
                (oldStyleGlobalSettings.HideLinkUrl ?? false),

                ItemMargin = oldStyleColorSettings.ItemMargin ??
                            oldStyleGlobalSettings.ItemMargin,

                IconTextSpacing = oldStyleColorSettings.IconTextSpacing ??
                            oldStyleGlobalSettings.IconTextSpacing,

                ItemTextHeight = oldStyleColorSettings.ItemTextHeight ??
                            oldStyleGlobalSettings.ItemTextHeight,

                ItemWidthMultiplier = oldStyleColorSettings.ItemWidthMultiplier ??
                            oldStyleGlobalSettings.ItemWidthMultiplier,

                ClickHeaderToExpandMinimize = oldStyleColorSettings.ClickHeaderToExpandMinimize ??
                (oldStyleGlobalSettings.ClickHeaderToExpandMinimize ?? false),

                AllowDragMovePortalFromContentArea = oldStyleColorSettings.AllowDragMovePortalFromContentArea ??
                (oldStyleGlobalSettings.AllowDragMovePortalFromContentArea ?? false),

                AutoExpandMinimizeOnHover = oldStyleColorSettings.AutoExpandMinimizeOnHover ??
                (oldStyleGlobalSettings.AutoExpandMinimizeOnHover ?? false),

                ShowFullFileNameOnSelection = oldStyleColorSettings.ShowFullFileNameOnSelection ??
                (oldStyleGlobalSettings.ShowFullFileNameOnSelection ?? false),


                EnableAnimations = oldStyleColorSettings.EnableAnimations ??
                (oldStyleGlobalSettings.EnableAnimations ?? false),

                ExpandMinimizeAnimationDuration = oldStyleColorSettings.ExpandMinimizeAnimationDuration ??
                            oldStyleGlobalSettings.ExpandMinimizeAnimationDuration,

                ExpandMinimizeAnimationEase = oldStyleColorSettings.ExpandMinimizeAnimationEase ?? 
                oldStyleGlobalSettings.ExpandMinimizeAnimationEase,

                UseDisplayName = oldStyleColorSettings.UseDisplayName ?? (oldStyleGlobalSettings.UseDisplayName ?? false),

                DragDropEnabled = oldStyleColorSettings.DragDropEnabled ?? (oldStyleGlobalSettings.DragDropEnabled ?? false),

                AlwaysShowFullFileNames = oldStyleColorSettings.AlwaysShowFullFileNames ??
                (oldStyleGlobalSettings.AlwaysShowFullFileNames ?? false),
            };
        }

        /// <summary>
        /// Converts portals-prev global settings and a portals-new license to a portals-new <see cref="AppSettings"/>
        /// </summary>
        /// <param name="globalSettings">The portals-prev global settings to convert from</param>
        /// <param name="licenseToUpdate">The portals-new license to update to</param>
        /// <returns>The converted <see cref="AppSettings"/></returns>
        public static AppSettings OldStyleAppSettingsToNewStyle(PortalsMVVM.GlobalSettings globalSettings, Model.License licenseToUpdate)
        {
            PortalsMVVM.GlobalSettings oldGlobalSettings = globalSettings ?? new PortalsMVVM.GlobalSettings();
            return new()
            {
                // License data
                License = licenseToUpdate,


                // Other
                GeneratePortalNameFromFolderName = oldGlobalSettings.UsePortalFolderNameAsPortalName ?? true,


                // APIHandler
                RemindMeLaterTime = new()
                {
                    PortalsUpdater = oldGlobalSettings.RemindMeLaterTime ?? 0
                },
                AutoUpdates = oldGlobalSettings.AutoUpdates ?? false,


                // ConfigManager
                HideOnStartUp = oldGlobalSettings.HideOnStartUp ?? false,
#if PREVIEWCHANNEL
                IsPreviewVersion = oldGlobalSettings.IsPreviewChannel ?? true,
#else
                IsPreviewVersion = false,
#endif

                // ExplorerChangeUI
                IsExplorerLock = oldGlobalSettings.LockPortalsOnStartUp ?? false,
                ClickTimeForDoubleClick = oldGlobalSettings.ClickTimeForDoubleClick ?? 0.5,


                // FileHandler
                PathsToLinksFolder = new() { oldGlobalSettings.PathsToLinksFolder ?? @$"{Settings.UserProfilePath}\Desktop\" },
                PathsToFilesFolders = new() { oldGlobalSettings.PathsToFilesFolders ?? @$"{Settings.UserProfilePath}\Desktop\" },
                IconPath = oldGlobalSettings.IconPath ?? @$"{Global.DataPath.Replace(@"\", "/")}/Temp Files/favicon.ico",


                // Global
                ExplorerMax = (double)(oldGlobalSettings.ExplorerMax ?? 0),
                PortalOpacity = oldGlobalSettings.PortalOpacity ?? 0.88,
                FileSystemWatcherIdleTime = oldGlobalSettings.FileSystemWatcherIdleTime ?? 1500,

                
                // New macSort option
                SortMacIconsMode = true
            };
        }
    }
}
