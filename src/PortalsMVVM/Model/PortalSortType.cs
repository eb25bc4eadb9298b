/*
 * Lists the keys by which a portal's items can be sorted.
 */
namespace PortalsMVVM.Model
{
    public enum PortalSortType
    {
        Name = 0,
        Type,
        FileSize,
        LastModifiedDate,
        CreationDate
    }
}
