using System;
using System.IO;
using Melsatix;
using Xunit;
using MvvmUtils = PortalsMVVM.Domain.Utils.Utils;

namespace Portals.Tests
{
    /// <summary>
    /// The earlier version (PortalsMVVM) and Melsatix, on paths that load no WPF type.
    /// </summary>
    public class EarlierVersionTests
    {
        public class UtilsTests
        {
            [Fact]
            public void ValidPathNeedsTextAndAFullPathUnlessRelativeIsAllowed()
            {
                Assert.True(MvvmUtils.IsValidPath(Path.GetTempPath(), false));
                Assert.True(MvvmUtils.IsValidPath("portals", true));
                Assert.False(MvvmUtils.IsValidPath("portals", false));
                Assert.False(MvvmUtils.IsValidPath(" ", true));
                Assert.False(MvvmUtils.IsValidPath("a\0b", true));
            }

            [Fact]
            public void ValidFolderNameHasTextAndNoSeparator()
            {
                Assert.True(MvvmUtils.IsValidFolderName("New Portal"));
                Assert.False(MvvmUtils.IsValidFolderName(""));
                Assert.False(MvvmUtils.IsValidFolderName("a/b"));
            }

            [Fact]
            public void HexCodeIsHashAndSixOrEightHexDigits()
            {
                Assert.True(MvvmUtils.IsHexCodeValid("#2c3e50"));
                Assert.True(MvvmUtils.IsHexCodeValid("#FF2C3E50"));
                Assert.False(MvvmUtils.IsHexCodeValid("#fff"));
                Assert.False(MvvmUtils.IsHexCodeValid("2c3e50"));
                Assert.False(MvvmUtils.IsHexCodeValid("#2c3e5g"));
            }
        }

        public class ShellHelperTests
        {
            [Fact]
            public void WordsAreTheLowAndHighSixteenBits()
            {
                Assert.Equal(0x5678, ShellHelper.LoWord(new IntPtr(0x12345678)));
                Assert.Equal(0x1234, ShellHelper.HiWord(new IntPtr(0x12345678)));
            }

            [Fact]
            public void HiWordKeepsTheHigherBitsOnlyWhenBit31IsSet()
            {
                Assert.Equal(0x0001, ShellHelper.HiWord(new IntPtr(0x1_0001_0000L)));
                Assert.Equal(0x1_8001, ShellHelper.HiWord(new IntPtr(0x1_8001_0000L)));
            }
        }
    }
}
