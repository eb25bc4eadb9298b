/*
 * Pairs a value of type T with an IsOverridden flag. The non-generic abstract base gives every
 * Setting<T> a common type whatever T is.
 */
namespace Portals.Model
{
    public abstract class Setting
    {
        protected Setting()
        {
        }
    }

    public class Setting<T> : Setting
    {
        public T Value { get; set; }
        public bool IsOverridden { get; set; }

        public Setting(T settingValue, bool isOverridden = false)
        {
            Value = settingValue;
            IsOverridden = isOverridden;
        }

        private Setting()
        {
        }
    }
}
