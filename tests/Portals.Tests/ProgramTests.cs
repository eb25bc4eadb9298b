/*
 * Tests for the current Portals code. They cover DisplaySetup equality, storing data through
 * SerializerService in a fresh local-data folder, and finding a layout by id. Monitors are built
 * through the non-public constructor, so no real screen is read. All monitors share a height of
 * 1080, so only position, width, primary flag and name vary between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Portals.Model;
using Portals.Services.ProvidedServices;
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
            // Passing true lets Activator call the non-public parameterless constructor.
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

                // The device names differ and the order is swapped, yet the setups are equal, so
                // matching uses position, size and the primary flag.
                Assert.True(current.Equals(saved));
            }

            [Fact]
            public void AChangedSetupDiffers()
            {
                var saved = Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 2560));

                // Only B's width changes, from 2560 to 1920.
                Assert.False(Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 1920)).Equals(saved));
                // The primary flag moves from A to B.
                Assert.False(Setup(Monitor("A", 0, 1920), Monitor("B", 1920, 2560, true)).Equals(saved));
                // A setup with one monitor fewer differs.
                Assert.False(Setup(Monitor("A", 0, 1920, true)).Equals(saved));
            }

            [Fact]
            public void EachMonitorMatchesOnlyOneOther()
            {
                var twins = Setup(Monitor("A", 0, 1920, true), Monitor("B", 0, 1920, true));
                var pair = Setup(Monitor("A", 0, 1920, true), Monitor("B", 1920, 2560));

                // A claimed twin is not matched again, so the second twin takes the other one.
                Assert.True(twins.Equals(Setup(Monitor("C", 0, 1920, true), Monitor("D", 0, 1920, true))));
                // A monitor claims one twin only, so the other twin is left over.
                Assert.False(pair.Equals(twins));
            }
        }

        /// <summary>
        /// Points the user's local application data at a fresh folder for each test (through
        /// XDG_DATA_HOME, which .NET follows on Linux), so nothing is stored at first.
        /// </summary>
        [Collection("Local application data")]
        public class SerializerServiceTests : IDisposable
        {
            /// <summary>
            /// xUnit makes a new instance for each test, so each test gets its own random folder.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            /// <summary>
            /// The old value is kept so Dispose can restore it; if it was unset, restoring null
            /// removes the variable again.
            /// </summary>
            private readonly string _xdgBefore = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            /// <summary>
            /// Field initializers run before the constructor body, so this serializer is made
            /// before XDG_DATA_HOME changes. The tests only see the fresh folder if the location is
            /// looked up on each call.
            /// </summary>
            private readonly SerializerService _serializer = new SerializerService(null);

            public SerializerServiceTests()
            {
                // The folder has to exist: GetFolderPath gives "" for a missing one.
                Directory.CreateDirectory(_folder);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", _xdgBefore);
                // Directory.Delete throws on a missing folder, hence the check.
                if (Directory.Exists(_folder))
                    Directory.Delete(_folder, true);
            }

            [Fact]
            public void NothingStoredGivesNullsAndEmptyLists()
            {
                // A single stored object comes back as null, but lists come back empty, not null.
                Assert.Null(_serializer.RetrieveLicense());
                Assert.Null(_serializer.RetrieveAppSettings());
                Assert.Null(_serializer.RetrievePortals());
                Assert.Empty(_serializer.RetrieveLayouts());
                Assert.Empty(_serializer.RetrieveDisplaySetups());
            }

            [Fact]
            public void DisplaySetupsComeBackAsSavedButNotActive()
            {
                // Every stored field is set to a non-default value, and IsActive is true, so the
                // test can tell what is saved and what is not.
                var home = new DisplaySetup("Home", new List<Display> { Monitor("A", 0, 1920, true), Monitor("B", 1920, 2560) }, "layout-id", true) { IsActive = true };

                _serializer.SaveDisplaySetups(new List<DisplaySetup> { home });
                // Assert.Single fails unless exactly one setup came back, and returns it.
                var stored = Assert.Single(_serializer.RetrieveDisplaySetups());

                Assert.Equal(("Home", "layout-id", true), (stored.Name, stored.AssociatedLayoutGuid, stored.AutoApplyLayout));
                Assert.True(stored.Equals(home));
                // IsActive was true when saved but is false after loading.
                Assert.False(stored.IsActive);
                // The file lands in a "Portals" subfolder of local application data.
                Assert.True(File.Exists(Path.Combine(_folder, "Portals", "displaysetups.xml")));
            }
        }

        public class LayoutServiceTests
        {
            [Fact]
            public void FindByIdGivesTheLayoutWithThatIdOrNull()
            {
                var layouts = new LayoutService(null);
                var work = new Layout("Work", new List<Portal>());
                layouts.Layouts.Add(new Layout("Home", new List<Portal>()));
                layouts.Layouts.Add(work);

                // Assert.Same checks that the lookup returns the very object added, not an equal
                // copy.
                Assert.Same(work, layouts.FindById(work.Id));
                // A freshly made GUID matches no stored layout, so the result is null.
                Assert.Null(layouts.FindById(Guid.NewGuid().ToString()));
            }
        }
    }
}
