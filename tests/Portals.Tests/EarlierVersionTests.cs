/*
 * Tests for the earlier PortalsMVVM code: saving and loading global settings, the path,
 * folder-name and colour-code checks, file and folder naming in a temp folder, and logging null.
 * The serializer and logger tests first point static state (Serializer.SAVE_DIR,
 * MyLogger.LogFileDir) at a new GUID-named temp folder and delete it recursively at the end.
 * GlobalSettings.Instance is one shared object, and the settings test changes it without putting
 * it back.
 */
using System;
using System.IO;
using Portals.Utilities;
using PortalsMVVM;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.Globals;
using Xunit;
using MvvmUtils = PortalsMVVM.Domain.Utils.Utils;

namespace Portals.Tests
{
    /// <summary>
    /// The earlier version (PortalsMVVM), on paths that load no WPF type.
    /// </summary>
    public class EarlierVersionTests
    {
        /// <summary>
        /// Tests in the same xUnit collection never run in parallel, so this class and
        /// SerializerServiceTests cannot change their shared storage at the same moment.
        /// </summary>
        [Collection("Local application data")]
        public class SerializerTests
        {
            [Fact]
            public void GlobalSettingsRoundTripAndMissingFileGivesNull()
            {
                // A new GUID folder has no settings file yet, so the first retrieve must give
                // null.
                Serializer.SAVE_DIR = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
                Assert.Null(Serializer.RetrieveGlobalSettings());

                GlobalSettings.Instance.LicenseKey = "KEY";
                GlobalSettings.Instance.RemindAt = 42;
                GlobalSettings.Instance.TitleBarFontFace = new MyFontTypeFace(700, "Italic", 3);
                Serializer.SaveGlobalSettings();
                GlobalSettings loaded = Serializer.RetrieveGlobalSettings();

                Assert.Equal("KEY", loaded.LicenseKey);
                Assert.Equal(42, loaded.RemindAt);
                Assert.Equal(700, loaded.TitleBarFontFace.Weight);
                Assert.Equal("Italic", loaded.TitleBarFontFace.Style);
                Assert.Equal(3, loaded.TitleBarFontFace.Stretch);
                // DefaultPortalSettings is never assigned in this test, so it must load back as
                // null.
                Assert.Null(loaded.DefaultPortalSettings);
                // The recursive delete also removes the settings file that SaveGlobalSettings
                // wrote.
                Directory.Delete(Serializer.SAVE_DIR, true);
            }
        }

        public class UtilsTests
        {
            [Fact]
            public void ValidPathNeedsTextAndAFullPathUnlessRelativeIsAllowed()
            {
                // The temp path is a full path, so it passes even with relative paths refused.
                Assert.True(MvvmUtils.IsValidPath(Path.GetTempPath(), false));
                Assert.True(MvvmUtils.IsValidPath("portals", true));
                Assert.False(MvvmUtils.IsValidPath("portals", false));
                // A path of only whitespace is refused even when relative paths are allowed.
                Assert.False(MvvmUtils.IsValidPath(" ", true));
                // An embedded null character makes the path invalid.
                Assert.False(MvvmUtils.IsValidPath("a\0b", true));
            }

            [Fact]
            public void ValidFolderNameHasTextAndNoSeparator()
            {
                Assert.True(MvvmUtils.IsValidFolderName("New Portal"));
                Assert.False(MvvmUtils.IsValidFolderName(""));
                // A separator inside the name makes it a path, not a single folder name.
                Assert.False(MvvmUtils.IsValidFolderName("a/b"));
            }

            [Fact]
            public void HexCodeIsHashAndSixOrEightHexDigits()
            {
                Assert.True(MvvmUtils.IsHexCodeValid("#2c3e50"));
                Assert.True(MvvmUtils.IsHexCodeValid("#FF2C3E50"));
                // The three-digit shorthand is refused; only six or eight digits after '#' count.
                Assert.False(MvvmUtils.IsHexCodeValid("#fff"));
                Assert.False(MvvmUtils.IsHexCodeValid("2c3e50"));
                Assert.False(MvvmUtils.IsHexCodeValid("#2c3e5g"));
            }
        }

        public class FileHandlerTests
        {
            // FileHandler joins the folder and the name with a backslash, so the files are made the
            // same way.
            private static string MakeDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

            [Fact]
            public void FileNameCountsUpFromTheOriginalName()
            {
                string dir = MakeDir();
                // No file exists yet, so the name comes back unchanged.
                Assert.Equal("a.txt", FileHandler.GenerateFileName("a.txt", dir));
                File.WriteAllText(dir + "\\a.txt", "");
                File.WriteAllText(dir + "\\a(1).txt", "");
                // Both a.txt and a(1).txt are taken, so the counter goes to 2 and sits before the
                // extension.
                Assert.Equal("a(2).txt", FileHandler.GenerateFileName("a.txt", dir));
                File.Delete(dir + "\\a.txt");
                File.Delete(dir + "\\a(1).txt");
                Directory.Delete(dir);
            }

            [Fact]
            public void FolderNameGetsACounterWithoutSplittingAnExtension()
            {
                string dir = MakeDir();
                Directory.CreateDirectory(dir + "\\New Portal.x");
                // For a folder the counter goes after the whole name, so ".x" is not treated as an
                // extension.
                Assert.Equal("New Portal.x(1)", FileHandler.GenerateFolderName("New Portal.x", dir));
                Directory.Delete(dir + "\\New Portal.x");
                Directory.Delete(dir);
            }

            [Fact]
            public void FolderNameIsTheLastPartOfAPath()
            {
                Assert.Equal("b", FileHandler.GetFolderName(@"C:\a\b"));
                Assert.Equal("b", FileHandler.GetFolderName("/a/b"));
                // A trailing separator leaves an empty last part.
                Assert.Equal("", FileHandler.GetFolderName(@"C:\a\"));
            }
        }

        public class MyLoggerTests
        {
            // The main window's "close selected portal" logs its parameter before it returns on
            // null (nothing selected), so logging null must not throw.
            [Fact]
            public void LoggingANullObjectDoesNotThrow()
            {
                MyLogger.LogFileDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
                // The cast picks the object overload, and Record.Exception gives null when nothing
                // is thrown.
                Assert.Null(Record.Exception(() => MyLogger.Log((object)null)));
                // Directory.Delete throws if the folder is missing, so this also checks that
                // logging created it.
                Directory.Delete(MyLogger.LogFileDir, true);
            }
        }
    }
}
