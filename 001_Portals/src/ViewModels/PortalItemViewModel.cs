using Portals.Utils;
using System;
using System.IO;
using Prism.Commands;
using System.Media;
using System.Windows;
using System.Windows.Threading;
using Portals.Model;
using System.Windows.Media;
using System.Windows.Input;
using Portals.Services;

namespace Portals.ViewModels
{
    /// <summary>
    /// View model for one file, folder or link shown in a portal; every look-and-behaviour value is
    /// read from the parent portal's settings, so a portal override changes the item too.
    /// </summary>
    public class PortalItemViewModel : Bindable
    {
        public DelegateCommand RenameCommand { get; }
        public DelegateCommand<KeyEventArgs> TextBoxKeyDownCommand { get; }
        public DelegateCommand ItemDragEnterCommand { get; }
        public DelegateCommand ItemDragLeaveCommand { get; }
        public DelegateCommand ItemDoubleClickCommand { get; }

        //--
        public int IconSize => ThisItem.Parent.PortalSettings[s => s.IconSize];
        public bool ShowFileExtensions => ThisItem.Parent.PortalSettings[s => s.ShowFileExtensions];
        public bool HideLinkUrl => ThisItem.Parent.PortalSettings[s => s.HideLinkUrl];
        public double ItemMargin => ThisItem.Parent.PortalSettings[s => s.ItemMargin];
        public double IconTextSpacing => ThisItem.Parent.PortalSettings[s => s.IconTextSpacing];
        public double ItemTextHeight => ThisItem.Parent.PortalSettings[s => s.ItemTextHeight];
        public double ItemWidthMultiplier => ThisItem.Parent.PortalSettings[s => s.ItemWidthMultiplier];
        public FontFamily ItemFont => new(ThisItem.Parent.PortalSettings[s => s.ContentFont]);
        public double ItemFontSize => ThisItem.Parent.PortalSettings[s => s.ContentFontSize];
        /// <summary>
        /// Any stored style other than "Italic" or "Oblique", including null, falls back to normal.
        /// </summary>
        public FamilyTypeface ItemFontStyle => new()
        {
            Style = ThisItem.Parent.PortalSettings[s => s.ContentFontStyle] switch
            {
                "Italic" => System.Windows.FontStyles.Italic,
                "Oblique" => System.Windows.FontStyles.Oblique,
                _ => System.Windows.FontStyles.Normal
            }
        };
        public string TextColor => ThisItem.Parent.PortalSettings[s => s.ContentForegroundColor];
        public bool TextDropShadowEffect => ThisItem.Parent.PortalSettings[s => s.ContentTextDropShadowEffect];
        public bool HiddenFilesFoldersTransparent => ThisItem.Parent.PortalSettings[s => s.ShowHiddenFilesTransparent];
        public bool ShowFullFileNameOnSelection => ThisItem.Parent.PortalSettings[s => s.ShowFullFileNameOnSelection];
        public bool AlwaysShowFullFileNames => ThisItem.Parent.PortalSettings[s => s.AlwaysShowFullFileNames];
        //--

        /// <summary>
        /// This PortalItem's icon
        /// </summary>
        public ImageSource Icon { get; set; }

        /// <summary>
        /// Order of precedence: rename text while renaming, then the full path when full names are
        /// forced or the item is selected with that option on, then the display name, then the name
        /// with or without extension. Folders and links always keep their full name because
        /// extensions are only stripped from plain files.
        /// </summary>
        public string Name => RenameActive ? RenameText : (AlwaysShowFullFileNames || (ShowFullFileNameOnSelection && IsSelected) 
            ? ThisItem.Path : 
            (ThisItem.Parent.PortalSettings[s => s.UseDisplayName] ? ThisItem.DisplayName : ((!ShowFileExtensions && !ThisItem.IsFolder && !ThisItem.IsURL) ? ThisItem.NameNoExtension : ThisItem.NameWithExtension)));

        /// <summary>
        /// Is this item was marked as hidden
        /// </summary>
        public bool IsHidden => ThisItem.IsHidden;

        /// <summary>
        /// Is this is a system file
        /// </summary>
        public bool IsSystem => ThisItem.IsSystem;

        /// <summary>
        /// Is this item selected by the user
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Is a file being dragged over this item
        /// </summary>
        public bool IsDraggedOver { get; set; }

        /// <summary>
        /// Is this item in rename mode
        /// </summary>
        public bool RenameActive { get; set; } = false;
        /// <summary>
        /// Holds the text being edited; after a rename it holds whatever name the management
        /// service returned, not necessarily what was typed.
        /// </summary>
        public string RenameText { get; set; }

        public string FileExtension => ThisItem.FileExtension;
        public DateTime LastModifiedDate => ThisItem.LastModifiedDate;
        public DateTime CreationDate => ThisItem.CreationDate;
        public double FileSize => ThisItem.FileSize;

        /// <summary>
        /// The backing model
        /// </summary>
        public PortalItem ThisItem { get; set; }

        /// <summary>
        /// Creates a new view model from the provided model
        /// </summary>
        /// <param name="portalItem">The model to use</param>
        /// <param name="parent">The portal window view model that this item belongs to</param>
        /// <param name="serviceProvider">The service provider</param>
        public PortalItemViewModel(PortalItem portalItem, PortalWindowViewModel parent, ServiceProvider serviceProvider)
        {
            // Set the model
            ThisItem = portalItem;


            // Construct commands
            // The edit box starts with the name as shown.
            RenameCommand = new(() => { RenameText = Name; RenameActive = true; });

            // Only Enter commits the rename; other keys pass through to the text box unhandled.
            TextBoxKeyDownCommand = new(e => 
            {
                // If the user presses enter
                if (e.Key == Key.Enter)
                {
                    // Rename the item
                    RenameText = ThisItem.Parent.ManagementService.RenameFile(ThisItem, RenameText);

                    // Disable rename mode
                    RenameActive = false;

                    // And manually refresh the name to prevent the "MouseUp" event from triggering
                    NotifyPropertyChanged(nameof(Name));

                    // Handled!
                    e.Handled = true;
                }
            });

            // Highlighting only applies to items that have a drop folder; without one, drag enter
            // and leave leave the state untouched.
            ItemDragEnterCommand = new(() => { if (ThisItem.DragAndDropFolder != null) IsDraggedOver = true; });
            ItemDragLeaveCommand = new(() => { if (ThisItem.DragAndDropFolder != null) IsDraggedOver = false; });

            // Opens relative to the portal folder and then clears the selection so the opened item
            // is not left highlighted.
            ItemDoubleClickCommand = new(() =>
            {
                // Open the item
                parent.OpenItems(new[] { ThisItem.Path }, parent.ThisPortal.PortalFolderPath);

                // Unselect all items
                parent.UnselectAll();
            });
        }
    }
}
