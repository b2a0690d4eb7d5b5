/*
 * Tracks the order in which view-model types are activated so that, after a view closes, the shell
 * can switch back to a recent view that is still open. It also sets the on-screen keyboard buttons
 * to match each activated view's model. ModelTypeCollection is a shared static history:
 * ViewOnActivated appends a type, and ViewClosed removes the closed view's type and then the
 * newest entry. GetLastType then walks back from the end, discarding types whose view is no longer
 * among Shell.Current.NormalViews. SelectLastView turns the type it finds into a position in
 * NormalViews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class ViewHandler
    {
        /// <summary>
        /// Activation history with the newest entry last; a type can appear several times because
        /// every activation appends.
        /// </summary>
        private static readonly List<Type> ModelTypeCollection;

        static ViewHandler() { ModelTypeCollection = new List<Type>(); }

        public static void AddType(Type type)
        {
            ModelTypeCollection.Add(type);
        }

        public static void RemoveType(Type type)
        {
            var done = false;
            // Searches from the newest entry and removes only the first match found, leaving older
            // entries of the same type in place; the loop condition stops it above index 0.
            for (var i = ModelTypeCollection.Count - 1; !done && i > 0; i--)
            {
                if (type == ModelTypeCollection[i])
                {
                    ModelTypeCollection.RemoveAt(i);
                    done = true;
                }
            }
        }

        public static Type GetLastType()
        {
            Type type = null;
            if (ModelTypeCollection.Any())
            {
                var done = false;
                // Walks back from the newest entry, dropping types that have no open view and
                // returning the first one still open; returns null if the loop finds none.
                for (var i = ModelTypeCollection.Count - 1; !done && i > 0; i--)
                {
                    if (Shell.Current.NormalViews
                             .FirstOrDefault(nv => nv.Model.GetType() == ModelTypeCollection[i]) !=
                        null)
                    {
                        type = ModelTypeCollection[i];
                        done = true;
                    }
                    else
                    {
                        ModelTypeCollection.RemoveAt(i);
                    }
                }
            }
            return type;
        }

        internal static void SelectLastView()
        {
            var type = GetLastType();
            if (type == null)
                return;
            var counter = 0;
            // The shell selects views by position, so this counts the index of the first open view
            // whose model has the wanted type.
            foreach (var viewResult in Shell.Current.NormalViews)
            {
                if (viewResult.Model.GetType() == type)
                {
                    Shell.Current.SelectedNormalView = counter;
                    return;
                }
                counter++;
            }
        }

        internal static void ViewClosed(object sender, ViewResultEventArgs e)
        {
            var view = sender as ViewResult;
            if (view != null)
                RemoveType(view.Model.GetType());
            // Both removals happen before SelectLastView, so the selection is taken from the
            // trimmed history.
            RemoveLastType();
            SelectLastView();
        }

        private static void RemoveLastType()
        {
            var index = ModelTypeCollection.Count - 1;
            ModelTypeCollection.RemoveAt(index);
        }

        internal static void ViewOnActivated(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view != null)
            {
                // Records the DataContext type, which GetLastType later compares against each
                // ViewResult's Model type.
                AddType(view.DataContext.GetType());
                SetKeyboardButtonVisibility(view);
            }
        }

        internal static void TopLevelViewOnActivated(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view != null)
            {
                SetPopupKeyboardButtonVisibility(view);
            }
        }

        private static void SetPopupKeyboardButtonVisibility(View view)
        {
            var keyboardControl = view.DataContext as IHaveKeyboardControl;
            if (keyboardControl != null)
            {
                // A model without IHaveKeyboardControl gets the popup button shown; a model that
                // hides the button also closes any keyboard that is currently open.
                KeyboardHelper.IsPopupKeyboardButtonVisible(keyboardControl.IsKeyboardButtonVisible);
                if (!keyboardControl.IsKeyboardButtonVisible)
                    KeyboardHelper.GetInstance().CloseKeyBoard();
            }
            else
                KeyboardHelper.IsPopupKeyboardButtonVisible(true);
        }

        private static void SetKeyboardButtonVisibility(View view)
        {
            var keyboardControl = view.DataContext as IHaveKeyboardControl;
            if (keyboardControl != null)
            {
                // Same rule as the popup variant above, applied to the main keyboard button.
                KeyboardHelper.IsKeyboardButtonVisible(keyboardControl.IsKeyboardButtonVisible);
                if (!keyboardControl.IsKeyboardButtonVisible)
                    KeyboardHelper.GetInstance().CloseKeyBoard();
            }
            else
                KeyboardHelper.IsKeyboardButtonVisible(true);
        }

        internal static void ViewOpened(object sender, ViewResultEventArgs e)
        {

        }

        public static void CloseTopLevelKeyboard(ViewResult viewResult)
        {
            if (viewResult == null)
                return;

            var keyboardModel = viewResult.Model as IHaveKeyboardControl;
            // Closes the keyboard only for models that opt out of the keyboard button; other
            // models leave it as it is.
            if (keyboardModel != null && !keyboardModel.IsKeyboardButtonVisible)
                KeyboardHelper.GetInstance().CloseKeyBoard();
        }
    }
}
