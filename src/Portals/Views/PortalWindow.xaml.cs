/*
 * Hosts a portal in a window whose DataContext is the PortalWindowViewModel passed in. The
 * constructor subscribes to the view model's DragMoveWindow and Close events and to its property
 * changes. This lets the view model move or close the window, and a change of IsExpanded starts a
 * scale animation of the content.
 */
using Portals.Controls;
using Portals.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MaterialDesignThemes.Wpf;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for PortalWindow.xaml
    /// </summary>
    public partial class PortalWindow : Window
    {
        public PortalWindow( PortalWindowViewModel pwvm)
        {
            DataContext = pwvm;
            InitializeComponent();

            if (DataContext is PortalWindowViewModel)
            {
                PortalWindowViewModel pwvModel = DataContext as PortalWindowViewModel;

                pwvModel.DragMoveWindow += DragMove;
                pwvModel.Close += Close;
                pwvModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == nameof(PortalWindowViewModel.IsExpanded))
                    {
                        AnimateExpandMinimize(pwvModel);
                    }
                };
            }
        }

        /// <summary>
        /// Scales the content in or out along the header's axis, over the portal's animation
        /// duration (seconds) with the ease named by its key in AnimationEases; with animations
        /// off it jumps.
        /// </summary>
        private void AnimateExpandMinimize(PortalWindowViewModel vm)
        {
            // A header docked left or right collapses the content horizontally, and top or bottom
            // collapses it vertically; the other axis has any running animation removed with null,
            // so it falls back to its non-animated value.
            bool sideways = vm.HeaderDock == Dock.Left || vm.HeaderDock == Dock.Right;
            ContentScale.BeginAnimation(sideways ? ScaleTransform.ScaleYProperty : ScaleTransform.ScaleXProperty, null);
            // A missing or unknown ease key leaves ease null, which gives a linear animation.
            Static.Resources.AnimationEases.TryGetValue(vm.ExpandMinimizeAnimationEase ?? "", out IEasingFunction ease);
            var duration = TimeSpan.FromSeconds(vm.EnableAnimations ? vm.ExpandMinimizeAnimationDuration : 0);
            ContentScale.BeginAnimation(sideways ? ScaleTransform.ScaleXProperty : ScaleTransform.ScaleYProperty,
                new DoubleAnimation(vm.IsExpanded ? 1 : 0, duration) { EasingFunction = ease });
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }
    }
}
