/*
 * Backs the update prompt, whose owner supplies CloseAction to close it. Its commands close the
 * window, start downloading the update described by UpdateData, or store the chosen reminder
 * timestamp and save. AutoUpdateInFuture reads and writes the auto-update flag on the API handler
 * directly.
 */
using Portals.Utils;
using System;
using System.Collections.Generic;
using System.Windows;
using Prism.Commands;
using System.Windows.Controls;
using AutoUpdaterDotNET;
using Portals.Properties;
using Portals.Model;
using Portals.Services;
using Clipboard = System.Windows.Clipboard;

namespace Portals.ViewModels
{
    /// <summary>
    /// View model for the update window
    /// </summary>
    public class UpdateWindowViewModel : Bindable
    {
        public Action CloseAction = () => { };

        public UpdateWindowViewModel(ServiceProvider serviceProvider)
        {

            CloseWindowCommand = new(() => CloseAction());

            StartUpdateCommand = new(() =>
            {
                // The window closes before the download call receives UpdateData.
                CloseAction();
                Settings.APIHandler.DownloadUpdate(UpdateData);
            });

            RemindMeLaterCommand = new(() =>
            {
                // Save the chosen reminder time so it won't keep opening this window
                Settings.RemindMeLaterTime.PortalsUpdater = RemindMeLaterSelectedValue;
                Settings.APIHandler.Save();

                CloseAction();
            });
        }

        public DelegateCommand AutoUpdateValueChangedCommand { get; set; }

        /// <summary>
        /// Each value is an absolute Unix timestamp computed once, when the view model is built;
        /// for example, "3 Hours" is that moment plus three HOUR units, so a window left open does
        /// not move these times forward.
        /// </summary>
        public Dictionary<string, long> RemindMeLaterTimes { get; } = new()
        {
            { "1 Hour", UnixTime.Now() + UnixTime.HOUR },
            { "3 Hours", UnixTime.Now() + UnixTime.HOUR * 3 },
            { "6 Hours", UnixTime.Now() + UnixTime.HOUR * 6 },
            { "12 Hours", UnixTime.Now() + UnixTime.HOUR * 12 },
            { "1 Day", UnixTime.Now() + UnixTime.DAY },
            { "2 Days", UnixTime.Now() + UnixTime.DAY * 2 },
            { "3 Days", UnixTime.Now() + UnixTime.DAY * 3 },
            { "1 Week", UnixTime.Now() + UnixTime.WEEK },
        };
        /// <summary>
        /// Starts at about the same one-hour-ahead moment as the first entry, so confirming without
        /// a pick still stores a timestamp.
        /// </summary>
        public long RemindMeLaterSelectedValue { get; set; } = UnixTime.Now() + UnixTime.HOUR;

        public UpdateInfoEventArgs UpdateData
        {
            get; set;
        }

        public bool AutoUpdateInFuture 
        { 
            get => Settings.APIHandler.AutoUpdates; 
            set
            {
                // There is no backing field for SetProperty here, so the change notification is
                // raised by hand.
                Settings.APIHandler.AutoUpdates = value;
                NotifyPropertyChanged(nameof(AutoUpdateInFuture));
            }
        }
        public string ChangeNotes { get; set; }
        public string CurrentVersion { get; } = App.AppVersion;
        public string InstalledVersion { get; } = Global.Version;



        public DelegateCommand CloseWindowCommand { get; }
        public DelegateCommand StartUpdateCommand { get; }
        public DelegateCommand RemindMeLaterCommand { get; }
    }
}
