/*
 * Names a list of portals; the public constructor also stamps it with a new GUID string as Id,
 * while the private one sets none.
 */
using System;
using System.Collections.Generic;

namespace Portals.Model
{
    public class Layout
    {
        public string Name { get; set; }
        public List<Portal> Portals { get; set; }
        public string Id { get; set; }

        private Layout()
        {
        }

        public Layout(string name, List<Portal> portals)
        {
            Name = name;
            Portals = portals;
            Id = Guid.NewGuid().ToString();
        }
    }
}
