/*
 * Names a set of displays, optionally tied to a layout id that may be applied automatically, and
 * tests whether two sets hold matching displays in any order. IsActive is a runtime flag kept out
 * of XML serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Portals.Model
{
    public class DisplaySetup
    {
        public string Name { get; set; }
        public List<Display> Displays { get; set; }

        public bool AutoApplyLayout { get; set; }

        public string AssociatedLayoutGuid { get; set; }

        [XmlIgnore]
        public bool IsActive { get; set; }

        private DisplaySetup()
        {
        }

        public DisplaySetup(string name, List<Display> displays, string associatedLayoutGuid = null, bool autoApplyLayout = false)
        {
            Name = name;
            Displays = displays;
            AssociatedLayoutGuid = associatedLayoutGuid;
            AutoApplyLayout = autoApplyLayout;
        }

        public bool Equals(DisplaySetup otherDisplaySetup)
        {
            // Keyed by the other setup's Display objects; Display does not override GetHashCode,
            // so keys compare by reference, and the same instance listed twice makes Add throw.
            Dictionary<Display, bool> otherDisplays = new Dictionary<Display, bool>();

            foreach (Display otherDisplay in otherDisplaySetup.Displays)
            {
                otherDisplays.Add(otherDisplay, false);
            }

            if (Displays.Count != otherDisplays.Count)
            {
                return false;
            }

            // Each own display claims the first unclaimed display equal to it, so matching is one
            // to one: own [A, A] against other [A', C] claims A' once and leaves C unclaimed,
            // giving false.
            foreach (Display display in Displays)
            {
                foreach (var otherDisplay in otherDisplays)
                {
                    if (!otherDisplay.Value && display.Equals(otherDisplay.Key))
                    {
                        otherDisplays[otherDisplay.Key] = true;
                        // Leaves the enumeration right after the dictionary is written, so the
                        // enumerator is never advanced past that change.
                        break;
                    }
                }
            }

            bool isSame = true;

            foreach (var otherDisplay in otherDisplays)
            {
                if (!otherDisplay.Value)
                {
                    isSame = false;
                }
            }

            return isSame;
        }

        public override string ToString()
        {
            string result = string.Empty;

            foreach(var display in Displays)
            {
                result += display.ToString() + "\n";
            }

            // Trim drops the trailing newline; an empty Displays list gives an empty string.
            return result.Trim();
        }
    }
}
