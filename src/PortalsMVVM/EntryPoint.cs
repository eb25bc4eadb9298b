/*
 * Starts App Center analytics and crash reporting with the region code, then sets debug mode and
 * logs startup. It passes the arguments to SingleInstanceManager, whose unhandled exceptions are
 * logged and shown in a message box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.VisualBasic.ApplicationServices;
using PortalsMVVM.Domain;

namespace PortalsMVVM
{
  internal class EntryPoint
  {
    [STAThread]
    public static void Main( string[] args ) {
      AppCenter.SetCountryCode( RegionInfo.CurrentRegion.TwoLetterISORegionName );
      AppCenter.Start( "<appcenter-app-secret>", typeof( Analytics ), typeof( Crashes ) );
      // Debug mode depends only on whether Portals\debugmode.yes exists under local app data; its
      // contents are not read.
      GlobalSettings.DebugMode = File.Exists( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) + "\\Portals\\debugmode.yes" );
      MyLogger.Log( "Starting up..." );
      Analytics.TrackEvent( "App Start" );
      SingleInstanceManager manager = new SingleInstanceManager();
      manager.UnhandledException += ( obj, evtArgs ) => {
        MyLogger.Log( "Unhandled exception in SingleInstanceManager...\n\n" + evtArgs.Exception.Message + "\n\n" + evtArgs.Exception.StackTrace );
        // The message box runs through the application dispatcher so it shows on the UI thread.
        Application.Current.Dispatcher.Invoke( ( Action ) ( () => MessageBox.Show( "Portals failed to start: " + evtArgs.Exception.Message ) ) );
      };
      manager.Run( args );
    }
  }
}
