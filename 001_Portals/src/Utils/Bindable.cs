using Portals.Model;
using Prism.Mvvm;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Shell;

namespace Portals.Utils
{
    /// <summary>
    /// Responsible for notifying the user interface that a certain property changed
    /// </summary>
    public class Bindable : BindableBase
    {
        /// <summary>
        /// Updates a <see cref="Setting{T}"/> with the provided value
        /// </summary>
        /// <typeparam name="T">The type of setting value to update</typeparam>
        /// <param name="setting">The setting to update</param>
        /// <param name="value">The value to update the setting with</param>
        /// <param name="propertyName">The name of the property that called this method</param>
        /// <param name="propsToNotify">Other properties that will need to be updated</param>
        /// <returns>Whether or not the value was changed</returns>
        protected bool UpdateSetting<T>(Setting<T> setting, T value, [CallerMemberName] string propertyName = null, 
            string[] propsToNotify = null)
        {
            // Check if it's different
            bool changed = SetProperty(ref setting.Value, value, propertyName);
            
            // If it was different
            if (changed)
                // If there's other properties to notify
                if (propsToNotify != null)
                    // Notify
                    NotifyPropertyChanged(propsToNotify);

            // Overridden
            if (setting.OverrideDefault == null)
                setting.OverrideDefault = true;

            // Return the new value
            return changed;
        }

        /// <summary>
        /// Gets the non-null setting value
        /// </summary>
        /// <typeparam name="T">The type of value to get</typeparam>
        /// <param name="settingToCheck">The setting we want to get the value of</param>
        /// <param name="backupSetting">The setting to return if the first setting is null</param>
        /// <returns>The non-null setting value</returns>
        protected T GetSettingValue<T>(Setting<T> settingToCheck, Setting<T> backupSetting)
            => settingToCheck == null ? backupSetting.Value : settingToCheck.Value;

        /// <summary>
        /// Notifies the user interface that each of the provided string properties changed
        /// </summary>
        /// <param name="props">The properties which should be notified</param>
        public void NotifyPropertyChanged(params string[] props)
        {
            // Notify for every property
            foreach (string prop in props)
                RaisePropertyChanged(prop);
        }

        /// <summary>
        /// Notifies the user interface for all properties (call this if all of this class's properties changed)
        /// </summary>
        public void NotifyAll()
        {
            // For every property this class has
            foreach (var prop in GetType().GetProperties())
                // Notify
                RaisePropertyChanged(prop.Name);
        }
    }
}
