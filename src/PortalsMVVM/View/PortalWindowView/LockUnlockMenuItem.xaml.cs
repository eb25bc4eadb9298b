/*
 * A menu item that loads its markup in the constructor and exposes two boolean dependency
 * properties, InSubMenu and IsVertical, both false by default, which markup can set, style or
 * bind.
 */
using System.Windows;
using System.Windows.Controls;

namespace PortalsMVVM.View.PortalWindowView
{
    /// <summary>
    /// Interaction logic for LockUnlockMenuItem.xaml
    /// </summary>
    public partial class LockUnlockMenuItem : MenuItem
    {
        /// <summary>
        /// The registered name must match the wrapper property name exactly, or setting InSubMenu
        /// from XAML will not reach this property.
        /// </summary>
        public static readonly DependencyProperty InSubMenuProperty =
            DependencyProperty.Register("InSubMenu", typeof(bool), typeof(LockUnlockMenuItem), 
                new PropertyMetadata(default(bool)));

        public bool InSubMenu
        {
            // Bindings and styles call GetValue and SetValue directly, so these wrappers must hold
            // no extra logic.
            get => (bool) GetValue(InSubMenuProperty);
            set => SetValue(InSubMenuProperty, value);
        }

        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(LockUnlockMenuItem),
                new PropertyMetadata(default(bool)));

        public bool IsVertical
        {
            get => (bool)GetValue(IsVerticalProperty);
            set => SetValue(IsVerticalProperty, value);
        }

        public LockUnlockMenuItem()
        {
            InitializeComponent();
        }
    }
}
