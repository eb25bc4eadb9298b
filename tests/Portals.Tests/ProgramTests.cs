using System;
using System.Collections.Generic;
using Portals.Model;
using Xunit;

namespace Portals.Tests
{
    /// <summary>
    /// The program (Portals), on paths that load no WPF type.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>A monitor as a saved setup holds it (its public constructor reads a live screen).</summary>
        private static Display Monitor(string name, double x, double width, bool isPrimary = false)
        {
            var display = (Display)Activator.CreateInstance(typeof(Display), true);
            display.DeviceName = name;
            display.X = x;
            display.Width = width;
            display.Height = 1080;
            display.IsPrimary = isPrimary;
            return display;
        }

        private static DisplaySetup Setup(params Display[] displays) => new DisplaySetup("setup", new List<Display>(displays));

        public class DisplaySetupTests
        {
            [Fact]
            public void SameMonitorsMatchInAnyOrderAndUnderOtherDeviceNames()
            {
                var saved = Setup(Monitor("DISPLAY1", 0, 1920, true), Monitor("DISPLAY2", 1920, 2560));
                var current = Setup(Monitor("DISPLAY7", 1920, 2560), Monitor("DISPLAY6", 0, 1920, true));

                Assert.True(current.Equals(saved));
            }

            [Fact]
            public void AChangedSetupDiffers()
            {
                var saved = Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 2560));

                Assert.False(Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 1920)).Equals(saved));
                Assert.False(Setup(Monitor("A", 0, 1920), Monitor("B", 1920, 2560, true)).Equals(saved));
                Assert.False(Setup(Monitor("A", 0, 1920, true)).Equals(saved));
            }

            [Fact]
            public void EachMonitorMatchesOnlyOneOther()
            {
                var twins = Setup(Monitor("A", 0, 1920, true), Monitor("B", 0, 1920, true));
                var pair = Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 2560));

                Assert.False(twins.Equals(pair));
            }
        }
    }
}
