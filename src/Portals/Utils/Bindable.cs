/*
 * Extends Prism's BindableBase for view models, adding helpers that write into Setting<T> wrappers
 * and raise change notifications only when a value really changes. It also picks between an
 * overriding setting and its fallback. BindingProxy is a Freezable whose Data dependency property
 * holds any object assigned to it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Portals.Model;

namespace Portals.Utils
{
    public class Bindable : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Returns true only when the value differs from the current one. In that case it stores
        /// the value, then notifies the calling property and each extra name. A null setting, or
        /// one whose Value is null, is never written. Because propertyName comes before the params
        /// array, callers passing extra names must also pass propertyName explicitly. Otherwise the
        /// first extra name is taken as propertyName.
        /// </summary>
        protected bool UpdateSetting<T>(Setting<T> setting, T value, [CallerMemberName] string propertyName = null, params string[] propsToNotify)
        {
            //no setting to update
            if (setting == null || setting.Value == null)
            {
                return false;
            }

            if (!setting.Value.Equals(value))
            {
                setting.Value = value;

                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

                //update any additional props
                if (propsToNotify != null)
                {
                    foreach (string prop in propsToNotify)
                        OnPropertyChanged(new PropertyChangedEventArgs(prop));
                }

                return true;
            }

            return false;
        }

        protected T GetSettingValue<T>(Setting<T> settingToCheck, Setting<T> backupSetting)
        {
            // If settingToCheck is flagged as overridden, its own value wins; otherwise the
            // backup's value is returned. Both arguments are dereferenced, so neither may be null.
            return settingToCheck.IsOverridden ? settingToCheck.Value : backupSetting.Value;
        }

        public void NotifyPropertyChanged(params string[] props)
        {
            foreach (string prop in props)
                OnPropertyChanged(new PropertyChangedEventArgs(prop));
        }

        public void NotifyAll()
        {
            // A null property name tells WPF bindings that every property of this object may have
            // changed.
            OnPropertyChanged(new PropertyChangedEventArgs(null));
        }
    }

    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable requires this override so that cloning and freezing create a BindingProxy
        /// rather than the base type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        /// <summary>
        /// Registers Data with a default of null.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
    }
}
