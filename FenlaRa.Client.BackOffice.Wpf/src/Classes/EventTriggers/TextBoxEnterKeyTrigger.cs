using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.EventTriggers
{
    /// <summary>
    /// Raises its actions when Enter is released in a TextBox, passing the box's current text as
    /// the parameter.
    /// </summary>
    public class TextBoxEnterKeyTrigger : TriggerBase<System.Windows.UIElement>
    {
        /// <summary>
        /// Called after the trigger is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Attaching to any other element fails at once rather than silently never firing.
            if (AssociatedObject is TextBox)
                AssociatedObject.KeyUp += AssociatedObject_KeyUp;
            else
                throw new System.InvalidOperationException("This behavior only works with TextBoxes");
        }
        /// <summary>
        /// Called when the trigger is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.KeyUp -= AssociatedObject_KeyUp;
        }
        /// <summary>
        /// Reactive to all key up presses
        /// </summary>
        void AssociatedObject_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                //Send back the source so you can parse out the data that's being updated
                var textBox = AssociatedObject as TextBox;
                if (textBox == null)
                    return;
                // Pushes the typed text into the bound source first, so a source that only updates
                // on focus loss is current before the actions run.
                var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                    bindingExpression.UpdateSource();
                // The actions receive the text after the source update, so they see the same value
                // the binding now holds.
                InvokeActions(textBox.Text);
            }
        }
    }
}
