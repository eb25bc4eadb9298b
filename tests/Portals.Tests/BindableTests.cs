/*
 * Tests how Bindable's UpdateSetting and GetSettingValue treat Setting objects. Probe subclasses
 * Bindable to expose the two protected helpers, and Raised records each PropertyChanged name in
 * order. The tests expect four things: a new value is stored and announced under its own name,
 * then the extra names; an equal value changes nothing; a null setting or a setting holding null
 * is left alone and returns false; a portal setting wins over the default only when built as
 * overridden.
 */
using System.Collections.Generic;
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
            public bool Update<T>(Setting<T> setting, T value, string name, params string[] alsoNotify) => UpdateSetting(setting, value, name, alsoNotify);
        }

        /// <summary>
        /// Subscribe before acting, since the list fills as events arrive and so holds only the
        /// changes made after this call.
        /// </summary>
        private static List<string> Raised(Probe probe)
        {
            var names = new List<string>();
            probe.PropertyChanged += (sender, args) => names.Add(args.PropertyName);
            return names;
        }

        [Fact]
        public void UpdateSettingStoresANewValueAndRaisesItsNameAndTheExtraNames()
        {
            var probe = new Probe();
            var raised = Raised(probe);
            var setting = new Setting<int>(48);

            Assert.True(probe.Update(setting, 32, "IconSize", "IconSizeLabel", "ItemWidth"));
            Assert.Equal(32, setting.Value);
            Assert.Equal(new[] { "IconSize", "IconSizeLabel", "ItemWidth" }, raised);
        }

        [Fact]
        public void UpdateSettingWithTheSameValueChangesAndRaisesNothing()
        {
            var probe = new Probe();
            var raised = Raised(probe);

            Assert.False(probe.Update(new Setting<string>("#2c3e50"), "#2c3e50", "HeaderBackgroundColor"));
            Assert.Empty(raised);
        }

        [Fact]
        public void UpdateSettingLeavesAMissingSettingOrANullValueAlone()
        {
            var probe = new Probe();
            var raised = Raised(probe);
            var pathless = new Setting<string>(null);

            // The explicit type argument is needed because a null setting gives the compiler
            // nothing to infer T from.
            Assert.False(probe.Update<string>(null, "C:\\Portal", "PortalPath"));
            Assert.False(probe.Update(pathless, "C:\\Portal", "PortalPath"));
            Assert.Null(pathless.Value);
            Assert.Empty(raised);
        }

        [Fact]
        public void PortalSettingCountsOnlyWhenOverridden()
        {
            var probe = new Probe();
            var defaultSetting = new Setting<int>(48);

            Assert.Equal(48, probe.Effective(new Setting<int>(32), defaultSetting));
            // The second constructor argument marks the value as overridden, so the same 32
            // without it still yields the default 48.
            Assert.Equal(32, probe.Effective(new Setting<int>(32, true), defaultSetting));
        }
    }
}
