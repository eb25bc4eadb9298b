/*
 * Static helpers put shell operations on files and folders into single calls: showing the property
 * sheet, opening a file with its associated program or a folder in Explorer, and moving items to
 * the Recycle Bin. They also fetch a file icon as a WPF image, pick a free "name(n)" for a copy,
 * and take the last segment of a path. The methods share no state. Failures in the opening and
 * icon paths are logged, or shown in an error dialog, rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Shell;
using PortalsMVVM;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Shell;
using PortalsMVVM.Domain.Utils;

namespace Portals.Utilities
{
  internal class FileHandler
  {
    /// <summary>
    /// The "properties" verb needs SEE_MASK_INVOKEIDLIST, and cbSize must equal the marshaled
    /// struct size; the result is ShellExecuteEx's success flag.
    /// </summary>
    public static bool ShowFileProperties( string fileName ) {
      var info = new ShellStructures.SHELLEXECUTEINFO() {
        cbSize = Marshal.SizeOf<ShellStructures.SHELLEXECUTEINFO>(),
        lpVerb = "properties",
        lpFile = fileName,
        nShow = ShellValues.SW_SHOW,
        fMask = ShellValues.SEE_MASK_INVOKEIDLIST
      };
      return ShellImports.ShellExecuteEx( ref info );
    }

    /// <summary>
    /// A missing path shows an error dialog, while a failed start is only logged and shows no
    /// dialog.
    /// </summary>
    public static void OpenFileOrFolder( string path, bool isDirectory ) {
      if( !isDirectory ) {
        if( File.Exists( path ) ) {
          try {
            using Process process = new Process() {
              StartInfo = { FileName = path, UseShellExecute = true }
            };
            process.Start();
            return;
          }
          catch( Exception e ) {
            MyLogger.Log( e.Message );
          }
        }
        else
          DialogHandler.ShowMaterialErrorBox( "The file:\n\n" + path + "\n\ndoes not exist!", "Open file error" );
      }
      else {
        if( Directory.Exists( path ) ) {
          try {
            using Process process = new Process() {
              StartInfo = { FileName = "explorer.exe", Arguments = "\"" + path + "\"", UseShellExecute = true }
            };
            process.Start();
            return;
          }
          catch( Exception e ) {
            MyLogger.Log( e.Message );
          }
        }
        else
          DialogHandler.ShowMaterialErrorBox( "The folder:\n\n" + path + "\n\ndoes not exist!", "Open folder error" );
      }
    }

    public static bool SendToRecycleBin( string path, ShellFlags.FileOperationFlags flags ) {
      return SendToRecycleBin( new string[] {
        path
      }, flags );
    }

    /// <summary>
    /// SHFileOperation expects pFrom to be a null-separated list ending in a double null, so
    /// {"a","b"} becomes "a\0b\0\0". FOF_ALLOWUNDO is always added to the caller's flags, which
    /// makes deletion go to the Recycle Bin.
    /// </summary>
    public static bool SendToRecycleBin( IList<string> paths, ShellFlags.FileOperationFlags flags ) {
      try {
        ShellStructures.SHFILEOPSTRUCT lpFileOp = new ShellStructures.SHFILEOPSTRUCT() {
          wFunc = ShellFlags.FileOperationType.FO_DELETE,
          pFrom = string.Join( "\0", paths ) + "\0\0",
          fFlags = ShellFlags.FileOperationFlags.FOF_ALLOWUNDO | flags
        };
        // The method reports true whenever this call returns without throwing, whatever code the
        // call returns.
        ShellImports.SHFileOperation( ref lpFileOp );
        return true;
      }
      catch( Exception ) {
        return false;
      }
    }

    public static ImageSource ExtractIcon( string path, bool isDir ) {
      // Directories, or the alternate-method setting, use the Code Pack medium thumbnail. Other
      // paths use the extra-large system image list, with the icon looked up through its index
      // from SHGetFileInfo.
      if( GlobalSettings.Instance.UseAlternateIconRetrievalMethod || isDir )
        return ShellObject.FromParsingName( path ).Thumbnail.MediumBitmapSource;
      ShellStructures.SHFILEINFO fileInfo = new ShellStructures.SHFILEINFO();
      // Fills iIcon with the system image list index.
      ShellImports.SHGetFileInfo( path, 0U, ref fileInfo, ( uint ) Marshal.SizeOf( fileInfo ), ShellValues.SHGFI_SYSICONINDEX | ShellValues.SHGFI_USEFILEATTRIBUTES );
      Microsoft.WindowsAPICodePack.COMNative.Shell.IImageList imageList = null;
      Guid riid = new Guid( ShellValues.IID_IImageList );
      ShellImports.SHGetImageList( ShellValues.SHIL_EXTRALARGE, ref riid, ref imageList );
      IntPtr hIcon = IntPtr.Zero;
      imageList.GetIcon( fileInfo.iIcon, ( Microsoft.WindowsAPICodePack.COMNative.Shell.ImageListDrawFlags ) 4129, out hIcon );
      try {
        // The icon handle is destroyed on both the success and the failure path, and null is
        // returned if conversion throws.
        BitmapSource fromHicon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon( hIcon, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions() );
        ShellImports.DestroyIcon( hIcon );
        return fromHicon;
      }
      catch( Exception ex ) {
        ShellImports.DestroyIcon( hIcon );
        MyLogger.Log( "Error in IconExtractor! " + ex.Message );
      }
      return null;
    }

    public static string GenerateFileName( string fileName, string desiredPath ) {
      string originalName = fileName;
      int copyNumber = 1;
      // Each candidate is built from the original name, so suffixes don't stack. For "a.txt" with
      // a.txt and a(1).txt present, the loop checks a.txt, then a(1).txt, and returns a(2).txt.
      while( File.Exists( desiredPath + "\\" + fileName ) ) {
        fileName = Path.GetFileNameWithoutExtension( originalName ) + "(" + copyNumber + ")" + Path.GetExtension( originalName );
        ++copyNumber;
      }
      return fileName;
    }

    public static string GenerateFolderName( string folderName, string desiredPath ) {
      string originalName = folderName;
      int copyNumber = 1;
      // Unlike files, the suffix goes after the whole name, so "docs" becomes "docs(1)".
      while( Directory.Exists( desiredPath + "\\" + folderName ) ) {
        folderName = originalName + "(" + copyNumber + ")";
        ++copyNumber;
      }
      return folderName;
    }

    public static string GetFolderName( string path ) {
      // Splits on '/' if one is present, otherwise on '\'. A trailing separator yields an empty
      // string, as in "C:\a\b\" giving "".
      return ( !path.Contains( "/" ) ? path.Split( '\\' ) : path.Split( '/' ) ).Last();
    }
  }
}
