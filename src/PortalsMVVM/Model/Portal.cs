/*
 * Holds one portal's state: its folder path, appearance, lock and visibility flags, sorting
 * choices and window placement. Items and PortalName carry JsonIgnore, so System.Text.Json skips
 * them. Items is rebuilt from the folder, and PortalName is computed from PortalPath.
 * CustomSettings holds the portal's own look, alongside the SettingsOverridden flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text.Json.Serialization;
using System.Windows.Controls;
using PortalsMVVM.ViewModel.PortalItem;

namespace PortalsMVVM.Model
{
    public class Portal
    {
        public Portal() { }

        /// <summary>
        /// Sets only PortalPath, and every other property keeps its initializer default.
        /// </summary>
        public Portal(string path)
        {
            PortalPath = path;
        }

        /// <summary>
        /// The items shown; built from the folder, not saved.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<PortalItemViewModel> Items { get; set; } = new ObservableCollection<PortalItemViewModel>();

        //Appearance and Settings
        public DefaultPortalSettings CustomSettings { get; set; }

        public bool IsLocked { get; set; }
        public bool SettingsOverridden { get; set; }
        public bool TitleBarOnBottom { get; set; }
        public bool TitleBarHidden { get; set; }
        /// <summary>
        /// A new portal starts visible and not minimized.
        /// </summary>
        public bool IsMinimized { get; set; } = false;
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// Defaults to Dock.Top regardless of TitleBarOnBottom, and nothing in this class keeps the
        /// two in step.
        /// </summary>
        public Dock TitlebarPosition { get; set; } = Dock.Top;

        // Sorting
        public List<PortalItem> CustomSortOrder { get; set; } = new List<PortalItem>();

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        public PortalSortType SortType { get; set; }
        public ListSortDirection SortOrder { get; set; } = ListSortDirection.Ascending;
        public bool CustomSortOrderEnabled { get; set; } = false;

        //Information
        public string PortalPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// Path.GetFileName returns the last path segment, so "C:\Work\Notes" gives "Notes", while
        /// a path ending in a separator gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string PortalName => Path.GetFileName(PortalPath);

        /// <summary>
        /// Random.Next excludes its upper bound, so a new portal's top and left each fall between
        /// 25 and 249.
        /// </summary>
        public double PositionTop { get; set; } = new Random().Next(25, 250);
        public double PositionLeft { get; set; } = new Random().Next(25, 250);
        public double Width { get; set; } = 375;
        public double Height { get; set; } = 225;
        public int DisplayNumber { get; set; } = 0;

        /// <summary>
        /// Position and size as fractions of the working area of screen DisplayNumber.
        /// </summary>
        public double LeftPercentage { get; set; }
        /// <summary>
        /// Like LeftPercentage, this is a fraction, so 0.1 on a working area 1000 high corresponds
        /// to 100 from its top.
        /// </summary>
        public double TopPercentage { get; set; }
        public double WidthPercentage { get; set; }
        public double HeightPercentage { get; set; }
    }
}
