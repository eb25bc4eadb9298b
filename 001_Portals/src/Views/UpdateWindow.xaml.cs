/*
 * Passes update details and the auto-update change command on to the UpdateWindowViewModel in
 * DataContext; a DataContext of any other type makes the cast throw.
 */
using AutoUpdaterDotNET;
using Portals.ViewModels;
using Prism.Commands;
using System.Windows;

namespace Portals.Views
{
    public partial class UpdateWindow
    {
        public void SetUpdateData(UpdateInfoEventArgs data)
        {
            ((UpdateWindowViewModel)DataContext).SetUpdateData(data);
        }

        public void SetAutoUpdateChangeCommand(DelegateCommand command)
        {
            ((UpdateWindowViewModel)DataContext).SetAutoUpdateChangeCommand(command);
        }
    }
}
