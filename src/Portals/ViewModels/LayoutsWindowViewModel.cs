/*
 * Backs a window for saving, applying and deleting named layouts of the current portals. On
 * construction the shared LayoutService.Layouts collection is cleared and refilled from
 * SerializerService. Every later add or remove is followed by SaveLayouts with a ToList snapshot,
 * and closing the window saves again before it closes. Applying a layout is passed to
 * LayoutService.ApplyLayout with true as its second argument.
 */
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class LayoutsWindowViewModel : Bindable
    {
        private ServiceProvider _serviceProvider;

        public LayoutsWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            RetrieveLayouts();
        }

        public ObservableCollection<Layout> Layouts => _serviceProvider.LayoutService.Layouts;

        private string _saveFieldText = string.Empty;
        public string SaveFieldText
        {
            get => _saveFieldText;
            set => SetProperty(ref _saveFieldText, value);
        }

        private DelegateCommand _saveLayoutCommand;
        public DelegateCommand SaveLayoutCommand =>
            _saveLayoutCommand ?? (_saveLayoutCommand = new DelegateCommand(ExecuteSaveLayoutCommand));

        void ExecuteSaveLayoutCommand()
        {
            // Names that are whitespace only are refused first. The entered name is then compared
            // to each existing name with both trimmed, case-sensitively, so " Work" clashes with
            // "Work " but "work" does not.
            if (string.IsNullOrWhiteSpace(SaveFieldText))
            {
                _serviceProvider.MessageBoxService.ShowError("Name Required", "Enter a name first!");
                return;
            }

            else if (_serviceProvider.LayoutService.Layouts.Select(layout => layout.Name.Trim()).Contains(SaveFieldText.Trim()))
            {
                _serviceProvider.MessageBoxService.ShowError("Name Already Exists", "Please use a unique name, this name already exists!");
                return;
            }
                
            else
            {
                // Stores the entered name with the ThisPortal value of each portal view model. The
                // collected list goes through SerializerService.DeepCopy, and the Layout receives
                // its result.
                _serviceProvider.LayoutService.Layouts.Add(new Layout(SaveFieldText, _serviceProvider.SerializerService.DeepCopy(_serviceProvider.PortalService.Portals.Select(pwvm => pwvm.ThisPortal).ToList())));

                SaveFieldText = string.Empty;

                _serviceProvider.SerializerService.SaveLayouts(_serviceProvider.LayoutService.Layouts.ToList());
            }
        }

        private DelegateCommand<Layout> _applyLayoutCommand;
        public DelegateCommand<Layout> ApplyLayoutCommand =>
            _applyLayoutCommand ?? (_applyLayoutCommand = new DelegateCommand<Layout>(ExecuteApplyLayoutCommand));

        void ExecuteApplyLayoutCommand(Layout layout)
        {
            _serviceProvider.LayoutService.ApplyLayout(layout, true);
        }

        private DelegateCommand<Layout> _deleteLayoutCommand;

        public DelegateCommand<Layout> DeleteLayoutCommand =>
            _deleteLayoutCommand ?? (_deleteLayoutCommand = new DelegateCommand<Layout>(ExecuteDeleteLayoutCommand));

        void ExecuteDeleteLayoutCommand(Layout layout)
        {
            // Removal and save run only inside the callback given to ShowYesNo, not when the
            // command itself executes.
            _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", "Are you are your you want to delete this layout? This cannot be undone.", () =>
            {
                _serviceProvider.LayoutService.Layouts.Remove(layout);
                _serviceProvider.SerializerService.SaveLayouts(_serviceProvider.LayoutService.Layouts.ToList());
            }, null);
        }

        private DelegateCommand<Window> _closeCommand;
        public DelegateCommand<Window> CloseCommand =>
            _closeCommand ?? (_closeCommand = new DelegateCommand<Window>(ExecuteCloseCommand));

        void ExecuteCloseCommand(Window w)
        {
            _serviceProvider.SerializerService.SaveLayouts(_serviceProvider.LayoutService.Layouts.ToList());

            w.Close();
        }

        private void RetrieveLayouts()
        {
            var storedLayouts = _serviceProvider.SerializerService.RetrieveLayouts();

            // Clearing before AddRange keeps entries from doubling when the shared collection
            // already holds layouts, such as when this view model is constructed a second time.
            _serviceProvider.LayoutService.Layouts.Clear();
            _serviceProvider.LayoutService.Layouts.AddRange(storedLayouts);
        }
    }
}
