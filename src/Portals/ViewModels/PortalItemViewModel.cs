using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
	/// <summary>
	/// View model for one file or folder shown in a portal. Layout and font values are read through
	/// from the parent portal view model. Name, IsHidden, IsSystem, the dates and FileSize query
	/// the file system on every read.
	/// </summary>
	public class PortalItemViewModel : Bindable
	{
		#region Commands

		private DelegateCommand _renameCommand;
		public DelegateCommand RenameCommand => _renameCommand ?? (_renameCommand = new DelegateCommand(ExecuteRenameCommand));
		void ExecuteRenameCommand()
		{
			// Includes the leading dot, e.g. ".lnk", and is empty for a name without an extension.
			string extension = Path.GetExtension(ThisItem.FullPath).Trim();
			
			//Determine if currently "showing" file extensions (Actually hides current file type extension if Portal setting is to hide)
			// A folder shows its whole name (getName), so it is renamed to the whole RenameText.
			if (ShowFileExtensions || ThisItem.IsDirectory)
			{
				//if the item's extension is a link AND the "hide the link url" setting is enabled
				if (( extension.Equals(".lnk")	|| extension.Equals(".url"))	&&
					HideLinkUrl)
				{
						// The portal's own setting wins over the app-wide one, as in getName.
						// Links keep their hidden extension: RenameText "New" on "Old.lnk"
						// renames to "New.lnk".
						_serviceProvider.FileIOService.RenameItem(ThisItem.FullPath, Path.GetDirectoryName(ThisItem.FullPath) + "\\" + RenameText + extension);
				}
				else // Hiding file extension is NOT enabled (but may be enabled for link urls), or the item is not a link (Folder, Other ext)
				{
					// RenameText is taken as the whole new name, so typing "notes" for "notes.txt"
					// drops the extension.
					_serviceProvider.FileIOService.RenameItem(ThisItem.FullPath, Path.GetDirectoryName(ThisItem.FullPath) + "\\" + RenameText);
				}
			}
			else // do not allow a file extension to be altered or hidden
			{
				// Extensions are hidden in the name, so the old one is re-appended: "report"
				// becomes "report.pdf".
				_serviceProvider.FileIOService.RenameItem(ThisItem.FullPath, Path.GetDirectoryName(ThisItem.FullPath) + "\\" + RenameText + extension);

			}

			RenameActive = false;
		}

		private DelegateCommand<KeyEventArgs> _textBoxKeyDownCommand;
		public DelegateCommand<KeyEventArgs> TextBoxKeyDownCommand =>
			_textBoxKeyDownCommand ?? (_textBoxKeyDownCommand = new DelegateCommand<KeyEventArgs>(ExecuteTextBoxKeyDownCommand));
		void ExecuteTextBoxKeyDownCommand(KeyEventArgs e)
		{
			// Only Enter commits the rename; every other key is ignored here.
			if (e.Key == Key.Enter)
				RenameCommand.Execute();
		}

		private DelegateCommand _itemDragEnterCommand;
		public DelegateCommand ItemDragEnterCommand => _itemDragEnterCommand ?? (_itemDragEnterCommand = new DelegateCommand(ExecuteItemDragEnterCommand));
		void ExecuteItemDragEnterCommand()
		{
			// Only folders highlight as drop targets; leaving always clears the flag.
			if (ThisItem.IsDirectory)
				IsDraggedOver = true;
		}

		private DelegateCommand _itemDragLeaveCommand;
		public DelegateCommand ItemDragLeaveCommand => _itemDragLeaveCommand ?? (_itemDragLeaveCommand = new DelegateCommand(ExecuteItemDragLeaveCommand));
		void ExecuteItemDragLeaveCommand()
		{
			IsDraggedOver = false;
		}

		private DelegateCommand _itemDoubleClickCommand;
		public DelegateCommand ItemDoubleClickCommand => _itemDoubleClickCommand ?? (_itemDoubleClickCommand = new DelegateCommand(ExecuteItemDoubleClickCommand));
		void ExecuteItemDoubleClickCommand()
		{
			_serviceProvider.FileIOService.OpenFiles(new[] { ThisItem.FullPath }, this._parent.ThisPortal.PortalPath.Value);
		}
		#endregion

		#region Properties

		/// <summary>
		/// A portal-level override wins over the app-wide setting. With extensions shown and link
		/// URLs hidden, "site.url" shows as "site"; with extensions hidden, "a.txt" shows as "a".
		/// The extension match is case-sensitive, so "x.LNK" keeps its extension.
		/// </summary>
		private string getName()
		{
			//if it's a DIRECTORY and not a file
			if (ThisItem.IsDirectory)
			{
				DirectoryInfo dirInfo = new DirectoryInfo(ThisItem.FullPath);
				return dirInfo.Name;
			}
			else//first check if extensions have been disabled...
			{
				// Honor the Portal settings first.  If a Portal setting is overridden, use it, otherwise, use the AppSettings value.
				bool showFileExt = (_parent.ThisPortal.Settings.ShowFileExtensions.IsOverridden)
									? _parent.ThisPortal.Settings.ShowFileExtensions.Value
									: _serviceProvider.SettingsService.AppSettings.PortalSettings.ShowFileExtensions.Value;

				// Honor the Portal settings first.  If a Portal setting is overridden, use it, otherwise, use the AppSettings value
				bool hideLnkUrl = (_parent.ThisPortal.Settings.HideLinkUrl.IsOverridden)
									? _parent.ThisPortal.Settings.HideLinkUrl.Value
									: _serviceProvider.SettingsService.AppSettings.PortalSettings.HideLinkUrl.Value;

				if (showFileExt) //within settings to show file extensions on files
				{
					//within settings to hide link (url) extension on files
					if (hideLnkUrl)
					{
						if (Path.GetExtension(ThisItem.FullPath).Equals(".lnk") ||
							Path.GetExtension(ThisItem.FullPath).Equals(".url"))
						{
							return Path.GetFileNameWithoutExtension(ThisItem.FullPath);
						}
						return Path.GetFileName(ThisItem.FullPath);
					}
					return Path.GetFileName(ThisItem.FullPath); //all file extensions are shown
				}
				return Path.GetFileNameWithoutExtension(ThisItem.FullPath); //all file extensions are hidden
			}
		}

		public int IconSize => _parent.IconSize;

		public bool ShowFileExtensions => _parent.ShowFileExtensions;

		public bool HideLinkUrl => _parent.HideLinkUrl;

		public double ItemMargin => _parent.ItemMargin;

		public double IconTextSpacing => _parent.IconTextSpacing;

		public double ItemTextHeight => _parent.ItemTextHeight;

		public double ItemWidthMultiplier => _parent.ItemWidthMultiplier;

		public FontFamily ItemFont => _parent.ContentFont;

		public double ItemFontSize => _parent.ContentFontSize;

		public FamilyTypeface ItemFontStyle => _parent.ContentFontStyle;

		public string TextColor => _parent.ContentForegroundColor;

		public bool TextDropShadowEffect => _parent.ContentTextDropShadowEffect;

		public bool HiddenFilesFoldersTransparent => _parent.ShowHiddenFilesTransparent;

		public bool ShowFullFileNameOnSelection => _parent.ShowFullFileNameOnSelection;

		public bool AlwaysShowFullFileNames => _parent.AlwaysShowFullFileNames;

		private ImageSource _icon;
		public ImageSource Icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value); }
		}

		public string Name => getName();

		public bool IsHidden
		{
			get
			{
				try
				{
					// Any failure, such as a missing path or denied access, reads as not hidden.
					return File.GetAttributes(ThisItem.FullPath).HasFlag(FileAttributes.Hidden);
				}
				catch { return false; }
			}
		}

		public bool IsSystem
		{
			get
			{
				try
				{
					return File.GetAttributes(ThisItem.FullPath).HasFlag(FileAttributes.System);
				}
				catch { return false; }
			}
		}

		private bool _isSelected;
		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		private bool _isDraggedOver;
		public bool IsDraggedOver
		{
			get => _isDraggedOver;
			set => SetProperty(ref _isDraggedOver, value);
		}

		private bool _renameActive;
		public bool RenameActive
		{
			get => _renameActive;
			set => SetProperty(ref _renameActive, value);
		}

		private string _renameText;
		public string RenameText
		{
			get => _renameText;
			set => SetProperty(ref _renameText, value);
		}

		public string FileExtension => Path.GetExtension(ThisItem.FullPath);

		public DateTime LastModifiedDate => File.GetLastWriteTime(ThisItem.FullPath);

		public DateTime CreationDate => File.GetCreationTime(ThisItem.FullPath);

		public double FileSize
		{
			get
			{
				try
				{
					// Length throws for a folder or a missing file; both read as 0.
					FileInfo fileInfo = new FileInfo(ThisItem.FullPath);
					return fileInfo.Length;
				}
				catch { return 0; }
			}
		}

		public PortalItem ThisItem { get; set; }
		#endregion

		public PortalItemViewModel(PortalItem portalItem, PortalWindowViewModel parent, ServiceProvider serviceProvider)
		{
			ThisItem = portalItem;
			this._parent = parent;
			this._serviceProvider = serviceProvider;
			// Placeholder image shown until Icon is assigned.
			Icon = new BitmapImage(new Uri(@"..\Resources\loading.png", UriKind.Relative));
		}

		private ServiceProvider _serviceProvider;
		private PortalWindowViewModel _parent;
	}
}
