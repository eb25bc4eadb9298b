using System;

namespace PortalsMVVM.Domain.Shell
{
  /// <summary>
  /// SHFileOperation's operation codes and flags.
  /// </summary>
  internal class ShellFlags
  {
    public enum FileOperationType : uint
    {
      FO_MOVE = 0x0001,
      FO_COPY = 0x0002,
      FO_DELETE = 0x0003,
      FO_RENAME = 0x0004,
    }

    [Flags]
    public enum FileOperationFlags : ushort
    {
      FOF_SILENT = 0x0004,
      FOF_NOCONFIRMATION = 0x0010,
      FOF_ALLOWUNDO = 0x0040,
      FOF_SIMPLEPROGRESS = 0x0100,
      FOF_NOERRORUI = 0x0400,
      FOF_WANTNUKEWARNING = 0x4000,
    }
  }
}
