// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.Collections.Generic;

namespace CODE.Framework.Wpf.Mvvm
{
    public class MessageBoxViewModel : ViewModel
    {
        private string _text;
        private string _caption;

        public string Text { get { return _text; } set { _text = value; NotifyChanged("Text"); } }
        public string Caption { get { return _caption; } set { _caption = value; NotifyChanged("Caption"); } }
        public object Content { get; set; }
        public MessageBoxResults Result { get; set; } = MessageBoxResults.None;
        public Action<MessageBoxResult> OnComplete { get; set; }

        internal void SetActions(MessageBoxButtons buttons, IEnumerable<IViewAction> actions)
        {
            Actions.Clear();
            if (actions != null)
            {
                foreach (var action in actions)
                {
                    var messageBoxAction = action as MessageBoxViewAction;
                    if (messageBoxAction != null) messageBoxAction.Model = this;
                    Actions.Add(action);
                }
                return;
            }
            switch (buttons)
            {
                case MessageBoxButtons.OK: Add("OK", MessageBoxResults.OK, true, true); break;
                case MessageBoxButtons.OKCancel: Add("OK", MessageBoxResults.OK, true, false); Add("Cancel", MessageBoxResults.Cancel, false, true); break;
                case MessageBoxButtons.YesNo: Add("Yes", MessageBoxResults.Yes, true, false); Add("No", MessageBoxResults.No, false, true); break;
                case MessageBoxButtons.YesNoCancel: Add("Yes", MessageBoxResults.Yes, true, false); Add("No", MessageBoxResults.No, false, false); Add("Cancel", MessageBoxResults.Cancel, false, true); break;
                case MessageBoxButtons.SaveDiscardCancel: Add("Save", MessageBoxResults.Save, true, false); Add("Discard", MessageBoxResults.Discard, false, false); Add("Cancel", MessageBoxResults.Cancel, false, true); break;
            }
        }

        private void Add(string caption, MessageBoxResults result, bool isDefault, bool isCancel)
        {
            Actions.Add(new MessageBoxViewAction(caption, isDefault: isDefault, execute: (a, o) => Result = result) { Model = this, IsCancel = isCancel });
        }
    }

    /// <summary>A message box button; it knows the message box model it belongs to.</summary>
    public class MessageBoxViewAction : ViewAction
    {
        public MessageBoxViewAction(string caption = "", bool isDefault = false, Action<IViewAction, object> execute = null,
            Func<IViewAction, object, bool> canExecute = null, string visualResourceKey = "", string groupTitle = "",
            string category = "", int categoryOrder = 0, bool beginGroup = false, bool isCancel = false,
            ViewActionSignificance significance = ViewActionSignificance.Normal, string[] userRoles = null,
            Action<IViewAction, object> action = null, Action<IViewAction, object> executeMethod = null)
            : base(caption, beginGroup, execute ?? action ?? executeMethod, canExecute, visualResourceKey, groupTitle, category,
                categoryOrder, isDefault, isCancel, significance, userRoles)
        {
        }

        public MessageBoxViewAction(string caption, Action<object> executed, params object[] unused)
            : base(caption, false, (a, o) => executed(o))
        {
        }

        public MessageBoxViewModel Model { get; set; }
    }

    /// <summary>An action that closes the view of the given model.</summary>
    public class CloseCurrentViewAction : ViewAction
    {
        public CloseCurrentViewAction(object model, string caption = "Close", bool beginGroup = false, string category = "")
            : base(caption, beginGroup, (a, o) => Controller.CloseViewForModel(model), null, "", "", category, 0, false, true,
                ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane")
        {
        }
    }

    /// <summary>An action that shuts the application down.</summary>
    public class ApplicationShutdownViewAction : ViewAction
    {
        public ApplicationShutdownViewAction(string caption = "Shut Down")
            : base(caption, false, (a, o) => System.Windows.Application.Current.Shutdown(), null, "", "", "", 0, false, true)
        {
        }
    }
}
