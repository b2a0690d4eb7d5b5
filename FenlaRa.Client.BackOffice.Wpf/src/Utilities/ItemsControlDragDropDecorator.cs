/*
 * Adds mouse-driven drag and drop to a single decorated child, which must be an ItemsControl or a
 * TouchActionPanel, and wires the handlers when the decorator is loaded. A left-button press
 * records the item under the pointer. Moving past the system minimum drag distance starts a
 * blocking DoDragDrop whose DataObject is keyed by ItemType. On the receiving side, DragEnter
 * builds a floating DragAdorner from DataTemplate, converting between TouchMenuButton tiles and
 * list view models where needed, and DragOver moves that adorner and scrolls near the edges. Drop
 * then reorders or copies items in an ItemsControl, swaps or assigns touch buttons on a panel, or
 * clears a button dropped onto a list, and panel changes are reported through the static
 * TouchActionPanelChanged event. The pointer, drag and scroll state lives in fields that
 * ResetState clears after a button release, an Esc cancel or the end of a drag.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Utilities
{
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models;
    using FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Service.Contracts.BackOffice;

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using Application = System.Windows.Application;

    /// <summary>
    /// The decorator works through DecoratedUIElement, which each handler tests for
    /// TouchActionPanel and ItemsControl before casting. The same instance acts as drag source and
    /// drop target, so its fields carry state from one mouse gesture through the drop that follows
    /// it.
    /// </summary>
    public class ItemsControlDragDropDecorator : BaseDecorator, IDisposable
    {
        /// <summary>
        /// Number of DragOver events spent at a scroll edge between two one-step scrolls. The
        /// counter starts at this value, so the first edge event scrolls at once.
        /// </summary>
        private const int DRAG_WAIT_COUNTER_LIMIT = 10;

        /// <summary>
        /// Gives the DataObject format used when dragging, and the exact runtime type an item must
        /// have before DragStarted will drag it.
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty;
        /// <summary>
        /// Template used by DragAdorner to draw the dragged item. When it is null, no drag visual
        /// is created.
        /// </summary>
        public static readonly DependencyProperty DataTemplateProperty;
        /// <summary>
        /// Together with _lastDraggedItem and _currentTickCount, this remembers the last panel swap
        /// so that a second identical drop arriving within 200 ms can be ignored.
        /// </summary>
        private TouchMenuButton _lastDropItem;
        private TouchMenuButton _lastDraggedItem;
        /// <summary>
        /// Item picked up on mouse down: a TouchMenuButton on a panel, or the data item found by
        /// DragDropHelper in an ItemsControl. It is null whenever _isMouseDown is false.
        /// </summary>
        private object _data;
        private DragAdorner _dragAdorner;
        /// <summary>
        /// Environment.TickCount, in milliseconds, taken when the last swap pair was recorded or
        /// cleared.
        /// </summary>
        private int _currentTickCount;
        /// <summary>
        /// Counts DragOver events at a scroll edge. It runs from 0 up to DRAG_WAIT_COUNTER_LIMIT,
        /// and a scroll happens only when it reaches the limit.
        /// </summary>
        private int _dragScrollWaitCounter;
        /// <summary>
        /// Pointer position at mouse down, relative to the decorated element. Mouse moves are
        /// compared with it to decide when a drag begins.
        /// </summary>
        private Point _dragStartPosition;
        private InsertAdorner _insertAdorner;
        private bool _isDragging;
        /// <summary>
        /// Set only when a press landed on a draggable item. MouseMove ignores all movement while
        /// it is false.
        /// </summary>
        private bool _isMouseDown;

        static ItemsControlDragDropDecorator()
        {
            ItemTypeProperty = DependencyProperty.Register("ItemType", typeof(Type), typeof(ItemsControlDragDropDecorator), new FrameworkPropertyMetadata(null));
            DataTemplateProperty = DependencyProperty.Register("DataTemplate", typeof(DataTemplate), typeof(ItemsControlDragDropDecorator), new FrameworkPropertyMetadata(null));
        }

        /// <summary>
        /// The Loaded subscription is the only wiring done here, because the decorated child may
        /// not be known before the element is loaded.
        /// </summary>
        public ItemsControlDragDropDecorator()
        {
            _isMouseDown = false;
            _isDragging = false;
            _dragScrollWaitCounter = DRAG_WAIT_COUNTER_LIMIT;
            Loaded += DraggableItemsControlLoaded;
        }

        /// <summary>
        /// Detaches every handler that DraggableItemsControlLoaded attached, for whichever of the
        /// two element kinds the child is. Removing a handler that was never added has no effect,
        /// so this is also called before re-attaching.
        /// </summary>
        public void Dispose()
        {
            if (DecoratedUIElement is TouchActionPanel)
            {
                var _decoratedUIElement = (TouchActionPanel)DecoratedUIElement;
                _decoratedUIElement.PreviewMouseLeftButtonDown -= ItemsControlPreviewMouseLeftButtonDown;
                _decoratedUIElement.PreviewMouseMove -= ItemsControlPreviewMouseMove;
                _decoratedUIElement.PreviewMouseLeftButtonUp -= ItemsControlPreviewMouseLeftButtonUp;
                _decoratedUIElement.PreviewDrop -= ItemsControlPreviewDrop;
                _decoratedUIElement.PreviewQueryContinueDrag -= ItemsControlPreviewQueryContinueDrag;
                _decoratedUIElement.PreviewDragEnter -= ItemsControlPreviewDragEnter;
                _decoratedUIElement.PreviewDragOver -= ItemsControlPreviewDragOver;
                _decoratedUIElement.DragLeave -= ItemsControlDragLeave;
            }

            if (DecoratedUIElement is ItemsControl)
            {
                var _decoratedUIElement = (ItemsControl)DecoratedUIElement;
                _decoratedUIElement.PreviewMouseLeftButtonDown -= ItemsControlPreviewMouseLeftButtonDown;
                _decoratedUIElement.PreviewMouseMove -= ItemsControlPreviewMouseMove;
                _decoratedUIElement.PreviewMouseLeftButtonUp -= ItemsControlPreviewMouseLeftButtonUp;
                _decoratedUIElement.PreviewDrop -= ItemsControlPreviewDrop;
                _decoratedUIElement.PreviewQueryContinueDrag -= ItemsControlPreviewQueryContinueDrag;
                _decoratedUIElement.PreviewDragEnter -= ItemsControlPreviewDragEnter;
                _decoratedUIElement.PreviewDragOver -= ItemsControlPreviewDragOver;
                _decoratedUIElement.DragLeave -= ItemsControlDragLeave;
            }
        }

        /// <summary>
        /// Runs on each Loaded event. It checks the child type, detaches old handlers, then
        /// attaches the mouse and drag handlers and copies the decorator's own AllowDrop onto the
        /// child, so AllowDrop set on the decorator decides whether the child accepts drops.
        /// </summary>
        private void DraggableItemsControlLoaded(object sender, RoutedEventArgs e)
        {
            // A child of any other kind fails here with InvalidCastException instead of silently
            // having no drag support.
            if (DecoratedUIElement is ItemsControl == false && DecoratedUIElement is TouchActionPanel == false)
            {
                throw new InvalidCastException(string.Format("ItemsControlDragDecorator cannot have child of type {0}", Child.GetType()));
            }

            // Drop handlers left from an earlier Loaded so each one is attached only once.
            Dispose();

            if (DecoratedUIElement is TouchActionPanel)
            {
                var _decoratedUIElement = (TouchActionPanel)DecoratedUIElement;
                // This value is also what ResetState restores after DragStarted has switched drops
                // off for the element that started the drag.
                _decoratedUIElement.AllowDrop = AllowDrop;
                _decoratedUIElement.PreviewMouseLeftButtonDown += ItemsControlPreviewMouseLeftButtonDown;
                _decoratedUIElement.PreviewMouseMove += ItemsControlPreviewMouseMove;
                _decoratedUIElement.PreviewMouseLeftButtonUp += ItemsControlPreviewMouseLeftButtonUp;
                _decoratedUIElement.PreviewDrop += ItemsControlPreviewDrop;
                _decoratedUIElement.PreviewQueryContinueDrag += ItemsControlPreviewQueryContinueDrag;
                _decoratedUIElement.PreviewDragEnter += ItemsControlPreviewDragEnter;
                _decoratedUIElement.PreviewDragOver += ItemsControlPreviewDragOver;
                _decoratedUIElement.DragLeave += ItemsControlDragLeave;
            }

            if (DecoratedUIElement is ItemsControl)
            {
                var _decoratedUIElement = (ItemsControl)DecoratedUIElement;
                _decoratedUIElement.AllowDrop = AllowDrop;
                _decoratedUIElement.PreviewMouseLeftButtonDown += ItemsControlPreviewMouseLeftButtonDown;
                _decoratedUIElement.PreviewMouseMove += ItemsControlPreviewMouseMove;
                _decoratedUIElement.PreviewMouseLeftButtonUp += ItemsControlPreviewMouseLeftButtonUp;
                _decoratedUIElement.PreviewDrop += ItemsControlPreviewDrop;
                _decoratedUIElement.PreviewQueryContinueDrag += ItemsControlPreviewQueryContinueDrag;
                _decoratedUIElement.PreviewDragEnter += ItemsControlPreviewDragEnter;
                _decoratedUIElement.PreviewDragOver += ItemsControlPreviewDragOver;
                _decoratedUIElement.DragLeave += ItemsControlDragLeave;
            }
        }

        /// <summary>
        /// The event is static, so every subscriber gets changes from every decorator instance; the
        /// sender argument identifies the decorator. It is raised for panel swaps, assignments of
        /// list entries to buttons, and buttons cleared by dropping them on a list.
        /// </summary>
        public static event EventHandler<TouchActionPanelEventArgs> TouchActionPanelChanged;


        /// <summary>
        /// CLR wrapper over ItemTypeProperty, so the value can be set in XAML or by binding.
        /// </summary>
        public Type ItemType
        {
            get { return (Type)GetValue(ItemTypeProperty); }
            set { SetValue(ItemTypeProperty, value); }
        }

        /// <summary>
        /// CLR wrapper over DataTemplateProperty.
        /// </summary>
        public DataTemplate DataTemplate
        {
            get { return (DataTemplate)GetValue(DataTemplateProperty); }
            set { SetValue(DataTemplateProperty, value); }
        }

        /// <summary>
        /// Any left-button release ends the pending gesture, whether or not a drag ever started.
        /// </summary>
        private void ItemsControlPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reset variables when mouse left up 
            ResetState(sender);
        }

        /// <summary>
        /// Starts a drag once the pointer has moved far enough from _dragStartPosition, and only
        /// while a press on a draggable item is pending.
        /// </summary>
        private void ItemsControlPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                if (sender is TouchActionPanel)
                {
                    var decoratedUIElement = (TouchActionPanel)sender;
                    var currentPosition = e.GetPosition(decoratedUIElement);
                    // System minimum drag distances in device-independent units. They stop small
                    // jitters during a click from being taken for a drag.
                    var wl = SystemParameters.MinimumHorizontalDragDistance;
                    var st = SystemParameters.MinimumVerticalDragDistance;

                    if (_isDragging == false && Math.Abs(currentPosition.X - _dragStartPosition.X) > wl || Math.Abs(currentPosition.Y - _dragStartPosition.Y) > st)
                    {
                        DragStarted(decoratedUIElement);
                    }
                }

                if (sender is ItemsControl)
                {
                    var decoratedUIElement = (ItemsControl)sender;
                    var currentPosition = e.GetPosition(decoratedUIElement);
                    var wl = SystemParameters.MinimumHorizontalDragDistance;
                    var st = SystemParameters.MinimumVerticalDragDistance;

                    if (_isDragging == false && Math.Abs(currentPosition.X - _dragStartPosition.X) > wl || Math.Abs(currentPosition.Y - _dragStartPosition.Y) > st)
                    {
                        DragStarted(decoratedUIElement);
                    }
                }
            }
        }

        /// <summary>
        /// Records what was pressed and where. On a panel, the TouchMenuButton containing the
        /// clicked element is used. In an ItemsControl, DragDropHelper maps the point to a data
        /// item. When nothing is found, _data becomes null and no drag can start.
        /// </summary>
        private void ItemsControlPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                Point _mousePoint = e.GetPosition(decoratedUIElement); // Get mouse position relatively to DecoratedUIElement
                // e.OriginalSource is the innermost element hit, such as text inside the button,
                // so the visual tree is searched upward for the enclosing button.
                _data = WpfUtils.FindVisualAncestor<TouchMenuButton>((DependencyObject)e.OriginalSource);

                if (_data != null)
                {
                    // Setting mouse is down
                    _isMouseDown = true;

                    // Mouse position relatively to decorated item when mouse down
                    _dragStartPosition = _mousePoint;
                }
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                Point _mousePoint = e.GetPosition(decoratedUIElement); // Get mouse position relatively to DecoratedUIElement
                _data = DragDropHelper.GetDataObjectFromItemsControl(decoratedUIElement, _mousePoint);

                if (_data != null)
                {
                    // Setting mouse is down
                    _isMouseDown = true;

                    // Mouse position relatively to decorated item when mouse down
                    _dragStartPosition = _mousePoint;
                }
            }
        }

        /// <summary>
        /// Detaching the adorners on leave makes the next DragEnter build a fresh DragAdorner,
        /// because InitializeDragAdorner only creates one when _dragAdorner is null.
        /// </summary>
        private void ItemsControlDragLeave(object sender, DragEventArgs e)
        {
            DetachAdorners();
            e.Handled = true;
        }

        /// <summary>
        /// Moves the drag visual with the pointer and handles edge scrolling, but only for data in
        /// the ItemType format. Marking the event handled applies in every case.
        /// </summary>
        private void ItemsControlPreviewDragOver(object sender, DragEventArgs e)
        {
            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                if (e.Data.GetDataPresent(ItemType))
                {
                    UpdateDragAdorner(e.GetPosition(decoratedUIElement));
                    HandleDragScrolling(decoratedUIElement, e);
                }
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                if (e.Data.GetDataPresent(ItemType))
                {
                    UpdateDragAdorner(e.GetPosition(decoratedUIElement));
                    HandleDragScrolling(decoratedUIElement, e);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Creates the drag visual when a drag enters. Payloads are converted so that DataTemplate
        /// always receives the kind of object it expects: a panel shows a TouchMenuButton, and a
        /// list shows a view model of its ItemType.
        /// </summary>
        private void ItemsControlPreviewDragEnter(object sender, DragEventArgs e)
        {
            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                // A button dragged within or onto a panel is shown as it is.
                if (e.Data.GetDataPresent(typeof(TouchMenuButton)))
                {
                    var dragData = e.Data.GetData(typeof(TouchMenuButton));
                    InitializeDragAdorner(decoratedUIElement, dragData, e.GetPosition(decoratedUIElement));
                }

                // List entries dragged onto a panel are drawn as a new TouchMenuButton that copies
                // the entry's tile colours, text size and text. Several of these checks can match,
                // but only the first call creates an adorner, since later calls find _dragAdorner
                // already set.
                if (e.Data.GetDataPresent(typeof(CommodityListDataViewModel)))
                {
                    var commodity = (CommodityListDataViewModel)e.Data.GetData(typeof(CommodityListDataViewModel));
                    if (commodity != null)
                    {
                        var draggedItem = new TouchMenuButton
                        {
                            Background = commodity.TileBackgroundBrush,
                            Foreground = commodity.Foreground,
                            FontSize = commodity.TextSize,
                            Content = commodity.MenuText
                        };
                        InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                    }
                }

                if (e.Data.GetDataPresent(typeof(InventoryListDataViewModel)))
                {
                    var inventory = (InventoryListDataViewModel)e.Data.GetData(typeof(InventoryListDataViewModel));
                    if (inventory != null)
                    {
                        var draggedItem = new TouchMenuButton
                        {
                            Background = inventory.TileBackgroundBrush,
                            Foreground = inventory.Foreground,
                            FontSize = inventory.TextSize,
                            Content = inventory.MenuText
                        };
                        InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                    }
                }

                if (e.Data.GetDataPresent(typeof(MenuListViewModel)))
                {
                    var submenu = (MenuListViewModel)e.Data.GetData(typeof(MenuListViewModel));
                    if (submenu != null)
                    {
                        // Sub-menus carry no colours of their own, so the tile is styled from the
                        // application resources Item-Background-2, Item-Foreground-2 and
                        // FontSize-Larger. FindResource throws if one of them is missing.
                        var draggedItem = new TouchMenuButton
                        {
                            Background = ((System.Windows.Media.SolidColorBrush)
                                System.Windows.Application.Current.FindResource("Item-Background-2")),
                            Foreground = ((System.Windows.Media.SolidColorBrush)
                                System.Windows.Application.Current.FindResource("Item-Foreground-2")),
                            FontSize = (double)System.Windows.Application.Current.FindResource("FontSize-Larger"),
                            Content = submenu.Name
                        };
                        InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                    }
                }
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                // Data already in this list's format is passed to the adorner unchanged.
                if (e.Data.GetDataPresent(ItemType))
                {
                    var dragData = e.Data.GetData(ItemType);
                    InitializeDragAdorner(decoratedUIElement, dragData, e.GetPosition(decoratedUIElement));
                }

                // A button dragged from a panel onto a list is turned into a view model of the
                // list's ItemType so that the list's template can draw it. Only the three ItemType
                // values checked below get a visual.
                if (e.Data.GetDataPresent(typeof(TouchMenuButton)))
                {
                    var obj = e.Data.GetData(typeof(TouchMenuButton));
                    if (ItemType == typeof(CommodityListDataViewModel))
                    {
                        var commodity = (TouchMenuButton)obj;

                        if (commodity != null)
                        {
                            // FontSize is a double and TextSize an int, so the cast drops the
                            // fraction; for example, 14.7 becomes 14.
                            var draggedItem = new CommodityListDataViewModel()
                            {
                                MenuText = commodity.Content.ToString(),
                                TileBackgroundBrush = commodity.Background,
                                Foreground = commodity.Foreground,
                                TextSize = (int)commodity.FontSize
                            };
                            InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                        }
                    }

                    if (ItemType == typeof(InventoryListDataViewModel))
                    {
                        var inventory = (TouchMenuButton)obj;

                        if (inventory != null)
                        {
                            var draggedItem = new InventoryListDataViewModel()
                            {
                                MenuText = inventory.Content.ToString(),
                                TileBackgroundBrush = inventory.Background,
                                Foreground = inventory.Foreground,
                                TextSize = (int)inventory.FontSize
                            };
                            InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                        }
                    }

                    // A sub-menu view model carries only the button's text, taken as its Name.
                    if (ItemType == typeof(MenuListViewModel))
                    {
                        var submenu = (TouchMenuButton)obj;

                        if (submenu != null)
                        {
                            var draggedItem = new MenuListViewModel()
                            {
                                Name = submenu.Content.ToString()
                            };
                            InitializeDragAdorner(decoratedUIElement, draggedItem, e.GetPosition(decoratedUIElement));
                        }
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Runs on the drag source while DoDragDrop is active. Cancelling here ends DoDragDrop
        /// without a drop, after which DragStarted resets the state again.
        /// </summary>
        private void ItemsControlPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Esc key was pressed. Cancel drag & drop operation
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                ResetState(sender);
                DetachAdorners();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Completes a drop. Adorners are removed first on every path. The panel branch works on
        /// e.Source, the target button, and either swaps two buttons or assigns a list entry to
        /// one. The list branch either inserts the dragged item or clears a dragged button.
        /// </summary>
        private void ItemsControlPreviewDrop(object sender, DragEventArgs e)
        {
            if (sender is TouchActionPanel)
            {
                var decoradedUIElement = (TouchActionPanel)sender;
                DetachAdorners();
                e.Handled = true;

                // The payload is read as a TouchMenuButton, so this branch acts only when ItemType
                // names that type, that is, a button dragged within a panel.
                if (e.Data.GetDataPresent(ItemType))
                {
                    // Drag and drop between button-menu-items
                    var source = e.Source as TouchMenuButton;
                    var data = e.Data.GetData(ItemType) as TouchMenuButton;
                    var list = new List<TouchMenuButton>
                    {
                        source, data
                    };

                    // Nothing changes unless the drop lands on a TouchMenuButton and the payload
                    // is a button.
                    if (data != null && source != null)
                    {
                        // Guards against a drop that is delivered twice. If the same target and
                        // payload as the last drop arrive less than 200 ms later, the pair is
                        // cleared and the method returns before swapping. For example, a first
                        // drop at tick 1000 records the pair. An identical one at 1050 gives 50
                        // and is ignored. One at 1500 gives 500, so the memory is cleared and the
                        // swap goes ahead.
                        if (_lastDropItem != null && _lastDraggedItem != null)
                        {
                            if ((source.Equals(_lastDropItem)) && (data.Equals(_lastDraggedItem)))
                            {
                                var timeSpan = Environment.TickCount - _currentTickCount;
                                Console.Write(timeSpan);
                                if (timeSpan < 200) // The same event is processed twice!
                                {
                                    _lastDropItem = null;
                                    _lastDraggedItem = null;
                                    _currentTickCount = Environment.TickCount;
                                    return;
                                }
                                else
                                {
                                    _lastDropItem = null;
                                    _lastDraggedItem = null;
                                    _currentTickCount = Environment.TickCount;
                                }
                            }
                            else
                            {
                                _lastDropItem = source;
                                _lastDraggedItem = data;
                                _currentTickCount = Environment.TickCount;
                            }
                        }
                        else
                        {
                            _lastDropItem = source;
                            _lastDraggedItem = data;
                            _currentTickCount = Environment.TickCount;
                        }

                        // The grid position lives on each button's TouchViewAction. If either
                        // button has no such command, nothing is swapped and no event is raised.
                        var sourceCommand = source.Command as TouchViewAction;
                        var dataCommand = data.Command as TouchViewAction;

                        // Row and column are exchanged through temporaries, so each button takes
                        // the other's cell. The event's Items list holds the target first and the
                        // dragged button second.
                        if (sourceCommand != null && dataCommand != null)
                        {
                            var row = sourceCommand.Row;
                            var column = sourceCommand.Column;

                            sourceCommand.Row = dataCommand.Row;
                            sourceCommand.Column = dataCommand.Column;

                            dataCommand.Row = row;
                            dataCommand.Column = column;

                            // The static event is copied to a local before the null test, so a
                            // subscriber removed between the test and the call cannot cause a null
                            // reference.
                            var hand = TouchActionPanelChanged;
                            if (hand != null)
                            {
                                hand.Fire(this, new TouchActionPanelEventArgs()
                                {
                                    Action = TouchActionPanelEventArgs.ActionTypes.Swap,
                                    Items = list
                                });
                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(CommodityListDataViewModel)))
                {
                    // Drag and drop Commodity Menu Item to Touch Panel
                    var source = e.Source as TouchMenuButton;
                    // Assigns a commodity to the target button. The command is pointed at the
                    // commodity, the menu and inventory links are cleared so that only one target
                    // remains, and colours, caption and size are copied from the entry.
                    var data = e.Data.GetData(typeof(CommodityListDataViewModel)) as CommodityListDataViewModel;

                    if (data != null && source != null)
                    {
                        var command = source.Command as TouchViewAction;
                        if (command != null)
                        {
                            command.CommodityId = data.Id;
                            command.BehaviorType = TouchViewActionBehavior.GoToCommodity;
                            command.GoToMenuId = null;
                            command.InventoryId = null;
                            command.BackgroundColor = data.BackgroundColor;
                            command.ForegroundColor = data.ForegroundColor;
                            command.Caption = data.MenuText;
                            command.FontSize = data.TextSize;

                            var hand = TouchActionPanelChanged;
                            if (hand != null)
                            {
                                hand.Fire(this, new TouchActionPanelEventArgs()
                                {
                                    Action = TouchActionPanelEventArgs.ActionTypes.Add,
                                    Items = new List<TouchMenuButton> { source }
                                });
                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(InventoryListDataViewModel)))
                {
                    // Drag and drop Inventory Menu Item to Touch Panel
                    var source = e.Source as TouchMenuButton;
                    // The inventory assignment follows the same pattern: the inventory id is set,
                    // the other two links are cleared, and the look is copied from the entry.
                    var data = e.Data.GetData(typeof(InventoryListDataViewModel)) as InventoryListDataViewModel;

                    if (data != null && source != null)
                    {
                        var command = source.Command as TouchViewAction;
                        if (command != null)
                        {
                            command.InventoryId = data.Id;
                            command.BehaviorType = TouchViewActionBehavior.GoToCommodity;
                            command.GoToMenuId = null;
                            command.CommodityId = null;
                            command.BackgroundColor = data.BackgroundColor;
                            command.ForegroundColor = data.ForegroundColor;
                            command.Caption = data.MenuText;
                            command.FontSize = data.TextSize;

                            var hand = TouchActionPanelChanged;
                            if (hand != null)
                            {
                                hand.Fire(this, new TouchActionPanelEventArgs()
                                {
                                    Action = TouchActionPanelEventArgs.ActionTypes.Add,
                                    Items = new List<TouchMenuButton> { source }
                                });
                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(MenuListViewModel)))
                {
                    // Drag and drop Submenu Item to Touch Panel
                    var source = e.Source as TouchMenuButton;
                    // A sub-menu entry turns the button into a link to that menu. The other links
                    // are cleared, and because the entry has no colours, the button takes the
                    // string form of two theme brush resources and a fixed font size of 14.
                    var data = e.Data.GetData(typeof(MenuListViewModel)) as MenuListViewModel;

                    if (data != null && source != null)
                    {
                        var command = source.Command as TouchViewAction;
                        if (command != null)
                        {
                            command.GoToMenuId = data.Id;
                            command.BehaviorType = TouchViewActionBehavior.GoToMenu;
                            command.InventoryId = null;
                            command.CommodityId = null;
                            command.BackgroundColor = Application.Current.FindResource("CODE.Framework-Metro-IconForegroundBrush2").ToString();
                            command.ForegroundColor = Application.Current.FindResource("CODE.Framework-Metro-IconForegroundBrush").ToString();
                            command.Caption = data.Name;
                            command.FontSize = 14;

                            var hand = TouchActionPanelChanged;
                            if (hand != null)
                            {
                                hand.Fire(this, new TouchActionPanelEventArgs()
                                {
                                    Action = TouchActionPanelEventArgs.ActionTypes.Add,
                                    Items = new List<TouchMenuButton> { source }
                                });
                            }
                        }
                    }
                }
                else
                {
                    // No recognised format is present, so the drop is reported as having no
                    // effect.
                    e.Effects = DragDropEffects.None;
                }
            }

            // The list side of a drop. Items in this list's format are inserted; a dropped
            // TouchMenuButton is cleared rather than inserted.
            if (sender is ItemsControl)
            {
                var decoradedUIElement = (ItemsControl)sender;
                DetachAdorners();
                e.Handled = true;

                if (e.Data.GetDataPresent(ItemType))
                {
                    var data = e.Data.GetData(ItemType);
                    // If ctrl key is pressed, adding copy of Item, old Item is not removed.

                    if ((e.KeyStates & DragDropKeyStates.ControlKey) == 0 && DragDropHelper.DoesItemExists(decoradedUIElement, data))
                    {
                        // Without Ctrl, an item that is already in the list is removed first, so a
                        // drop inside one list reorders it instead of adding a duplicate.
                        DragDropHelper.RemoveItem(decoradedUIElement, data);
                    }

                    e.Effects = (e.KeyStates & DragDropKeyStates.ControlKey) > 0 ? DragDropEffects.Copy : DragDropEffects.Move;
                    // The insertion index is computed after the removal above, so it refers to the
                    // list without the moved item.
                    DragDropHelper.AddItem(decoradedUIElement, data, FindInsertionIndex(decoradedUIElement, e));
                }
                else if (e.Data.GetDataPresent(typeof(TouchMenuButton)))
                {
                    // A button dragged from a panel onto a list empties that panel slot: its
                    // caption and all three links are cleared, its behaviour becomes NoAction, and
                    // both colours are set to the same application background colour.
                    var obj = e.Data.GetData(typeof(TouchMenuButton)) as TouchMenuButton;
                    
                    // Drag and drop Button to trash
                    var triggerRemove = obj;
                    // A button without a TouchViewAction is left as it is, but the Remove event is
                    // still raised for it.
                    var command = (obj?.Command as TouchViewAction);
                    if (command != null)
                    {
                        command.Caption = String.Empty;
                        command.InventoryId = null;
                        command.CommodityId = null;
                        command.GoToMenuId = null;
                        command.BehaviorType = TouchViewActionBehavior.NoAction;
                        command.BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString();
                        command.ForegroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString();
                    }

                    var hand = TouchActionPanelChanged;
                    // With no subscribers, the method stops here; the button reset above has
                    // already been applied.
                    if (hand == null) return;
                    hand.Fire(this, new TouchActionPanelEventArgs()
                    {
                        Action = TouchActionPanelEventArgs.ActionTypes.Remove,
                        Items = new List<TouchMenuButton> { triggerRemove }
                    });
                }
                else
                {
                    // No recognised format is present, so the drop is reported as having no
                    // effect.
                    e.Effects = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Starts the drag for the pending item. The item must have exactly the runtime type
        /// ItemType, so subclasses and other payloads are not dragged.
        /// </summary>
        private void DragStarted(object sender)
        {
            if (_data.GetType() != ItemType) return;

            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                // Dragging is started
                _isDragging = true;

                // Packing data
                DataObject data = new DataObject(ItemType, _data);
                // DoDragDrop does not return until the drop or cancel has finished, so everything
                // after it runs once the whole drag is over.
                DragDrop.DoDragDrop(decoratedUIElement, data, DragDropEffects.Move);

                // Dragging is ended
                decoratedUIElement.AllowDrop = false;
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                // Dragging is started
                _isDragging = true;

                // Packing data
                DataObject data = new DataObject(ItemType, _data);
                // Drops are switched off on the source element after the drag; ResetState below
                // sets them back from the decorator's AllowDrop.
                DragDrop.DoDragDrop(decoratedUIElement, data, DragDropEffects.Move);

                // Dragging is ended
                decoratedUIElement.AllowDrop = false;
            }

            // Dragging is ended
            ResetState(sender);
        }

        /// <summary>
        /// Auto-scrolls the nearest ScrollViewer while the pointer is held near the top or bottom
        /// edge. DragDropHelper.IsMousePointerAtTop returns null away from the edges, and true or
        /// false near the top or bottom.
        /// </summary>
        private void HandleDragScrolling(object sender, DragEventArgs e)
        {
            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                Nullable<bool> scroll = DragDropHelper.IsMousePointerAtTop(decoratedUIElement, e.GetPosition(decoratedUIElement));
                if (scroll != null)
                {
                    // Scrolling is throttled. With the counter at 10, a scroll happens and the
                    // counter drops to 0. The next ten edge events only raise it back to 10, and
                    // the eleventh scrolls again. The counter is not reset when the pointer leaves
                    // the edge, only by ResetState.
                    if (_dragScrollWaitCounter == DRAG_WAIT_COUNTER_LIMIT)
                    {
                        _dragScrollWaitCounter = 0;
                        ScrollViewer scrollViewer = DragDropHelper.FindScrollViewer(decoratedUIElement);
                        // Scrolling is attempted only when a ScrollViewer is found, scrolls by
                        // content units, and is showing its vertical scroll bar.
                        if (scrollViewer != null && scrollViewer.CanContentScroll == true && scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                        {
                            if (scroll.Value == true)
                            {
                                // Moves one unit up at the top edge and one unit down at the
                                // bottom edge.
                                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 1);
                            }
                            else
                            {
                                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 1);
                            }
                            // Reporting Scroll tells the drag source that this event scrolled
                            // instead of offering a drop position.
                            e.Effects = DragDropEffects.Scroll;
                        }
                    }
                    else
                    {
                        _dragScrollWaitCounter++;
                    }
                }
                else
                {
                    // If mouse pointer position is not at top or bottom extremity, allowing both move or copy operation
                    e.Effects = (e.KeyStates & DragDropKeyStates.ControlKey) > 0 ? DragDropEffects.Copy : DragDropEffects.Move;
                }
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                Nullable<bool> scroll = DragDropHelper.IsMousePointerAtTop(decoratedUIElement, e.GetPosition(decoratedUIElement));
                if (scroll != null)
                {
                    if (_dragScrollWaitCounter == DRAG_WAIT_COUNTER_LIMIT)
                    {
                        _dragScrollWaitCounter = 0;
                        ScrollViewer scrollViewer = DragDropHelper.FindScrollViewer(decoratedUIElement);
                        if (scrollViewer != null && scrollViewer.CanContentScroll == true && scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                        {
                            if (scroll.Value == true)
                            {
                                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 1);
                            }
                            else
                            {
                                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 1);
                            }
                            e.Effects = DragDropEffects.Scroll;
                            // These early returns leave e.Effects as set above, or unchanged while
                            // the counter is still counting.
                            return;
                        }
                    }
                    else
                    {
                        _dragScrollWaitCounter++;
                        return;
                    }
                }
                else
                {
                    // If mouse pointer position is not at top or bottom extremity, allowing both move or copy operation
                    e.Effects = (e.KeyStates & DragDropKeyStates.ControlKey) > 0 ? DragDropEffects.Copy : DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Works out where a dropped item goes. Over an item container, the index is that
        /// container's index if the pointer is in its top half and the next index if not. Anywhere
        /// else, the item is appended. For example, over index 3 in the bottom half the result is
        /// 4, and over empty space in a list of 5 the result is 5.
        /// </summary>
        private int FindInsertionIndex(ItemsControl itemsControl, DragEventArgs e)
        {
            UIElement _container = DragDropHelper.GetItemContainerFromPoint(itemsControl, e.GetPosition(itemsControl));
            if (_container != null)
            {
                int _index = itemsControl.ItemContainerGenerator.IndexFromContainer(_container);
                if (DragDropHelper.IsPointInTopHalf(itemsControl, e))
                {
                    return _index;
                }

                return _index + 1;
            }

            return itemsControl.Items.Count;
        }

        /// <summary>
        /// Clears the gesture state on button release, on Esc and after every drag, and restores
        /// the element's AllowDrop from the decorator. The scroll counter returns to the limit so
        /// that the next edge scroll is immediate.
        /// </summary>
        private void ResetState(object sender)
        {
            _isMouseDown = false;
            _isDragging = false;
            _data = null;
            _dragScrollWaitCounter = DRAG_WAIT_COUNTER_LIMIT;

            if (sender is TouchActionPanel)
            {
                var decoratedUIElement = (TouchActionPanel)sender;
                decoratedUIElement.AllowDrop = AllowDrop;
            }

            if (sender is ItemsControl)
            {
                var decoratedUIElement = (ItemsControl)sender;
                decoratedUIElement.AllowDrop = AllowDrop;
            }
        }

        /// <summary>
        /// Creates the drag visual only when DataTemplate is set and no adorner exists yet. It is
        /// placed in the element's adorner layer at the entry point, and UpdateDragAdorner moves it
        /// afterwards.
        /// </summary>
        private void InitializeDragAdorner(object sender, object dragData, Point startPosition)
        {
            if (DataTemplate != null && _dragAdorner == null)
            {
                if (sender is TouchActionPanel)
                {
                    var decoratedUIElement = (TouchActionPanel)sender;
                    AdornerLayer _layer = AdornerLayer.GetAdornerLayer(decoratedUIElement);
                    _dragAdorner = new DragAdorner(dragData, DataTemplate, decoratedUIElement, _layer);
                    _dragAdorner.UpdatePosition(startPosition.X, startPosition.Y);
                }

                if (sender is ItemsControl)
                {
                    var decoratedUIElement = (ItemsControl)sender;
                    AdornerLayer _layer = AdornerLayer.GetAdornerLayer(decoratedUIElement);
                    _dragAdorner = new DragAdorner(dragData, DataTemplate, decoratedUIElement, _layer);
                    _dragAdorner.UpdatePosition(startPosition.X, startPosition.Y);
                }
            }
        }

        /// <summary>
        /// Does nothing while no adorner exists, for example when DataTemplate is null.
        /// </summary>
        private void UpdateDragAdorner(Point currentPosition)
        {
            _dragAdorner?.UpdatePosition(currentPosition.X, currentPosition.Y);
        }

        /// <summary>
        /// Builds an insertion marker beside the item under the pointer: the enclosing
        /// TouchMenuButton on a panel, or the container at the pointer in a list. Its top-half and
        /// orientation flags tell InsertAdorner which side to draw on. Nothing is created when no
        /// item is found.
        /// </summary>
        private void InitializeInsertAdorner(object sender, DragEventArgs e)
        {
            if (_insertAdorner == null)
            {


                if (sender is TouchActionPanel)
                {
                    var decoratedUIElement = (TouchActionPanel)sender;
                    AdornerLayer _layer = AdornerLayer.GetAdornerLayer(decoratedUIElement);
                    var item = WpfUtils.FindVisualAncestor<TouchMenuButton>((DependencyObject)e.OriginalSource);
                    if (item != null)
                    {
                        Boolean _isInTopHalf = DragDropHelper.IsPointInTopHalf(decoratedUIElement, e);
                        Boolean _isHorizontalOrientation = DragDropHelper.IsItemControlOrientationHorizontal(decoratedUIElement);
                        _insertAdorner = new InsertAdorner(_isInTopHalf, _isHorizontalOrientation, item, _layer);
                    }
                }

                if (sender is ItemsControl)
                {
                    var decoratedUIElement = (ItemsControl)sender;
                    AdornerLayer _layer = AdornerLayer.GetAdornerLayer(decoratedUIElement);
                    var item = DragDropHelper.GetItemContainerFromPoint(decoratedUIElement, e.GetPosition(decoratedUIElement));
                    if (item != null)
                    {
                        Boolean _isInTopHalf = DragDropHelper.IsPointInTopHalf(decoratedUIElement, e);
                        Boolean _isHorizontalOrientation = DragDropHelper.IsItemControlOrientationHorizontal(decoratedUIElement);
                        _insertAdorner = new InsertAdorner(_isInTopHalf, _isHorizontalOrientation, item, _layer);
                    }
                }
            }
        }

        private void UpdateInsertAdorner(object sender, DragEventArgs e)
        {
            if (_insertAdorner != null)
            {
                if (sender is TouchActionPanel)
                {
                    var decoradedUIElement = (TouchActionPanel)sender;
                    _insertAdorner.IsTopHalf = DragDropHelper.IsPointInTopHalf(decoradedUIElement, e);
                    _insertAdorner.InvalidateVisual();
                }

                if (sender is ItemsControl)
                {
                    var decoradedUIElement = (ItemsControl)sender;
                    _insertAdorner.IsTopHalf = DragDropHelper.IsPointInTopHalf(decoradedUIElement, e);
                    _insertAdorner.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Removes both adorners from their layers and clears the fields, so the next DragEnter can
        /// create new ones. It is called on leave, Esc cancel and drop.
        /// </summary>
        private void DetachAdorners()
        {
            if (_insertAdorner != null)
            {
                _insertAdorner.Destroy();
                _insertAdorner = null;
            }

            if (_dragAdorner != null)
            {
                _dragAdorner.Destroy();
                _dragAdorner = null;
            }
        }
    }
}
