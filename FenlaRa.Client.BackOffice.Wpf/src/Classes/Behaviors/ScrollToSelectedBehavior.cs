/*
 * A ListBox behavior that reacts to each selection change by scrolling the newly selected item
 * into view. The handler is subscribed in OnAttached and removed in OnDetaching, so it lives
 * exactly as long as the attachment.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class ScrollToSelectedBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ListBox)
            {
                var listBox = sender as ListBox;
                // A cleared selection needs no scrolling, so nothing is queued.
                if (listBox.SelectedItem != null)
                {
                    // The scroll is posted to the dispatcher so it runs after the selection change
                    // completes; the selection is checked again because it may have been cleared
                    // by then.
                    listBox.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        // Forcing layout first lets ScrollIntoView work against up-to-date item
                        // containers.
                        listBox.UpdateLayout();
                        if (listBox.SelectedItem != null)
                            listBox.ScrollIntoView(listBox.SelectedItem);
                    }));
                }
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }
    }
}
