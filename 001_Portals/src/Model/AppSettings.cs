/*
 * Holds the application-wide settings as one object. SerializerService writes it to settings.xml
 * with XmlSerializer, reads it back, and exports or imports it on request. SettingsService keeps
 * the live instance. PortalSettings is filled from Portal's default constants, and every other
 * entry is a Setting<T> wrapper with its starting value. XmlSerializer builds the object with
 * these initializers before it assigns what the file holds. So any setting missing from an older
 * or imported file keeps the default written here.
 */
using System;
using System.Xml.Serialization;

namespace Portals.Model {
    public class AppSettings {
        /// <summary>
        /// Each portal default is taken from a Portal constant, so changing a constant there
        /// changes the app-wide default too.
        /// </summary>
        public Settings PortalSettings { get; set; } = new Settings {
            BackgroundColor = Portal.DefaultBgColor,
            ForegroundColor = Portal.DefaultFgColor,
            HeaderHeight = Portal.DefaultHeaderHeight,
            IconSize = Portal.DefaultIconSize,
            IconTextSpacing = Portal.DefaultIconTextSpacing,
            ItemMargin = Portal.DefaultItemMargin,
            ItemTextHeight = Portal.DefaultItemTextHeight,
            ItemWidthMultiplier = Portal.DefaultItemWidthMultiplier,
            HeaderPosition = Portal.DefaultHeaderPosition,
            HeaderHidden = Portal.DefaultIsHeaderHidden,
            HideScrollbar = Portal.DefaultHideScrollbar,
            AutoExpandOnHover = Portal.DefaultAutoExpandOnHover,
            UseImageAsBackground = Portal.DefaultUseImageAsBackground,
            CustomImage = Portal.DefaultCustomImage,
            ClickAnyWhereToExpand = Portal.DefaultClickAnyWhereToExpand,
            HideLinkUrl = Portal.DefaultHideLinkUrl,
            FontFilePath = Portal.DefaultFontFilePath,
            FontWeight = Portal.DefaultFontWeight,
            CenterTitle = Portal.DefaultCenterTitle,
            ShowHiddenFilesFolders = Portal.DefaultShowHiddenFilesFolders,
            ShowHiddenFilesFoldersAsTransparent =
                Portal.DefaultShowHiddenFilesFoldersAsTransparent,
            ShowSystemFiles = Portal.DefaultShowSystemFiles,
            PortalContentFillType = Portal.DefaultPortalContentFillType,
            TitleTextShadowEffect = Portal.DefaultTitleTextShadowEffect,
            WindowBorderColor = Portal.DefaultWindowBorderColor,
            WindowBorderThickness = Portal.DefaultWindowBorderThickness,
            WindowCornerRadius = Portal.DefaultWindowCornerRadius,
            ShowFileExtensions = Portal.DefaultShowFileExtensions,
            HidePortalNameOnHeader = Portal.DefaultHidePortalNameOnHeader,
            ShowLockUnlockButtonOnHeader =
                Portal.DefaultShowLockUnlockButtonOnHeader,
            ShowExpandMinimizeButtonOnHeader =
                Portal.DefaultShowExpandMinimizeButtonOnHeader,
            ShowCustomizeButtonOnHeader = Portal.DefaultShowCustomizeButtonOnHeader,
            ShowMenuButtonOnHeader = Portal.DefaultShowMenuButtonOnHeader,
            EnableAnimations = Portal.DefaultEnableAnimations,
            ShowFullFileNameWhenSelected = Portal.DefaultShowFullFileNameWhenSelected,
            LockTitleWhenLocking = Portal.DefaultLockButtonLocksTitle
        };

        public Setting<bool> LaunchOnStartup { get; set; } = new Setting<bool>(false);

        /// <summary>
        /// The path is the user profile folder with a literal backslash and Desktop appended, not
        /// the Desktop special folder. It is computed each time an AppSettings is constructed.
        /// </summary>
        public Setting<string> NewPortalLocation { get; set; } =
            new Setting<string>(Environment.GetFolderPath(
                Environment.SpecialFolder.UserProfile) + "\\Desktop");

        public Setting<bool> AutoUpdate { get; set; } = new Setting<bool>(true);
        public Setting<Int64> RemindAt { get; set; } = new Setting<Int64>(0);

        public Setting<bool> PromptBeforeClosingPortal { get; set; } =
            new Setting<bool>(true);

        public Setting<bool> ShiftDeleteToSkipRecycleBin { get; set; } =
            new Setting<bool>(false);

        /// <summary>
        /// Built the same way as NewPortalLocation but as a separate Setting, so the two values can
        /// be changed independently.
        /// </summary>
        public Setting<string> DefaultFolderPickerFolder { get; set; } =
            new Setting<string>(Environment.GetFolderPath(
                Environment.SpecialFolder.UserProfile) + "\\Desktop");

        public Setting<bool> ShowHideAllHotkeyEnabled { get; set; } =
            new Setting<bool>(true);

        public Setting<bool> PromptToChangeLayoutOnDisplayChange { get; set; } =
            new Setting<bool>(true);

        public Setting<bool> PeekEnabled { get; set; } = new Setting<bool>(true);

        /// <summary>
        /// UpdateService uses this value as the key into Resources.ReleaseChannels to choose the
        /// update feed. Any value stored here must therefore be one of that table's keys.
        /// </summary>
        public Setting<string> ReleaseChannel { get; set; } =
            new Setting<string>("beta");

        public Setting<bool> AutoDetectDisplyChanges { get; set; } =
            new Setting<bool>(true);
    }
}
