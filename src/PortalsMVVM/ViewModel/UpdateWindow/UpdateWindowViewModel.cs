/*
 * Backs the update prompt window. The constructor stores the update arguments, tries to fetch the
 * changelog text at once, and wires three commands: close, download the update, or postpone it.
 * Postponing and the auto-update toggle both write to the shared global settings and save them
 * immediately. The owning window must assign CloseAction before the close or postpone commands
 * run, since both invoke it directly.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Input;
using AutoUpdaterDotNET;
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using Prism.Commands;

namespace PortalsMVVM.ViewModel.UpdateWindow
{
    public class UpdateWindowViewModel
    {
        #region Private Fields

        private UpdateInfoEventArgs _updateInfo;
        private PortalsMVVM.ViewModel.MainWindow.MainWindowViewModel _mainWindowViewModel;
        /// <summary>
        /// Shown in place of the changelog whenever the download in the constructor fails.
        /// </summary>
        private string _changeNotes = @"Not Available :(";

        #endregion

        public Action CloseAction;
        #region Public Properties

        public ICommand CloseCommand { get; private set; }
        public ICommand UpdateCommand { get; private set; }
        public ICommand RemindMeLaterCommand { get; private set; }

        //Get the current version and the new version
        public string InstalledVersion => _updateInfo.InstalledVersion.ToString();
        public string NewVersion => _updateInfo.CurrentVersion;

        public string ChangeNotes => _changeNotes;

        /// <summary>
        /// The setter writes the global flag, asks the main window view model, when one was given,
        /// to refresh its AutoUpdate property, and saves the settings on every change.
        /// </summary>
        public bool AutoUpdateInFuture
        {
            get => GlobalSettings.Instance.AutoUpdate;
            set
            {
                GlobalSettings.Instance.AutoUpdate = value;

                _mainWindowViewModel?.UpdatePropertyManually("AutoUpdate");

                PortalsMVVM.Domain.Utils.Serializer.SaveGlobalSettings();
            }
        }

        #endregion

        public UpdateWindowViewModel(UpdateInfoEventArgs args, ViewModel.MainWindow.MainWindowViewModel mainWindow)
        {
            _updateInfo = args;
            _mainWindowViewModel = mainWindow;

            // Download changelog
            try
            {
                // The download runs synchronously, so constructing this view model waits until the
                // changelog arrives or the request fails.
                using (WebClient wc = new WebClient())
                {
                    _changeNotes = wc.DownloadString(args.ChangelogURL);
                }
            }
            catch (Exception)
            {
                // Keep the default notes when the changelog can't be fetched
            }

            // Prepare commands
            CloseCommand = new DelegateCommand(OnClose);
            UpdateCommand = new DelegateCommand(OnUpdate);
            RemindMeLaterCommand = new DelegateCommand<int?>(OnRemindMeLater);
        }

        #region Private Methods

        /// <summary>
        /// Stores the reminder as an absolute tick count; for example, selection 2 gives now plus 5
        /// hours, which is 5 × 36,000,000,000 = 180,000,000,000 ticks later. A null selection does
        /// nothing, and a number outside 0–5 leaves RemindAt unchanged but still saves and closes.
        /// </summary>
        private void OnRemindMeLater(int? selection)
        {
            if (selection == null)
                return;

            MyLogger.Log($@"Delaying update: {selection}");

            switch (selection)
            {
                case 0:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(0, 0, 30, 0).Ticks;
                    break;
                case 1:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(0, 1, 0, 0).Ticks;
                    break;
                case 2:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(0, 5, 0, 0).Ticks;
                    break;
                case 3:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(0, 12, 0, 0).Ticks;
                    break;
                case 4:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(1, 0, 0, 0).Ticks;
                    break;
                case 5:
                    GlobalSettings.Instance.RemindAt = DateTime.Now.Ticks + new TimeSpan(10, 0, 0, 0).Ticks;
                    break;
            }

            Serializer.SaveGlobalSettings();

            CloseAction();
        }

        /// <summary>
        /// The application shuts down only when the download call reports success; a false result
        /// leaves the window open, and any exception is shown in an error box instead.
        /// </summary>
        private void OnUpdate()
        {
            try
            {
                if (AutoUpdater.DownloadUpdate(_updateInfo))
                {
                    System.Windows.Application.Current.Shutdown();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(@"Failed to download update!" + "\n\n" + exception.Message, @"Update Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void OnClose()
        {
            CloseAction();
        }

        #endregion
    }
}
