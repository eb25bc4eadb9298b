using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melsatix
{
  /// <summary>
  /// The Windows Explorer context menu of files and folders that lie in one folder: shown at a
  /// screen point, or one of its verbs ("properties", "delete", "copy", "cut", ...) run directly.
  /// The menu's owner is a hidden window of this class, which hands the menu's own messages (sub
  /// menus such as "Send to", owner-drawn items) on to the shell.
  /// </summary>
  public class ShellContextMenu : NativeWindow
  {
    /// <summary>
    /// Command ids handed to QueryContextMenu. TrackPopupMenuEx returns 0 when nothing is chosen,
    /// so ids start at 1.
    /// </summary>
    private const uint CMD_FIRST = 1, CMD_LAST = 0x7FFF;
    private const uint CMF_NORMAL = 0, TPM_RETURNCMD = 0x100, CMIC_MASK_UNICODE = 0x4000, CMIC_MASK_PTINVOKE = 0x20000000;
    private const int SW_SHOWNORMAL = 1, S_OK = 0;
    private const int WM_INITMENUPOPUP = 0x0117, WM_DRAWITEM = 0x002B, WM_MEASUREITEM = 0x002C, WM_MENUCHAR = 0x0120;

    /// <summary>
    /// Set only while a menu is tracked, so WndProc hands messages to the shell only then.
    /// </summary>
    private IContextMenu2 _menu2;
    private IContextMenu3 _menu3;

    /// <summary>Shows the menu of the files, which lie in one folder.</summary>
    public void ShowContextMenu( FileInfo[] files, System.Drawing.Point screenPt ) {
      // All files are taken to share the first file's folder. An empty array throws at files[0].
      ShowContextMenu( files.Select( f => f.FullName ).ToArray(), files[0].DirectoryName, screenPt );
    }

    public void ShowContextMenu( string[] paths, string parentFolder, System.Drawing.Point screenPt ) {
      Run( paths, parentFolder, menu => {
        IntPtr hMenu = CreatePopupMenu();
        try {
          // Fills hMenu with the shell's entries, numbered from CMD_FIRST up to CMD_LAST.
          menu.QueryContextMenu( hMenu, 0, CMD_FIRST, CMD_LAST, CMF_NORMAL );
          // Must be set before tracking starts, because WndProc reads them while the menu is open.
          _menu2 = menu as IContextMenu2;
          _menu3 = menu as IContextMenu3;
          // The hidden window owns the menu and receives its messages, so it must exist before
          // Handle is passed on.
          CreateHandle( new CreateParams() );
          uint selected = TrackPopupMenuEx( hMenu, TPM_RETURNCMD, screenPt.X, screenPt.Y, Handle, IntPtr.Zero );
          // The shell counts entries from CMD_FIRST. An id of 5 is offset 4.
          if( selected >= CMD_FIRST )
            Invoke( menu, (IntPtr)( selected - CMD_FIRST ), null, parentFolder, screenPt );
        }
        finally {
          // Cleared before the handle goes and before Run releases the menu object, so no late
          // message reaches it.
          _menu2 = null;
          _menu3 = null;
          DestroyHandle();
          DestroyMenu( hMenu );
        }
      } );
    }

    /// <summary>Runs a verb of the files' menu, as a click on that entry would.</summary>
    public void InvokeCommand( string[] paths, string parentFolder, string verb ) {
      Run( paths, parentFolder, menu => {
        IntPtr hMenu = CreatePopupMenu();
        try {
          menu.QueryContextMenu( hMenu, 0, CMD_FIRST, CMD_LAST, CMF_NORMAL );
          // The menu is filled before the verb runs, as it would be for a click. No point is
          // passed.
          Invoke( menu, IntPtr.Zero, verb, parentFolder, null );
        }
        finally {
          DestroyMenu( hMenu );
        }
      } );
    }

    /// <summary>Runs an entry, named by its offset in the menu or by its verb.</summary>
    private void Invoke( IContextMenu menu, IntPtr offset, string verb, string directory, System.Drawing.Point? screenPt ) {
      // With no verb, both fields carry the offset itself. With a verb, they point to ANSI and
      // Unicode copies of it.
      IntPtr verbA = verb == null ? offset : Marshal.StringToHGlobalAnsi( verb );
      IntPtr verbW = verb == null ? offset : Marshal.StringToHGlobalUni( verb );
      try {
        var info = new CMINVOKECOMMANDINFOEX {
          fMask = CMIC_MASK_UNICODE | ( screenPt.HasValue ? CMIC_MASK_PTINVOKE : 0 ),
          hwnd = Handle,
          lpVerb = verbA,
          lpVerbW = verbW,
          lpDirectory = directory,
          lpDirectoryW = directory,
          nShow = SW_SHOWNORMAL,
          ptInvoke = screenPt.GetValueOrDefault()
        };
        // The shell reads cbSize to know it was given the extended struct.
        info.cbSize = Marshal.SizeOf( info );
        menu.InvokeCommand( ref info );
      }
      finally {
        // Only the strings allocated above are freed. An offset is not a pointer.
        if( verb != null ) {
          Marshal.FreeHGlobal( verbA );
          Marshal.FreeHGlobal( verbW );
        }
      }
    }

    /// <summary>
    /// Hands the context menu of the items to the action: the items are parsed into the shell's
    /// ids, bound to their folder, whose menu object takes all of them at once.
    /// </summary>
    private static void Run( string[] paths, string parentFolder, Action<IContextMenu> action ) {
      // No items means there is nothing to show or run.
      if( paths == null || paths.Length == 0 )
        return;
      // pidls are the full ids, owned here and freed below. children point into them and are never
      // freed separately.
      IntPtr[] pidls = new IntPtr[paths.Length], children = new IntPtr[paths.Length];
      IShellFolder folder = null;
      IntPtr menuPtr = IntPtr.Zero;
      try {
        Guid iidShellFolder = typeof( IShellFolder ).GUID, iidContextMenu = typeof( IContextMenu ).GUID;
        for( int i = 0; i < paths.Length; i++ ) {
          // Relative paths resolve against parentFolder. A path that fails to parse throws, and
          // nothing is shown.
          Marshal.ThrowExceptionForHR( SHParseDisplayName( Path.GetFullPath( paths[i], parentFolder ), IntPtr.Zero, out pidls[i], 0, out _ ) );
          // Only the last item's parent is kept. GetUIObjectOf takes child ids of one folder, so
          // all items must share it.
          if( folder != null )
            Marshal.ReleaseComObject( folder );
          Marshal.ThrowExceptionForHR( SHBindToParent( pidls[i], ref iidShellFolder, out folder, out children[i] ) );
        }
        Marshal.ThrowExceptionForHR( folder.GetUIObjectOf( IntPtr.Zero, (uint)children.Length, children, ref iidContextMenu, IntPtr.Zero, out menuPtr ) );
        // The wrapper holds its own reference, so the raw pointer is still released in the outer
        // finally.
        var menu = (IContextMenu)Marshal.GetObjectForIUnknown( menuPtr );
        try {
          action( menu );
        }
        finally {
          Marshal.ReleaseComObject( menu );
        }
      }
      finally {
        if( menuPtr != IntPtr.Zero )
          Marshal.Release( menuPtr );
        if( folder != null )
          Marshal.ReleaseComObject( folder );
        // Entries left zero by a failed parse are skipped.
        foreach( IntPtr pidl in pidls.Where( p => p != IntPtr.Zero ) )
          Marshal.FreeCoTaskMem( pidl );
      }
    }

    /// <summary>
    /// While the menu is open: sub menus are filled and owner-drawn entries drawn by the shell.
    /// </summary>
    protected override void WndProc( ref Message m ) {
      // IContextMenu3 also takes WM_MENUCHAR and returns a result, so it is tried before
      // IContextMenu2.
      if( _menu3 != null && ( m.Msg == WM_INITMENUPOPUP || m.Msg == WM_DRAWITEM || m.Msg == WM_MEASUREITEM || m.Msg == WM_MENUCHAR ) ) {
        // Room for the pointer-sized LRESULT the shell writes.
        IntPtr result = Marshal.AllocHGlobal( IntPtr.Size );
        try {
          if( _menu3.HandleMenuMsg2( m.Msg, m.WParam, m.LParam, result ) == S_OK ) {
            m.Result = Marshal.ReadIntPtr( result );
            return;
          }
        }
        finally {
          Marshal.FreeHGlobal( result );
        }
      }
      else if( _menu2 != null && ( m.Msg == WM_INITMENUPOPUP || m.Msg == WM_DRAWITEM || m.Msg == WM_MEASUREITEM ) ) {
        if( _menu2.HandleMenuMsg( m.Msg, m.WParam, m.LParam ) == S_OK ) {
          // HandleMenuMsg returns no message result, so zero is used.
          m.Result = IntPtr.Zero;
          return;
        }
      }
      // Messages the shell did not take get default handling.
      base.WndProc( ref m );
    }

    #region Shell interop
    /// <summary>
    /// Field order and types must match the native struct. The A fields are ANSI and the W fields
    /// Unicode.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    private struct CMINVOKECOMMANDINFOEX
    {
      public int cbSize;
      public uint fMask;
      public IntPtr hwnd;
      public IntPtr lpVerb;
      [MarshalAs( UnmanagedType.LPStr )] public string lpParameters;
      [MarshalAs( UnmanagedType.LPStr )] public string lpDirectory;
      public int nShow;
      public uint dwHotKey;
      public IntPtr hIcon;
      [MarshalAs( UnmanagedType.LPStr )] public string lpTitle;
      public IntPtr lpVerbW;
      [MarshalAs( UnmanagedType.LPWStr )] public string lpParametersW;
      [MarshalAs( UnmanagedType.LPWStr )] public string lpDirectoryW;
      [MarshalAs( UnmanagedType.LPWStr )] public string lpTitleW;
      public System.Drawing.Point ptInvoke;
    }

    /// <summary>Only GetUIObjectOf is called; the methods before it hold their places in the table.</summary>
    [ComImport, Guid( "000214E6-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    private interface IShellFolder
    {
      /// <summary>
      /// Placeholders that keep their table slots. Their order must not change, and they are never
      /// called.
      /// </summary>
      void ParseDisplayName();
      void EnumObjects();
      void BindToObject();
      void BindToStorage();
      void CompareIDs();
      void CreateViewObject();
      void GetAttributesOf();
      [PreserveSig]
      int GetUIObjectOf( IntPtr hwndOwner, uint cidl, [MarshalAs( UnmanagedType.LPArray )] IntPtr[] apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv );
    }

    /// <summary>
    /// Each interface repeats its base methods in order, because ComImport interfaces do not
    /// inherit slots.
    /// </summary>
    [ComImport, Guid( "000214E4-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    private interface IContextMenu
    {
      [PreserveSig] int QueryContextMenu( IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags );
      [PreserveSig] int InvokeCommand( ref CMINVOKECOMMANDINFOEX info );
      [PreserveSig] int GetCommandString( UIntPtr idCmd, uint uType, IntPtr reserved, IntPtr pszName, uint cchMax );
    }

    [ComImport, Guid( "000214F4-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    private interface IContextMenu2
    {
      [PreserveSig] int QueryContextMenu( IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags );
      [PreserveSig] int InvokeCommand( ref CMINVOKECOMMANDINFOEX info );
      [PreserveSig] int GetCommandString( UIntPtr idCmd, uint uType, IntPtr reserved, IntPtr pszName, uint cchMax );
      [PreserveSig] int HandleMenuMsg( int uMsg, IntPtr wParam, IntPtr lParam );
    }

    [ComImport, Guid( "BCFCE0A0-EC17-11D0-8D10-00A0C90F2719" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    private interface IContextMenu3
    {
      [PreserveSig] int QueryContextMenu( IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags );
      [PreserveSig] int InvokeCommand( ref CMINVOKECOMMANDINFOEX info );
      [PreserveSig] int GetCommandString( UIntPtr idCmd, uint uType, IntPtr reserved, IntPtr pszName, uint cchMax );
      [PreserveSig] int HandleMenuMsg( int uMsg, IntPtr wParam, IntPtr lParam );
      [PreserveSig] int HandleMenuMsg2( int uMsg, IntPtr wParam, IntPtr lParam, IntPtr plResult );
    }

    /// <summary>
    /// Returns an absolute item id that the caller frees with CoTaskMemFree.
    /// </summary>
    [DllImport( "shell32.dll", CharSet = CharSet.Unicode )]
    private static extern int SHParseDisplayName( string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, out uint psfgaoOut );

    /// <summary>
    /// ppidlLast points into pidl and is not freed on its own.
    /// </summary>
    [DllImport( "shell32.dll" )]
    private static extern int SHBindToParent( IntPtr pidl, ref Guid riid, [MarshalAs( UnmanagedType.Interface )] out IShellFolder ppv, out IntPtr ppidlLast );

    [DllImport( "user32.dll" )]
    private static extern IntPtr CreatePopupMenu();

    [DllImport( "user32.dll" )]
    private static extern bool DestroyMenu( IntPtr hMenu );

    /// <summary>
    /// With TPM_RETURNCMD, the chosen id is returned instead of sent. 0 means cancelled.
    /// </summary>
    [DllImport( "user32.dll" )]
    private static extern uint TrackPopupMenuEx( IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, IntPtr lptpm );
    #endregion
  }
}
