using Microsoft.Win32;
using Portals.Model;
using Portals.Static;
using Portals.Utils;
using Portals.Utils.LegacyImporter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Portals.Services.ProvidedServices {
    /// <summary>
    /// Stores each kind of data as XML in its own file in the Portals folder under the user's local
    /// application data.
    /// </summary>
    public class SerializerService {
        private const string SettingsFileFilter = "Portals Settings (*.xml)|*.xml";
        private ServiceProvider _serviceProvider;

        public SerializerService(ServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Read on each use, so the folder follows the environment of the moment.
        /// </summary>
        private static string SaveFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Portals");

        /// <summary>
        /// Copies an object by round-tripping it through XML, so only public read/write members not
        /// marked XmlIgnore survive the copy; for example, DisplaySetup.IsActive comes back false.
        /// </summary>
        public T DeepCopy<T>(T obj) {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using MemoryStream stm = new MemoryStream();
            serializer.Serialize(stm, obj);
            // The stream must be rewound after writing, or Deserialize starts reading at the end
            // and fails.
            stm.Position = 0;

            return (T)serializer.Deserialize(stm);
        }

        public void SaveDisplaySetups(List<DisplaySetup> setups) => Write(setups, "displaysetups.xml");

        public List<DisplaySetup> RetrieveDisplaySetups() {
            return Read<List<DisplaySetup>>("displaysetups.xml") ?? new List<DisplaySetup>();
        }

        /// <summary>
        /// Persists the given list of layouts.
        /// </summary>
        public void SaveLayouts(List<Layout> layouts) => Write(layouts, "layouts.xml");

        public List<Layout> RetrieveLayouts() {
            return Read<List<Layout>>("layouts.xml") ?? new List<Layout>();
        }

        public void SaveLicense(License license) => Write(license, "license.xml");

        /// <summary>
        /// Null until a license has been saved.
        /// </summary>
        public License RetrieveLicense() {
            return Read<License>("license.xml");
        }

        public void SaveAppSettings(AppSettings appSettings) => Write(appSettings, "settings.xml");

        /// <summary>
        /// On a first start, with none of this program's files stored yet, the earlier version's
        /// settings, licence and portals are imported when it left any.
        /// </summary>
        public AppSettings RetrieveAppSettings() {
            AppSettings settings = Read<AppSettings>("settings.xml");
            if (settings != null || new[] { "portals.xml", "license.xml" }.Any(f => File.Exists(Path.Combine(SaveFolder, f))))
                return settings;
            PortalsMVVM.GlobalSettings oldSettings = PortalsMVVM.Domain.Utils.Serializer.RetrieveGlobalSettings();
            return oldSettings == null ? null : ImportEarlierVersion(oldSettings);
        }

        /// <summary>
        /// Converts the earlier version's settings and portals and stores them in this program's own
        /// files, so the import happens once.
        /// </summary>
        private AppSettings ImportEarlierVersion(PortalsMVVM.GlobalSettings oldSettings) {
            License license = new License();
            AppSettings settings = Converter.OldStyleAppSettingsToNewStyle(oldSettings, license);
            // An earlier version that was never licensed leaves no key: storing that empty licence
            // would have every later start check it and report it invalid.
            if (!string.IsNullOrEmpty(license.LicenseKey))
                SaveLicense(license);
            SavePortals(PortalsMVVM.Domain.Utils.Serializer.RetrievePortals().Select(p => Converter.OldStylePortalToNewStyle(p, oldSettings)).ToList());
            SaveAppSettings(settings);
            return settings;
        }

        public void SavePortals(List<Portals.Model.Portal> portals) => Write(portals, "portals.xml");

        public List<Portals.Model.Portal> RetrievePortals() {
            return Read<List<Portals.Model.Portal>>("portals.xml");
        }

        /// <summary>
        /// Writes the app settings to a file the user picks.
        /// </summary>
        public void ExportSettings() {
            SaveFileDialog dialog = new SaveFileDialog { Title = "Export Settings", FileName = "PortalsSettings.xml", Filter = SettingsFileFilter };
            if (dialog.ShowDialog() == true)
                Write(_serviceProvider.SettingsService.AppSettings, dialog.FileName);
        }

        /// <summary>
        /// Reads app settings from a file the user picks, makes them the live settings, saves them,
        /// and refreshes every open window so the main window and the portals show them.
        /// </summary>
        public void ImportSettings() {
            OpenFileDialog dialog = new OpenFileDialog { Title = "Import Settings", Filter = SettingsFileFilter };
            if (dialog.ShowDialog() != true)
                return;

            AppSettings settings;
            try {
                settings = Read<AppSettings>(dialog.FileName);
            }
            catch (InvalidOperationException e) {
                _serviceProvider.MessageBoxService.ShowError("Import Failed", $"The file could not be read as Portals settings:\n{dialog.FileName}\n\n{e.Message}");
                return;
            }

            _serviceProvider.SettingsService.AppSettings = settings;
            SaveAppSettings(settings);
            foreach (Window window in Application.Current.Windows) {
                if (window.DataContext is Bindable bindable)
                    bindable.NotifyAll();
            }
        }

        /// <summary>
        /// A bare file name is taken from the save folder, which is created when missing.
        /// </summary>
        private static void Write<T>(T obj, string fileName) {
            string path = Path.Combine(SaveFolder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using FileStream stm = File.Create(path);
            new XmlSerializer(typeof(T)).Serialize(stm, obj);
        }

        /// <summary>
        /// Returns the default (null) when the file does not exist.
        /// </summary>
        private static T Read<T>(string fileName) {
            string path = Path.Combine(SaveFolder, fileName);
            if (!File.Exists(path))
                return default;
            using FileStream stm = File.OpenRead(path);
            return (T)new XmlSerializer(typeof(T)).Deserialize(stm);
        }
    }
}
