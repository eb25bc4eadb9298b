using System;

namespace Melsatix
{
  internal static class ShellHelper
  {
    public static long HiWord( IntPtr ptr ) {
      long num = ptr.ToInt64();
      // With bit 31 set the shift is not masked, so higher bits stay in the result.
      if( ( num & 0x80000000L ) == 0x80000000L )
        return num >> 16;
      return ( num >> 16 ) & 0xffffL;
    }

    public static long LoWord( IntPtr ptr ) {
      return ptr.ToInt64() & 0xffff;
    }
  }
}
