// Stand-in for System.Windows.Interactivity (the Blend SDK behaviours library, not served by any registry): behaviours, triggers and trigger actions, which nothing here attaches to an element.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerBase<T> : Behavior<T> where T : DependencyObject
    {
        protected void InvokeActions(object parameter)
        {
        }
    }
}
