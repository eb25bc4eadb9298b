using System.Windows;
using System.Windows.Controls;

namespace Portals.Controls
{
    /// <summary>
    /// Check box for a portal's "...Overridden" flag: when set, the portal keeps its own value of
    /// that setting instead of the app-wide default. Shown only where the view model's
    /// ShowOverrideButtons is true.
    /// </summary>
    public partial class OverrideToggle : UserControl
    {
        public static readonly DependencyProperty IsOverriddenProperty = DependencyProperty.Register(nameof(IsOverridden), typeof(bool), typeof(OverrideToggle),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsOverridden
        {
            get => (bool)GetValue(IsOverriddenProperty);
            set => SetValue(IsOverriddenProperty, value);
        }

        public OverrideToggle()
        {
            InitializeComponent();
        }
    }
}
