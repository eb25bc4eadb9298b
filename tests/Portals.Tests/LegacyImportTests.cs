/*
 * Checks that the legacy converter maps old PortalSortType values to new ones with the same member
 * names. Unknown values fall back to Name.
 */
using Portals.Model.Enum;
using Portals.Utils.LegacyImporter;
using Xunit;
using OldSortType = PortalsMVVM.Model.PortalSortType;

namespace Portals.Tests
{
    public class LegacyImportTests
    {
        [Theory]
        [InlineData(OldSortType.CreationDate, PortalSortType.CreationDate)]
        [InlineData(OldSortType.LastModifiedDate, PortalSortType.LastModifiedDate)]
        [InlineData((OldSortType)42, PortalSortType.Name)]
        public void SortTypeMapsByMeaningNotByNumber(OldSortType old, PortalSortType expected)
        {
            Assert.Equal(expected, Converter.OldStylePortalSortTypeToNewStyle(old));
        }
    }
}
