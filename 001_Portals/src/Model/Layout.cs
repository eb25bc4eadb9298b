/*
 * A named, id-tagged list of portals, stored in layouts.xml by SerializerService.
 */
using System.Collections.Generic;
using AutoUpdaterDotNET;

namespace Portals.Model {
    public class Layout {
        public string Name { get; set; }
        public List<Portal> Portals { get; set; }
        public string Id { get; set; }
    }
}
