/*
 * Shows update details through an UpdateWindowViewModel that must already be the DataContext once
 * InitializeComponent returns. After construction the caller passes the update data and an
 * auto-update command through the two setters, and the view model closes the window through
 * CloseAction.
 */
using AutoUpdaterDotNET;
using Portals.ViewModels;
using Portals.Views.MainWindowPages.SettingsSubPages;
using Prism.Commands;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        private UpdateWindowViewModel viewModel;

        public UpdateWindow()
        {
            InitializeComponent();

            if( DataContext is UpdateWindowViewModel )
            {
                viewModel = (UpdateWindowViewModel)DataContext;
                viewModel.CloseAction += Close;
            }
            else
            {
                // Construction stops here when no such view model is present, so the setters never
                // run against an unset field.
                throw new System.Exception( "UpdateWindowViewModel failed to AutoWire!" );
            }
        }

        public void SetUpdateData( UpdateInfoEventArgs data )
        {
            viewModel.UpdateData = data;
        }

        public void SetAutoUpdateChangeCommand( DelegateCommand command )
        {
            viewModel.AutoUpdateValueChangedCommand = command;
        }
    }
}
