/*
 * A menu item that loads its markup when constructed and offers two boolean dependency properties,
 * InSubMenu and IsVertical, both false unless markup sets or binds them.
 */
using System.Windows;
using System.Windows.Controls;

namespace PortalsMVVM.View.PortalWindowView
{
    /// <summary>
    /// Interaction logic for TitlebarCustomizeMenu.xaml
    /// </summary>
    public partial class TitlebarCustomizeMenu : MenuItem
    {
        /// <summary>
        /// Registered under the owner type TitlebarCustomizeMenu, so this is a separate property
        /// from the same-named ones on the other menu item classes.
        /// </summary>
        public static readonly DependencyProperty InSubMenuProperty =
            DependencyProperty.Register("InSubMenu", typeof(bool), typeof(TitlebarCustomizeMenu), 
                new PropertyMetadata(default(bool)));

        public bool InSubMenu
        {
            get => (bool) GetValue(InSubMenuProperty);
            set => SetValue(InSubMenuProperty, value);
        }

        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(TitlebarCustomizeMenu),
                new PropertyMetadata(default(bool)));

        public bool IsVertical
        {
            // Bindings and styles bypass this wrapper and call SetValue directly, so it must only
            // forward the value.
            get => (bool)GetValue(IsVerticalProperty);
            set => SetValue(IsVerticalProperty, value);
        }

        public TitlebarCustomizeMenu()
        {
            InitializeComponent();
        }
    }
}
