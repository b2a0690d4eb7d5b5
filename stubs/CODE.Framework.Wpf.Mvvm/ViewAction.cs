// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CODE.Framework.Wpf.Mvvm
{
    public interface IViewAction : ICommand, INotifyPropertyChanged
    {
        string Caption { get; set; }
        bool IsDefault { get; set; }
        bool IsCancel { get; set; }
        object ActionViewModel { get; set; }
        void InvalidateCanExecute();
    }

    /// <summary>A command shown by the shell or a view: runs its execute delegate unless its can-execute delegate says no.</summary>
    public class ViewAction : IViewAction
    {
        private Action<IViewAction, object> _execute;
        private Func<IViewAction, object, bool> _canExecute;
        private string _caption;

        // Past the positional parameters, the call sites name the same settings several ways; each group is merged below.
        public ViewAction(string caption = "", bool beginGroup = false, Action<IViewAction, object> execute = null,
            Func<IViewAction, object, bool> canExecute = null, string visualResourceKey = "", string groupTitle = "",
            string category = "", int categoryOrder = 0, bool isDefault = false, bool isCancel = false,
            ViewActionSignificance significance = ViewActionSignificance.Normal, string[] userRoles = null,
            string brushResourceKey = "", string logoBrushResourceKey = "", string groupCategory = "", int sortOrder = 10000,
            char accessKey = ' ', Key key = Key.None, ModifierKeys modifiers = ModifierKeys.None,
            char categoryAccessKey = ' ', bool isDefaultSelection = false, bool isPinned = false, string id = "",
            string Text = null, string textValue = null,
            Action<IViewAction, object> action = null, Action<IViewAction, object> Action = null,
            Action<IViewAction, object> actionHandler = null, Action<IViewAction, object> actionDelegate = null,
            Action<IViewAction, object> executeMethod = null, Action<IViewAction, object> cmd = null, Action<IViewAction, object> viewAction = null,
            Action<IViewAction, object> Command = null, Action<IViewAction, object> customActivationMethod = null,
            Func<IViewAction, object, bool> CanExecute = null, Func<IViewAction, object, bool> canDelegate = null,
            Func<IViewAction, object, bool> isAvailableCallback = null, Func<IViewAction, object, bool> isActionAvailable = null,
            Func<IViewAction, object, bool> canBeExecuted = null, Func<IViewAction, object, bool> enableMethod = null,
            Func<IViewAction, object, bool> isEnabled = null, Func<IViewAction, object, bool> isValid = null,
            Func<IViewAction, object, bool> visibility = null,
            string icon = null, string Icon = null, string iconName = null, string iconKey = null, string imagename = null,
            string iconUri = null, string iconSource = null, string iconPath = null, string ImageUrl = null, string iconResourceKey = null,
            string iconStyleKey = null, string iconResource = null, string iconCode = null, string ImageID = null, string iconCssClass = null,
            string imageKey = null, string image = null,
            string imageResourceName = null, string cssClass = null, string color = null, string design = null, string signature = null,
            int? displaySequence = null, int? displayPriority = null, int? runPriority = null,
            bool? isDefaultAction = null, bool secure = false, bool HasChanges = false, bool preventTooltipOverride = false, bool processing = false,
            int maximumWidth = 0, int buttonSize = 0, string toolTip = null, string statusText = null,
            char? shortcutKey = null, char? mnemonic = null, char? keyboardKeyChar = null, Key? keyboardKey = null, ModifierKeys? specialKey = null)
        {
            Caption = First(caption, Text, textValue);
            BeginGroup = beginGroup;
            _execute = execute ?? action ?? Action ?? actionHandler ?? actionDelegate ?? executeMethod ?? cmd ?? viewAction ?? Command ?? customActivationMethod;
            _canExecute = canExecute ?? CanExecute ?? canDelegate ?? isAvailableCallback ?? isActionAvailable ?? canBeExecuted ?? enableMethod ?? isEnabled ?? isValid ?? visibility;
            CategoryOrder = categoryOrder;
            IsDefault = isDefaultAction ?? isDefault;
            IsCancel = isCancel;
            Significance = significance;
            BrushResourceKey = First(brushResourceKey, icon, Icon, iconName, iconKey, imagename, iconUri, iconSource, iconPath, ImageUrl,
                iconResourceKey, iconStyleKey, iconResource, iconCode, ImageID, iconCssClass, imageKey, image,
                imageResourceName, cssClass, color, design, signature);
            SortOrder = displaySequence ?? displayPriority ?? runPriority ?? sortOrder;
            ShortcutKeyCharacter = shortcutKey ?? mnemonic ?? keyboardKeyChar ?? accessKey;
            Shortcut = keyboardKey ?? key;
            IsSecure = secure;
            Tooltip = First(toolTip, statusText);
            Id = id;
        }

        // The constructors below take handlers that get only the command parameter, as many call sites pass them. Each ends
        // in an unused params array, so that calls which fit the constructor above as well (null or parameterless
        // delegates) stay on it.
        public ViewAction(string caption, bool beginGroup = false, Action<object> execute = null, Func<object, bool> canExecute = null,
            string visualResourceKey = "", string groupTitle = "", string category = "", int categoryOrder = 0, bool isDefault = false,
            bool isCancel = false, ViewActionSignificance significance = ViewActionSignificance.Normal, string[] userRoles = null,
            string brushResourceKey = "", string logoBrushResourceKey = "", string groupCategory = "",
            Action<object> executed = null, Action<object> action = null, string icon = null, string img = null, string imageSource = null,
            string iconStyle = null, string iconSource = null, int sortOrder = 10000, params object[] unused)
            : this(caption, beginGroup, Wrap(execute ?? executed ?? action), canExecute == null ? (Func<IViewAction, object, bool>)null : (a, o) => canExecute(o),
                visualResourceKey, groupTitle, category, categoryOrder, isDefault, isCancel, significance, userRoles,
                First(brushResourceKey, icon, img, imageSource, iconStyle, iconSource), logoBrushResourceKey, groupCategory, sortOrder)
        {
        }

        public ViewAction(string caption, bool beginGroup, Action<object> execute, Func<IViewAction, object, bool> canExecute,
            string imageSource = null, params IViewAction[] unused)
            : this(caption, beginGroup, Wrap(execute), canExecute, brushResourceKey: imageSource)
        {
        }

        public ViewAction(string caption, Action<object> execute, string icon = null, int priority = 10000, string iconPath = null, params object[] unused)
            : this(caption, false, Wrap(execute), null, brushResourceKey: First(icon, iconPath), sortOrder: priority)
        {
        }

        public ViewAction(string caption, Action<IViewAction, object> execute, params object[] unused)
            : this(caption, false, execute)
        {
        }

        private static Action<IViewAction, object> Wrap(Action<object> execute)
        {
            if (execute == null) return null;
            return (a, o) => execute(o);
        }

        private static string First(params string[] values)
        {
            foreach (var value in values) if (!string.IsNullOrEmpty(value)) return value;
            return values[0] ?? "";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CanExecuteChanged;

        public string Id { get; set; }
        public string Caption { get { return _caption; } set { _caption = value; NotifyChanged("Caption"); } }
        public bool BeginGroup { get; set; }
        public int CategoryOrder { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
        public ViewActionSignificance Significance { get; set; }
        public string BrushResourceKey { get; set; }
        public int SortOrder { get; set; }
        public FrameworkElement ActionView { get; set; }
        public object ActionViewModel { get; set; }

        public bool IsContextAction { get; set; }
        public bool IsSecure { get; set; }
        public bool IsDismissButton { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsHidden { get; set; }
        public int AccessDelay { get; set; }
        public Key Shortcut { get; set; }
        public char ShortcutKeyCharacter { get; set; }
        public string Tooltip { get; set; }
        public string Description { get; set; }
        public string DisplayName { get { return Caption; } set { Caption = value; } }
        public string EnlargedDisplayName { get; set; }
        public string Name { get { return Caption; } set { Caption = value; } }
        public int Order { get { return SortOrder; } set { SortOrder = value; } }
        public int Priority { get { return SortOrder; } set { SortOrder = value; } }
        public bool IsDefaultButton { get { return IsDefault; } set { IsDefault = value; } }
        public bool IsCancelButton { get { return IsCancel; } set { IsCancel = value; } }
        public List<ViewActionCategory> Categories { get; } = new List<ViewActionCategory>();

        // The icon goes by several names at the call sites; all of them are the brush resource key.
        public string Icon { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string IconName { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string IconKey { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string IconResource { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string IconResourcePath { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string IconCssClassResource { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string ImageName { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string ImageResourceName { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string ActionImage { get { return BrushResourceKey; } set { BrushResourceKey = value; } }
        public string SmallIconName { get; set; }
        public string MediumIconName { get; set; }

        public Action<IViewAction, object> Action { get { return _execute; } set { _execute = value; } }
        public Func<IViewAction, object, bool> AvailabilityEvaluator { get { return _canExecute; } set { _canExecute = value; } }

        protected void NotifyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetExecutionDelegate(Action<IViewAction, object> execute)
        {
            _execute = execute;
        }

        public virtual bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(this, parameter);
        }

        public virtual void Execute(object parameter)
        {
            if (CanExecute(parameter)) _execute?.Invoke(this, parameter);
        }

        public void InvalidateCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ViewActionCategory
    {
        /// <summary>
        /// This stub drops the id; CODE Framework keeps it on the category as its Id.
        /// </summary>
        public ViewActionCategory(string id)
        {
        }
    }

    public class ViewActionsCollection : ObservableCollection<IViewAction>
    {
    }
}
