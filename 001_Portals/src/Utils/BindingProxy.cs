using System.Windows;

namespace Portals.Utils
{
    /// <summary>
    /// Lets elements outside the visual tree bind to a data context
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// The data object to link to
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
        /// <summary>
        /// Creates a new <see cref="BindingProxy"/> instance
        /// </summary>
        /// <returns>The newly created instance</returns>
        protected override Freezable CreateInstanceCore() => new BindingProxy();

        /// <summary>
        /// The data object to link to
        /// </summary>
        public object Data
        {
            // Backed by a dependency property so bindings on this freezable can follow
            // data-context changes from outside the visual tree.
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }
    }
}
