using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Xceed.Wpf.Toolkit;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker
{
    /// <summary>
    /// Edit model for one touch-screen button; the caller reads IsSaved, IsButtonRemove and the
    /// edited properties after the view closes.
    /// </summary>
    public class EditButtonViewModel : StandardViewModel, IViewModelExtended
    {
        private SolidColorBrush _backgroundBrush;
        private string _backgroundColor;
        private string _caption;
        private int _fontSize;
        private SolidColorBrush _foregroundBrush;
        private string _foregroundColor;
        private bool _overrideYardCaption;
        public MenuType MenuType;
        private string _currentCaption;
        private bool _canOverride;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EditButtonViewModel" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public EditButtonViewModel(TouchViewAction action)
        {
            // Fixed choices for the picker; the step commands below move by one point and are not
            // limited to these values.
            FontSizes = new ObservableCollection<int>(new List<int> {6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 60, 72, 84});
            InitializeProperties(action);

            TextSizeUpCommand = new ViewAction("Increase Button Font Size", false, (a, o) => { TextSizeChange(1); });
            TextSizeDownCommand = new ViewAction("Decrease Button Font Size", false, (a, o) => { TextSizeChange(-1); });


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), true, (a, o) => RemoveButton()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => AcceptChanges()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => ViewModelExtensions.Cancel(this, null)));
        }

        /// <summary>
        ///     Gets or sets the font sizes.
        /// </summary>
        /// <value>The font sizes.</value>
        public ObservableCollection<int> FontSizes { get; set; }


        /// <summary>
        ///     Gets or sets the text size down command.
        /// </summary>
        /// <value>The text size down command.</value>
        public ViewAction TextSizeDownCommand { get; set; }

        /// <summary>
        ///     Gets or sets the text size up command.
        /// </summary>
        /// <value>The text size up command.</value>
        public ViewAction TextSizeUpCommand { get; set; }


        /// <summary>
        /// Steps the font size by the given amount and clamps the result to 6..84. For example, 84
        /// stepped up sets 85 and then 84, so FontSize notifies twice.
        /// </summary>
        private void TextSizeChange(int amount)
        {
            FontSize += amount;

            if (FontSize <= 6)
                FontSize = 6;

            if (FontSize >= 84)
                FontSize = 84;
        }

        /// <summary>
        ///     Gets or sets the background brush.
        /// </summary>
        /// <value>The background brush.</value>
        public SolidColorBrush BackgroundBrush
        {
            get { return _backgroundBrush; }
            set
            {
                // Null becomes a new default brush so bindings never receive null.
                _backgroundBrush = value ?? new SolidColorBrush();
                NotifyChanged("BackgroundBrush");
            }
        }

        /// <summary>
        ///     Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value ?? "#000000";
                NotifyChanged("BackgroundColor");
            }
        }

        /// <summary>
        ///     Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value ?? string.Empty;
                NotifyChanged("Caption");
            }
        }

        /// <summary>
        ///     Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                NotifyChanged("FontSize");
            }
        }

        /// <summary>
        ///     Gets or sets the foreground brush.
        /// </summary>
        /// <value>The foreground brush.</value>
        public SolidColorBrush ForegroundBrush
        {
            get { return _foregroundBrush; }
            set
            {
                _foregroundBrush = value ?? new SolidColorBrush();
                NotifyChanged("ForegroundBrush");
            }
        }

        /// <summary>
        ///     Gets or sets the color of the foreground.
        /// </summary>
        /// <value>The color of the foreground.</value>
        public string ForegroundColor
        {
            get { return _foregroundColor; }
            set
            {
                _foregroundColor = value ?? "#FFFFFF";
                NotifyChanged("ForegroundColor");
            }
        }

        public bool IsButtonRemove { get; set; }

        public bool IsSaved { get; set; }
        public bool IsSelectBehaviorType { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [override yard caption].
        /// </summary>
        /// <value><c>true</c> if [override yard caption]; otherwise, <c>false</c>.</value>
        public bool OverrideYardCaption
        {
            get { return _overrideYardCaption; }
            set
            {
                // The comparison uses the old field value, so this must run before the field is
                // assigned below.
                if (_overrideYardCaption != value)
                {
                    // Turning the override off restores the caption the button was opened with and
                    // discards any typed caption.
                    if (!value)
                        Caption = _currentCaption;
                }

                _overrideYardCaption = value;
                NotifyChanged("OverrideYardCaption");

                // Recomputed on every set, even when the value is unchanged. A SelectOne button
                // can only edit its caption while the override is on; other types always can.
                CanOverride = !IsSelectBehaviorType || OverrideYardCaption;
            }
        }

        public ObservableCollection<ColorItem> StandardColorsList { get; set; }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Closes the view with IsSaved set so the caller applies the edits; Cancel goes through
        /// the framework and leaves IsSaved false.
        /// </summary>
        private void AcceptChanges()
        {
            IsSaved = true;
            Controller.CloseViewForModel(this);
        }


        public Visibility SubItemVisibility { get; set; }

        public bool CanOverride
        {
            get { return _canOverride; }
            set
            {
                _canOverride = value;
                NotifyChanged("CanOverride");
            }
        }

        /// <summary>
        ///     Initializes the properties.
        /// </summary>
        /// <param name="action">The action.</param>
        private void InitializeProperties(TouchViewAction action)
        {
            StandardColorsList = ColorPallet.Standard;
            _currentCaption = action.Caption;
            IsSelectBehaviorType = action.BehaviorType == TouchViewActionBehavior.SelectItem;
            // Set before OverrideYardCaption because that setter recomputes CanOverride from
            // IsSelectBehaviorType, which must already be known.
            CanOverride = !IsSelectBehaviorType || action.OverrideYardCaption;
            // Caption is assigned before OverrideYardCaption. The field starts false, so a false
            // override skips the restore branch and an incoming true one leaves the caption as it
            // is.
            Caption = action.Caption;
            OverrideYardCaption = action.OverrideYardCaption;
            ForegroundColor = action.ForegroundColor;
            // ConvertFromString throws if the colour string cannot be parsed. A null colour has
            // already become "#FFFFFF" in the setter, so the brush always gets a value.
            ForegroundBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString(ForegroundColor));
            BackgroundColor = action.BackgroundColor;
            // Same conversion as for the foreground; a null background becomes "#000000" before
            // parsing.
            BackgroundBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString(BackgroundColor));
            FontSize = action.FontSize;

            // Hidden keeps the layout space, unlike Collapsed. The property does not notify, so it
            // is only read as set here.
            SubItemVisibility = action.HasSubItems ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        ///     Removes the button.
        /// </summary>
        private void RemoveButton()
        {
            // The view closes only on Yes; No and Cancel both leave the dialog open with nothing
            // marked.
            Classes.Helpers.MessageBoxHelper.ShowQuestion("Button has been marked to be removed.  Continue?", "Remove Button", MessageBoxButtons.YesNoCancel, x =>
            {
                if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    IsButtonRemove = true;
                    Controller.CloseViewForModel(this);
                }
            });
        }
    }
}
