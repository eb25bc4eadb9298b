/*
 * Backs the update prompt. Assigning UpdateData refreshes the version texts and fetches the
 * changelog. The user can then start the download, postpone the prompt by a chosen delay, or
 * toggle automatic updates. Setting changes are written to the shared app settings and saved at
 * once through the serializer. The window supplies CloseAction, which the commands call to dismiss
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AutoUpdaterDotNET;
using Portals.Services;
using Portals.Static;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class UpdateWindowViewModel : Bindable
    {
        /// <summary>
        /// Defaults to the first reminder entry, the 30-minute delay in ticks.
        /// </summary>
        public long RemindMeLaterSelectedValue { get; set; } = Resources.RemindMeLaterTimes.ElementAt(0).Value;

        public Action CloseAction;

        private ServiceProvider _serviceProvider;

        private UpdateInfoEventArgs _updateData;

        private string _changeNotes = "Not available :(";

        private DelegateCommand _closeWindowCommand;
        private DelegateCommand _startUpdateCommand;
        private DelegateCommand _remindMeLaterCommand;

        public UpdateWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Assigned by the owner and run after the auto-update choice changes, so outside code can
        /// react to the new value.
        /// </summary>
        public DelegateCommand AutoUpdateValueChangedCommand { get; set; }

        public Dictionary<string, long> RemindMeLaterTimes => Resources.RemindMeLaterTimes;

        public UpdateInfoEventArgs UpdateData
        {
            get { return _updateData; }
            set
            {
                SetProperty(ref _updateData, value);
                // Both version texts are computed from UpdateData and have no setters, so they
                // must be announced here by name.
                NotifyPropertyChanged(nameof(CurrentVersion), nameof(InstalledVersion));

                // The changelog download runs synchronously inside the setter, so setting
                // UpdateData blocks until the download returns or fails.
                try
                {
                    using (var webClient = new WebClient())
                    {
                        // A null value or a failed download throws here and lands in the catch
                        // below.
                        ChangeNotes = webClient.DownloadString(value.ChangelogURL);
                    }
                }
                catch (Exception)
                {
                    // Keep the default notes when the changelog can't be fetched
                }

            }
        }

        public bool AutoUpdateInFuture
        {
            // Reads straight from the shared app settings, so it always shows the stored value.
            get => _serviceProvider.SettingsService.AppSettings.AutoUpdate.Value;
            set
            {
                UpdateSetting(_serviceProvider.SettingsService.AppSettings.AutoUpdate, value);
                // The settings are saved on every set, even when UpdateSetting found no change.
                _serviceProvider.SerializerService.SaveAppSettings(_serviceProvider.SettingsService.AppSettings);
                AutoUpdateValueChangedCommand?.Execute();
            }
        }

        public string ChangeNotes
        {
            get { return _changeNotes; }
            set
            {
                SetProperty(ref _changeNotes, value);
            }
        }

        /// <summary>
        /// Shows "N/A" until update data has been assigned.
        /// </summary>
        public string CurrentVersion => UpdateData?.CurrentVersion ?? "N/A";

        public string InstalledVersion => UpdateData?.InstalledVersion.ToString() ?? "N/A";

        public DelegateCommand CloseWindowCommand => _closeWindowCommand ??= new DelegateCommand(ExecuteCloseWindowCommand);

        private void ExecuteCloseWindowCommand()
        {
            CloseAction?.Invoke();
        }

        public DelegateCommand StartUpdateCommand => _startUpdateCommand ??= new DelegateCommand(ExecuteStartUpdateCommand);

        private void ExecuteStartUpdateCommand()
        {
            // Does nothing until update data has been assigned.
            if (_updateData != null)
            {
                // The window is closed before the download is handed to the update service.
                CloseAction.Invoke();
                _serviceProvider.UpdateService.DownloadUpdate(_updateData);
            }
        }

        public DelegateCommand RemindMeLaterCommand => _remindMeLaterCommand ??= new DelegateCommand(ExecuteRemindMeLaterCommand);

        private void ExecuteRemindMeLaterCommand()
        {
            // The reminder time is absolute ticks. For example, with "1hr" selected it becomes now
            // + 36,000,000,000 ticks.
            _serviceProvider.SettingsService.AppSettings.RemindAt.Value = DateTime.Now.Ticks + RemindMeLaterSelectedValue;
            // Stored at once: only the next start reads it, and nothing else may save the settings before then.
            _serviceProvider.SerializerService.SaveAppSettings(_serviceProvider.SettingsService.AppSettings);
            CloseAction?.Invoke();
        }
    }
}
