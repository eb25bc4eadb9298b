// Stand-in for WinCopies.Util (not served by the registry here): the code only imports the
// namespace, so it holds nothing but this placeholder.
namespace WinCopies.Util
{
    internal static class Placeholder { }
}
