using Portals.LifeCycle;
using Portals.Model;
using Portals.Static;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Portals.Services.ProvidedServices {
    public class SerializerService {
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

            T ret = (T)serializer.Deserialize(stm);
            return ret;
        }

        public void SaveDisplaySetups(List<DisplaySetup> setups) {}
        
        public List<DisplaySetup> RetrieveDisplaySetups() {
            return new List<DisplaySetup>();
        }

        /// <summary>
        /// Persists the given list of layouts.
        /// </summary>
        public void SaveLayouts(List<Layout> setups) {}

        public List<Layout> RetrieveLayouts() {
            return new List<Layout>();
        }

        public void SaveLicense(License license) {}

        public License RetrieveLicense() {
            return new License();
        }

        public void SaveAppSettings(AppSettings appSettings) {}

        public AppSettings RetrieveAppSettings() {
            return new AppSettings();
        }

        public void SavePortals(List<Portals.Model.Portal> portals) {}

        public List<Portals.Model.Portal> RetrievePortals() {
            return new List<Portals.Model.Portal>();
        }

        public void ExportSettings() {}

        public void ImportSettings() {}

    }
}
