/*
 * Builds and shows an on-screen keyboard as a WPF grid docked at the bottom centre. The keyboard
 * stays hidden and empty until it is first shown or its Type changes. Either path calls
 * PopulateKeyboard, which clears the grid and lays out buttons for the numeric, standard or
 * lowercase-standard layout. Requests from elsewhere arrive through the KeyboardEx events wired in
 * the constructor, which toggle KeyboardVisible or copy the requested type into Type. Every button
 * forwards presses through whatever the KeyPressHandler delegate holds at the moment the buttons
 * are built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using WindowsInput;
using WindowsInput.Native;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{

    /// <summary>
    /// Derives from Grid so the keyboard itself is the root layout. The numeric layout places keys
    /// directly in its cells, while the two standard layouts put an alphabetic grid and a numeric
    /// grid side by side in its two columns.
    /// </summary>
    public class OnScreenKeyboard : Grid
    {
        /// <summary>
        /// Public delegate field, not an event. Each button receives the value this field holds at
        /// build time. A handler added after PopulateKeyboard has run reaches no existing button
        /// until a Type change rebuilds the layout, so handlers have to be attached before the
        /// keyboard is first shown.
        /// </summary>
        public EventHandler<KeyboardArgs> KeyPressHandler;
        /// <summary>
        /// False until PopulateKeyboard has run once. The visibility callback reads it, so showing
        /// the keyboard builds the layout only the first time and later hide/show cycles reuse the
        /// existing buttons.
        /// </summary>
        private bool _keyboardPopulated;

        public OnScreenKeyboard()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Bottom;
            // Hidden, so we don't see it until we populate the keyboard
            Visibility = Visibility.Hidden;

            // Each request flips the current visibility, so two requests in a row show and then
            // hide. The first flip to true goes through KeybordVisibleChanged and builds the
            // layout if needed.
            KeyboardEx.KeyboardRequested += (s, e) => KeyboardVisible = !KeyboardVisible;
            // Assigning Type raises TypeChanged, which rebuilds at once even while hidden. WPF
            // skips the callback when the requested type equals the current one, so an unchanged
            // type keeps the existing buttons.
            KeyboardEx.KeyboardTypeChanged += (s, e) => Type = KeyboardEx.CurrentlyRequestedKeyboardType;
            // Adds this instance to the list held by the KeyboardHelper instance, once for each
            // keyboard constructed.
            KeyboardHelper.GetInstance().OnScreenKeyboards.Add(this);
        }

        /// <summary>
        /// These sub-grids are used only by the standard layouts, and each rebuild of those layouts
        /// replaces both with new grids. The numeric layout leaves them unchanged, so after a
        /// switch to numeric they still refer to the previous grids, which are no longer children.
        /// </summary>
        public Grid AlphaGrid { get; set; }
        public Grid NumericGrid { get; set; }

        /// <summary>
        /// Defaults to false, which matches the Hidden visibility set in the constructor. Changes
        /// run KeybordVisibleChanged.
        /// </summary>
        public static readonly DependencyProperty KeyboardVisibleProperty = DependencyProperty.Register("KeyboardVisible", typeof(bool), typeof(OnScreenKeyboard), new UIPropertyMetadata(false, KeybordVisibleChanged));
        public bool KeyboardVisible
        {
            get { return (bool)GetValue(KeyboardVisibleProperty); }
            set { SetValue(KeyboardVisibleProperty, value); }
        }

        /// <summary>
        /// Maps the boolean to Visibility. True builds the layout on first use and then shows the
        /// grid, and false hides it. Hidden, unlike Collapsed, keeps the grid's space reserved in
        /// the layout.
        /// </summary>
        private static void KeybordVisibleChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var onScreenKeyboard = dependencyObject as OnScreenKeyboard;
            if (onScreenKeyboard == null)
                return;

            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                if (!onScreenKeyboard._keyboardPopulated)
                    onScreenKeyboard.PopulateKeyboard();
                onScreenKeyboard.Visibility = Visibility.Visible;
            }
            else
            {
                onScreenKeyboard.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Defaults to Standard. WPF runs TypeChanged only when the value changes, so the default
        /// Standard layout is never built through this property; the first show builds it through
        /// KeybordVisibleChanged.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(KeyboardType), typeof(OnScreenKeyboard), new UIPropertyMetadata(KeyboardType.Standard, TypeChanged));
        public KeyboardType Type
        {
            get { return (KeyboardType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        /// <summary>
        /// Rebuilds on every type change, whether or not the keyboard is visible, and leaves
        /// visibility as it was.
        /// </summary>
        private static void TypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var onScreenKeyboard = dependencyObject as OnScreenKeyboard;
            if (onScreenKeyboard == null)
                return;
            onScreenKeyboard.PopulateKeyboard();
        }

        #region Populate Keyboard
        /// <summary>
        /// Discards all rows, columns and children, then builds the layout selected by Type. The
        /// three checks test one value, so at most one branch runs. For any other Type value the
        /// grid ends up empty, yet the populated flag is still set.
        /// </summary>
        private void PopulateKeyboard()
        {
            // Clearing first is what makes a rebuild work: without it a Type change would stack a
            // second layout's rows, columns and buttons on top of the first.
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            Children.Clear();

            // Numeric layout with digits 7-8-9 on the top row down to 1-2-3, then 0 and '.' on the
            // bottom row. Editing and cursor keys sit in column 3.
            if (Type == KeyboardType.Numeric)
            {
                Rectangle kbIcon = new Rectangle();
                kbIcon.Fill = (System.Windows.Media.Brush)Application.Current.Resources["CODE.Framework-Icon-Keyboard"];
                kbIcon.Height = 45;
                kbIcon.Width = 50;

                // Add << and >> to the numpad.....
                var btnMoveLeft = new OnScreenKeyboardButton {Key = "<<"};
                btnMoveLeft.KeyPressHandler += KeyPressHandler;
                var btnMoveRight = new OnScreenKeyboardButton {Key = ">>"};
                btnMoveRight.KeyPressHandler += KeyPressHandler;

                // The two cursor-move keys share one horizontal panel placed in the bottom-right
                // cell, row 3 column 3, beside the decimal point.
                var spMoving = new StackPanel {Orientation = Orientation.Horizontal};
                spMoving.SetValue(ColumnProperty, 3);
                spMoving.SetValue(RowProperty, 3);
                spMoving.Children.Add(btnMoveLeft);
                spMoving.Children.Add(btnMoveRight);

                // Star sizing splits the keyboard's height into four equal rows and its width into
                // five equal columns.
                RowDefinitions.Add(new RowDefinition {Height = new GridLength(1, GridUnitType.Star)});
                RowDefinitions.Add(new RowDefinition {Height = new GridLength(1, GridUnitType.Star)});
                RowDefinitions.Add(new RowDefinition {Height = new GridLength(1, GridUnitType.Star)});
                RowDefinitions.Add(new RowDefinition {Height = new GridLength(1, GridUnitType.Star)});

                ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});
                ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});
                ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});
                ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});
                ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});

                AddKeyboardButton("7", gridRow: 0, gridColumn: 0);
                AddKeyboardButton("8", gridRow: 0, gridColumn: 1);
                AddKeyboardButton("9", gridRow: 0, gridColumn: 2);

                AddKeyboardButton("4", gridRow: 1, gridColumn: 0);
                AddKeyboardButton("5", gridRow: 1, gridColumn: 1);
                AddKeyboardButton("6", gridRow: 1, gridColumn: 2);

                AddKeyboardButton("1", gridRow: 2, gridColumn: 0);
                AddKeyboardButton("2", gridRow: 2, gridColumn: 1);
                AddKeyboardButton("3", gridRow: 2, gridColumn: 2);

                // Backspace and clear stack in column 3 above the cursor keys, and clear is
                // widened to 100.
                AddKeyboardButton("<-", gridRow: 1, gridColumn: 3);
                AddKeyboardButton("clear", gridRow: 2, gridColumn: 3, width: 100);
                // Zero fills the bottom-left two cells. A NaN width means auto width in WPF, which
                // lets Stretch take effect, and the span of 2 covers columns 0 and 1, so '.' in
                // column 2 sits beside it.
                var btn0 = AddKeyboardButton("0", gridRow: 3, gridColumn: 0);
                btn0.HorizontalAlignment = HorizontalAlignment.Stretch;
                btn0.Width = double.NaN;
                SetColumnSpan(btn0, 2);
                AddKeyboardButton(".", gridRow: 3, gridColumn: 2);
                Children.Add(spMoving);
            }

            // Standard layout: the outer grid gets two auto-sized columns, with the alphabetic
            // block in column 0 and a separate numpad in column 1.
            if (Type == KeyboardType.Standard)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Auto) });
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                // let's add the alpha grid
                AlphaGrid = new Grid();
                AlphaGrid.SetValue(ColumnProperty, 0);

                // let's add numeric grid
                NumericGrid = new Grid();
                NumericGrid.SetValue(ColumnProperty, 1);

                // Add << and >> to the alphabet....
                var spMoving = new StackPanel { Orientation = Orientation.Horizontal };
                spMoving.SetValue(ColumnProperty, 3);
                spMoving.SetValue(RowProperty, 3);

                Rectangle kbIcon = new Rectangle();
                kbIcon.Fill = (System.Windows.Media.Brush)Application.Current.Resources["CODE.Framework-Icon-Keyboard"];
                kbIcon.Height = 45;
                kbIcon.Width = 50;

                // Setup the rows and columns for the alpha keys.
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

                // Each character becomes one key, so this string yields 13 keys: the apostrophe,
                // ten digits, minus and equals. The wider clear key is then appended at the row's
                // end.
                var numKeyRow = AddKeyboardButtonRowAlpha("'1234567890-=", 0);
                var clearButton = new OnScreenKeyboardButton { Key = "clear", Width = 125, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                clearButton.KeyPressHandler += KeyPressHandler;
                numKeyRow.Children.Add(clearButton);

                // The escaped backslash is a single character, so this row also has 13 keys before
                // backspace is appended.
                var firstRow = AddKeyboardButtonRowAlpha("QWERTYUIOP[]\\", 1);
                // Left margins of 20, 40 and 60 on rows 1 to 3 shift each lower row a further 20
                // units to the right, giving staggered rows.
                firstRow.Margin = new Thickness(20, 0, 0, 0);
                var backButton = new OnScreenKeyboardButton { Key = "<-", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                backButton.KeyPressHandler += KeyPressHandler;
                firstRow.Children.Add(backButton);

                var secondRow = AddKeyboardButtonRowAlpha("ASDFGHJKL;'", 2);
                // Only the caps key is given the current layout type: Standard here, and
                // LowercaseStandard in the other branch.
                var capsButton = new OnScreenKeyboardButton { Key = "Caps", Type = Type, Width = 80, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                capsButton.KeyPressHandler += KeyPressHandler;
                var spaceButton = new OnScreenKeyboardButton { Key = "Space", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                spaceButton.KeyPressHandler += KeyPressHandler;
                secondRow.Children.Add(capsButton);
                secondRow.Children.Add(spaceButton);
                secondRow.Margin = new Thickness(40, 0, 0, 0);


                // The bottom letter row ends with a panel holding the two cursor keys and Enter.
                var thirdRow = AddKeyboardButtonRowAlpha("ZXCVBNM,./", 3);
                var btnLeft = new OnScreenKeyboardButton { Key = "<<" };
                btnLeft.KeyPressHandler += KeyPressHandler;
                var btnRight = new OnScreenKeyboardButton { Key = ">>" };
                btnRight.KeyPressHandler += KeyPressHandler;
                var btnEnter = new OnScreenKeyboardButton { Key = "Enter", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                btnEnter.KeyPressHandler += KeyPressHandler;

                spMoving.Children.Add(btnLeft);
                spMoving.Children.Add(btnRight);
                spMoving.Children.Add(btnEnter);
                thirdRow.Children.Add(spMoving);
                thirdRow.Margin = new Thickness(60, 0, 0, 0);


                var spaceBar = new OnScreenKeyboardButton { Key = " ", Width = 400, HorizontalAlignment = HorizontalAlignment.Center };
                spaceBar.KeyPressHandler += KeyPressHandler;

                spaceBar.SetValue(RowProperty, 4);
                SetRow(spaceBar, 4);

                Children.Add(AlphaGrid);



                // Setup the rows and columns for the numeric keys.
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                AddKeyboardButtonRowNumeric("7", gridRow: 0, gridColumn: 0);
                AddKeyboardButtonRowNumeric("8", gridRow: 0, gridColumn: 1);
                AddKeyboardButtonRowNumeric("9", gridRow: 0, gridColumn: 2);

                AddKeyboardButtonRowNumeric("4", gridRow: 1, gridColumn: 0);
                AddKeyboardButtonRowNumeric("5", gridRow: 1, gridColumn: 1);
                AddKeyboardButtonRowNumeric("6", gridRow: 1, gridColumn: 2);

                AddKeyboardButtonRowNumeric("1", gridRow: 2, gridColumn: 0);
                AddKeyboardButtonRowNumeric("2", gridRow: 2, gridColumn: 1);
                AddKeyboardButtonRowNumeric("3", gridRow: 2, gridColumn: 2);


                // Zero is fixed at width 100 and spans columns 0 and 1, which leaves column 2 of
                // the bottom row for the decimal point.
                var zeroButton = AddKeyboardButtonRowNumeric("0", gridRow: 3, gridColumn: 0, width: 100);
                SetColumnSpan(zeroButton, 2);

                AddKeyboardButtonRowNumeric(".", gridRow: 3, gridColumn: 2);


                Children.Add(NumericGrid);
            }

            // Lowercase layout: the same structure, sizes and extra keys as the standard layout.
            // Only the letter rows use lowercase characters; the digit and punctuation characters
            // are unchanged.
            if (Type == KeyboardType.LowercaseStandard)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Auto) });
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                // let's add the alpha grid
                AlphaGrid = new Grid();
                AlphaGrid.SetValue(ColumnProperty, 0);

                // let's add numeric grid
                NumericGrid = new Grid();
                NumericGrid.SetValue(ColumnProperty, 1);

                // Add << and >> to the alphabet....
                var spMoving = new StackPanel { Orientation = Orientation.Horizontal };
                spMoving.SetValue(ColumnProperty, 3);
                spMoving.SetValue(RowProperty, 3);

                Rectangle kbIcon = new Rectangle();
                kbIcon.Fill = (System.Windows.Media.Brush)Application.Current.Resources["CODE.Framework-Icon-Keyboard"];
                kbIcon.Height = 45;
                kbIcon.Width = 50;

                // Setup the rows and columns for the alpha keys.
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                AlphaGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

                var numKeyRow = AddKeyboardButtonRowAlpha("'1234567890-=", 0);
                var clearButton = new OnScreenKeyboardButton { Key = "clear", Width = 125, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                clearButton.KeyPressHandler += KeyPressHandler;
                numKeyRow.Children.Add(clearButton);

                var firstRow = AddKeyboardButtonRowAlpha("qwertyuiop[]\\", 1);
                firstRow.Margin = new Thickness(20, 0, 0, 0);
                var backButton = new OnScreenKeyboardButton { Key = "<-", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                backButton.KeyPressHandler += KeyPressHandler;
                firstRow.Children.Add(backButton);

                var secondRow = AddKeyboardButtonRowAlpha("asdfghjkl;'", 2);
                var capsButton = new OnScreenKeyboardButton { Key = "Caps", Type = Type, Width = 80, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                capsButton.KeyPressHandler += KeyPressHandler;
                var spaceButton = new OnScreenKeyboardButton { Key = "Space", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                spaceButton.KeyPressHandler += KeyPressHandler;
                secondRow.Children.Add(capsButton);
                secondRow.Children.Add(spaceButton);
                secondRow.Margin = new Thickness(40, 0, 0, 0);


                var thirdRow = AddKeyboardButtonRowAlpha("zxcvbnm,./", 3);
                var btnLeft = new OnScreenKeyboardButton { Key = "<<" };
                btnLeft.KeyPressHandler += KeyPressHandler;
                var btnRight = new OnScreenKeyboardButton { Key = ">>" };
                btnRight.KeyPressHandler += KeyPressHandler;
                var btnEnter = new OnScreenKeyboardButton { Key = "Enter", Width = 100, HorizontalAlignment = HorizontalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
                btnEnter.KeyPressHandler += KeyPressHandler;

                spMoving.Children.Add(btnLeft);
                spMoving.Children.Add(btnRight);
                spMoving.Children.Add(btnEnter);
                thirdRow.Children.Add(spMoving);
                thirdRow.Margin = new Thickness(60, 0, 0, 0);


                var spaceBar = new OnScreenKeyboardButton { Key = " ", Width = 400, HorizontalAlignment = HorizontalAlignment.Center };
                spaceBar.KeyPressHandler += KeyPressHandler;

                spaceBar.SetValue(RowProperty, 4);
                SetRow(spaceBar, 4);

                Children.Add(AlphaGrid);



                // Setup the rows and columns for the numeric keys.
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                NumericGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                NumericGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                AddKeyboardButtonRowNumeric("7", gridRow: 0, gridColumn: 0);
                AddKeyboardButtonRowNumeric("8", gridRow: 0, gridColumn: 1);
                AddKeyboardButtonRowNumeric("9", gridRow: 0, gridColumn: 2);

                AddKeyboardButtonRowNumeric("4", gridRow: 1, gridColumn: 0);
                AddKeyboardButtonRowNumeric("5", gridRow: 1, gridColumn: 1);
                AddKeyboardButtonRowNumeric("6", gridRow: 1, gridColumn: 2);

                AddKeyboardButtonRowNumeric("1", gridRow: 2, gridColumn: 0);
                AddKeyboardButtonRowNumeric("2", gridRow: 2, gridColumn: 1);
                AddKeyboardButtonRowNumeric("3", gridRow: 2, gridColumn: 2);


                var zeroButton = AddKeyboardButtonRowNumeric("0", gridRow: 3, gridColumn: 0, width: 100);
                SetColumnSpan(zeroButton, 2);

                AddKeyboardButtonRowNumeric(".", gridRow: 3, gridColumn: 2);


                Children.Add(NumericGrid);
            }

            // Set after whichever branch ran, including when no layout matched, so the next show
            // does not rebuild.
            _keyboardPopulated = true; // Now it's populated
        }

        /// <summary>
        /// Turns each character of keys into one button in a new horizontal panel, adds the panel
        /// to AlphaGrid at gridRow, and returns it so the caller can append wider keys or set a
        /// margin. AlphaGrid must already be assigned. An empty string gives an empty panel.
        /// </summary>
        private StackPanel AddKeyboardButtonRowAlpha(string keys, int gridRow = 0)
        {
            var sp = new StackPanel { Orientation = Orientation.Horizontal };

            // Row 0 is the grid default, so only later rows need the attached Row value.
            if (gridRow > 0)
            {
                SetRow(sp, gridRow);
            }
            for (int x = 0; x < keys.Length; x++)
            {

                // Substring(x, 1) takes one character, so for "ASDF" the keys are "A", "S", "D"
                // and "F".
                var btn = new OnScreenKeyboardButton { Key = keys.Substring(x, 1) };
                btn.KeyPressHandler += KeyPressHandler;

                sp.Children.Add(btn);
            }

            AlphaGrid.Children.Add(sp);

            return sp;
        }

        /// <summary>
        /// Adds one key to NumericGrid at the given cell and returns it so the caller can set a
        /// span. A width of 0 or less keeps the button's own width, and a zero row or column leaves
        /// the grid default of 0.
        /// </summary>
        private OnScreenKeyboardButton AddKeyboardButtonRowNumeric(string key, int gridRow = 0, int gridColumn = 0, double width = 0)
        {
            var btn = new OnScreenKeyboardButton { Key = key };
            btn.KeyPressHandler += KeyPressHandler;

            if (width > 0)
                btn.Width = width;

            NumericGrid.Children.Add(btn);

            if (gridRow > 0)
            {
                SetRow(btn, gridRow);
            }
            if (gridColumn > 0)
            {
                SetColumn(btn, gridColumn);
            }
            return btn;
        }

        /// <summary>
        /// Works like the numeric helper but adds the key straight to this grid. Only the numeric
        /// layout calls it, because in that layout the cells belong to the keyboard itself.
        /// </summary>
        private OnScreenKeyboardButton AddKeyboardButton(string key, int gridRow = 0, int gridColumn = 0, double width = 0)
        {
            var btn = new OnScreenKeyboardButton { Key = key };
            btn.KeyPressHandler += KeyPressHandler;

            if (width > 0)
                btn.Width = width;

            Children.Add(btn);

            if (gridRow > 0)
            {
                SetRow(btn, gridRow);
            }

            if (gridColumn > 0)
            {
                SetColumn(btn, gridColumn);
            }

            return btn;
        }

        #endregion
    }
}
