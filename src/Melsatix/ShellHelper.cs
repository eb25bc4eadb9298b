/*
 * Splits a pointer-sized value into its low 16 bits and the bits from position 16 upward.
 */
using System;

namespace Melsatix
{
  internal static class ShellHelper
  {
    public static long HiWord( IntPtr ptr ) {
      long value = ptr.ToInt64();
      if( ( value & 0x80000000L ) == 0x80000000L )
        return value >> 16;
      // Example: 0x00050003 gives a HiWord of 5 and a LoWord of 3.
      return ( value >> 16 ) & 0xffffL;
    }

    public static long LoWord( IntPtr ptr ) {
      return ptr.ToInt64() & 0xffff;
    }
  }
}
