/*
 * Groups the displays of one arrangement under a name, together with an auto-apply flag and the
 * associated layout's id string. SerializerService stores these setups in displaysetups.xml.
 */
using System.Collections.Generic;

namespace Portals.Model {
    public class DisplaySetup {
        public string Name { get; set; }
        public List<Display> Displays { get; set; }
        public bool AutoApplyLayout { get; set; }
        public string AssociatedLayoutGuid { get; set; }

        /// <summary>
        /// Excluded from XML, so this is runtime-only state and every setup read back from file
        /// starts inactive.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsActive { get; set; }

        public bool Equals(DisplaySetup otherDisplaySetup) {
            return false;
        }

        public override string ToString() {return "";}
    }
}
