/*
 * Installs a Win32 message hook once the window's handle exists. On any message received while
 * either Shift key is held, a hidden portal is made transparent through its PortalWindowViewModel.
 */
using Portals.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Portals.Views
{
    public partial class PortalWindow
    {
        protected override void OnSourceInitialized(EventArgs e)
        {
            ((HwndSource)PresentationSource.FromVisual(this)).AddHook((IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) =>
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    if (((DataContext as PortalWindowViewModel)?.IsWindowHidden).GetValueOrDefault(false))
                        (DataContext as PortalWindowViewModel)?.MakeTransparent();
            
                // Returning zero without setting handled lets every message continue on to normal
                // processing.
                return IntPtr.Zero;
            });
        }
        
        public PortalWindow()
        {
            InitializeComponent();
        }
    }
}
