// Stands in for CODE Framework (CODE.Framework.Wpf.Controls), an outside application framework not served by any registry.
using System.Windows;
using System.Windows.Input;

namespace CODE.Framework.Wpf.Controls
{
    /// <summary>What an event-bound command receives: the element that raised the event.</summary>
    public class EventCommandParameters
    {
        internal EventCommandParameters(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    /// <summary>Binds a command to an element's Loaded event: the command runs with the element as the sender, as a view model that needs the control (a report viewer, an ink canvas) takes it.</summary>
    public static class EventCommand
    {
        public static readonly DependencyProperty LoadedProperty = DependencyProperty.RegisterAttached("Loaded", typeof(ICommand), typeof(EventCommand),
            new PropertyMetadata(null, (d, e) =>
            {
                var element = d as FrameworkElement;
                if (element != null && e.OldValue == null) element.Loaded += (s, a) => GetLoaded(element)?.Execute(new EventCommandParameters(element));
            }));

        public static ICommand GetLoaded(DependencyObject element) => (ICommand)element.GetValue(LoadedProperty);

        public static void SetLoaded(DependencyObject element, ICommand value) => element.SetValue(LoadedProperty, value);
    }
}
