using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Utilities
{
    /// <summary>
    /// Base class from which all Decorators in the pack inherit
    /// </summary>
    public abstract class BaseDecorator : Decorator
    {
        #region Protected Properties
        /// <summary>
        /// Gets the UIElement for a decorator.  If the decorator has
        /// a decorator as a child, then it will traverse the chain of 
        /// decorators and return the UIElement for the most deeply nested one
        /// </summary>
        protected UIElement DecoratedUIElement
        {
            get
            {
                // Recursion stops at the first child that is not a BaseDecorator; a plain
                // Decorator there is returned, not unwrapped.
                if (Child is BaseDecorator)
                {
                    return ((BaseDecorator)Child).DecoratedUIElement;
                }
                else
                {
                    // Null when no child is set, since Child is returned unchanged.
                    return Child;
                }
            }
        }
        #endregion

    }
}
