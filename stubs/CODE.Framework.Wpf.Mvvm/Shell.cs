// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CODE.Framework.Wpf.Mvvm
{
    /// <summary>The main window: the shell model's actions as buttons, the normal views as tabs, and a status line.</summary>
    public class Shell : Window
    {
        private readonly TabControl _tabs = new TabControl();
        private readonly TextBlock _status = new TextBlock { Margin = new Thickness(4) };

        public Shell()
        {
            NormalViews = new ObservableCollection<ViewResult>();
            var actions = new ItemsControl();
            actions.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Actions"));
            var buttonFactory = new FrameworkElementFactory(typeof(Button));
            buttonFactory.SetBinding(ContentControl.ContentProperty, new Binding("Caption"));
            buttonFactory.SetBinding(Button.CommandProperty, new Binding());
            buttonFactory.SetValue(MarginProperty, new Thickness(2));
            actions.ItemTemplate = new DataTemplate { VisualTree = buttonFactory };
            var panelFactory = new FrameworkElementFactory(typeof(WrapPanel));
            actions.ItemsPanel = new ItemsPanelTemplate(panelFactory);

            _tabs.ItemsSource = NormalViews;
            _tabs.DisplayMemberPath = "ViewTitle";
            var contentFactory = new FrameworkElementFactory(typeof(ContentPresenter));
            contentFactory.SetBinding(ContentPresenter.ContentProperty, new Binding("View"));
            _tabs.ContentTemplate = new DataTemplate { VisualTree = contentFactory };

            var dock = new DockPanel();
            DockPanel.SetDock(actions, Dock.Top);
            DockPanel.SetDock(_status, Dock.Bottom);
            dock.Children.Add(actions);
            dock.Children.Add(_status);
            dock.Children.Add(_tabs);
            Content = dock;
            Width = 1200;
            Height = 800;
            Controller.StatusSink = (message, status) => Dispatcher.BeginInvoke(new System.Action(() => _status.Text = message));
        }

        public static Shell Current { get; set; }

        public ObservableCollection<ViewResult> NormalViews { get; private set; }

        public int SelectedNormalView
        {
            get { return _tabs.SelectedIndex; }
            set { _tabs.SelectedIndex = value; }
        }

        public int SelectedTopLevelView
        {
            get { return SelectedNormalView; }
            set { SelectedNormalView = value; }
        }

        public void SetOriginalTitle(string title)
        {
            Title = title;
        }
    }

    /// <summary>Base of the program's views.</summary>
    public class View : Grid
    {
    }
}
