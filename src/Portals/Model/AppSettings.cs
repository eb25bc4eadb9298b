/*
 * Holds the application-wide options, each as a Setting<T> with its default value, plus a Settings
 * instance of portal defaults in PortalSettings. The folder defaults read the current user's
 * Desktop path each time an AppSettings is constructed.
 */
using System;
using System.Linq;

using Portals.Static;

namespace Portals.Model
{
    public class AppSettings
    {
        /// <summary>
        /// A fresh Settings per instance, so portal defaults are not shared between AppSettings
        /// objects.
        /// </summary>
        public Settings PortalSettings { get; set; } = new Settings();
        public Setting<bool> LaunchOnStartup { get; set; } = new Setting<bool>(false);
        public Setting<string> NewPortalLocation { get; set; } = 
            new Setting<string>(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        public Setting<bool> AutoUpdate { get; set; } = new Setting<bool>(false);
        public Setting<long> RemindAt { get; set; } = new Setting<long>(-1);
        public Setting<bool> PromptBeforeClosingPortal { get; set; } = new Setting<bool>(true);
        public Setting<bool> ShiftDeleteToSkipRecycleBin { get; set; } = new Setting<bool>(false);
        public Setting<string> DefaultFolderPickerFolder { get; set; } =
            new Setting<string>(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        public Setting<bool> ShowHideAllHotkeyEnabled { get; set; } = new Setting<bool>(true);
        public Setting<bool> PromptToChangeLayoutOnDisplayChange { get; set; } = new Setting<bool>(true);
        public Setting<bool> PeekEnabled { get; set; } = new Setting<bool>(true);
        /// <summary>
        /// Takes the first key of Resources.ReleaseChannels in enumeration order; ToList()[0]
        /// throws if that collection has no keys.
        /// </summary>
        public Setting<string> ReleaseChannel { get; set; } = new Setting<string>(Resources.ReleaseChannels.Keys.ToList()[0]);
        public Setting<bool> AutoDetectDisplyChanges { get; set; } = new Setting<bool>(true);
    }
}
