/*
 * Converts settings and portals from the older PortalsMVVM model into the current model types.
 * Application settings are copied field by field, and the default portal Settings are built from
 * the old default portal settings merged with global behaviour fields. As a side effect, the
 * license key and flag are written into the license object passed in. Each portal is rebuilt with
 * its geometry, state, sort type and custom item order. It then gets its own Settings from its old
 * custom settings plus the same global fields. A fixed set of appearance settings is flagged as
 * overridden when the old portal marked its settings as overridden.
 */
using System.Collections.Generic;
using Portals.Model;
using Portals.Model.Enum;

namespace Portals.Utils.LegacyImporter
{
    static class Converter
    {
        /// <summary>
        /// globalSettings is read immediately and must not be null. licenseToUpdate is modified in
        /// place rather than returned, so the caller's license object carries the imported key and
        /// flag afterwards.
        /// </summary>
        public static AppSettings OldStyleAppSettingsToNewStyle(PortalsMVVM.GlobalSettings globalSettings, License licenseToUpdate)
        {
            AppSettings appSettings = new AppSettings();
            appSettings.AutoUpdate.Value = globalSettings.AutoUpdate;
            appSettings.RemindAt.Value = globalSettings.RemindAt;
            appSettings.DefaultFolderPickerFolder.Value = globalSettings.NewPortalLocation;
            appSettings.LaunchOnStartup.Value = globalSettings.LaunchOnStartup;
            appSettings.PromptBeforeClosingPortal.Value = globalSettings.PromptBeforeClosingPortal;
            appSettings.ShiftDeleteToSkipRecycleBin.Value = globalSettings.ShiftDeleteToSkipRecycleBin;

            // Global settings are passed along so that the default portal settings also carry the
            // app-wide behaviour fields, not just the appearance ones.
            appSettings.PortalSettings = OldStylePortalSettingsToNewStyle(globalSettings.DefaultPortalSettings, globalSettings);

            //License
            licenseToUpdate.LicenseKey = globalSettings.LicenseKey;
            licenseToUpdate.IsLicensed = globalSettings.IsLicensed;

            return appSettings;
        }

        public static Portal OldStylePortalToNewStyle(PortalsMVVM.Model.Portal oldPortal, PortalsMVVM.GlobalSettings globalSettings)
        {
            var portal = new Portal(oldPortal.PortalPath);
            portal.PortalPath.Value = oldPortal.PortalPath;
            portal.CustomSortOrderEnabled.Value = oldPortal.CustomSortOrderEnabled;
            portal.IsLocked.Value = oldPortal.IsLocked;
            portal.Width.Value = oldPortal.Width;
            portal.Height.Value = oldPortal.Height;
            // The old model stored visibility and the new one stores hiddenness, so the flag is
            // inverted. For example, IsVisible true becomes IsHidden false.
            portal.IsHidden.Value = !oldPortal.IsVisible;
            // The old enum is mapped value by value rather than cast, so differing numeric values
            // between the two enums cannot mismatch.
            portal.SortType.Value = OldStylePortalSortTypeToNewStyle(oldPortal.SortType);
            portal.IsMinimized.Value = oldPortal.IsMinimized;
            portal.PositionTop.Value = oldPortal.PositionTop;
            portal.PositionLeft.Value = oldPortal.PositionLeft;

            List<PortalItem> sortOrder = new List<PortalItem>();
            // Items are converted in their existing order, so the custom arrangement survives the
            // import.
            foreach (var item in oldPortal.CustomSortOrder)
            {
                sortOrder.Add(OldStylePortalItemToNewStyle(item));
            }
            portal.CustomSortOrder.Value = sortOrder;

            // Each portal gets its own Settings instance. When the old portal had no custom
            // settings, the appearance fields keep the defaults of a new Settings, while the
            // global fields are still copied.
            portal.Settings = OldStylePortalSettingsToNewStyle(oldPortal.CustomSettings, globalSettings);
            // Header position and header visibility were per-portal fields in the old model. They
            // are set here whatever the overridden flag says.
            portal.Settings.HeaderDock.Value = oldPortal.TitlebarPosition;
            portal.Settings.HeaderHidden.Value = oldPortal.TitleBarHidden;

            // Only these eleven appearance settings are flagged, matching the fields copied from
            // the old per-portal settings. The header position, header visibility and every
            // global-behaviour field keep the IsOverridden state that Settings gives them.
            if (oldPortal.SettingsOverridden)
            {
                //IconSize, HeaderBackgroundColor, HeaderForegroundColor, ContentBackgroundColor, ContentForegroundColor, ShowFileExtensions, HideLinkUrl, CornerRadius, BorderThickness, BorderColor, CenterTitle
                portal.Settings.IconSize.IsOverridden = true;
                portal.Settings.HeaderBackgroundColor.IsOverridden = true;
                portal.Settings.HeaderForegroundColor.IsOverridden = true;
                portal.Settings.ContentBackgroundColor.IsOverridden = true;
                portal.Settings.ContentForegroundColor.IsOverridden = true;
                portal.Settings.ShowFileExtensions.IsOverridden = true;
                portal.Settings.HideLinkUrl.IsOverridden = true;
                portal.Settings.CornerRadius.IsOverridden = true;
                portal.Settings.BorderThickness.IsOverridden = true;
                portal.Settings.BorderColor.IsOverridden = true;
                portal.Settings.CenterTitle.IsOverridden = true;
            }

            return portal;
        }

        /// <summary>
        /// Either argument may be null, and each group of fields is copied only when its source
        /// exists. For example, a null oldSettings with non-null globalSettings yields default
        /// appearance values but imported behaviour, font and animation values.
        /// </summary>
        public static Settings OldStylePortalSettingsToNewStyle(PortalsMVVM.Model.DefaultPortalSettings oldSettings, PortalsMVVM.GlobalSettings globalSettings)
        {
            Settings settings = new Settings();

            if (oldSettings != null)
            {
                settings.IconSize.Value = oldSettings.IconSize;
                settings.HeaderBackgroundColor.Value = oldSettings.TitleBarColor;
                settings.HeaderForegroundColor.Value = oldSettings.TitleBarForegroundColor;
                settings.ContentBackgroundColor.Value = oldSettings.ContentAreaColor;
                settings.ContentForegroundColor.Value = oldSettings.ContentAreaForegroundColor;
                settings.ShowFileExtensions.Value = oldSettings.ShowFileExtensions;
                settings.HideLinkUrl.Value = oldSettings.HideLinkUrl;
                settings.CornerRadius.Value = oldSettings.CornerRadius;
                settings.BorderThickness.Value = oldSettings.BorderThickness;
                settings.BorderColor.Value = oldSettings.BorderColor;
                settings.CenterTitle.Value = oldSettings.CenterTitle;
            }

            if (globalSettings != null)
            {
                settings.AllowDragMovePortalFromContentArea.Value = globalSettings.AllowDragMovePortalFromContentArea;
                settings.AutoExpandMinimizeOnHover.Value = globalSettings.AutoExpandMinimizeOnHover;
                settings.AutoMinimizeWhenFocusIsLost.Value = globalSettings.AutoMinimizeWhenFocusIsLost;
                // The old model's TitleBar names correspond to Header in the new model throughout
                // this block.
                settings.ClickHeaderToExpandMinimize.Value = globalSettings.ClickTitleBarToExpandMinimize;

                settings.ContentFont.Value = globalSettings.ContentAreaFont;
                settings.ContentFontSize.Value = globalSettings.ContentAreaTextSize;
                // The old font face is split into weight, style and stretch to form a
                // FontSettings.
                settings.ContentFontStyle.Value = new FontSettings(globalSettings.ContentAreaFontFace.Weight, globalSettings.ContentAreaFontFace.Style, globalSettings.ContentAreaFontFace.Stretch);
                settings.ContentTextDropShadowEffect.Value = globalSettings.ContentAreaDropShadowEffect;

                settings.EnableAnimations.Value = globalSettings.EnableAnimations;
                settings.ExpandMinimizeAnimationDuration.Value = globalSettings.ExpandMinimizeAnimationDuration;
                settings.ExpandMinimizeAnimationEase.Value = globalSettings.ExpandMinimizeAnimationEase;

                settings.HeaderFont.Value = globalSettings.ContentAreaFont;
                settings.HeaderFontSize.Value = globalSettings.ContentAreaTextSize;
                // The header style is taken from the old title bar font face.
                settings.HeaderFontStyle.Value = new FontSettings(globalSettings.TitleBarFontFace.Weight, globalSettings.TitleBarFontFace.Style, globalSettings.TitleBarFontFace.Stretch);
                settings.HeaderTextDropShadowEffect.Value = globalSettings.TitleBarDropShadowEffect;

                settings.HeaderHeight.Value = globalSettings.TitleBarHeight;
                settings.HidePortalNameOnHeader.Value = globalSettings.HidePortalNameOnTitleBar;
                settings.HideScrollBarOnPortals.Value = globalSettings.HideScrollBarOnPortals;

                settings.ShowCustomizationMenuOnHeader.Value = globalSettings.ShowCustomizationMenuOnTitleBar;
                settings.ShowExpandMinimizeButtonOnHeader.Value = globalSettings.ShowExpandMinimizeButtonOnTitleBar;
                settings.ShowLockUnlockOnHeader.Value = globalSettings.ShowLockUnlockOnTitleBar;
                settings.ShowMenuIconOnHeader.Value = globalSettings.ShowMenuIconOnTitleBar;

                settings.ShowFullFileNameOnSelection.Value = globalSettings.ShowFullFileNameOnSelection;
                settings.ShowHiddenFilesAndFolders.Value = globalSettings.ShowHiddenFilesAndFolders;
                settings.ShowHiddenFilesTransparent.Value = globalSettings.ShowHiddenFilesTransparent;
            }

            return settings;
        }

        public static PortalItem OldStylePortalItemToNewStyle(PortalsMVVM.Model.PortalItem oldPortalItem)
        {
            // Only the full path and the directory flag carry over from an old item.
            return new PortalItem(oldPortalItem.FullPath, oldPortalItem.IsDirectory);
        }

        /// <summary>
        /// The five known sort types map one to one, and any other value falls back to sorting by
        /// name.
        /// </summary>
        public static PortalSortType OldStylePortalSortTypeToNewStyle(PortalsMVVM.Model.PortalSortType portalSortType)
        {
            switch (portalSortType)
            {
                case PortalsMVVM.Model.PortalSortType.Name:
                    return PortalSortType.Name;
                case PortalsMVVM.Model.PortalSortType.Type:
                    return PortalSortType.Type;
                case PortalsMVVM.Model.PortalSortType.FileSize:
                    return PortalSortType.FileSize;
                case PortalsMVVM.Model.PortalSortType.CreationDate:
                    return PortalSortType.CreationDate;
                case PortalsMVVM.Model.PortalSortType.LastModifiedDate:
                    return PortalSortType.LastModifiedDate;
                default:
                    return PortalSortType.Name;
            }
        }
    }
}
