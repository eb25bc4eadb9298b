/*
 * Keeps layouts in an observable collection for binding and offers lookup by id. ApplyLayout takes
 * a prompt flag that defaults to true.
 */
using System.Collections.ObjectModel;
using Portals.Model;

namespace Portals.Services.ProvidedServices {
    public class LayoutService {
        public ObservableCollection<Layout> Layouts { get; set; } = new ObservableCollection<Layout>();
        public void ApplyLayout(Layout layout, bool prompt = true) {}

        public Layout FindById(string id){return new Layout();}
    }
}
