/*
 * Backs a transparency-picker dialog whose range and step come from the constructor. Every set of
 * SelectedTransparency is passed to the owner through UpdateAction. CloseAction must be set before
 * either command runs, and Result becomes true only through TransparencySelectedCommand.
 */
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MyColorPicker;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;

namespace PortalsMVVM.ViewModel.MyTransparencyPicker
{
    class MyTransparencyPickerViewModel : BindableBase
    {
        public Action<double> UpdateAction;
        public Action CloseAction;

        private double _minimum = 1;
        public double Minimum
        {
            get { return _minimum; }
            // Raises the change notification on every set, even when the value is the same, unlike
            // SetProperty; Maximum and StepSize below do the same.
            set { _minimum = value; OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Minimum")); }
        }

        private double _maximum = 10;
        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Maximum")); }
        }

        private double _stepSize = 1;
        public double StepSize
        {
            get { return _stepSize; }
            set { _stepSize = value; OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("StepSize")); }
        }

        /// <summary>
        /// Starts at 0.5 whatever range the constructor receives.
        /// </summary>
        double selectedTransparency = 0.5;
        public ICommand CloseCommand { get; private set; }
        public ICommand TransparencySelectedCommand { get; private set; }

        public MyTransparencyPickerViewModel(double min, double max, double stepSize)
        {
            Minimum = min;
            Maximum = max;
            StepSize = stepSize;
            CloseCommand = new DelegateCommand(OnCloseClicked);
            TransparencySelectedCommand = new DelegateCommand<double?>(OnTransparencySelected);
        }

        /// <summary>
        /// The parameter shadows the backing field of the same name. Only the parameter is logged,
        /// and the field is not changed here.
        /// </summary>
        private void OnTransparencySelected(double? selectedTransparency)
        {
            MyLogger.Log(selectedTransparency.ToString());
            Result = true;
            CloseAction.Invoke();
        }

        private void OnCloseClicked()
        {
            CloseAction.Invoke();
        }

        public double SelectedTransparency
        {
            get { return selectedTransparency; }
            set
            {
                // UpdateAction is called even when SetProperty sees no change.
                SetProperty(ref selectedTransparency, value);
                if (UpdateAction != null)
                {
                    UpdateAction.Invoke(value);
                }
            }
        }

        public bool Result { get; set; }
    }
}
