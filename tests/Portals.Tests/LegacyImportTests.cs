using Portals.Model.Enum;
using Portals.Utils.LegacyImporter;
using Xunit;
using OldSortType = PortalsMVVM.Model.PortalSortType;

namespace Portals.Tests
{
    public class LegacyImportTests
    {
        [Fact]
        public void CustomOrderItemKeepsPathAndFolderFlag()
        {
            var item = Converter.OldStylePortalItemToNewStyle(new PortalsMVVM.Model.PortalItem(@"C:\Users\me\Desktop\Work", true));

            Assert.Equal(@"C:\Users\me\Desktop\Work", item.FullPath);
            Assert.True(item.IsDirectory);
        }

        [Theory]
        [InlineData(OldSortType.Name, PortalSortType.Name)]
        [InlineData(OldSortType.Type, PortalSortType.Type)]
        [InlineData(OldSortType.FileSize, PortalSortType.FileSize)]
        [InlineData(OldSortType.CreationDate, PortalSortType.CreationDate)]
        [InlineData(OldSortType.LastModifiedDate, PortalSortType.LastModifiedDate)]
        [InlineData((OldSortType)42, PortalSortType.Name)]
        public void SortTypeMapsByMeaningNotByNumber(OldSortType old, PortalSortType expected)
        {
            Assert.Equal(expected, Converter.OldStylePortalSortTypeToNewStyle(old));
        }
    }
}
