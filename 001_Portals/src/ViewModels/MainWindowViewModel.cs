/*
 * Serves as the data context for the main window and its settings pages. Most setting properties
 * store nothing themselves; they read and write the matching member of _settingsService. Commands
 * hand their work to _serviceProvider, to ShellStarter, to new windows or dialogs, or they loop
 * over each PortalWindowViewModel in Portals. Every command, and the ReleaseChannels and
 * AnimationEases dictionaries, come from expression-bodied getters, so each read builds a fresh
 * instance.
 */
using GongSolutions.Wpf.DragDrop;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Portals.Ioc;
using Portals.Services;
using Portals.Utils;
using Portals.Views;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Path = System.IO.Path;
using Size = System.Windows.Size;

namespace Portals.ViewModels
{
    public partial class MainWindowViewModel : Bindable, IDropTarget
    {

        #region Properties

        #region Commands
        /// <summary>
        /// Opens the donation page through ShellStarter.StartProcess. Like every command here, it
        /// is an expression-bodied property, so each read builds a new DelegateCommand and a
        /// binding keeps whichever instance it read.
        /// </summary>
        public DelegateCommand DonateCommand => new DelegateCommand(() => ShellStarter.StartProcess("https://donate.example/portals"));
        /// <summary>
        /// UpdateService is cast to IUpdateService, so a service object that does not implement
        /// that interface makes the cast throw when the command runs. CheckForUpdatesAsync(true) is
        /// started and its task is not awaited, so the command returns at once.
        /// </summary>
        public DelegateCommand CheckForUpdateCommand => new DelegateCommand(() => ((IUpdateService)_serviceProvider.UpdateService).CheckForUpdatesAsync(true));
        /// <summary>
        /// The lambda reads _serviceProvider.WebsiteUrl when the command executes, not when the
        /// property is read.
        /// </summary>
        public DelegateCommand OpenWebsiteCommand => new DelegateCommand(() => ShellStarter.StartProcess(_serviceProvider.WebsiteUrl));
        public bool IsLicensed => _serviceProvider.HasKey;
        /// <summary>
        /// LicenseKey.Key is read only when HasKey is true. Otherwise the fixed text "Not
        /// Activated" is returned and the LicenseKey object is not touched.
        /// </summary>
        public string LicenseKey => _serviceProvider.HasKey ? _serviceProvider.LicenseKey.Key : "Not Activated";
        /// <summary>
        /// Both window commands act on the Window passed as the command parameter, and a null
        /// parameter makes them throw NullReferenceException.
        /// </summary>
        public DelegateCommand<Window> CloseWindowCommand => new DelegateCommand<Window>((Window window) => window.Close());
        public DelegateCommand<Window> ShowWindowCommand => new DelegateCommand<Window>((Window window) => window.Show());
        /// <summary>
        /// App.Current.Shutdown is captured as a method group when the property is read. Since
        /// DelegateCommand takes an Action, the parameterless overload is the one chosen.
        /// </summary>
        public DelegateCommand ExitApplicationCommand => new DelegateCommand(App.Current.Shutdown);
        public DelegateCommand NewPortalWindowCommand => new DelegateCommand(()=>_serviceProvider.AddPortalWindow());
        /// <summary>
        /// Runs ShowWindowCommand.TryExecute on each portal. Portals must be non-null when this
        /// runs or the foreach throws, and an empty collection does nothing.
        /// </summary>
        public DelegateCommand ShowAllPortalsCommand => new DelegateCommand(() => { foreach (var portal in Portals) portal.ShowWindowCommand.TryExecute(); });
        /// <summary>
        /// Hiding reuses each portal's close command without touching DeleteAfterClosing, and that
        /// is the only difference from CloseAllPortalsCommand.
        /// </summary>
        public DelegateCommand HideAllPortalsCommand => new DelegateCommand(() => { foreach (var portal in Portals) portal.CloseWindowCommand.TryExecute(); });
        /// <summary>
        /// DeleteAfterClosing is set before the close command runs, so the flag is already true
        /// when the portal handles its close. Swapping the two steps would run the close with the
        /// flag still at its old value. With three portals, all three get the flag and are closed
        /// one after another.
        /// </summary>
        public DelegateCommand CloseAllPortalsCommand => new DelegateCommand(() => { foreach (var portal in Portals) { portal.Portal.DeleteAfterClosing = true; portal.CloseWindowCommand.TryExecute(); } });

        /// <summary>
        /// Shows a FolderPickerDialog modally. ShowDialog returns a nullable bool, and only an
        /// explicit true writes the chosen folder into DefaultFolderPickerFolder, which passes it
        /// on to _settingsService. A false or null result leaves the setting as it was.
        /// </summary>
        public DelegateCommand ChangeDefaultFolderPickerFolderCommand => new DelegateCommand(()=> { 
            var folderPicker = new FolderPickerDialog();
            if (folderPicker.ShowDialog() == true)
                DefaultFolderPickerFolder = folderPicker.SelectedDirectory;
        });


        /// <summary>
        /// This command and OpenLayoutsCommand create a fresh window on every run and show it
        /// modelessly, so running one twice opens two separate windows.
        /// </summary>
        public DelegateCommand OpenDisplaySetupsCommand => new DelegateCommand(()=> new DisplaySetupsWindow().Show());

        public DelegateCommand OpenLayoutsCommand => new DelegateCommand(() => new LayoutsWindow().Show());

        /// <summary>
        /// Asks for confirmation with a MaterialMessageBox built by chaining setters; each setter
        /// writes into the box's MaterialMessageBoxViewModel and returns the same box. Only Yes
        /// calls RestoreFromBakAndClose. No gets an empty command because the view model's button
        /// handler already runs CloseAction before it runs the assigned command.
        /// </summary>
        public DelegateCommand ResetAllSettingsCommand => new DelegateCommand(()=> 
        {
            var messageBox = new MaterialMessageBox()
                .setTitle($"{_serviceProvider.AppName} - Warning!")
                .setMessage("Are you sure that you want to reset all settings?")
                .setIcon(PackIconKind.AlertCircleOutline)
                .setIconColor(new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]))
                .setPositiveButtonText("Yes")
                .setNegativeButtonText("No")
                .setPositiveButtonColor(new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]))
                .setNegativeButtonColor(new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]))
                .setPositiveButtonVisible(true)
                .setNegativeButtonVisible(true)
                .setIconVisible(true)
                .setPositiveButtonCommand(new DelegateCommand(()=>_serviceProvider.RestoreFromBakAndClose()))
                .setNegativeButtonCommand(new DelegateCommand(()=>{ }))
                .setTitlebarColor(new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]));
            // ShowDialog blocks this command until the box has closed.
            messageBox.ShowDialog();
        } );
        #region FilePicker

        /// <summary>
        /// The first filter entry, "All supported Graphics", is the one shown by default and covers
        /// eight extensions. Each later entry narrows the list to one format, and some add extra
        /// extensions such as .jfif or .dib. A cancelled dialog leaves HeaderBackgroundImagePath
        /// unchanged.
        /// </summary>
        public DelegateCommand SelectHeaderBackgroundImageCommand => new DelegateCommand(()=> {
            var filePicker = new OpenFileDialog()
            {
                Title = "Select a background image",
                DefaultExt = ".jpg",
                Filter = "All supported Graphics|*.jpg;*.jpeg;*.png;*.bmp;*.wdp;*.ico;*.gif;*.tiff|JPEG (*.jpg; *.jpeg; *.jfif; *.jpe; *.exif)|*.jpg;*.jpeg;*.jfif;*.jpe;*.exif|Portable Network Graphics (*.png)|*.png|Windows Bitmap (*.bmp; *.dib; *.rle)|*.bmp;*.dib;*.rle|Windows Media Photo (*.wdp; *.hdp; *.jxr)|*.wdp;*.hdp;*.jxr|Windows Icon (*.ico)|*.ico|Graphics Interchange Format (*.gif)|*.gif|TIFF (*.tiff; *.tif)|*.tiff;*.tif"
            };
            if (filePicker.ShowDialog() == true) HeaderBackgroundImagePath = filePicker.FileName; });

        /// <summary>
        /// Uses the same dialog as the header picker, but a confirmed choice goes to
        /// ContentBackgroundImagePath as the full path from FileName.
        /// </summary>
        public DelegateCommand SelectContentBackgroundImageCommand => new DelegateCommand(()=> {
            var filePicker = new OpenFileDialog()
            {
                Title = "Select a background image",
                DefaultExt = ".jpg",
                Filter = "All supported Graphics|*.jpg;*.jpeg;*.png;*.bmp;*.wdp;*.ico;*.gif;*.tiff|JPEG (*.jpg; *.jpeg; *.jfif; *.jpe; *.exif)|*.jpg;*.jpeg;*.jfif;*.jpe;*.exif|Portable Network Graphics (*.png)|*.png|Windows Bitmap (*.bmp; *.dib; *.rle)|*.bmp;*.dib;*.rle|Windows Media Photo (*.wdp; *.hdp; *.jxr)|*.wdp;*.hdp;*.jxr|Windows Icon (*.ico)|*.ico|Graphics Interchange Format (*.gif)|*.gif|TIFF (*.tiff; *.tif)|*.tiff;*.tif"
            };
            if (filePicker.ShowDialog() == true) ContentBackgroundImagePath = filePicker.FileName; });
        #endregion

        /// <summary>
        /// Both commands hand a method group of _serviceProvider to DelegateCommand, so the import
        /// and export logic lives entirely in the service provider.
        /// </summary>
        public DelegateCommand ExportSettingsCommand => new DelegateCommand(_serviceProvider.ExportSettings);
        public DelegateCommand ImportSettingsCommand => new DelegateCommand(_serviceProvider.ImportSettings);
        #endregion

        /// <summary>
        /// These IDropTarget handlers leave dropInfo untouched, so no drop effect is set and a drop
        /// on a target bound to this view model changes nothing.
        /// </summary>
        public void DragOver(IDropInfo dropInfo) { }
        public void Drop(IDropInfo dropInfo) { }   

        /// <summary>
        /// Both feedback commands open fixed pages through ShellStarter.StartProcess.
        /// </summary>
        public DelegateCommand BugReportCommand => new DelegateCommand(() => ShellStarter.StartProcess("https://git.example/portals/issues/new"));
        public DelegateCommand FeedbackCommand => new DelegateCommand(() => ShellStarter.StartProcess("https://git.example/portals/discussions/new"));
        public DelegateCommand ConfigureLicenseCommand => new DelegateCommand(()=>_serviceProvider.ShowLicenseKeyWindow());
        /// <summary>
        /// Keys are the labels shown to the user and values are the channel strings; for example,
        /// "Beta" maps to "beta". ReleaseChannel itself holds a string in _settingsService.
        /// </summary>
        public Dictionary<string, string> ReleaseChannels => new Dictionary<string, string>() {{"Stable", "master"},{"Beta", "beta"}};
        /// <summary>
        /// From here on, most properties keep no state of their own. Each get and set goes straight
        /// to the matching _settingsService member, and these setters raise no PropertyChanged
        /// themselves.
        /// </summary>
        public bool LaunchOnStartup  {get => _settingsService.LaunchOnStartup; set => _settingsService.LaunchOnStartup = value;}

        public bool AutoUpdate { get => _settingsService.AutoUpdate; set => _settingsService.AutoUpdate = value; }

        public bool PromptBeforeClosingPortal { get => _settingsService.PromptBeforeClosingPortal; set => _settingsService.PromptBeforeClosingPortal = value; }

        public bool ShiftDeleteToSkipRecycleBin { get => _settingsService.ShiftDeleteToSkipRecycleBin; set => _settingsService.ShiftDeleteToSkipRecycleBin = value; }

        /// <summary>
        /// ChangeDefaultFolderPickerFolderCommand also writes this property after a confirmed
        /// folder choice.
        /// </summary>
        public string DefaultFolderPickerFolder { get => _settingsService.DefaultFolderPickerFolder; set => _settingsService.DefaultFolderPickerFolder = value; }

        public bool ShowHideAllHotkeyEnabled { get => _settingsService.ShowHideAllHotkeyEnabled; set => _settingsService.ShowHideAllHotkeyEnabled = value; }

        public bool PromptToChangeLayoutOnDisplayChange { get => _settingsService.PromptToChangeLayoutOnDisplayChange; set => _settingsService.PromptToChangeLayoutOnDisplayChange = value; }

        public string ReleaseChannel { get => _settingsService.ReleaseChannel; set => _settingsService.ReleaseChannel = value; }

        public bool AutoDetectDisplyChanges { get => _settingsService.AutoDetectDisplyChanges; set => _settingsService.AutoDetectDisplyChanges = value; }
        public bool PeekEnabled { get => _settingsService.PeekEnabled; set => _settingsService.PeekEnabled = value; }

        /// <summary>
        /// Twelve easing types, each in EaseIn, EaseInOut and EaseOut mode, give 36 entries keyed
        /// by a readable label. The whole dictionary and every easing object are rebuilt on each
        /// read, so the instances from two reads are never reference-equal.
        /// </summary>
        public Dictionary<string, IEasingFunction> AnimationEases => new Dictionary<string, IEasingFunction>()
        {
            {"Back Ease In",new BackEase(){EasingMode = EasingMode.EaseIn} },
            { "Back Ease In Then Out",new BackEase(){EasingMode = EasingMode.EaseInOut} },
            { "Back Ease Out",new BackEase(){EasingMode = EasingMode.EaseOut} },
            { "Bezier Ease In",new BezierEase(){EasingMode = EasingMode.EaseIn} },
            { "Bezier Ease In Then Out",new BezierEase(){EasingMode = EasingMode.EaseInOut} },
            { "Bezier Ease Out",new BezierEase(){EasingMode = EasingMode.EaseOut} },
            { "Bounce Ease In",new BounceEase(){EasingMode = EasingMode.EaseIn} },
            { "Bounce Ease In Then Out",new BounceEase(){EasingMode = EasingMode.EaseInOut} },
            { "Bounce Ease Out",new BounceEase(){EasingMode = EasingMode.EaseOut} },
            { "Circle Ease In",new CircleEase(){EasingMode = EasingMode.EaseIn} },
            { "Circle Ease In Then Out",new CircleEase(){EasingMode = EasingMode.EaseInOut} },
            { "Circle Ease Out",new CircleEase(){EasingMode = EasingMode.EaseOut} },
            { "Cubic Ease In",new CubicEase(){EasingMode = EasingMode.EaseIn} },
            { "Cubic Ease In Then Out",new CubicEase(){EasingMode = EasingMode.EaseInOut} },
            { "Cubic Ease Out",new CubicEase(){EasingMode = EasingMode.EaseOut} },
            { "Elastic Ease In",new ElasticEase(){EasingMode = EasingMode.EaseIn} },
            { "Elastic Ease In Then Out",new ElasticEase(){EasingMode = EasingMode.EaseInOut} },
            { "Elastic Ease Out",new ElasticEase(){EasingMode = EasingMode.EaseOut} },
            { "Exponential Ease In",new ExponentialEase(){EasingMode = EasingMode.EaseIn} },
            { "Exponential Ease In Then Out",new ExponentialEase(){EasingMode = EasingMode.EaseInOut} },
            { "Exponential Ease Out",new ExponentialEase(){EasingMode = EasingMode.EaseOut} },
            { "Power Ease In",new PowerEase(){EasingMode = EasingMode.EaseIn} },
            { "Power Ease In Then Out",new PowerEase(){EasingMode = EasingMode.EaseInOut} },
            { "Power Ease Out",new PowerEase(){EasingMode = EasingMode.EaseOut} },
            { "Quadratic Ease In",new QuadraticEase(){EasingMode = EasingMode.EaseIn} },
            { "Quadratic Ease In Then Out",new QuadraticEase(){EasingMode = EasingMode.EaseInOut} },
            { "Quadratic Ease Out",new QuadraticEase(){EasingMode = EasingMode.EaseOut} },
            { "Quartic Ease In",new QuarticEase(){EasingMode = EasingMode.EaseIn} },
            { "Quartic Ease In Then Out",new QuarticEase(){EasingMode = EasingMode.EaseInOut} },
            { "Quartic Ease Out",new QuarticEase(){EasingMode = EasingMode.EaseOut} },
            { "Quintic Ease In",new QuinticEase(){EasingMode = EasingMode.EaseIn} },
            { "Quintic Ease In Then Out",new QuinticEase(){EasingMode = EasingMode.EaseInOut} },
            { "Quintic Ease Out",new QuinticEase(){EasingMode = EasingMode.EaseOut} },
            { "Sine Ease In",new SineEase(){EasingMode = EasingMode.EaseIn} },
            { "Sine Ease In Then Out",new SineEase(){EasingMode = EasingMode.EaseInOut} },
            { "Sine Ease Out",new SineEase(){EasingMode = EasingMode.EaseOut} }
        };
        
        public bool ClickHeaderToExpandMinimize { get => _settingsService.ClickHeaderToExpandMinimize; set => _settingsService.ClickHeaderToExpandMinimize = value; }
        public bool AllowDragMovePortalFromContentArea { get => _settingsService.AllowDragMovePortalFromContentArea; set => _settingsService.AllowDragMovePortalFromContentArea = value; }
        public bool AutoExpandMinimizeOnHover { get => _settingsService.AutoExpandMinimizeOnHover; set => _settingsService.AutoExpandMinimizeOnHover = value; }
        public bool ShowFullFileNameOnSelection { get => _settingsService.ShowFullFileNameOnSelection; set => _settingsService.ShowFullFileNameOnSelection = value; }
        public bool EnableAnimations { get => _settingsService.EnableAnimations; set => _settingsService.EnableAnimations = value; }
        public bool ShowSystemFiles { get => _settingsService.ShowSystemFiles; set => _settingsService.ShowSystemFiles = value; }
        public bool ShowHiddenFilesAndFolders { get => _settingsService.ShowHiddenFilesAndFolders; set => _settingsService.ShowHiddenFilesAndFolders = value; }
        public bool ShowHiddenFilesTransparent { get => _settingsService.ShowHiddenFilesTransparent; set => _settingsService.ShowHiddenFilesTransparent = value; }

        /// <summary>
        /// The duration is a plain double and the ease is stored as a string, not as one of the
        /// IEasingFunction objects from AnimationEases.
        /// </summary>
        public double ExpandMinimizeAnimationDuration { get => _settingsService.ExpandMinimizeAnimationDuration; set => _settingsService.ExpandMinimizeAnimationDuration = value; }
        public string ExpandMinimizeAnimationEase { get => _settingsService.ExpandMinimizeAnimationEase; set => _settingsService.ExpandMinimizeAnimationEase = value; }

        public bool UseDisplayName { get => _settingsService.UseDisplayName; set => _settingsService.UseDisplayName = value; }
        public bool AlwaysShowFullFileNames { get => _settingsService.AlwaysShowFullFileNames; set => _settingsService.AlwaysShowFullFileNames = value; }
        /// <summary>
        /// These lookup collections come from _serviceProvider rather than from the settings, and
        /// TileModes reads the provider's TileMode member.
        /// </summary>
        public List<double> FontSizes => _serviceProvider.FontSizes;
        public Dictionary<string, int> IconSizes => _serviceProvider.IconSizes;
        public Dictionary<string, Dock> HeaderPositions=> _serviceProvider.HeaderPositions;
        public Dictionary<string, Stretch> ImageStretch => _serviceProvider.ImageStretch;
        public Dictionary<string, TileMode> TileModes => _serviceProvider.TileMode;
 
        public bool DragDropEnabled { get => _settingsService.DragDropEnabled; set => _settingsService.DragDropEnabled = value; }
        public double CornerRadius { get => _settingsService.CornerRadius; set => _settingsService.CornerRadius = value; }
        public double BorderThickness { get => _settingsService.BorderThickness; set => _settingsService.BorderThickness = value; }

        public string BorderColor { get => _settingsService.BorderColor; set => _settingsService.BorderColor = value; }

        /// <summary>
        /// The getter builds a new FontFamily from the stored family name on every read, and the
        /// setter keeps only value.Source. Setting FontFamily("Segoe UI") therefore stores "Segoe
        /// UI", and a null value makes the setter throw NullReferenceException.
        /// </summary>
        public FontFamily HeaderFont { get =>new FontFamily(_settingsService.HeaderFont); set => _settingsService.HeaderFont = value.Source; }

        public double HeaderFontSize { get => _settingsService.HeaderFontSize; set => _settingsService.HeaderFontSize = value; }

        /// <summary>
        /// Unlike the font family, the typeface object is stored and returned as is, with no
        /// conversion.
        /// </summary>
        public FamilyTypeface HeaderFontStyle { get => _settingsService.HeaderFontStyle; set => _settingsService.HeaderFontStyle = value; }

        public string HeaderBackgroundColor { get => _settingsService.HeaderBackgroundColor; set => _settingsService.HeaderBackgroundColor = value; }

        /// <summary>
        /// Header background settings cover a flag for using an image, plus its stretch, path, tile
        /// mode and tile sizes in X and Y; a matching set follows for the content area.
        /// </summary>
        public bool UseImageAsHeaderBackground { get =>_settingsService.UseImageAsHeaderBackground; set => _settingsService.UseImageAsHeaderBackground = value; }
        public Stretch HeaderBackgroundImageStretch { get => _settingsService.HeaderBackgroundImageStretch; set => _settingsService.HeaderBackgroundImageStretch = value; }

        /// <summary>
        /// SelectHeaderBackgroundImageCommand writes the dialog's full FileName here.
        /// </summary>
        public string HeaderBackgroundImagePath { get => _settingsService.HeaderBackgroundImagePath; set => _settingsService.HeaderBackgroundImagePath = value; }

        public bool UseImageAsContentBackground { get => _settingsService.UseImageAsContentBackground; set => _settingsService.UseImageAsContentBackground = value; }
        public Stretch ContentBackgroundImageStretch { get => _settingsService.ContentBackgroundImageStretch; set => _settingsService.ContentBackgroundImageStretch = value; }

        public string ContentBackgroundImagePath { get => _settingsService.ContentBackgroundImagePath; set => _settingsService.ContentBackgroundImagePath = value; }

        public TileMode HeaderBackgroundImageTileMode { get => _settingsService.HeaderBackgroundImageTileMode; set => _settingsService.HeaderBackgroundImageTileMode = value; }

        public TileMode ContentBackgroundImageTileMode { get => _settingsService.ContentBackgroundImageTileMode; set => _settingsService.ContentBackgroundImageTileMode = value; }

        public double HeaderBackgroundImageTileSizeX { get => _settingsService.HeaderBackgroundImageTileSizeX; set => _settingsService.HeaderBackgroundImageTileSizeX = value; }

        public double ContentBackgroundImageTileSizeX { get => _settingsService.ContentBackgroundImageTileSizeX; set => _settingsService.ContentBackgroundImageTileSizeX = value; }

        public double HeaderBackgroundImageTileSizeY { get => _settingsService.HeaderBackgroundImageTileSizeY; set => _settingsService.HeaderBackgroundImageTileSizeY = value; }

        public double ContentBackgroundImageTileSizeY { get => _settingsService.ContentBackgroundImageTileSizeY; set => _settingsService.ContentBackgroundImageTileSizeY = value; }
        public string HeaderForegroundColor { get => _settingsService.HeaderForegroundColor; set => _settingsService.HeaderForegroundColor = value; }

        public double HeaderHeight { get => _settingsService.HeaderHeight; set => _settingsService.HeaderHeight = value; }

        public Dock HeaderDock { get => _settingsService.HeaderDock; set => _settingsService.HeaderDock = value; }

        public bool CenterTitle { get => _settingsService.CenterTitle; set => _settingsService.CenterTitle = value; }

        public bool HeaderTextDropShadowEffect { get => _settingsService.HeaderTextDropShadowEffect; set => _settingsService.HeaderTextDropShadowEffect = value; }

        public bool HeaderHidden { get => _settingsService.HeaderHidden; set => _settingsService.HeaderHidden = value; }
        public bool ShowLockUnlockOnHeader { get => _settingsService.ShowLockUnlockOnHeader; set => _settingsService.ShowLockUnlockOnHeader = value; }
        public bool ShowSearchButtonOnHeader { get => _settingsService.ShowSearchButtonOnHeader; set => _settingsService.ShowSearchButtonOnHeader = value; }

        public bool ShowCustomizationMenuOnHeader { get => _settingsService.ShowCustomizationMenuOnHeader; set => _settingsService.ShowCustomizationMenuOnHeader = value; }

        public bool ShowExpandMinimizeButtonOnHeader { get => _settingsService.ShowExpandMinimizeButtonOnHeader; set => _settingsService.ShowExpandMinimizeButtonOnHeader = value; }

        public bool ShowMenuIconOnHeader { get => _settingsService.ShowMenuIconOnHeader; set => _settingsService.ShowMenuIconOnHeader = value; }
        public bool HidePortalNameOnHeader { get => _settingsService.HidePortalNameOnHeader; set => _settingsService.HidePortalNameOnHeader = value; }
        public string ContentBackgroundColor { get => _settingsService.ContentBackgroundColor; set => _settingsService.ContentBackgroundColor = value; }
        public int IconSize { get => _settingsService.IconSize; set => _settingsService.IconSize = value; }

        /// <summary>
        /// Converted the same way as HeaderFont: each read builds a new FontFamily, and a set
        /// stores only the Source name.
        /// </summary>
        public FontFamily ContentFont { get => new FontFamily(_settingsService.ContentFont); set => _settingsService.ContentFont = value.Source; }

        public double ContentFontSize { get => _settingsService.ContentFontSize; set => _settingsService.ContentFontSize = value; }

        public FamilyTypeface ContentFontStyle { get => _settingsService.ContentFontStyle; set => _settingsService.ContentFontStyle = value; }

        public string ContentForegroundColor { get => _settingsService.ContentForegroundColor; set => _settingsService.ContentForegroundColor = value; }

        public bool ContentTextDropShadowEffect { get => _settingsService.ContentTextDropShadowEffect; set => _settingsService.ContentTextDropShadowEffect = value; }
        public bool HideScrollBarOnPortals { get => _settingsService.HideScrollBarOnPortals; set => _settingsService.HideScrollBarOnPortals = value; }

        public bool ShowFileExtensions { get => _settingsService.ShowFileExtensions; set => _settingsService.ShowFileExtensions = value; }

        public bool HideLinkUrl { get => _settingsService.HideLinkUrl; set => _settingsService.HideLinkUrl = value; }

        public double ItemMargin { get => _settingsService.ItemMargin; set => _settingsService.ItemMargin = value; }

        public double IconTextSpacing { get=> _settingsService.IconTextSpacing; set => _settingsService.IconTextSpacing = value; }

        public double ItemTextHeight { get => _settingsService.ItemTextHeight; set => _settingsService.ItemTextHeight = value; }

        public double ItemWidthMultiplier { get => _settingsService.ItemWidthMultiplier; set => _settingsService.ItemWidthMultiplier = value; }

        /// <summary>
        /// A get-only auto-property initialised to false, so it stays false for the life of the
        /// object.
        /// </summary>
        public bool ShowOverrideButtons { get; } = false;
        /// <summary>
        /// Casts HelperService to IHelperService and asks it for the version on every read; nothing
        /// is cached.
        /// </summary>
        public string VersionNumber => ((IHelperService)_serviceProvider.HelperService).GetVersion();
        #endregion

        #region Methods

        /// <summary>
        /// Replacing the collection goes through SetProperty on _portals so that bindings are
        /// notified. Adding or removing portals is reported by ObservableCollection itself, and the
        /// all-portal commands iterate whichever collection is current when they run.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals { get => _portals; set => SetProperty(ref _portals, value); }
        #endregion

        /// <summary>
        /// Adds nothing to Bindable's handling; every notification is passed on unchanged.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
        }

        #region Constructor
        public MainWindowViewModel(ServiceProvider serviceProvider)
        {
            
        }
        #endregion
    }
}
