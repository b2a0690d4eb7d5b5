/*
 * Extends the framework message box view model with an optional embedded control, a border brush
 * and icon taken from application resources, localized default buttons and keyboard shortcuts.
 * Callers set Image, Buttons or ActionButtons, and optionally MessageControl, then call
 * SetButtons, which fills Actions either from the supplied custom actions or from the chosen
 * standard button set. Standard buttons record a Result, raise OnComplete through
 * SelectionCompleted and close the view. Custom actions run their own command and close the view
 * directly. Icon brushes are looked up lazily and cached until Image changes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

    internal class CustomMessageBoxViewModel : MessageBoxViewModel, IHaveKeyboardControl
    {
        #region Private Fields
        private string _borderBrushKey;
        private MessageBoxButtons _buttons;
        /// <summary>
        /// Wrapper built around MessageControl; it keeps its last value when MessageControl is
        /// later set to null.
        /// </summary>
        private Grid _displayGrid;
        private MessageBoxImages _image;
        /// <summary>
        /// Cached result of the ImageBrush lookup; null means not yet resolved, and the Image
        /// setter resets it so the next read looks the brush up again.
        /// </summary>
        private Brush _imageBrush;
        private Control _messageControl;
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Starts with the on-screen keyboard button hidden and a font size of 15; both are plain
        /// auto-properties, so later changes raise no notification.
        /// </summary>
        public CustomMessageBoxViewModel()
        {
            IsKeyboardButtonVisible = false;
            FontSize = 15;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Computed from MessageControl with no backing field, so the MessageControl setter has to
        /// announce it explicitly.
        /// </summary>
        public Visibility ControlContentVisibility => MessageControl != null ? Visibility.Visible : Visibility.Collapsed;

        public string BorderBrushKey
        {
            get { return _borderBrushKey; }
            set
            {
                _borderBrushKey = value;
                // BorderBrush is an auto-property without notification, so it is resolved here and
                // announced together with the key.
                BorderBrush = GetResourceBrush(_borderBrushKey);
                NotifyChanged("BorderBrushKey");
                NotifyChanged("BorderBrush");
            }
        }

        public Control MessageControl
        {
            get { return _messageControl; }
            set
            {
                _messageControl = value;
                // Only a non-null control gets a new wrapper grid; setting null leaves DisplayGrid
                // as it was and just collapses ControlContentVisibility.
                if (_messageControl != null)
                {
                    // The grid copies the control's Height and Width, which stay NaN for a control
                    // without explicit sizes, and its transparent but hit-test-visible background
                    // lets the whole grid area receive mouse input.
                    DisplayGrid = new Grid()
                    {
                        Margin = new Thickness(0),
                        Height = _messageControl.Height,
                        Width = _messageControl.Width,
                        Background = new SolidColorBrush()
                        {
                            Color = Colors.Transparent
                        },
                        IsHitTestVisible = true
                    };
                    DisplayGrid.Children.Add(_messageControl);
                }
                NotifyChanged("ControlContentVisibility");
            }
        }
        
        public Grid DisplayGrid
        { 
            get { return _displayGrid; }
            set
            {
                _displayGrid = value;
                NotifyChanged("DisplayGrid");
            }
        }

        public int FontSize { get; set; }

        public Brush BorderBrush { get; set; }

        public string ImageResourceKey { get; set; }

        public MessageBoxImages Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // Maps each icon kind to a framework resource key; None clears the key, and a
                // value not listed here leaves the previous key in place.
                switch (value)
                {
                    case MessageBoxImages.None:
                        ImageResourceKey = string.Empty;
                        break;
                    case MessageBoxImages.Error:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Error";
                        break;
                    case MessageBoxImages.Hand:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Hand";
                        break;
                    case MessageBoxImages.Stop:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Stop";
                        break;
                    case MessageBoxImages.Question:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Question";
                        break;
                    case MessageBoxImages.Exclamation:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Exclamation";
                        break;
                    case MessageBoxImages.Warning:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Warning";
                        break;
                    case MessageBoxImages.Asterisk:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Asterisk";
                        break;
                    case MessageBoxImages.Information:
                        ImageResourceKey = "CODE.Framework.Wpf.Mvvm.MessageBox-Icon-Information";
                        break;
                }
                // Dropping the cached brush and announcing ImageBrush makes bindings re-read it,
                // so the getter resolves the new key instead of returning the old icon.
                _imageBrush = null;
                NotifyChanged("Image");
                NotifyChanged("ImageResourceKey");
                NotifyChanged("ImageBrush");
            }
        }

        public MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;
                NotifyChanged("Buttons");
            }
        }

        /// <summary>
        /// When this holds at least one item, SetButtons uses it instead of the standard Buttons
        /// set.
        /// </summary>
        public IEnumerable<IViewAction> ActionButtons { get; set; }

        public Brush ImageBrush
        {
            get
            {
                // Resolved once and cached. A null or empty key, or a key FindResource cannot find
                // (it throws), gives Transparent; a resource that exists but is not a Brush gives
                // null, which is not cached, so the lookup repeats on the next read.
                if (_imageBrush == null)
                {
                    if (string.IsNullOrEmpty(ImageResourceKey))
                        _imageBrush = Brushes.Transparent;
                    else
                    {
                        try
                        {
                            _imageBrush = Application.Current.FindResource(ImageResourceKey) as Brush;
                        }
                        catch (Exception)
                        {
                            _imageBrush = Brushes.Transparent;
                        }
                    }
                }

                return _imageBrush;
            }
        }

        public bool IsKeyboardButtonVisible { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Appends to Actions rather than replacing them, so it belongs after Buttons or
        /// ActionButtons are set and runs once; a second call adds a second set of buttons.
        /// </summary>
        public void SetButtons()
        {
            if (ActionButtons != null && ActionButtons.Any())
            {
                foreach (var actionButton in ActionButtons)
                {
                    // Each custom button runs the supplied action's Execute and then closes the
                    // dialog without going through SelectionCompleted, so Result stays unset and
                    // OnComplete is not raised; enabling follows the supplied CanExecute. The
                    // foreach variable is fresh per iteration, so each lambda calls its own
                    // action.
                    Actions.Add(new ViewAction(actionButton.Caption, false, (a, o) =>
                    {
                        actionButton.Execute(o);
                        Controller.CloseViewForModel(this);
                    },
                    (a, o) => actionButton.CanExecute(o)));
                }
            }
            else
            {
                // All four captions are resolved up front, even though a given button set uses
                // only some of them.
                var okAction = GetOkLabel();
                var cancelAction = GetCancelLabel();
                var yesAction = GetYesLabel();
                var noAction = GetNoLabel();
                // Every standard button sets Result before completing. Shortcuts are Return for
                // OK, Escape for Cancel, and Alt+Y and Alt+N for Yes and No. A Buttons value with
                // no case here adds no actions.
                switch (Buttons)
                {
                    case MessageBoxButtons.OK:
                        Actions.Add(new ViewAction(okAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.OK;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Return, ModifierKeys.None, ' ', false, false, ""));
                        break;
                    case MessageBoxButtons.OKCancel:
                        Actions.Add(new ViewAction(okAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.OK;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Return, ModifierKeys.None, ' ', false, false, ""));
                        Actions.Add(new ViewAction(cancelAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.Cancel;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Escape, ModifierKeys.None, ' ', false, false, ""));
                        break;
                    // Yes, No and Cancel are added in that order, which is the order they have in
                    // Actions.
                    case MessageBoxButtons.YesNoCancel:
                        Actions.Add(new ViewAction(yesAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.Yes;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Y, ModifierKeys.Alt, ' ', false, false, ""));
                        Actions.Add(new ViewAction(noAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.No;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.N, ModifierKeys.Alt, ' ', false, false, ""));
                        Actions.Add(new ViewAction(cancelAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.Cancel;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Escape, ModifierKeys.None, ' ', false, false, ""));
                        break;
                    case MessageBoxButtons.YesNo:
                        Actions.Add(new ViewAction(yesAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.Yes;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.Y, ModifierKeys.Alt, ' ', false, false, ""));
                        Actions.Add(new ViewAction(noAction, false, (a, o) =>
                        {
                            Result = MessageBoxResults.No;
                            SelectionCompleted();
                        }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.N, ModifierKeys.Alt, ' ', false, false, ""));
                        break;
                }
            }
        }

        /// <summary>
        /// Packs this model and its Caption into the framework result, invokes the completion
        /// callback if one is set, and only then closes the view, so the callback runs while the
        /// dialog is still open and can read Result through Model.
        /// </summary>
        private void SelectionCompleted()
        {
            var resultArgs = new CODE.Framework.Wpf.Mvvm.MessageBoxResult()
            {
                Model = this,
                ViewTitle = Caption
            };
            OnComplete?.Invoke(resultArgs);
            Controller.CloseViewForModel(this);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Uses the configured text for the OK button and falls back to "Ok" when that text is null
        /// or empty; the Yes, No and Cancel getters below follow the same pattern.
        /// </summary>
        private static string GetOkLabel()
        {
            var caption = Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ButtonOk);
            return (string.IsNullOrEmpty(caption)) ? "Ok" : caption;
        }
        private static string GetYesLabel()
        {
            var caption = Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ButtonYes);
            return (string.IsNullOrEmpty(caption)) ? "Yes" : caption;
        }

        private static string GetNoLabel()
        {
            var caption = Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ButtonNo);
            return (string.IsNullOrEmpty(caption)) ? "No" : caption;
        }

        private static string GetCancelLabel()
        {
            var caption = Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ButtonCancel);
            return (string.IsNullOrEmpty(caption)) ? "Cancel" : caption;
        }

        /// <summary>
        /// Returns the resource for key as a SolidColorBrush. FindResource throws when the key is
        /// missing, and that case becomes Transparent; a resource of another brush type comes back
        /// as null.
        /// </summary>
        protected SolidColorBrush GetResourceBrush(string key)
        {
            try
            {
                return Application.Current.FindResource(key) as SolidColorBrush;
            }
            catch (Exception)
            {
                return Brushes.Transparent;
            }
        }
        #endregion
    }
}
