/*
 * Backs a colour-picker dialog. The colour lives in SelectedColor, and every assignment to it,
 * from the view or from a typed hex code, is passed to the owner through UpdateAction. The owner
 * must set CloseAction before any command runs, and Result becomes true only when a colour is
 * confirmed.
 */
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace PortalsMVVM.ViewModel.MyColorPicker
{
    class MyColorPickerViewModel : BindableBase
    {
        public Action<Color> UpdateAction;
        public Action CloseAction;

        private Color _selectedColor = Colors.SlateBlue;
        public ICommand CloseCommand { get; private set; }
        public ICommand ColorSelectedCommand { get; private set; }
        public ICommand ApplySelectedHexColor { get; private set; }

        public MyColorPickerViewModel()
        {
            CloseCommand = new DelegateCommand(OnCloseClicked);
            ColorSelectedCommand = new DelegateCommand<Color?>(OnColorSelected);
            ApplySelectedHexColor = new DelegateCommand<string>(OnApplySelectedHexColor);
        }

        /// <summary>
        /// Adds a missing leading '#', so 'FF8800' becomes '#FF8800' before WPF's ColorConverter
        /// parses it. A parse failure shows an error box and leaves SelectedColor unchanged.
        /// </summary>
        private void OnApplySelectedHexColor(string colorHex)
        {
            if (!colorHex.StartsWith("#"))
            {
                colorHex = "#" + colorHex;
            }

            try
            {
                Color newColor = (Color)ColorConverter.ConvertFromString(colorHex);
                SelectedColor = newColor;
            }
            catch (Exception)
            {
                DialogHandler.ShowMaterialErrorBox("Invalid hex code", "Invalid");
            }
        }

        /// <summary>
        /// Logs the confirmed colour, marks the dialog accepted and closes it. Closing through
        /// CloseCommand leaves Result false.
        /// </summary>
        private void OnColorSelected(Color? selectedColor)
        {
            MyLogger.Log(selectedColor);
            Result = true;
            CloseAction.Invoke();
        }

        private void OnCloseClicked()
        {
            CloseAction.Invoke();
        }

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                SetProperty(ref _selectedColor, value);
                // UpdateAction runs on every set, even when SetProperty finds the value unchanged
                // and raises no notification.
                if (UpdateAction != null)
                {
                    UpdateAction.Invoke(value);
                }
            }
        }

        public bool Result { get; set; }
    }
}
