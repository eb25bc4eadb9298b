/*
 * Backs an icon-size picker that offers the sizes in MyDictionaries.IconSizes and reports each new
 * IconSize to the owner through UpdateAction. It raises no change notifications of its own.
 */
using PortalsMVVM.Domain;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.MyMaterialMessageBox;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;


namespace PortalsMVVM.ViewModel.MyIconSizePicker
{
    class MyIconSizePickerViewModel
    {

        public Action CloseAction;

        public Action<int> UpdateAction;

        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Starts at the first dictionary entry's value, or 0 if the dictionary is empty, but the
        /// constructor overwrites it.
        /// </summary>
        private int _iconSize = MyDictionaries.IconSizes.FirstOrDefault().Value;

        public MyIconSizePickerViewModel(int current)
        {
            CloseCommand = new DelegateCommand(OnCloseClicked);
            // UpdateAction is still null here, because it can only be assigned after construction,
            // so the starting size is not reported.
            IconSize = current; 
        }

        private void OnCloseClicked()
        {
            CloseAction.Invoke();
        }

        public Dictionary<string, int> IconSizeList { get { return MyDictionaries.IconSizes; } }

        public int IconSize
        {
            get { return _iconSize; }
            set
            {
                _iconSize = value;
                UpdateAction?.Invoke(value);
            }
        }
    }
}
