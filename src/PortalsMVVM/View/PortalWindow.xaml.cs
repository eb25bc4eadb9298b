using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using System.Windows.Media.Animation;
using Portals.Utilities;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Shell;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.Model;
using PortalsMVVM.ViewModel.PortalWindow;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for PortalWindow.xaml
    /// </summary>
    public partial class PortalWindow : Window
    {
        /// <summary>
        /// Owned by this window, or handed over from an earlier window when a portal is reopened.
        /// </summary>
        private PortalWindowViewModel viewModel;

        /// <summary>
        /// Builds a new portal for the path; the folder is created only when createFolderIfNotExist
        /// is true.
        /// </summary>
        public PortalWindow(string path, bool createFolderIfNotExist)
        {
            Portal portal = new Portal(path);
            viewModel = new PortalWindowViewModel(portal, createFolderIfNotExist);

            Setup();
        }

        /// <summary>
        /// This function is not an event handler. It is attached to the ExpandMinimizeAnimation action
        /// in the view model.
        /// </summary>
        private void AnimateExpandMinimize()
        {
            // A new storyboard is built on every toggle and removed again once it completes.
            Storyboard sb = new Storyboard();
            DoubleAnimation animation = new DoubleAnimation();

            // Setup from and to values
            if (viewModel.TitlebarPosition == Dock.Top || viewModel.TitlebarPosition == Dock.Bottom)
            {
                // When IsMinimized is set, the border grows from title bar size to full Height;
                // otherwise it shrinks to the title bar.
                if (viewModel.IsMinimized)
                {
                    animation.From = viewModel.TitleBarHeightPlusBorderThickness;
                    animation.To = viewModel.Height;
                }
                else
                {
                    animation.From = viewModel.Height;
                    animation.To = viewModel.TitleBarHeightPlusBorderThickness;
                }
            }
            else
            {
                // Left or right title bars collapse along the width instead of the height.
                if (viewModel.IsMinimized)
                {
                    animation.From = viewModel.TitleBarHeightPlusBorderThickness;
                    animation.To = viewModel.Width;
                }
                else
                {
                    animation.From = viewModel.Width;
                    animation.To = viewModel.TitleBarHeightPlusBorderThickness;
                }
            }

            // Setup duration and easing equation
            animation.Duration = TimeSpan.FromSeconds(viewModel.ExpandMinimizeAnimationDuration);
            // An unknown ease name leaves EasingFunction null, so the animation runs linearly.
            if(MyDictionaries.AnimationEases.TryGetValue(viewModel.ExpandMinimizeAnimationEase, out var ease))
                animation.EasingFunction = ease;

            // Start Animation
            Storyboard.SetTarget(animation, WindowBorder);

            // The target property must match the axis used for From and To above.
            if (viewModel.TitlebarPosition == Dock.Top || viewModel.TitlebarPosition == Dock.Bottom)
                Storyboard.SetTargetProperty(animation, new PropertyPath(HeightProperty));
            else
                Storyboard.SetTargetProperty(animation, new PropertyPath(WidthProperty));

            sb.Children.Add(animation);
            // Removing the storyboard stops its held end value from overriding WindowBorder's size
            // after the animation.
            sb.Completed += (object sender, EventArgs args) =>
            {
                sb.Remove();
            };

            sb.Begin();
        }

        /// <summary>
        /// Used for loading a new portal from an existing portal view model. Used when opening a previously closed portal
        /// or a portal in a different section.
        /// </summary>
        /// <param name="vm">The <see cref="PortalWindowViewModel"/> to use</param>
        public PortalWindow(PortalWindowViewModel vm)
        {
            // Reusing the view model keeps the portal's existing state and settings.
            viewModel = vm;

            Setup();
        }

        /// <summary>
        /// Common Initialization of the class and event subscriptions
        /// </summary>
        private void Setup()
        {
            // Set before InitializeComponent so the XAML bindings see the view model from the
            // start.
            DataContext = viewModel;

            // Subscribe to the viewModels animation event
            viewModel.ExpandMinimizeAnimation += AnimateExpandMinimize;

            // Attach Display Settings Change Handlers (in case of changed or added monitors)
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += DisplaySettingsChanged;

            SourceInitialized += (s, e) => HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
            viewModel.PropertyChanged += ViewModelPropertyChanged;
            Closed += (s, e) => viewModel.PropertyChanged -= ViewModelPropertyChanged;

            InitializeComponent();

            // Filled only when empty, so a view model that already carries these actions keeps
            // them.
            if (viewModel.CloseAction == null)
                viewModel.CloseAction = Close;
            if (viewModel.HideAction == null)
                viewModel.HideAction = Hide;
            if (viewModel.ShowAction == null)
                viewModel.ShowAction = Show;
        }

        private bool sendingToBottom;

        /// <summary>
        /// The view model asks for the window's options and its place at the bottom once it has
        /// loaded.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.DisableMaximizeMinimizeFullScreenButtons) && viewModel.DisableMaximizeMinimizeFullScreenButtons)
                new WindowOptions(this, false, false, false, true);
            else if (e.PropertyName == nameof(viewModel.AlwaysOnBottom) && viewModel.AlwaysOnBottom)
            {
                sendingToBottom = true;
                ShellImports.SetWindowPos(new WindowInteropHelper(this).Handle, ShellValues.HWND_BOTTOM, 0, 0, 0, 0, (uint)(ShellValues.SWP_NOMOVE | ShellValues.SWP_NOSIZE) | ShellValues.SWP_NOACTIVATE);
                sendingToBottom = false;
            }
        }

        /// <summary>
        /// While the portal stays on the bottom its z-order is kept, and while it is locked its
        /// place and size are kept.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == ShellValues.WM_WINDOWPOSCHANGING)
            {
                ShellStructures.WINDOWPOS wp = Marshal.PtrToStructure<ShellStructures.WINDOWPOS>(lParam);
                if (viewModel.AlwaysOnBottom && !sendingToBottom)
                    wp.flags |= ShellValues.SWP_NOZORDER;
                if (viewModel.IsLocked)
                    wp.flags |= ShellValues.SWP_NOMOVE | ShellValues.SWP_NOSIZE;
                Marshal.StructureToPtr(wp, lParam, false);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// A monitor change can move or resize the desktop, so position, size and display number
        /// are refreshed.
        /// </summary>
        private void DisplaySettingsChanged(object sender, EventArgs e)
        {
            // Update the left, top, width, and height after a display change.
            if (DataContext is PortalWindowViewModel viewModel)
            {
                // Property names are passed as strings, so renaming a view model property needs
                // the matching string changed here.
                viewModel.UpdatePropertyManually("PositionLeft");
                viewModel.UpdatePropertyManually("PositionTop");
                viewModel.UpdatePropertyManually("Width");
                viewModel.UpdatePropertyManually("Height");
                viewModel.UpdatePropertyManually("DisplayNumber");
            }
        }
    }
}
