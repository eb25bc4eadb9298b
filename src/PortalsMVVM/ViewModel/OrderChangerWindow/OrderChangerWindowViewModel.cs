/*
 * Lets the user reorder the main window's portals on a copy of its list. Move Up and Move Down
 * change nothing outside this view model until the order is applied. Applying hands the reordered
 * list to the parent and saves it. It then closes every open portal window, reloads the portals
 * from the saved data and shows them.
 */
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MainWindow;
using PortalsMVVM.ViewModel.PortalWindow;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PortalsMVVM.ViewModel.OrderChangerWindow
{
    public class OrderChangerWindowViewModel : BindableBase
    {
        public ICommand MoveDownCommand { get; private set; }
        public ICommand MoveUpCommand { get; private set; }
        public ICommand ApplyOrderCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }

        public Action CloseAction;
        private MainWindowViewModel _parentWindow;
        public ObservableCollection<PortalWindowViewModel> Portals { get; set; } = new ObservableCollection<PortalWindowViewModel>();

        public OrderChangerWindowViewModel(MainWindowViewModel mainWindowViewModel)
        {
            _parentWindow = mainWindowViewModel;
            // Builds a new collection over the same portal view models, so moves here reorder only
            // this copy.
            Portals = new ObservableCollection<PortalWindowViewModel>(_parentWindow.Portals);

            MoveDownCommand = new DelegateCommand<PortalWindowViewModel>(OnMoveDownClicked);
            MoveUpCommand = new DelegateCommand<PortalWindowViewModel>(OnMoveUpClicked);
            ApplyOrderCommand = new DelegateCommand(OnApplyOrderClicked);
            CloseCommand = new DelegateCommand(OnCloseRequested);
        }

        private void OnCloseRequested()
        {
            CloseAction.Invoke();
        }

        /// <summary>
        /// The order of steps matters. Saving happens while the parent holds the new order, and the
        /// windows are closed before the saved portals are read back and shown again.
        /// </summary>
        private void OnApplyOrderClicked()
        {
            _parentWindow.Portals = Portals;
            PortalsMVVM.Domain.Utils.Serializer.SavePortals();
            // Loops over a snapshot so the loop does not fail if a CloseAction changes the Portals
            // collection.
            foreach (PortalWindowViewModel portal in new List<PortalWindowViewModel>(Portals))
            {
                portal.CloseAction.Invoke();
            }
            PortalsMVVM.Domain.Utils.Serializer.RetrieveSavedPortals();
            _parentWindow.ShowAllPortals();
        }

        private void OnMoveUpClicked(PortalWindowViewModel selectedItem)
        {
            MyLogger.Log("UP");
            var currentIndex = Portals.IndexOf(selectedItem);
            // Index 0 gives -1 and an item not in the list gives -2, so both return without moving
            // anything.
            if (currentIndex - 1 < 0)
            {
                return;
            }
            Portals.Move(currentIndex, currentIndex - 1);
        }

        private void OnMoveDownClicked(PortalWindowViewModel selectedItem)
        {
            MyLogger.Log("DOWN");
            var currentIndex = Portals.IndexOf(selectedItem);
            // Moving down from the last item, or an item not in the list (index -1), does nothing.
            if (currentIndex < 0 || currentIndex + 1 > Portals.Count - 1)
            {
                return;
            }
            Portals.Move(currentIndex, currentIndex + 1);
        }
    }
}
