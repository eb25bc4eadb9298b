namespace Melsatix
{
  /// <summary>
  /// The SetWindowsHookEx hook ids in use.
  /// </summary>
  public enum HookType : int
  {
    WH_MOUSE_LL = 14
  }
}
