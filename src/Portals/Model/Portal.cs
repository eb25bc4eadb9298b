/*
 * Holds one portal's state, such as folder path, display name, position, size, lock, minimized,
 * hidden and sort options, each as a Setting<T>. It also carries its own Settings for appearance.
 * Defaults come from the field initializers, which run before either constructor body.
 */
using System;
using System.Collections.Generic;

using Portals.Model.Enum;

namespace Portals.Model
{
    public class Portal
    {
        public Settings Settings { get; set; } = new Settings();
        public Setting<string> PortalPath { get; set; } = new Setting<string>(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        public Setting<string> DisplayName { get; set; } = new Setting<string>(string.Empty);
        /// <summary>
        /// Each new portal gets a whole-number offset from 25 to 249, since Random.Next excludes
        /// its upper bound.
        /// </summary>
        public Setting<double> PositionTop { get; set; } = new Setting<double>(new Random().Next(25, 250));
        public Setting<double> PositionLeft { get; set; } = new Setting<double>(new Random().Next(25, 250));
        public Setting<double> Width { get; set; } = new Setting<double>(375);
        public Setting<double> Height { get; set; } = new Setting<double>(225);
        public Setting<bool> IsLocked { get; set; } = new Setting<bool>(false);
        public Setting<bool> SettingsOverridden { get; set; } = new Setting<bool>(false);
        public Setting<bool> IsMinimized { get; set; } = new Setting<bool>(false);
        public Setting<bool> IsHidden { get; set; } = new Setting<bool>(false);
        public Setting<bool> CustomSortOrderEnabled { get; set; } = new Setting<bool>(false);
        public Setting<PortalSortType> SortType { get; set; } = new Setting<PortalSortType>(PortalSortType.Name);
        public Setting<bool> IsDescending { get; set; } = new Setting<bool>(false);

        /// <summary>
        /// Starts as an empty list owned by this portal.
        /// </summary>
        public Setting<List<PortalItem>> CustomSortOrder { get; set; } = 
            new Setting<List<PortalItem>>(new List<PortalItem>());

        private Portal()
        {
        }

        public Portal(string path)
        {
            // A null or empty path keeps the My Documents default set by the initializer.
            if (!string.IsNullOrEmpty(path))
            {
                PortalPath.Value = path;
            }
        }
    }
}
