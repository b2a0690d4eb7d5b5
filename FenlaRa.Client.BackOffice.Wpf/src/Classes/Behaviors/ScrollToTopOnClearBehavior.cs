/*
 * A ListBox behavior that listens to changes in the Items collection and, whenever a change leaves
 * it empty, scrolls the ListBox's inner ScrollViewer back to the top on a later dispatcher pass.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors
{
    public class ScrollToTopOnClearBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged += AssociatedObject_CollectionChanged;
        }

        private void AssociatedObject_CollectionChanged(object sender, EventArgs e)
        {
            // Every kind of change arrives here, but only one that leaves the list empty scrolls,
            // for example removing the last item or a reset with no new items.
            if (AssociatedObject.Items.IsEmpty)
            {
                AssociatedObject.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // The ScrollViewer is found through the helper's descendant search; if none is
                    // found, for instance before the template is applied, the callback does
                    // nothing.
                    var scrollViewer = AssociatedObject.GetFirstChildOfType<ScrollViewer>();
                    if (scrollViewer == null)
                        return;
                    scrollViewer.ScrollToTop();
                }));
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged -= AssociatedObject_CollectionChanged;
        }
    }
}
