namespace Portals.Model.Enum
{
    /// <summary>
    /// The keys a portal's items are sorted by.
    /// </summary>
    public enum PortalSortType
    {
        Name,
        Type,
        FileSize,
        CreationDate,
        LastModifiedDate,
        CustomSortOrder
    }
}
