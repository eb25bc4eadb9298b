using System;

namespace Portals.Win32.Enums
{
    public enum FileOperationType : uint
    {
        FO_DELETE = 0x0003
    }

    public enum SW
    {
        SHOW = 5
    }

    [Flags]
    public enum SEE : uint
    {
        SEE_MASK_INVOKEIDLIST = 0x0000000C
    }

    public enum HRESULT : int
    {
        S_OK = 0
    }

    /// <summary>
    /// SIIGBF flags of IShellItemImageFactory.GetImage; None resizes the image to fit.
    /// </summary>
    [Flags]
    public enum ThumbnailOptions
    {
        None = 0x00
    }
}
