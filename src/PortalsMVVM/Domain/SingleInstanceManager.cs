/*
 * Runs the WPF App inside the Visual Basic single-instance framework, so launching the program
 * again hands its command line to the running copy instead of starting a second one. The first
 * launch records its first argument, creates App, wires the crash handlers and blocks in Run.
 * Later launches arrive in OnStartupNextInstance, which moves to the app's dispatcher and either
 * creates a portal from the argument or shows the main window again. The unhandled-exception
 * handlers all end in LogUnhandledException, which logs, writes a crash file, tells the user and
 * shuts the app down.
 */
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MainWindow;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PortalsMVVM.Domain
{
    //Allow the app to not crash
    internal class SingleInstanceManager : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        private App _application;
        private ReadOnlyCollection<string> _commandLine;
        /// <summary>
        /// Holds the first argument of the first launch for other code to read; it stays null when
        /// there was none.
        /// </summary>
        public static string StartUpCommandLine;

        public SingleInstanceManager()
        {
            // With this set, a second launch forwards its arguments to the first process and exits
            // instead of running OnStartup.
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            MyLogger.Log("Application started...");
            _commandLine = eventArgs.CommandLine;
            if (_commandLine.Count > 0)
            {
                MyLogger.Log("Arguements from startup: " + _commandLine.First());
                if (_commandLine.First() != null)
                {
                    StartUpCommandLine = _commandLine.First();
                }
            }
            
            _application = new App();
            // Handlers are attached before InitializeComponent and Run, so failures during app
            // setup already reach them.
            SetupExceptionHandling();
            _application.InitializeComponent();
            _application.Run();
            // Run blocks until the WPF app shuts down; returning false then tells the base class
            // not to start its own Windows Forms application.
            return false;
        }

        //Second (or more) instance
        protected override void OnStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
        {
            MyLogger.Log("Trying to start another instance of Portals but it was already running...");
            base.OnStartupNextInstance(eventArgs);
            // This runs on the single-instance pipe's thread; the window and portal work belongs
            // on the app's dispatcher.
            _application.Dispatcher.Invoke(() => StartupNextInstance(eventArgs));
        }

        private void StartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
        {
            try
            {
                _commandLine = eventArgs.CommandLine;
                _application.Activate();
                if (_commandLine.Count > 0)
                {
                    MyLogger.Log("Arguements from startup attempt: " + _commandLine.First());
                    // The literal argument "NEW" asks for a fresh folder under the configured
                    // new-portal location, named from "New Portal"; any other argument is taken as
                    // the folder to open as a portal.
                    if (_commandLine.First().Equals("NEW"))
                    {
                        MyLogger.Log("New portal and folder request from Desktop context menu, creating...");
                        PortalCreator.CreateNewPortal(GlobalSettings.Instance.NewPortalLocation + "\\" + Portals.Utilities.FileHandler.GenerateFolderName("New Portal", GlobalSettings.Instance.NewPortalLocation), true);
                    }
                    else if (_commandLine.First() != null)
                    {
                        MyLogger.Log("New Portal creation from Windows Directory context menu. for: " + eventArgs.CommandLine.First());
                        PortalCreator.CreateNewPortal(eventArgs.CommandLine.First(), true);
                    }
                } else if (Application.Current.MainWindow.DataContext is MainWindowViewModel)
                {
                    // With no arguments, the running instance is brought back into view instead.
                    MyLogger.Log("New startup detected and blocked, showing Main Window of this instance instead...");
                    //Only change WindowHidden, changing IsVisibility or IsHidden from here crashes the running instance
                    ((MainWindowViewModel)Application.Current.MainWindow.DataContext).WindowHidden = false;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a bad forwarded request does not end the
                // running instance.
                MyLogger.Log(e.Message + "\n" + e.StackTrace);
            }
        }

        private void SetupExceptionHandling()
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
            };

            _application.DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
                // Marking it handled stops WPF from ending the process, which leaves the shutdown
                // to LogUnhandledException after the message box.
                e.Handled = true;
            };

            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
                // SetObserved stops the unobserved task exception from being escalated.
                e.SetObserved();
            };
        }

        private void LogUnhandledException(Exception exception, string source)
        {
            // This fallback keeps the source in the text in case reading the assembly name below
            // fails.
            string errorMessage = $"Unhandled exception ({source})";
            bool connectedToInternet = false;
            try
            {
                AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
                // On success the source is dropped from this title text, but it is still appended
                // to the crash file below.
                errorMessage = string.Format("Unhandled exception in {0} v{1}", assemblyName.Name, assemblyName.Version);

                //check if there is internet connection
                {                    
                    using WebClient webClient = new WebClient();
                    try
                    {
                        // Opening and at once closing a stream to a fixed web address is the
                        // connectivity probe. Any failure, including having no network, counts as
                        // offline and is recorded in the crash log.
                        using (webClient.OpenRead("http://www.google.com")) { }
                        connectedToInternet = true;
                    }
                    catch
                    {
                        connectedToInternet = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLogger.Log("Exception in LogUnhandledException:\n" + ex);
            }
            finally
            {
                // This runs in finally, so the crash is logged, saved and reported even when the
                // steps above threw.
                MyLogger.Log(errorMessage + "\n" + exception);

                //Save crash log:
                var crashLogFile = MyLogger.CrashLog(errorMessage + "\n\n" + exception + "\n\n" + source + "\n\nInternet Connected:" + connectedToInternet);

                //Notify the user, close application.
                Application.Current.Dispatcher.Invoke(new Action(() => {
                    // If CrashLog failed, crashLogFile is null and the message shows no path.
                    MessageBox.Show("Portals ran into an unexpected error and crashed.\n\nA crash log file has been created at:\n" + crashLogFile, "Portals: Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Shutdown runs on the dispatcher thread only after the user dismisses the
                    // modal box.
                    _application.Shutdown();
                }));
            }
        }
    }
}
