/*
 * Every public method ends in Show and differs only in the icon it sets and, for ShowQuestion, the
 * YesNo default buttons. Show wraps one Controller.Message call in an Action. It then either runs
 * that Action on the calling thread or sends it through the application dispatcher at the given
 * priority. The callback, view actions and content control are passed on untouched.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using MessageBoxResult = CODE.Framework.Wpf.Mvvm.MessageBoxResult;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Shows CODE Framework message boxes on the UI thread, with an optional control under the
    /// text. The timeout is how many seconds the call waits for the dispatcher to start showing
    /// the box.
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Only timeout and priority are used here; every other argument goes straight to
        /// Controller.Message.
        /// </summary>
        public static void Show(string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxImages icon = MessageBoxImages.Information,
            Action<MessageBoxResult> callback = null, int timeout = 15, IEnumerable<IViewAction> actions = null, FrameworkElement contentControl = null,
            DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // Built once so that both branches below show the same box.
            var showAction = new Action(() => Controller.Message(message, caption, buttons, icon, callback, actions, contentControl));
            // Without a WPF Application there is no dispatcher to go through, so the box is shown
            // on the calling thread and timeout and priority are ignored.
            if (Application.Current == null)
            {
                showAction();
                return;
            }
            // The default timeout of 15 becomes TimeSpan.FromSeconds(15). Invoke waits on the
            // calling thread, so a caller that is off the UI thread stays blocked while the box
            // call runs.
            Application.Current.Dispatcher.Invoke(showAction, priority, CancellationToken.None, TimeSpan.FromSeconds(timeout));
        }

        /// <summary>
        /// Declared as an extension on string, so a message can call ShowError on itself; the icon
        /// is always Error.
        /// </summary>
        public static void ShowError(this string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, Action<MessageBoxResult> callback = null,
            int timeout = 15, IEnumerable<IViewAction> viewActions = null, FrameworkElement contentControl = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Show(message, caption, buttons, MessageBoxImages.Error, callback, timeout, viewActions, contentControl, priority);
        }

        public static void ShowWarning(string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, Action<MessageBoxResult> callback = null,
            int timeout = 15, IEnumerable<IViewAction> actions = null, FrameworkElement contentControl = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Show(message, caption, buttons, MessageBoxImages.Warning, callback, timeout, actions, contentControl, priority);
        }

        public static void ShowExclamation(string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, Action<MessageBoxResult> callback = null,
            int timeout = 15, IEnumerable<IViewAction> viewActions = null, FrameworkElement contentControl = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Show(message, caption, buttons, MessageBoxImages.Exclamation, callback, timeout, viewActions, contentControl, priority);
        }

        /// <summary>
        /// The priority parameter here is named order, but it is still passed on as the dispatcher
        /// priority.
        /// </summary>
        public static void ShowInformation(string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, Action<MessageBoxResult> callback = null,
            int timeout = 15, IEnumerable<IViewAction> actions = null, FrameworkElement contentControl = null, DispatcherPriority order = DispatcherPriority.Normal)
        {
            Show(message, caption, buttons, MessageBoxImages.Information, callback, timeout, actions, contentControl, order);
        }

        /// <summary>
        /// An extension on string that uses YesNo as its default buttons.
        /// </summary>
        public static void ShowQuestion(this string message, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.YesNo, Action<MessageBoxResult> callback = null,
            int timeout = 15, IEnumerable<IViewAction> actions = null, FrameworkElement contentControl = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Show(message, caption, buttons, MessageBoxImages.Question, callback, timeout, actions, contentControl, priority);
        }

        /// <summary>
        /// Shorthand with YesNo buttons and every other argument at its default, so the 15-second
        /// timeout and Normal priority apply.
        /// </summary>
        public static void ShowQuestion(string message, string caption, Action<MessageBoxResult> callback)
        {
            ShowQuestion(message, caption, MessageBoxButtons.YesNo, callback);
        }
    }
}
