using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
  /// <summary>
  /// TouchActionPanel - a panel to render layering collection of WPF buttons that are TouchMenuButton type
  /// </summary>
  public class TouchActionPanel : Panel
  {
    /// <summary>
    /// The row count property
    /// </summary>
    public static readonly DependencyProperty RowCountProperty =
      DependencyProperty.Register("RowCount", typeof(int), typeof(TouchActionPanel), new UIPropertyMetadata(3, (s, a) => InvalidateAll(s)));

    /// <summary>
    /// The column count property
    /// </summary>
    public static readonly DependencyProperty ColumnCountProperty =
      DependencyProperty.Register("ColumnCount", typeof(int), typeof(TouchActionPanel), new UIPropertyMetadata(3, (s, a) => InvalidateAll(s)));

    /// <summary>
    /// The touch actions property
    /// </summary>
    public static readonly DependencyProperty TouchActionsProperty =
      DependencyProperty.Register("TouchActions", typeof(ObservableCollection<TouchViewAction>), typeof(TouchActionPanel),
      new UIPropertyMetadata(null, OnTouchActionsAssigned));

    /// <summary>
    /// Gets or sets the row count.
    /// </summary>
    /// <value>
    /// The row count.
    /// </value>
    public int RowCount
    {
      get
      {
        return (int)GetValue(RowCountProperty);
      }
      set
      {
        SetValue(RowCountProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the column count.
    /// </summary>
    /// <value>
    /// The column count.
    /// </value>
    public int ColumnCount
    {
      get
      {
        return (int)GetValue(ColumnCountProperty);
      }
      set
      {
        SetValue(ColumnCountProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the touch actions.
    /// </summary>
    /// <value>
    /// The touch actions.
    /// </value>
    public ObservableCollection<TouchViewAction> TouchActions
    {
      get
      {
        return (ObservableCollection<TouchViewAction>)GetValue(TouchActionsProperty);
      }
      set
      {
        SetValue(TouchActionsProperty, value);
      }
    }

    /// <summary>
    /// Called when [touch actions assigned].
    /// </summary>
    /// <param name="o">The o.</param>
    /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void OnTouchActionsAssigned(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
      // Only reacts when the sender really is a TouchActionPanel. The handler is added to the new
      // collection but never removed from the old one, so a replaced collection still repopulates
      // this panel when it changes.
      If.Real(o, (TouchActionPanel panel) =>
      {
        panel.PopulateChildItems();
        if (args.NewValue is ObservableCollection<TouchViewAction>)
          ((ObservableCollection<TouchViewAction>)args.NewValue).CollectionChanged +=
          ((s, a) => panel.PopulateChildItems());
      });
    }

    /// <summary>
    /// Populates the child items.
    /// </summary>
    private void PopulateChildItems()
    {
      // With no collection assigned, existing children are left in place rather than cleared.
      if (TouchActions == null) return;

      // The whole set of buttons is rebuilt on each change, so any per-button state set outside
      // the bindings is lost.
      Children.Clear();
      foreach (TouchViewAction action in TouchActions)
      {
        var button = new TouchMenuButton();
        button.SetBinding(ContentControl.ContentProperty, new Binding("Caption") {Source = action});
        // Binding without a path makes the action object itself the command, which PerformPass
        // later reads back to find row, column and spans.
        button.SetBinding(Button.CommandProperty, new Binding() {Source = action});
        // The style is looked up from resources each time; if the key is missing the cast gives
        // null and the default button style applies.
        button.Style = FindResource("TouchViewActionButton") as Style;
        button.SetBinding(Control.BackgroundProperty, new Binding("BackgroundBrush") { Source = action });
        button.SetBinding(Control.ForegroundProperty, new Binding("ForegroundBrush") { Source = action });
        button.SetBinding(Control.FontSizeProperty, new Binding("FontSize") { Source = action });
        button.SetBinding(TouchMenuButton.HasSubItemsProperty, new Binding("HasSubItems") { Source = action });
        Children.Add(button);
        // Each rebuild subscribes again to every action, so an action kept across rebuilds
        // collects one more handler each time; any property change re-runs layout.
        action.PropertyChanged += (s, e) => InvalidateAll(this);
      }
      InvalidateAll(this);
    }

    /// <summary>
    /// Invalidates all.
    /// </summary>
    /// <param name="source">The source.</param>
    private static void InvalidateAll(DependencyObject source)
    {
      // Shared by the property metadata callbacks and the panel itself, so it checks the type
      // before invalidating.
      If.Real(source, (TouchActionPanel s) =>
      {
        s.InvalidateArrange();
        s.InvalidateMeasure();
        s.InvalidateVisual();
      });
    }

    /// <summary>
    /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement" />-derived class.
    /// </summary>
    /// <param name="constraint">An upper limit <see cref="T:System.Windows.Size" /> that should not be exceeded.</param>
    /// <returns>The <see cref="T:System.Windows.Size" /> that represents the desired size of the element.</returns>
    protected override Size MeasureOverride(Size constraint)
    {
      // Each button is measured at exactly its cell rectangle, so the desired size is the whole
      // available area, not the size of the content.
      Size desiredSize = PerformPass(constraint, (element, rect) => element.Measure(rect.Size));
      base.MeasureOverride(constraint);
      return desiredSize;
    }

    /// <summary>
    /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement" /> derived class.
    /// </summary>
    /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
    /// <returns>
    /// The actual size that is used after the element is arranged in layout.
    /// </returns>
    protected override Size ArrangeOverride(Size finalSize)
    {
      var desiredSize = PerformPass(finalSize, (element, rect) => element.Arrange(rect));
      base.ArrangeOverride(finalSize);
      return desiredSize;
    }

    /// <summary>
    /// Performs the pass.
    /// </summary>
    /// <param name="constraint">The constraint.</param>
    /// <param name="renderAction">The render action.</param>
    /// <returns></returns>
    private Size PerformPass(Size constraint, Action<UIElement, Rect> renderAction)
    {
      // Under an infinite constraint, such as inside a ScrollViewer, the last actual size is used
      // instead, which is 0 before the first layout.
      var height = double.IsInfinity(constraint.Height) ? ActualHeight : constraint.Height;
      if (height<0) height = 0;
      var width = double.IsInfinity(constraint.Width) ? ActualWidth : constraint.Width;
      if (width<0) width = 0;

      // Calculate empty cell size
      var cellWidth = width/ColumnCount;
      // RowCount or ColumnCount of 0 gives an infinite cell size, because this is double division
      // and does not throw. Example: width 300, ColumnCount 3 gives cells 100 wide.
      var cellHeight = height/RowCount;

      // Loop through all buttons, find special items
      foreach (object o in Children)
      {
        // Only buttons whose command is a TouchViewAction are placed; other children are neither
        // measured nor arranged.
        var button = o as Button;
        // If we didn't find a button...
        if (button == null || button.Command == null) continue;
        var action = button.Command as TouchViewAction;
        // If we didn't find a view action...
        if (action == null) continue;

        // Find special dimensions
        var itemHeight = cellHeight*action.RowSpan;
        // No clamping: a span or position beyond the grid places the button outside the panel's
        // bounds. Example: Column 2, ColumnSpan 2 in a 3-column grid of 100-wide cells gives x
        // 200, width 200.
        var itemWidth = cellWidth*action.ColumnSpan;
        var itemTopY = cellHeight*action.Row;
        var itemLeftX = cellWidth*action.Column;

        // Render correctly
        renderAction(button, new Rect(itemLeftX, itemTopY, itemWidth, itemHeight));
      }
      // Reports the full area used for the grid regardless of how many cells are filled.
      return new Size(width, height);
    }
  }
}
