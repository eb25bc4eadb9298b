using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PortalsMVVM.Domain.Controls
{
    /// <summary>
    /// A list box item that keeps a multi-selection when an already selected item is pressed, so
    /// all selected items can be dragged together. The selection changes on release instead, when
    /// no drag took place.
    /// </summary>
    public class ListBoxItemMultiDrag : ListBoxItem
    {
        private bool _selectOnMouseUp;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (IsSelected && e.ClickCount == 1 && Keyboard.Modifiers == ModifierKeys.None)
            {
                _selectOnMouseUp = true;
                e.Handled = true;
            }
            else
                base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (_selectOnMouseUp)
            {
                _selectOnMouseUp = false;
                base.OnMouseLeftButtonDown(e);
            }
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            _selectOnMouseUp = false;
            base.OnMouseLeave(e);
        }
    }

    /// <summary>
    /// A ListBox whose items are ListBoxItemMultiDrag (the portal's item list).
    /// </summary>
    public class ListBoxMultiDrag : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItemMultiDrag();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ListBoxItemMultiDrag;
        }
    }
}
