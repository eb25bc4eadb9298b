using PortalsMVVM.Domain.Utils;

namespace PortalsMVVM.Domain.Shell
{
    /// <summary>
    /// SHFileOperation's operation codes and flags (FileOperationType, FileOperationFlags): the ones
    /// FileDeleter declares, under the name the shell code uses.
    /// </summary>
    internal class ShellFlags : FileDeleter
    {
    }
}
