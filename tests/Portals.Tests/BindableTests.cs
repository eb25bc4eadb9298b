using Portals.Model;
using Portals.Utils;
using Xunit;

namespace Portals.Tests
{
    public class BindableTests
    {
        private class Probe : Bindable
        {
            public T Effective<T>(Setting<T> portalSetting, Setting<T> defaultSetting) => GetSettingValue(portalSetting, defaultSetting);
        }

        [Fact]
        public void PortalSettingCountsOnlyWhenOverridden()
        {
            var probe = new Probe();
            var defaultSetting = new Setting<int>(48);

            Assert.Equal(48, probe.Effective(new Setting<int>(32), defaultSetting));
            Assert.Equal(32, probe.Effective(new Setting<int>(32, true), defaultSetting));
        }
    }
}
