// Stand-in for MaterialDesignExtensions' directory picker (not served by the registry here): a
// plain control with the folder path, an "Up" and a "Select" button and the list of subfolders
// (drives above the roots). Double-click or Enter opens a folder; "Select" picks the folder shown,
// raises the routed DirectorySelected event with its DirectoryInfo.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesignextensions.net/winfx/xaml", "MaterialDesignExtensions.Controls")]

namespace MaterialDesignExtensions.Controls
{
    public class DirectorySelectedEventArgs : RoutedEventArgs
    {
        public DirectorySelectedEventArgs(RoutedEvent routedEvent, object source, DirectoryInfo directoryInfo)
            : base(routedEvent, source) => DirectoryInfo = directoryInfo;

        public DirectoryInfo DirectoryInfo { get; }

        public string Directory => DirectoryInfo.FullName;
    }

    public delegate void DirectorySelectedEventHandler(object sender, DirectorySelectedEventArgs args);

    public class OpenDirectoryControl : UserControl
    {
        public static readonly RoutedEvent DirectorySelectedEvent = EventManager.RegisterRoutedEvent(nameof(DirectorySelected),
            RoutingStrategy.Bubble, typeof(DirectorySelectedEventHandler), typeof(OpenDirectoryControl));

        public static readonly DependencyProperty CurrentDirectoryProperty = DependencyProperty.Register(nameof(CurrentDirectory),
            typeof(string), typeof(OpenDirectoryControl), new PropertyMetadata(null, (d, e) => ((OpenDirectoryControl)d).ShowFolders()));

        private readonly TextBox _path = new TextBox { Margin = new Thickness(4) };
        private readonly ListBox _folders = new ListBox { DisplayMemberPath = nameof(DirectoryInfo.Name), Margin = new Thickness(4) };

        public OpenDirectoryControl()
        {
            var up = new Button { Content = "Up", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            var select = new Button { Content = "Select", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            up.Click += (s, e) => Open(string.IsNullOrEmpty(CurrentDirectory) ? "" : new DirectoryInfo(CurrentDirectory).Parent?.FullName ?? "");
            select.Click += (s, e) => Select();
            _path.KeyDown += (s, e) => { if (e.Key == Key.Enter) Open(_path.Text); };
            _folders.MouseDoubleClick += (s, e) => { if (_folders.SelectedItem is DirectoryInfo d) Open(d.FullName); };
            _folders.KeyDown += (s, e) => { if (e.Key == Key.Enter && _folders.SelectedItem is DirectoryInfo d) Open(d.FullName); };
            var bar = new DockPanel();
            DockPanel.SetDock(up, Dock.Left);
            DockPanel.SetDock(select, Dock.Right);
            bar.Children.Add(up);
            bar.Children.Add(select);
            bar.Children.Add(_path);
            var root = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            root.Children.Add(bar);
            root.Children.Add(_folders);
            Content = root;
            ShowFolders();
        }

        public event DirectorySelectedEventHandler DirectorySelected
        {
            add => AddHandler(DirectorySelectedEvent, value);
            remove => RemoveHandler(DirectorySelectedEvent, value);
        }

        /// <summary>The folder shown; empty for the list of drives.</summary>
        public string CurrentDirectory { get => (string)GetValue(CurrentDirectoryProperty); set => SetValue(CurrentDirectoryProperty, value); }

        // SetCurrentValue keeps a one-way binding on CurrentDirectory in place.
        private void Open(string path) => SetCurrentValue(CurrentDirectoryProperty, path);

        private void ShowFolders()
        {
            string path = CurrentDirectory;
            _path.Text = path;
            try
            {
                // Hidden folders are always left out here; the MaterialDesignExtensions control
                // shows them when ShowHiddenFilesAndDirectories is set, a property this stub
                // lacks.
                _folders.ItemsSource = string.IsNullOrEmpty(path)
                    ? DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => d.RootDirectory).ToList()
                    : new DirectoryInfo(path).GetDirectories().Where(d => (d.Attributes & FileAttributes.Hidden) == 0).OrderBy(d => d.Name).ToList();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                _folders.ItemsSource = null;
            }
        }

        private void Select()
        {
            if (string.IsNullOrEmpty(CurrentDirectory) || !Directory.Exists(CurrentDirectory)) return;
            RaiseEvent(new DirectorySelectedEventArgs(DirectorySelectedEvent, this, new DirectoryInfo(CurrentDirectory)));
        }
    }
}
