// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop; not served by the registry here):
// drag and drop from and onto ItemsControls. The attached properties wire WPF's mouse and drag
// events to an IDropTarget (DropHandler, or DefaultDropHandler, which reorders the bound list)
// and an optional IDragInfoBuilder. For a drag started here, IDropInfo.Data is the dragged item,
// unless the builder supplied its own DataObject; then, as for drags from outside, it is the
// dragged IDataObject.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);
        void Drop(IDropInfo dropInfo);
    }

    public interface IDragInfoBuilder
    {
        DragInfo CreateDragInfo(object sender, object originalSource, MouseButton mouseButton, Func<IInputElement, Point> getPosition);
    }

    public interface IDragInfo
    {
        /// <summary>
        /// In this stub IDragInfo exposes only VisualSource, while the library's interface also
        /// gives the source item, the selected items and the source collection.
        /// </summary>
        UIElement VisualSource { get; }
    }

    public interface IDropInfo
    {
        object Data { get; }
        IDragInfo DragInfo { get; }
        UIElement VisualTarget { get; }
        int InsertIndex { get; }
        Type DropTargetAdorner { get; set; }
        DragDropEffects Effects { get; set; }
    }

    public static class DropTargetAdorners
    {
        public static Type Insert => typeof(InsertionAdorner);
    }

    public class DragInfo : IDragInfo
    {
        public DragInfo(object sender, object originalSource, MouseButton mouseButton, Func<IInputElement, Point> getPosition)
        {
            VisualSource = sender as UIElement;
            if (sender is ItemsControl itemsControl && DragDrop.ContainerAt(itemsControl, originalSource) is { } container)
                SourceItem = itemsControl.ItemContainerGenerator.ItemFromContainer(container);
        }

        public UIElement VisualSource { get; }
        public object SourceItem { get; }
        /// <summary>What the drag carries to other programs; when null the dragged item is carried.</summary>
        public object DataObject { get; set; }
    }

    internal class DropInfo : IDropInfo
    {
        public DropInfo(object sender, DragEventArgs e, DragInfo dragInfo, bool dragsItem)
        {
            VisualTarget = sender as UIElement;
            DragInfo = dragInfo;
            Data = dragsItem ? dragInfo.SourceItem : e.Data;
            if (sender is not ItemsControl itemsControl) return;
            InsertIndex = itemsControl.Items.Count;
            if (DragDrop.ContainerAt(itemsControl, e.OriginalSource) is not { } container) return;
            Point p = e.GetPosition(container);
            bool after = DragDrop.IsHorizontal(container) ? p.X > container.ActualWidth / 2 : p.Y > container.ActualHeight / 2;
            InsertIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(container) + (after ? 1 : 0);
        }

        public object Data { get; }
        public IDragInfo DragInfo { get; }
        public UIElement VisualTarget { get; }
        public int InsertIndex { get; }
        public Type DropTargetAdorner { get; set; }
        public DragDropEffects Effects { get; set; } = DragDropEffects.None;
    }

    /// <summary>Moves the dragged item to the insert position within the target's bound list, or the list under its bound view.</summary>
    internal class DefaultDropHandler : IDropTarget
    {
        private static IList TargetList(IDropInfo dropInfo) => dropInfo.VisualTarget is ItemsControl ic
            ? (ic.ItemsSource is ICollectionView view ? view.SourceCollection : ic.ItemsSource) as IList ?? (ic.ItemsSource == null ? ic.Items : null) : null;

        /// <summary>
        /// Accepts a drag only when the target's list already contains the dragged item, so this
        /// stub can only reorder within one list; gong-wpf-dragdrop's default handler also accepts
        /// items dragged in from another compatible list.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (TargetList(dropInfo)?.Contains(dropInfo.Data) != true) return;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            dropInfo.Effects = DragDropEffects.Move;
        }

        public void Drop(IDropInfo dropInfo)
        {
            IList list = TargetList(dropInfo);
            int from = list?.IndexOf(dropInfo.Data) ?? -1;
            if (from < 0) return;
            int to = Math.Max(0, Math.Min(list.Count - 1, dropInfo.InsertIndex > from ? dropInfo.InsertIndex - 1 : dropInfo.InsertIndex));
            if (to == from) return;
            var move = list.GetType().GetMethod("Move", new[] { typeof(int), typeof(int) });
            if (move != null) move.Invoke(list, new object[] { from, to });
            else { object item = list[from]; list.RemoveAt(from); list.Insert(to, item); }
        }
    }

    /// <summary>A line at the insert position between the target's items.</summary>
    internal class InsertionAdorner : Adorner
    {
        public InsertionAdorner(UIElement adornedElement) : base(adornedElement) => IsHitTestVisible = false;

        public int InsertIndex { get; set; }

        protected override void OnRender(DrawingContext dc)
        {
            if (AdornedElement is not ItemsControl ic || ic.Items.Count == 0) return;
            bool last = InsertIndex >= ic.Items.Count;
            if (ic.ItemContainerGenerator.ContainerFromIndex(last ? ic.Items.Count - 1 : InsertIndex) is not FrameworkElement c) return;
            Rect r = c.TransformToAncestor(ic).TransformBounds(new Rect(c.RenderSize));
            var pen = new Pen(SystemColors.HighlightBrush, 2);
            if (DragDrop.IsHorizontal(c)) { double x = last ? r.Right : r.Left; dc.DrawLine(pen, new Point(x, r.Top), new Point(x, r.Bottom)); }
            else { double y = last ? r.Bottom : r.Top; dc.DrawLine(pen, new Point(r.Left, y), new Point(r.Right, y)); }
        }
    }

    public static class DragDrop
    {
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached("IsDragSource", typeof(bool),
            typeof(DragDrop), new PropertyMetadata(false, IsDragSourceChanged));
        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool),
            typeof(DragDrop), new PropertyMetadata(false, IsDropTargetChanged));
        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));
        public static readonly DependencyProperty DragInfoBuilderProperty = DependencyProperty.RegisterAttached("DragInfoBuilder", typeof(IDragInfoBuilder), typeof(DragDrop));

        public static void SetIsDragSource(UIElement e, bool value) => e.SetValue(IsDragSourceProperty, value);
        public static void SetIsDropTarget(UIElement e, bool value) => e.SetValue(IsDropTargetProperty, value);
        public static IDropTarget GetDropHandler(UIElement e) => (IDropTarget)e.GetValue(DropHandlerProperty);
        public static void SetDropHandler(UIElement e, IDropTarget value) => e.SetValue(DropHandlerProperty, value);
        public static IDragInfoBuilder GetDragInfoBuilder(UIElement e) => (IDragInfoBuilder)e.GetValue(DragInfoBuilderProperty);
        public static void SetDragInfoBuilder(UIElement e, IDragInfoBuilder value) => e.SetValue(DragInfoBuilderProperty, value);

        public static IDropTarget DefaultDropHandler { get; } = new DefaultDropHandler();

        private static DragInfo _pressed, _dragging;
        private static Point _pressedAt;
        private static bool _draggingItem;
        private static InsertionAdorner _adorner;

        internal static FrameworkElement ContainerAt(ItemsControl itemsControl, object originalSource)
        {
            var element = originalSource as DependencyObject;
            while (element != null && element is not Visual) element = LogicalTreeHelper.GetParent(element);
            return element == null ? null : ItemsControl.ContainerFromElement(itemsControl, element) as FrameworkElement;
        }

        internal static bool IsHorizontal(FrameworkElement container) => VisualTreeHelper.GetParent(container) switch
        {
            StackPanel p => p.Orientation == Orientation.Horizontal,
            VirtualizingStackPanel p => p.Orientation == Orientation.Horizontal,
            WrapPanel p => p.Orientation == Orientation.Horizontal,
            _ => false,
        };

        private static void IsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.PreviewMouseDown -= OnMouseDown;
            element.PreviewMouseMove -= OnMouseMove;
            element.PreviewMouseUp -= OnMouseUp;
            if (!(bool)e.NewValue) return;
            element.PreviewMouseDown += OnMouseDown;
            element.PreviewMouseMove += OnMouseMove;
            element.PreviewMouseUp += OnMouseUp;
        }

        private static void IsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.AllowDrop = (bool)e.NewValue;
            element.DragEnter -= OnDragOver;
            element.DragOver -= OnDragOver;
            element.DragLeave -= OnDragLeave;
            element.Drop -= OnDrop;
            if (!(bool)e.NewValue) return;
            element.DragEnter += OnDragOver;
            element.DragOver += OnDragOver;
            element.DragLeave += OnDragLeave;
            element.Drop += OnDrop;
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press in a text box within an item (a rename box) selects text, not a drag.
            for (var d = e.OriginalSource as DependencyObject; d != null && d != sender; d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
                if (d is TextBoxBase) return;
            if (e.ChangedButton != MouseButton.Left) return;
            var source = (UIElement)sender;
            DragInfo info = GetDragInfoBuilder(source)?.CreateDragInfo(sender, e.OriginalSource, e.ChangedButton, e.GetPosition)
                ?? new DragInfo(sender, e.OriginalSource, e.ChangedButton, e.GetPosition);
            // Only the single item under the press is recorded for the drag, whereas the library
            // drags every selected item of a multi-select list and hands them over as a
            // collection.
            _pressed = info.SourceItem != null ? info : null;
            _pressedAt = e.GetPosition(source);
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e) => _pressed = null;

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_pressed == null || _pressed.VisualSource != (UIElement)sender) return;
            if (e.LeftButton != MouseButtonState.Pressed) { _pressed = null; return; }
            Vector moved = e.GetPosition((IInputElement)sender) - _pressedAt;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            _dragging = _pressed;
            _pressed = null;
            _draggingItem = _dragging.DataObject == null;
            try
            {
                System.Windows.DragDrop.DoDragDrop(_dragging.VisualSource, _dragging.DataObject ?? new DataObject(typeof(DragInfo).FullName, _dragging),
                    DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            }
            finally { _dragging = null; RemoveAdorner(); }
        }

        private static IDropTarget Handler(object sender) => GetDropHandler((UIElement)sender) ?? DefaultDropHandler;

        private static void OnDragOver(object sender, DragEventArgs e)
        {
            var info = new DropInfo(sender, e, _dragging, _dragging != null && _draggingItem);
            Handler(sender).DragOver(info);
            e.Effects = info.Effects;
            e.Handled = true;
            if (info.DropTargetAdorner != DropTargetAdorners.Insert || sender is not ItemsControl target) { RemoveAdorner(); return; }
            if (_adorner?.AdornedElement != target)
            {
                RemoveAdorner();
                if (AdornerLayer.GetAdornerLayer(target) is not { } layer) return;
                layer.Add(_adorner = new InsertionAdorner(target));
            }
            _adorner.InsertIndex = info.InsertIndex;
            _adorner.InvalidateVisual();
        }

        private static void OnDragLeave(object sender, DragEventArgs e) => RemoveAdorner();

        private static void OnDrop(object sender, DragEventArgs e)
        {
            RemoveAdorner();
            var info = new DropInfo(sender, e, _dragging, _dragging != null && _draggingItem);
            Handler(sender).Drop(info);
            if (info.Effects != DragDropEffects.None) e.Effects = info.Effects;
            e.Handled = true;
        }

        private static void RemoveAdorner()
        {
            if (_adorner == null) return;
            AdornerLayer.GetAdornerLayer(_adorner.AdornedElement)?.Remove(_adorner);
            _adorner = null;
        }
    }
}
