/*
 * Two adorners for drag and drop. DragAdorner draws a half-transparent copy of the dragged data
 * that follows the pointer, and InsertAdorner draws a gray line on one edge of the hovered item to
 * mark where a drop lands. Each one adds itself to the given adorner layer when it is built and
 * leaves the layer only through Destroy, so a caller must call Destroy when the drag ends or
 * leaves the element. Neither takes part in hit tests, so drops still reach the elements beneath.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Utilities
{
    /// <summary>
    /// Shows the dragged data, drawn with the given template, under the pointer.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly ContentPresenter _presenter;
        private readonly AdornerLayer _layer;
        private double _left;
        private double _top;

        public DragAdorner(object data, DataTemplate dataTemplate, UIElement adornedElement, AdornerLayer layer)
            : base(adornedElement)
        {
            _layer = layer;
            _presenter = new ContentPresenter { Content = data, ContentTemplate = dataTemplate, Opacity = 0.7 };
            IsHitTestVisible = false;
            _layer.Add(this);
        }

        public void UpdatePosition(double left, double top)
        {
            _left = left;
            _top = top;
            // Updating the layer for the adorned element makes it ask for GetDesiredTransform
            // again, which moves the copy to the new offset; storing the two fields alone would
            // not move it.
            _layer.Update(AdornedElement);
        }

        public void Destroy()
        {
            _layer.Remove(this);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _presenter.Measure(constraint);
            return _presenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The presenter fills the adorner's whole final size from its top-left corner; the
            // pointer offset is applied only by the transform.
            _presenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _presenter;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The offset is added after the base transform, so left and top count from the adorned
            // element's origin; for example 20, 5 draws the copy 20 units right of and 5 units
            // below that corner.
            result.Children.Add(new TranslateTransform(_left, _top));
            return result;
        }
    }

    /// <summary>
    /// Draws the insertion line before or after the item being hovered.
    /// </summary>
    public class InsertAdorner : Adorner
    {
        private static readonly Pen LinePen = new Pen(Brushes.Gray, 2);
        private readonly bool _isHorizontal;
        private readonly AdornerLayer _layer;

        public InsertAdorner(bool isTopHalf, bool isHorizontal, UIElement adornedElement, AdornerLayer layer)
            : base(adornedElement)
        {
            IsTopHalf = isTopHalf;
            _isHorizontal = isHorizontal;
            _layer = layer;
            IsHitTestVisible = false;
            _layer.Add(this);
        }

        public bool IsTopHalf { get; set; }

        public void Destroy()
        {
            _layer.Remove(this);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = AdornedElement.RenderSize;
            if (_isHorizontal)
            {
                // In a horizontal list the line is vertical: at the left edge when IsTopHalf is
                // true, otherwise at the right edge.
                var x = IsTopHalf ? 0 : size.Width;
                drawingContext.DrawLine(LinePen, new Point(x, 0), new Point(x, size.Height));
            }
            else
            {
                // In a vertical list the line runs across the top or across the bottom of the
                // item.
                var y = IsTopHalf ? 0 : size.Height;
                drawingContext.DrawLine(LinePen, new Point(0, y), new Point(size.Width, y));
            }
        }
    }

    public class TouchActionPanelEventArgs : System.EventArgs
    {
        public enum ActionTypes
        {
            Add,
            Remove,
            Swap
        }

        public ActionTypes Action { get; set; }
        public List<TouchMenuButton> Items { get; set; }
    }
}
