// Stand-in for GongSolutions.Wpf.DragDrop.DragDrop: the attached properties IsDragSource, IsDropTarget and
// DropHandler, a plain behaviour over WPF's DragDrop.DoDragDrop and the DragOver/Drop routed events.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>
    /// Makes an element a drag source (an <see cref="ItemsControl"/> drags the item under the mouse) or a drop
    /// target whose <see cref="IDropTarget"/> (the <c>DropHandler</c>, else the DataContext) decides and drops.
    /// </summary>
    public static class DragDrop
    {
        #region Fields

        /// <summary>
        /// Wires the attached properties to mouse handlers that note the pressed item in static
        /// fields shared by every drag source, and start a WPF drag carrying that item under a
        /// private data format once the mouse moves past the system drag distance. Drop targets
        /// take the item back out of that format and pass it to the DropHandler, or else to a
        /// DataContext that is an IDropTarget.
        /// </summary>
        private const string DataFormat = "GongSolutions.Wpf.DragDrop.DragInfo";

        /// <summary>Identifies the IsDragSource attached property.</summary>
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        /// <summary>Identifies the IsDropTarget attached property.</summary>
        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        /// <summary>Identifies the DropHandler attached property.</summary>
        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
            "DropHandler", typeof(IDropTarget), typeof(DragDrop), new PropertyMetadata(null));

        private static DragInfo _pendingDrag;
        private static Point _dragStart;

        #endregion

        #region Attached property accessors

        /// <summary>Gets whether the element is a drag source.</summary>
        public static bool GetIsDragSource(UIElement element)
        {
            return (bool)element.GetValue(IsDragSourceProperty);
        }

        /// <summary>Sets whether the element is a drag source.</summary>
        public static void SetIsDragSource(UIElement element, bool value)
        {
            element.SetValue(IsDragSourceProperty, value);
        }

        /// <summary>Gets whether the element is a drop target.</summary>
        public static bool GetIsDropTarget(UIElement element)
        {
            return (bool)element.GetValue(IsDropTargetProperty);
        }

        /// <summary>Sets whether the element is a drop target.</summary>
        public static void SetIsDropTarget(UIElement element, bool value)
        {
            element.SetValue(IsDropTargetProperty, value);
        }

        /// <summary>Gets the drop handler of the element.</summary>
        public static IDropTarget GetDropHandler(UIElement element)
        {
            return (IDropTarget)element.GetValue(DropHandlerProperty);
        }

        /// <summary>Sets the drop handler of the element.</summary>
        public static void SetDropHandler(UIElement element, IDropTarget value)
        {
            element.SetValue(DropHandlerProperty, value);
        }

        #endregion

        #region Drag source

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.PreviewMouseLeftButtonDown -= SourceMouseDown;
            element.PreviewMouseMove -= SourceMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += SourceMouseDown;
                element.PreviewMouseMove += SourceMouseMove;
            }
        }

        private static void SourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            _pendingDrag = null;
            object data;
            IEnumerable source = null;
            var itemsControl = sender as ItemsControl;
            if (itemsControl != null)
            {
                var container = itemsControl.ContainerFromElement((DependencyObject)e.OriginalSource);
                if (container == null)
                {
                    return;
                }

                data = itemsControl.ItemContainerGenerator.ItemFromContainer(container);
                source = itemsControl.ItemsSource ?? itemsControl.Items;
            }
            else
            {
                data = (sender as FrameworkElement)?.DataContext;
            }

            _pendingDrag = new DragInfo { Data = data, SourceCollection = source };
            _dragStart = e.GetPosition((IInputElement)sender);
        }

        private static void SourceMouseMove(object sender, MouseEventArgs e)
        {
            if (_pendingDrag == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition((IInputElement)sender) - _dragStart;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var dragInfo = _pendingDrag;
            _pendingDrag = null;
            System.Windows.DragDrop.DoDragDrop(
                (DependencyObject)sender, new DataObject(DataFormat, dragInfo), DragDropEffects.Move);
        }

        #endregion

        #region Drop target

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.DragOver -= TargetDragOver;
            element.Drop -= TargetDrop;
            element.AllowDrop = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                element.DragOver += TargetDragOver;
                element.Drop += TargetDrop;
            }
        }

        private static void TargetDragOver(object sender, DragEventArgs e)
        {
            IDropTarget handler;
            var dropInfo = CreateDropInfo(sender, e, out handler);
            if (dropInfo != null)
            {
                handler.DragOver(dropInfo);
            }

            e.Effects = dropInfo != null ? dropInfo.Effects : DragDropEffects.None;
            e.Handled = true;
        }

        private static void TargetDrop(object sender, DragEventArgs e)
        {
            IDropTarget handler;
            var dropInfo = CreateDropInfo(sender, e, out handler);
            if (dropInfo != null)
            {
                handler.Drop(dropInfo);
            }

            e.Handled = true;
        }

        private static DropInfo CreateDropInfo(object sender, DragEventArgs e, out IDropTarget handler)
        {
            var element = (UIElement)sender;
            handler = GetDropHandler(element) ?? (element as FrameworkElement)?.DataContext as IDropTarget;
            var dragInfo = e.Data.GetDataPresent(DataFormat) ? e.Data.GetData(DataFormat) as IDragInfo : null;
            if (handler == null || dragInfo == null)
            {
                return null;
            }

            // Only Data, DragInfo and Effects are filled in here, and Effects starts at None, so
            // the DragOver handler must raise it or the drop is refused. GongSolutions also works
            // out the target item, target collection and insert index under the mouse, and none of
            // these are set here.
            return new DropInfo { Data = dragInfo.Data, DragInfo = dragInfo, Effects = DragDropEffects.None };
        }

        #endregion
    }
}
