using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using PortalsMVVM.Model;
using PortalsMVVM.ViewModel.PortalWindow;

namespace PortalsMVVM.Domain.Utils
{
    /// <summary>
    /// Saves the open portals (portals.ptl) and the global settings as JSON files in SAVE_DIR.
    /// </summary>
    internal static class Serializer
    {
        public static string SAVE_DIR = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Portals") + Path.DirectorySeparatorChar;
        public const string PORTALS_FILE = "portals.ptl";
        public const string GLOBAL_SETTINGS_FILE = "globalsettings.json";

        public static void SaveAll()
        {
            SaveGlobalSettings();
            SavePortals();
        }

        /// <summary>
        /// The portals are written in the order of GlobalSettings.Instance.Portals.
        /// </summary>
        public static void SavePortals()
        {
            Write(PORTALS_FILE, GlobalSettings.Instance.Portals.Select(vm => vm.ThisPortal).ToList());
        }

        public static void SaveGlobalSettings()
        {
            Write(GLOBAL_SETTINGS_FILE, GlobalSettings.Instance);
        }

        /// <summary>
        /// Null when no settings were saved yet.
        /// </summary>
        public static GlobalSettings RetrieveGlobalSettings()
        {
            return Read<GlobalSettings>(GLOBAL_SETTINGS_FILE);
        }

        /// <summary>
        /// The saved portals, in saved order; empty when none were saved.
        /// </summary>
        public static List<Portal> RetrievePortals()
        {
            return Read<List<Portal>>(PORTALS_FILE) ?? new List<Portal>();
        }

        /// <summary>
        /// The whole file is read before any view model is built, because each new view model adds
        /// itself to GlobalSettings.Instance.Portals, which is returned.
        /// </summary>
        public static ObservableCollection<PortalWindowViewModel> RetrieveSavedPortals()
        {
            GlobalSettings.Instance.Portals ??= new ObservableCollection<PortalWindowViewModel>();
            foreach (Portal portal in RetrievePortals())
                new PortalWindowViewModel(portal, false);
            return GlobalSettings.Instance.Portals;
        }

        private static void Write<T>(string fileName, T value)
        {
            Directory.CreateDirectory(SAVE_DIR);
            File.WriteAllText(SAVE_DIR + fileName, JsonSerializer.Serialize(value));
        }

        private static T Read<T>(string fileName)
        {
            return File.Exists(SAVE_DIR + fileName) ? JsonSerializer.Deserialize<T>(File.ReadAllText(SAVE_DIR + fileName)) : default;
        }
    }
}
